/*
 * Chat entry that shows a flocker's picture and rarity stars, found in balancing data by the
 * message's avatar id. Clicking the avatar opens the FlockerDetails UI state with that data, turns
 * the chat's phone toggle off and adds ReopenChat to the details child's RemoveFinished event.
 * When that event fires, ReopenChat turns the toggle back on and removes itself, so each click
 * adds one listener that is used once.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;
using UnityEngine.UI;
using Bellanor.UI;
using Chimera.UI;
using UnityEngine.Events;
using Image = UnityEngine.UI.Image;

    public class FlockerChatMessage : ChatMessage{

        [SerializeField] Image m_flockerImage;
        [SerializeField] Transform m_flockerRarity;
        
        private PELVAVIO.Shared.vLatest.BalancingData.FlockerBalancingData m_flockerBalancing;

        public override void SetModel(ChatMessageStructure message, bool self){
            base.SetModel(message, self);

            var flocker = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingData(m_model.avatar);
            // When no balancing data matches the avatar id, the image, the stars and
            // m_flockerBalancing keep their previous values.
            if (flocker == null){
                return;
            }
            
            m_flockerBalancing = flocker;
            SetFlockerImage(flocker.AssetBaseId);
            SetFlockerStars(flocker.RarityStars);
        }

        public void SetFlockerImage(string assetId){
		    // Looks the sprite up by asset id in the "AssetProviderSprites" provider, and if
		    // nothing is found it logs an error and leaves the image unchanged.
		    var m_sprite = (Sprite)DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(assetId);
			if(m_sprite == null){
				DebugLog.Error("PlayerIcon: Unable to load internal avatar: " + DIContainer.Player.SocialEnvironment.Data.InternalAvatarName);
				return;
			}

			if (m_flockerImage == null){
                return;
            }
            
            m_flockerImage.sprite = m_sprite;
        }

        public void SetFlockerStars(int amount){
            // For example, an amount of 3 with 5 star children shows the first three and hides the
            // last two, and an amount above the child count shows all of them.
            for(int i = 0; i < m_flockerRarity.childCount; i++){
                m_flockerRarity.GetChild(i).gameObject.SetActive((i < amount));
            }
        }

        public override void OnAvatarClicked(){
            var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            var flockerDetails = uiRoot.GetUiChildForState("FlockerDetails");
            uiRoot.AddUiState("FlockerDetails", "");

            var flockerDetailsUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<FlockerDetailsUI>();
            // Passes the data stored by SetModel, which is null if no balancing entry was found
            // for this message.
            flockerDetailsUI.SetData(m_flockerBalancing);

            flockerDetails.RemoveFinished.AddListener(ReopenChat);

            var chatUi = uiRoot.GetUIElementForState("Chat") as ChatUIElement;
            if (chatUi != null){
                var toggle = chatUi.PhoneButtonAnimator.GetComponent<AnimatedToggle>();
                if (toggle != null){
                    toggle.isOn = false;
                }
            }
        }

        /// <summary>
        /// Each lookup is null-checked, so a missing UIRoot, chat element, toggle or details child
        /// only skips that step.
        /// </summary>
        void ReopenChat(){
            var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            if (uiRoot != null){
                var chatUi = uiRoot.GetUIElementForState("Chat") as ChatUIElement;
                if (chatUi != null){
                    var toggle = chatUi.PhoneButtonAnimator.GetComponent<AnimatedToggle>();
                    if (toggle != null){
                        toggle.isOn = true;
                    }
                }

                var flockerDetails = uiRoot.GetUiChildForState("FlockerDetails");
                if (flockerDetails != null){
                    flockerDetails.RemoveFinished.RemoveListener(ReopenChat);
                }
            }
        }
    }
