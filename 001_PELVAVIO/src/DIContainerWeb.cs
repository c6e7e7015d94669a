/*
 * Holds the lazily created web-side singletons: the request factory, web service client, online
 * logic layer, connection checker, chat and analytics helper. It also turns server error codes
 * into toasts and popups for the user. The web service client and the logic layer register on the
 * cron job invoker's high-frequency job. The logic layer additionally registers on app resume and
 * on the Hatch token retriever's AccessTokenUpdated event, and both setters undo these
 * registrations when set to null. The logic layer is built on WebServiceClient and
 * InternetConnectionChecker, which share the one WebRequestFactory. A single request-running flag
 * drives both the loading spinner and a pending-request toast.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Logic;
using ChimeraWS.Shared.WebService.DTO;
using ChimeraWS.Shared.WebService.DTO.IChDtos;
using Chimera.Library.Components.Interfaces;
using Chimera.UI;
using JetBrains.Annotations;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.Misc;
using PELVAVIO.Shared.vLatest.Misc.Chat;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using ILogger = Chimera.Library.Components.Interfaces.ILogger;
using ILoginResult = PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.ILoginResult;

[UsedImplicitly]
public partial class DIContainerWeb
{
	private static IChWebRequestFactory m_webRequestFactory = null;

	public static IChWebRequestFactory WebRequestFactory
	{
		// Falls back to ChHttpClientWebRequestFactory on first read. A factory assigned beforehand
		// is used instead and is what the web client and connection checker receive if they are
		// built afterwards.
		get { return m_webRequestFactory ?? (m_webRequestFactory = new ChHttpClientWebRequestFactory()); }
		set { m_webRequestFactory = value; }
	}

	private static IChWebServiceClient m_webServiceClient;

    public static IChWebServiceClient WebServiceClient
    {
        get
        {
            if (m_webServiceClient == null)
            {
                // The same serializer instance is passed for both serializer parameters of the
                // client.
                ISerializer serializer = DIContainerBalancing.GetBalancingDataSerializer();

                m_webServiceClient = new ChWebServiceClient(WebRequestFactory, serializer, serializer,
                    new ChDtoSimpleQueue(), new ChResponsePublisher(DIContainer.Logger),
                    new ChHeaderUpdaterNullImpl(), new ChServiceStackWebServiceUrlBuilder(), DIContainer.Logger,
                    TimeSpan.FromSeconds(8), TimeSpan.FromSeconds(10), true);

                // OnFrequentUpdate is registered only when the getter builds the default client; a
                // client assigned through the setter is not registered here. While registered,
                // OnFrequentUpdate ticks whichever client the field currently holds.
                DIContainer.CronJobInvoker.HighFrequencyJob.AddListener(OnFrequentUpdate);
            }
            return m_webServiceClient;
        }
        set
        {
            if (value == null)
            {
                DIContainer.CronJobInvoker.HighFrequencyJob.RemoveListener(OnFrequentUpdate);
            }
            m_webServiceClient = value;
        }
    }

    private static void OnFrequentUpdate()
    {
        // Reads the field rather than the property, so a tick never creates a client. It passes a
        // fixed 0.016 instead of the measured elapsed time.
        if (m_webServiceClient != null)
            m_webServiceClient.Update(0.016f);
    }

	private static ILogicLayer m_logicLayer;

	public static ILogicLayer LogicLayer
	{
		get
		{
			if (m_logicLayer == null)
			{
				string clientVersion = DIContainer.StaticClientVersions.StoreVersion;
				string serverApiVersion = DIContainer.StaticClientVersions.ServerApiVersion;
				// The host name embeds the server API version with its dots turned into hyphens,
				// so version "1.2.3" appears as "1-2-3". Constructing the layer also builds
				// WebServiceClient and InternetConnectionChecker if they do not exist yet.
				var onlineLayer = new OnlineLogicLayer(DIContainer.Logger,
					       String.Format("https://live-{0}-us-east-1.game-backend.example",
						       serverApiVersion.Replace('.', '-')), WebServiceClient, InternetConnectionChecker,
					serverApiVersion, clientVersion);
				DIContainer.CronJobInvoker.HighFrequencyJob.AddListener(onlineLayer.Update);
				DIContainer.CronJobInvoker.AppResumed.AddListener(onlineLayer.AppResumed);
				// Reading HatchTokenRetriever here creates it, and through it the Hatch session,
				// if neither exists yet.
				DIContainerHatch.HatchTokenRetriever.AccessTokenUpdated += onlineLayer.OnHatchAccessTokenUpdated;
				m_logicLayer = onlineLayer;
			}
			return m_logicLayer;
		}
		set
		{
			if(value == null)
			{
				// Clearing unhooks the current layer's Update, AppResumed and token handler before
				// the field is replaced.
				DIContainer.CronJobInvoker.HighFrequencyJob.RemoveListener(m_logicLayer.Update);
				DIContainer.CronJobInvoker.AppResumed.RemoveListener(m_logicLayer.AppResumed);
				DIContainerHatch.HatchTokenRetriever.AccessTokenUpdated -= m_logicLayer.OnHatchAccessTokenUpdated;
			}

			m_logicLayer = value;
		}
	}

	private static IInternetConnectionChecker m_connectionChecker;

	public static IInternetConnectionChecker InternetConnectionChecker
	{
		get { return m_connectionChecker ?? (m_connectionChecker = new GoogleInternetConnectionChecker(WebRequestFactory)); }
	}

	private static bool m_isRequestRunningOnServer;

	public static bool IsRequestRunningOnServer
	{
		get
		{
			// Reading this property has a UI side effect: while a request is pending, it shows a
			// generic toast asking the user to wait before returning true. Use
			// IsRequestRunningOnServerSilent to check the flag without the toast.
			if (m_isRequestRunningOnServer)
				UIRoot.ShowToast("Generic",
					new Dictionary<string, string>
					{
						{"Header", DIContainer.GetLocaService().Tr("common_toast_servererror_pendingrequest_header", "Wait till pending request finished!")},
						{"Content", DIContainer.GetLocaService().Tr("common_toast_servererror_pendingrequest_desc", "Please wait until the pending request is finished!")},
						{"Delay", "6"}
					});
			return m_isRequestRunningOnServer;
		}
		set
		{
			// Setting the flag also shows or hides the asynchronous-operations spinner, found
			// through MonoBehaviourRegistry, before the value is stored.
			if (value)
				MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().ShowAsynchOperationsSpinner();
			else
				MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().HideAsynchOperationsSpinner();
			m_isRequestRunningOnServer = value;
		}
	}

	/// <summary>
	/// Uses the same backing flag as IsRequestRunningOnServer but reads and writes it with no toast
	/// or spinner.
	/// </summary>
	public static bool IsRequestRunningOnServerSilent
	{
		get { return m_isRequestRunningOnServer; }
		set { m_isRequestRunningOnServer = value; }
	}

	/// <summary>
	/// Returns true only for Success. Each listed error shows either a toast or a blocking popup.
	/// ForceUpdate links to the store, InvalidToken offers a restart through ContentLoader, and
	/// Maintenance shows a popup with no action. Enum values missing from the switch return false
	/// without any UI.
	/// </summary>
	public static bool GetAndHandleServerErrors(SharedDataBaseObject.NetworkError serverError)
	{
		bool success = false;
		switch (serverError)
		{
				case SharedDataBaseObject.NetworkError.Success:
				success = true;
				break;

				case SharedDataBaseObject.NetworkError.TryAgain:
				UIRoot.ShowToast("Generic",
					new Dictionary<string, string>
					{
						{"Header", DIContainer.GetLocaService().Tr("common_toast_servererror_tryagain_header", "Server Not Responding")},
						{"Content", DIContainer.GetLocaService().Tr("common_toast_servererror_tryagain_desc", "The server hasn't responded. Please try again!")}
					});
				success = false;
				break;

				case SharedDataBaseObject.NetworkError.Critical:
				UIRoot.ShowToast("Generic",
					new Dictionary<string, string>
					{
						{"Header", DIContainer.GetLocaService().Tr("common_toast_servererror_critical_header", "Critical Server Error")},
						{"Content", DIContainer.GetLocaService().Tr("common_toast_servererror_critical_desc", "The server has a critical error. Please restart the app!")}
					});
				success = false;
				break;

				case SharedDataBaseObject.NetworkError.BadRequest:
				UIRoot.ShowToast("Generic",
					new Dictionary<string, string>
					{
						{"Header", DIContainer.GetLocaService().Tr("common_toast_servererror_badrequest_header", "Bad server request")},
						{"Content", DIContainer.GetLocaService().Tr("common_toast_servererror_badrequest_desc", "Your client is out of sync. Please restart the app!")}
					});
				success = false;
				break;

				case SharedDataBaseObject.NetworkError.TooManyRequests:
				UIRoot.ShowToast("Generic",
					new Dictionary<string, string>
					{
						{"Header", DIContainer.GetLocaService().Tr("common_toast_servererror_too_many_requests_header", "Too Many Requests")},
						{"Content", DIContainer.GetLocaService().Tr("common_toast_servererror_too_many_requests_desc", "You have sent too many requests. Please wait a few seconds.")}
					});
				success = false;
				break;

				case SharedDataBaseObject.NetworkError.NoInternet:
				UIRoot.ShowToast("Generic",
					new Dictionary<string, string>
					{
						{"Header", DIContainer.GetLocaService().Tr("common_toast_servererror_noconnection_header", "Insufficient Connection")},
						{"Content", DIContainer.GetLocaService().Tr("common_toast_servererror_noconnection_desc", "Your connection to the internet seems to be not ideal.")}
					});
				success = false;
				break;

				case SharedDataBaseObject.NetworkError.ForceUpdate:
				UIRoot.ShowBlockingLinkNotificationPopup(DIContainer.GetLocaService().Tr("common_notification_forcedupdate_header"),
					DIContainer.GetLocaService().Tr("common_notification_forcedupdate_desc"),
					DIContainer.ClientUpdateService.OpenAppropriateStoreForNewVersion, DIContainer.GetLocaService().Tr("common_checkout_label"));
				success = false;
				break;

				case SharedDataBaseObject.NetworkError.Maintenance:
				UIRoot.ShowBlockingNotificationPopup(DIContainer.GetLocaService().Tr("common_notification_maintainance_header"),
					DIContainer.GetLocaService().Tr("common_notification_maintainance_desc"));
				success = false;
				break;

				case SharedDataBaseObject.NetworkError.InvalidToken:
				UIRoot.ShowBlockingLinkNotificationPopup(DIContainer.GetLocaService().Tr("common_notification_invalidtoken_header"),
					DIContainer.GetLocaService().Tr("common_notification_invalidtoken_desc"),
					MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().Restart, DIContainer.GetLocaService().Tr("common_restart_label"));
				success = false;
				break;
		}
		// Every non-success value, including ones without a case above, is reported to analytics
		// by its enum name together with DIContainer.Player.
		if (serverError != SharedDataBaseObject.NetworkError.Success)
			DIContainer.GetAnalyticsHelper().TrackServerError(serverError.ToString(), DIContainer.Player);
		return success;
	}

	/// <summary>
	/// Maps an error to a success flag with no UI and no tracking. Only Success, TryAgain and
	/// Critical are accepted; any other value throws ArgumentOutOfRangeException.
	/// </summary>
	public static bool GetServerErrors(SharedDataBaseObject.NetworkError serverError)
	{
		bool success;
		switch (serverError)
		{
			case PELVAVIO.Shared.vLatest.SharedDataObjects.SharedDataBaseObject.NetworkError.Success:
				success = true;
				break;
			case PELVAVIO.Shared.vLatest.SharedDataObjects.SharedDataBaseObject.NetworkError.TryAgain:
				success = false;
				break;
			case PELVAVIO.Shared.vLatest.SharedDataObjects.SharedDataBaseObject.NetworkError.Critical:
				success = false;
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}
		return success;
	}

	private static HighLevelXmppChat m_chat;

	public static HighLevelXmppChat Chat
	{
		get
		{
			// Created on first read with the shared logger and false as its second argument, then
			// cached in m_chat.
			return m_chat ?? (m_chat = new HighLevelXmppChat(DIContainer.Logger, false));
		}
	}

	public static ILoginResult LoginResult { get; set; }

	private static AnalyticsHelper m_analyticsHelper;

	public static AnalyticsHelper AnalyticsHelper
	{
		// Building the analytics helper also forces creation of the inventory and loot services in
		// DIContainerLogic.
		get { return m_analyticsHelper ?? (m_analyticsHelper = new AnalyticsHelper(DIContainer.GetAnalyticsSystem(false, true), DIContainerLogic.InventoryService, DIContainerLogic.LootService, DIContainerBalancing.GlobalGamePlayValuesProvider, DIContainerBalancing.Balancing)); }
	}
}

/// <summary>
/// Reports connectivity by requesting one fixed endpoint and treating only a 204 status as a
/// working connection.
/// </summary>
public class GoogleInternetConnectionChecker : IInternetConnectionChecker
{
	public const string GoogleUrl = "http://clients3.google.com/generate_204";

	private const int ConnectionSuccessStatusCode = 204;

	private readonly IChWebRequestFactory m_webRequestFactory;

	public GoogleInternetConnectionChecker(IChWebRequestFactory webRequestFactory)
	{
		m_webRequestFactory = webRequestFactory;
	}

	public void CheckInternetConnection(Action<bool> isAvailableCallback)
	{
		// A null callback is replaced with a no-op so the response handler can invoke it without a
		// null check.
		isAvailableCallback = isAvailableCallback ?? ((_) => { });

		// NOTE fast because:
		// we have stable connection to the requested URL and we need a timeouts (otherwise web request could run forever)
		var webRequest = m_webRequestFactory.Create(GoogleUrl, default(HttpMethods), new Dictionary<string, string>(), null,
			(request) => { var response = request.Response; bool success = (response.StatusCode == ConnectionSuccessStatusCode); isAvailableCallback(success); },
			TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(10), true, null);
		// The request is started as soon as it is built. The callback later runs from the response
		// handler with true only when the status code equals 204.
		webRequest.Start();
	}
}

/// <summary>
/// Every ILogger member here has an empty body and IsDebugEnabled returns false, so anything logged
/// through it is dropped.
/// </summary>
class NullLoggerImpl : ILogger
{
	public void Debug(object message)
	{
	}

	public void Debug(object message, Exception exception)
	{
	}

	public void DebugFormat(string format, params object[] args)
	{
	}

	public void ForceLog(Type tag, string msg)
	{
	}

	public void Log(Type tag, string msg)
	{
	}

	public void Log(object msg)
	{
	}

	public void Log(string tag, string msg)
	{
	}

	public void Log(string tag, string msg, string hexColor)
	{
	}

	public void Log(Type tag, string msg, LogPlatform platform)
	{
	}

	public void Log(string tag, string msg, LogPlatform platform)
	{
	}

	public void Log(Type tag, string message, params object[] args)
	{
	}

	public void Error(object msg)
	{
	}

	public void Error(Type tag, string msg)
	{
	}

	public void Error(string tag, string msg)
	{
	}

	public void Error(object message, Exception exception)
	{
	}

	public void ErrorFormat(string format, params object[] args)
	{
	}

	public void Error(Type tag, string msg, LogPlatform platform)
	{
	}

	public void Error(string tag, string msg, LogPlatform platform)
	{
	}

	public void Error(Type tag, string message, params object[] args)
	{
	}

	public void ForceWarn(Type tag, string msg)
	{
	}

	public void Warn(Type tag, string message, params object[] args)
	{
	}

	public void Warn(Type tag, string msg, LogPlatform platform)
	{
	}

	public void Warn(string tag, string msg, LogPlatform platform)
	{
	}

	public void Warn(Type tag, string msg)
	{
	}

	public void Warn(string tag, string msg)
	{
	}

	public void Warn(object msg)
	{
	}

	public void Warn(object message, Exception exception)
	{
	}

	public void WarnFormat(string format, params object[] args)
	{
	}

	public void Fatal(object message)
	{
	}

	public void Fatal(object message, Exception exception)
	{
	}

	public void FatalFormat(string format, params object[] args)
	{
	}

	public void Info(object message)
	{
	}

	public void Info(object message, Exception exception)
	{
	}

	public void InfoFormat(string format, params object[] args)
	{
	}

	public bool IsDebugEnabled { get { return false; } }
}
