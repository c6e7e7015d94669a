/*
 * Lazily builds and caches process-wide static Hatch services: an identity session, a payment
 * service, an access-token retriever and an ads manager. The session is the hub. The payment
 * service is created only once a session exists. The token retriever is constructed with whatever
 * ServiceSession returns and is hooked to the cron job invoker's low-frequency and app-resumed
 * events. DisposeAllServices tears the services down in a fixed order: ads manager, then payment
 * service, then session.
 */
using System;
using Assets.Scripts.Infrastructure.Hatch;
using Chimera.Library.Components.DotNet;
using JetBrains.Annotations;
using Rcs;
using UnityEngine;
using Application = Rcs.Application;

[UsedImplicitly]
public class DIContainerHatch
{
	private static SkynestPaymentService m_paymentService;
	/// <summary>
	/// Set to true when session initialization throws. From then on ServiceSession returns null
	/// without retrying, and assigning the property does not clear this flag.
	/// </summary>
	private static bool serviceNotFound;

	private static Session m_session = null;

	public static event Action OnLoginSuccess;

	public static SkynestPaymentService PaymentService
	{
		get
		{
			// Stays null until a session has been stored in m_session, so reading this before
			// ServiceSession has run yields no payment service.
			if (m_paymentService == null && m_session != null)
			{
				m_paymentService = new SkynestPaymentService();
			}
			return m_paymentService;
		}
		set
		{
			m_paymentService = value;
		}
	}

	public static void RegisterLoginSuccess()
	{
		// The null check makes raising the event with no subscribers a no-op instead of a
		// NullReferenceException.
		if (OnLoginSuccess != null)
		{
			OnLoginSuccess();
		}
	}

	public static Session ServiceSession
	{
		get
		{
			if (serviceNotFound)
			{
				return null;
			}
			try
			{
				// The first successful read runs SDK initialization and session construction once.
				// Later reads return the cached session without touching the SDK again.
				if (m_session == null)
				{
					DebugLog.Log(typeof(DIContainerHatch), "Init");
					DebugLog.Log(typeof(DIContainerHatch), "ConnectToCytavikId. Initializing RCSSDK...");
					RCSSDK.Initialize("com.cytavik", "TNT");
					DebugLog.Log(typeof(DIContainerHatch), "Creating new IdentitySessionParameters...");
					var sessionParameters = new IdentitySessionParameters();
					sessionParameters.DistributionChannel = "GooglePlay";
					sessionParameters.DistributionChannel = sessionParameters.DistributionChannel.ToLower();
					sessionParameters.ServerUrl = Application.ServerProduction;
					DebugLog.Log(typeof(DIContainerHatch), "Init: Server Endpoint = " + sessionParameters.ServerUrl);
					sessionParameters.ClientVersion = VersionNumberDisplay.ShortVersionString;
					sessionParameters.BuildId = "0";
					DebugLog.Log(typeof(DIContainerHatch), "Setting clientVersion to \"" + sessionParameters.ClientVersion + "\"");
					sessionParameters.ClientId = "YOUR_CLIENT_ID";
					sessionParameters.ClientSecret = "YOUR_CLIENT_SECRET";
					m_session = new Session(sessionParameters);

					// Always disable internal Hatch logger
					DebugLog.Log(typeof(DIContainerHatch), "Init - setting internal logger");
					Application.DisableInternalLogger();
					DebugLog.Log(typeof(DIContainerHatch), "Initialization successful: " + (m_session != null));
				}
				return m_session;
			}
			catch (Exception exception)
			{
				serviceNotFound = true;
				DebugLog.Error(typeof(DIContainerHatch), "Exception occured: " + exception.InnerException);
				return null;
			}
		}
		set
		{
			m_session = value;
		}
	}

	private static HatchTokenRetriever m_hatchTokenRetriever;

	public static HatchTokenRetriever HatchTokenRetriever
	{
		get
		{
			if (m_hatchTokenRetriever == null)
			{
				// The retriever receives the current ServiceSession, which is null if
				// initialization failed, together with a 25-minute span and the shared logger.
				m_hatchTokenRetriever = new HatchTokenRetriever(ServiceSession, TimeSpan.FromMinutes(25), DIContainer.Logger);
				DIContainer.CronJobInvoker.LowFrequencyJob.AddListener(m_hatchTokenRetriever.Update);
				DIContainer.CronJobInvoker.AppResumed.AddListener(m_hatchTokenRetriever.UpdateAccessTokenNow);
			}
			return m_hatchTokenRetriever;
		}
		set
		{
			// Listeners are detached only when clearing to null. Assigning a non-null retriever
			// does not attach its Update or UpdateAccessTokenNow.
			if (value == null && m_hatchTokenRetriever != null)
			{
				DIContainer.CronJobInvoker.LowFrequencyJob.RemoveListener(m_hatchTokenRetriever.Update);
				DIContainer.CronJobInvoker.AppResumed.RemoveListener(m_hatchTokenRetriever.UpdateAccessTokenNow);
			}
			m_hatchTokenRetriever = value;
		}
	}

	private static HatchAdsManager m_hatchAdsManager;

	public static HatchAdsManager HatchAdsManager
	{
		get
		{
			if (m_hatchAdsManager == null)
			{
				// The scene is searched only while the field is null, so a manager that is not
				// found is searched for again on every read.
				m_hatchAdsManager = UnityEngine.Object.FindObjectOfType<HatchAdsManager>();
			}
			return m_hatchAdsManager;
		}
	}

	internal static void DisposeAllServices()
	{
		if (HatchAdsManager != null)
		{
			HatchAdsManager.Dispose();
		}

		if (PaymentService != null)
		{
			PaymentService.Dispose();
		}

		if (ServiceSession != null)
		{
			ServiceSession.Dispose();
		}
	}
}
