/*
 * Shows an inventory item in the UI as an icon with an amount label. SetItem looks up the sprite,
 * first under the IconPlacementHandler's adjusted name and then under the plain asset name; it
 * returns null when neither is found. TriggerCollection picks the camera and canvas scale and then
 * runs ResolveCollection. For an animator flagged IsCurrency, that coroutine tweens the display
 * toward the matching currencies display entry. Otherwise it only fires Collect, unless
 * m_forceTriggerClaim is set. After a tween made with the UI camera, the Collection screen's
 * achievements refresh one second later.
 */
using System.Collections;
using Chimera.Library.Components;
using Chimera.Library.Components.Interfaces;
using Chimera.UI;
using TMPro;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;
using Bellanor.UI;

namespace PELVAVIO.Client.Loot
{
	public class BasicUIItemDisplay : BaseItemAsset
	{
		[SerializeField]
		private Image m_image;

		[SerializeField]
		private TextMeshProUGUI m_text;

		private Animator m_animator;
		private Camera m_UICam;
		private Camera m_sceneCam;
        public bool m_forceTriggerClaim;

		private IInventoryItemSharedGameData m_item;

		private bool m_useUICamera = true;
		private float m_canvasScale = 1;

		public override BaseItemAsset SetItem(IInventoryItemSharedGameData item)
		{
			m_item = item;

			m_UICam = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();

			m_animator = GetComponent<Animator>();
			var iconPlacementHandler = GetComponent<IconPlacementHandler>();

			Sprite icon = null;
			if (iconPlacementHandler != null)
			{
				icon = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(iconPlacementHandler.GetIconNameAdjustments(item.ItemAssetName)) as Sprite;
			}

			if (icon == null)
			{
				icon = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(item.ItemAssetName) as Sprite;
			}

			if (icon == null)
			{
				DebugLog.Error(GetType(), $"Asset {item.ItemAssetName} not found in item sprites!");
				return null;
			}

			if (iconPlacementHandler != null)
			{
				iconPlacementHandler.SetIcon(icon, m_image);
			}
			else
			{
				m_image.sprite = icon;
			}

			// Values below 1 leave the label empty. Larger values are shown in the
			// NumberFormatProvider's resource format.
			if (item.ItemData.Value >= 1)
			{
				m_text.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(item.ItemData.Value);
			}
			else
			{
				m_text.text = string.Empty;
			}

			return this;
		}

		/// <summary>
		/// m_useUICamera is true until this runs; callers that skip the argument switch it to the
		/// main camera.
		/// </summary>
		public void TriggerCollection(bool useUICamera = false, float canvasScale = 1f)
		{
			m_useUICamera = useUICamera;
			m_canvasScale = canvasScale;
            DebugLog.Error("Triggering collection");
			StartCoroutine(ResolveCollection());
		}

		public override IEnumerator ResolveCollection()
		{
			// The camera is looked up only while m_sceneCam is null, so the first lookup stays
			// cached for later calls with either flag.
			if (m_useUICamera)
			{
				if (m_sceneCam == null)
				{
					var mainCam = GameObject.FindGameObjectWithTag("UICamera");
					if (mainCam)
						m_sceneCam = mainCam.GetComponent<Camera>();
				}
			}
			else
			{
				if (m_sceneCam == null)
				{
					var mainCam = GameObject.FindGameObjectWithTag("MainCamera");
					if (mainCam)
						m_sceneCam = mainCam.GetComponent<Camera>();
				}
			}

			if (m_animator)
			{
				if (m_animator.GetBool("IsCurrency"))
				{
					BaseUIElement currencyBaseUIElement = (MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>() as UIRoot).GetUIElementForState("CurrenciesDisplay");
					UICurrenciesElement currenciesElement = currencyBaseUIElement.GetComponent<UICurrenciesElement>();
					GameObject floatingRewardRoot = currenciesElement.GetValueObjectForSubstate(m_item.ItemBalancing.NameId);
					m_animator.SetTrigger("Collect");

					// The tween runs once per child transform, each awaited in turn and each on
					// this object's RectTransform. With no children, no tween runs.
					foreach (Transform t in gameObject.transform)
					{
						var rectTrans = GetComponent<RectTransform>();
						yield return StartCoroutine(StartTweenDelayed(rectTrans, floatingRewardRoot.GetComponent<RectTransform>()));
					}
				}
				else
				{
                    // With m_forceTriggerClaim set, the Collect trigger is left to other code.
                    if (!m_forceTriggerClaim)
                    {
					    m_animator.SetTrigger("Collect");
                    }
				}
			}
		}

		/// <summary>
		/// Opens QuestDetails, finishes its claim, plays Collect and clears the server-request
		/// flag.
		/// </summary>
		private void FinishCollectionQuest() {
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().AddUiState("QuestDetails", string.Empty, MenuAnimationTransition.None);
			UIChild child = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().GetUiChildForState("QuestDetails");
			QuestDetailsUI questDetails = child.GetComponent<QuestDetailsUI>();
			questDetails.FinishClaim();
			m_animator.SetTrigger("Collect");
			DIContainerWeb.IsRequestRunningOnServer = false;
		}

		private void FinishCollectionAchievement()
		{
			m_animator.SetTrigger("Collect");
			StartCoroutine(DelayAchievementRefresh());
		}

		private IEnumerator DelayAchievementRefresh()
		{
			// After one second the achievement list is reloaded, but only if the Collection UI
			// child and its AchievementUI exist.
			yield return new WaitForSeconds(1);
            var child = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().GetUiChildForState("Collection");
            if (child != null)
            {
				CollectionUI collection = child.GetComponent<CollectionUI>();
				if(collection != null && collection.AchievementUI != null)
				{
					collection.AchievementUI.SetData();
				}
            }
        }

		private IEnumerator StartTweenDelayed(RectTransform from, RectTransform to)
		{
			//transform pos into UI space
			Vector3 vFrom = m_sceneCam.WorldToScreenPoint(from.position);
			// Screen positions are recentred on the screen middle and divided by the canvas scale.
			// On a 1920x1080 screen at scale 2, point (1440, 540) becomes (240, 0).
			vFrom = new Vector3(vFrom.x - (Screen.width / 2f), vFrom.y - (Screen.height / 2f), 0) / m_canvasScale;
			vFrom.z = from.position.z;

			Vector3 vTo = m_sceneCam.WorldToScreenPoint(to.position);
			vTo = new Vector3(vTo.x - (Screen.width / 2f), vTo.y - (Screen.height / 2f), 0) / m_canvasScale;
			vTo.z = from.position.z;

			var tween = from.gameObject.GetComponent<CHMotionTween>();

			tween.m_StartTransform = from;
			tween.m_StartOffset = Vector3.zero;
			tween.m_Timing = CHMotionTween.TimingTypes.Duration;

			// With no end transform, the tween ends at the start plus this offset, scaled by the
			// display's lossy scale on x and y.
			Vector3 difference = vTo - vFrom;
			difference.x *= from.lossyScale.x;
			difference.y *= from.lossyScale.y;
			tween.m_EndTransform = null;
			tween.m_EndOffset = difference;

			tween.Play();

			while (tween.IsPlaying == true)
			{
				yield return null;
			}
			if (m_useUICamera)
			{
				FinishCollectionAchievement();
			}
		}

		public override IInventoryItemSharedGameData GetItem()
		{
			return m_item;
		}
	}
}
