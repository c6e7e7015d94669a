using System.Collections;
using System.Collections.Generic;

using Bellanor.UI;

using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;

using UnityEngine;


namespace Bellanor.UI{
    /// <summary>
    /// Chat panel: keeps up to m_messageLimit lines per channel, shows one preview at a time of
    /// unread lines, and sends keyboard input to the room of the active tab.
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    [RequireComponent(typeof(Animator))]
    public class ChatUIElement : BaseUIElement{
        public bool IsChatOpen{
            get{
                return m_chatOpen;
            }
        }
        public Animator ChatWindowAnimator{
            get{
                return m_chatWindowAnimator;
            }
        }
        public Animator PhoneButtonAnimator{
            get{
                return m_phoneButton;
            }
        }

        public TextMeshProUGUI m_messageFieldText;
        public GameObject m_globalMessageRoot;
        public GameObject m_clanMessageRoot;
        public GameObject m_phoneMessageRoot;
        public AnimatedToggle m_WindowToggle;

        /// <summary>
        /// Hidden while there is no player or while the "item_unlock_lock_mapui" item count is
        /// above zero.
        /// </summary>
        public override bool IsShowAllowed{
            get{
                if (DIContainer.Player == null || DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory,"item_unlock_lock_mapui") > 0) {
                    return false;
                }
				return true;
			}
        }

		private TouchScreenKeyboard m_keyboard;

        /// <summary>
        /// Countdown in seconds for the current preview; reset to m_newMessageDisplayTime for each
        /// new preview.
        /// </summary>
        private float m_newMessageDisplayTimeCur = 0.0f;
        private float m_newMessageQueryTimeCur = 0.0f;

        private Queue<ChatMessage> m_globalMessages = new Queue<ChatMessage>();
        private Queue<ChatMessage> m_clanMessages = new Queue<ChatMessage>();
        private List<ChatMessageStructure> m_pendingMessages = new List<ChatMessageStructure>();

        private bool m_chatOpen = false;

        /// <summary>
        /// Fallback values; the three limits are replaced from balancing in Awake and keep these
        /// values only if the lookup fails.
        /// </summary>
        private int m_messageLimit = 5;
        private float m_newMessageDisplayTime = 5.0f;
        private float m_newMessageQueryTime = 15.0f;
        private float m_messageFadeTime = 1.0f;
        private int m_characterLimitMessage = 256;
        private int m_characterLimitPreview = 40;
        
    	GameObject m_uiEventSystem = null;

        // Inspector Setup references.
        [SerializeField] private Animator m_chatWindowAnimator = null;
        [SerializeField] private AnimatedToggle m_globalToggle = null;
        [SerializeField] private AnimatedToggle m_buttonToggle = null;
        [SerializeField] private GameObject m_footer = null;
        private GameObject m_noClanButton = null;
        [SerializeField] private GameObject m_noClanPrefab = null;
        private GameObject m_currentPreview = null;

        [SerializeField] private GameObject m_chatMessagePrefab = null;
        [SerializeField] private GameObject m_chatMessageSelfPrefab = null;
        [SerializeField] private GameObject m_chatMessageFlockerPrefab = null;
        [SerializeField] private GameObject m_chatMessageEventPrefab = null;
        [SerializeField] private GameObject m_chatPreviewEvent = null;
        [SerializeField] private GameObject m_chatPreviewFlocker = null;
        [SerializeField] private GameObject m_chatPreviewPlayer = null;

        [SerializeField] private Animator m_phoneButton = null;
        
    	private bool m_isTouchEnabled = true;

        protected override void Awake(){
            base.Awake();

            m_newMessageQueryTimeCur = m_newMessageQueryTime;
            m_newMessageDisplayTimeCur = m_newMessageDisplayTime;

            MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);

            if (DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("chat_message_limit_display",out m_messageLimit) == false){
                DebugLog.Error("ChatUIElement: Unable to get the chat_message_limit_display from balancing!");
            }

            if (DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("chat_character_limit_message", out m_characterLimitMessage) == false){
                DebugLog.Error("ChatUIElement: Unable to get the chat_character_limit_message from balancing!");
            }
            
            if (DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("chat_character_limit_preview", out m_characterLimitPreview) == false){
                DebugLog.Error("ChatUIElement: Unable to get the chat_character_limit_preview from balancing!");
            }

            m_uiEventSystem = GameObject.Find("UIEventSystem");
            if (m_uiEventSystem == null){
                DebugLog.Error(base.GetType(),"Unable to find the UIEventSystem");
            }
        }

        public void OnDisable(){
            m_buttonToggle.isOn = false;
        }

        /// <summary>
        /// This hides the base Update rather than overriding it, so the base refresh logic runs
        /// only through this explicit call.
        /// </summary>
        public void Update() {
            base.Update();
            CheckForNewMessages();

            if(m_keyboard == null){
                return;
            }
            
            if(m_keyboard.active){
            	MirrorKeyboardInput();
            }

            // done is checked before wasCanceled; input ends once either is seen, and touch input
            // is restored in both cases.
            if(m_keyboard.done){
                if(m_isTouchEnabled == false){
                	SetUIInteractState(true);
				}

                // An empty text returns here with m_keyboard still set, so nothing is sent.
                if(m_keyboard.text == string.Empty){
                    return;
                }

                // The target room follows the chat window animator's "State" layer, not the
                // toggle; the clan tab needs a current clan.
                if (m_chatWindowAnimator.GetCurrentAnimatorStateInfo(m_chatWindowAnimator.GetLayerIndex("State")).IsName("State_Clan")){
					DIContainerWeb.Chat.SendToChatRoom(DIContainer.Player.SocialEnvironment.CurrentClan.Data.ChatRoomName, m_keyboard.text);
				}
				else{
					DIContainerWeb.Chat.SendToChatRoom(DIContainerWeb.LoginResult.GlobalChatRoomName, m_keyboard.text);
				}
                m_keyboard = null; 
            }else if(m_keyboard.wasCanceled){
                if(m_isTouchEnabled == false){
                	SetUIInteractState(true);
				}

                m_keyboard = null;
            }
        }

        private void CheckForNewMessages(){
            m_newMessageQueryTimeCur -= Time.deltaTime;
            if(m_newMessageQueryTimeCur <= 0.0f){
                m_newMessageQueryTimeCur = m_newMessageQueryTime;
            }

            HandleMessagePreviews();
        }

        /// <summary>
        /// Previews run one at a time, oldest first, only while unread messages are pending.
        /// </summary>
        private void HandleMessagePreviews(){
            if(m_pendingMessages.Count == 0){
                return;
            }

            m_newMessageDisplayTimeCur -= Time.deltaTime;
            // Fires only in the frame the countdown crosses m_messageFadeTime, e.g. 5 s display
            // and 1 s fade starts the hide 4 s in.
            if(m_newMessageDisplayTimeCur <= m_messageFadeTime && m_newMessageDisplayTimeCur + Time.deltaTime >= m_messageFadeTime){
                var animator = m_currentPreview.GetComponent<Animator>();
                if (animator != null){
                    animator.SetTrigger("Hide");
                }
            }

            // A new preview is built only once the previous one is destroyed and the phone root is
            // empty.
            if (m_phoneMessageRoot.transform.childCount == 0){
                DisplayPreview(m_pendingMessages[0]);
            }

            if(m_newMessageDisplayTimeCur <= 0.0f){
                m_pendingMessages.RemoveAt(0);
                Destroy(m_currentPreview);
            }
        }

        public void OpenKeyboardInput() {
			TouchScreenKeyboard.hideInput = false;
            // Opening the keyboard turns off the event system and map camera until input is done
            // or canceled.
            m_keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false);
            SetUIInteractState(false);
        }
		
		/// <summary>
		/// Cuts the text to m_characterLimitMessage, e.g. 256, on each frame while the keyboard is
		/// active.
		/// </summary>
		public void MirrorKeyboardInput(){
			if(m_keyboard.text.Length > m_characterLimitMessage){
				m_keyboard.text = m_keyboard.text.Substring(0, m_characterLimitMessage);
			}

            // Text starting with "[gamenotification]" is wiped so players cannot type that prefix.
            if (m_keyboard.text.StartsWith("[gamenotification]")){
                m_keyboard.text = string.Empty;
            }
        }

        public void AddChatMessage(ChatMessageStructure messageObject){
            GameObject newMessage = null;

            // Global lines always use the flocker prefab, even the player's own; own clan lines
            // use the self prefab.
            if (messageObject.channel == ChatChannel.Global){
				newMessage = GameObject.Instantiate(m_chatMessageFlockerPrefab);
			}
			else if(messageObject.fromPlayer){
				newMessage = GameObject.Instantiate(m_chatMessageSelfPrefab);
            }
            else if(messageObject.channel == ChatChannel.Clan){
				newMessage = GameObject.Instantiate(m_chatMessagePrefab);
			}

            if(newMessage == null){
                return;
            }

			if(messageObject.channel == ChatChannel.Global){
				newMessage.transform.SetParent(m_globalMessageRoot.transform);
			}
			else{
				newMessage.transform.SetParent(m_clanMessageRoot.transform);
			}
            // Resets local transform after parenting, since SetParent keeps the world transform by
            // default.
            newMessage.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
            newMessage.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
            newMessage.transform.localRotation = Quaternion.identity;

            ChatMessage message = (ChatMessage)newMessage.GetComponent(typeof(ChatMessage));
            message.SetModel(messageObject, messageObject.fromPlayer);
			if(messageObject.channel == ChatChannel.Global){
				m_globalMessages.Enqueue(message);
                // Make sure we only store 
                if (m_globalMessages.Count > m_messageLimit){
                    ChatMessage oldMessage = m_globalMessages.Dequeue();
                    Destroy(oldMessage.gameObject);
                }
            }
			else{
				m_clanMessages.Enqueue(message);
                // Make sure we only store 
                if (m_clanMessages.Count > m_messageLimit){
                    ChatMessage oldMessage = m_clanMessages.Dequeue();
                    Destroy(oldMessage.gameObject);
                }
            }            
                
            Animator containerAnimator = newMessage.GetComponent<Animator>();
            containerAnimator.SetTrigger("Show");
        }

        /// <summary>
        /// Own messages never preview, and they still leave their entry in m_pendingMessages until
        /// the countdown ends.
        /// </summary>
        public void DisplayPreview(ChatMessageStructure messageObject){
            if(messageObject.fromPlayer){
                return;
            }

            GameObject newMessage = null;
			if(messageObject.channel == ChatChannel.Global){
				newMessage = GameObject.Instantiate(m_chatPreviewFlocker);
			}
			else{
				newMessage = GameObject.Instantiate(m_chatPreviewPlayer);
			}

            if(newMessage == null){
                return;
            }
            
            newMessage.transform.SetParent(m_phoneMessageRoot.transform);
            m_currentPreview = newMessage;

            string previewMessage = messageObject.message;

            newMessage.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
            newMessage.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
            newMessage.transform.localRotation = Quaternion.identity;
            
            RectTransform rectTransform = newMessage.GetComponent<RectTransform>();
            if(rectTransform){
                Vector2 offsetMin = rectTransform.offsetMin;
                // Left inset set to 0 so the preview spans the phone root from its left edge.
                offsetMin.x = 0;
                rectTransform.offsetMin = offsetMin;
            }

            ChatMessage message = (ChatMessage)newMessage.GetComponent(typeof(ChatMessage));
            message.SetModel(messageObject, messageObject.fromPlayer);
            message.SetMessage(previewMessage);

            Animator containerAnimator = newMessage.GetComponent<Animator>();
            containerAnimator.SetTrigger("Show");
            
            // Restarts the countdown so each preview gets the full display time.
            m_newMessageDisplayTimeCur = m_newMessageDisplayTime;

            if(m_phoneButton != null){
                m_phoneButton.SetTrigger("NewMessage");
            }
        }

        /// <summary>
        /// Every message goes to its list; only those arriving while the chat is closed are queued
        /// for preview.
        /// </summary>
        public void AddMessageToChatUI(ChatMessageStructure messageInstance){
            AddChatMessage(messageInstance);
            if (m_chatOpen == false){
                m_pendingMessages.Add(messageInstance);
            }
        }

        /// <summary>
        /// Opening drops the preview and every pending entry, since the messages are now visible in
        /// the window.
        /// </summary>
        public void ChatOpened(){
            Destroy(m_currentPreview);
            m_pendingMessages.Clear();
            
            m_chatOpen = true;
			if(m_globalToggle.isOn){
                m_chatWindowAnimator.SetTrigger("SetGlobal");
                if (m_footer != null){
                    m_footer.SetActive(false);
                }
                else{
                    Debug.LogError("m_footer - is null!!!");
                }
            }
			else{
                m_chatWindowAnimator.SetTrigger("SetClan");
                // The clan tab shows the input footer only when the player is in a clan.
                if (DIContainer.Player.SocialEnvironment.CurrentClan == null){
                    m_footer.SetActive(false);
                }
                else{
                    m_footer.SetActive(true);
                }
            }

            if (DIContainer.Player.SocialEnvironment.CurrentClan == null){
                CreateNoClanButton();
            }
            else if (m_noClanButton != null){
                Destroy(m_noClanButton);
            }

            // Updates all the messages in the chat once it has been opened. This is to make sure we don't show the previews for a period of time.
			foreach (Transform message in m_globalMessageRoot.transform) {
				Animator animator = ((GameObject)message.gameObject).GetComponent<Animator>();
				if(animator == null){
					continue;
				}
				animator.SetTrigger("Show");
			}

			foreach (Transform message in m_clanMessageRoot.transform) {
				Animator animator = ((GameObject)message.gameObject).GetComponent<Animator>();
				if(animator == null){
					continue;
				}
				animator.SetTrigger("Show");
			}
        }
        
        public void ChatClosed(){
            m_chatOpen = false;
        }

        /// <summary>
        /// Only global lines are updated; clan lines are not visited.
        /// </summary>
        public void UpdatePlayerMessages(){
            if (m_globalMessageRoot == null){
                return;
            }
            ChatMessage message = null;
            foreach (Transform messageObject in m_globalMessageRoot.transform){
                message = messageObject.GetComponent<ChatMessage>();
                if (message != null){
                    message.UpdateIfSelf();
                }
            }
        }

        /// <summary>
        /// Disables all UI input and map camera movement while the native keyboard is up;
        /// m_isTouchEnabled tracks the state for Update.
        /// </summary>
        private void SetUIInteractState(bool state){
            m_uiEventSystem.SetActive(state);
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapCameraController>().enabled = state;
            m_isTouchEnabled = state;
        }

        public void ChangeChatChannel(){
            if (m_globalToggle.isOn){
                m_footer.SetActive(false);
            }
            else{
                if (DIContainer.Player.SocialEnvironment.CurrentClan == null){
                    m_footer.SetActive(false);
                }
                else{
                    m_footer.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Only one no-clan button exists at a time; a second call returns early.
        /// </summary>
        public void CreateNoClanButton(){
            if (m_noClanButton != null){
                return;
            }

            if (m_noClanPrefab != null){
                m_noClanButton = GameObject.Instantiate(m_noClanPrefab);
            }
            else{
                Debug.LogError("m_noClanPrefab is null");
                return;
            }
            m_noClanButton.transform.SetParent(m_clanMessageRoot.transform);
            m_noClanButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_noClanButton.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            m_noClanButton.transform.localRotation = Quaternion.identity;
        }
        
        /// <summary>
        /// Removes every child of the clan root, the no-clan button included, but m_clanMessages
        /// still holds the removed entries.
        /// </summary>
        public void ClearClanMessages(){
            int childCount = m_clanMessageRoot.transform.childCount;
            // Counts down so child indices stay valid while destroying.
            while (childCount-- > 0){
                GameObject.Destroy(m_clanMessageRoot.transform.GetChild(childCount).gameObject);
            }
        }
    }
}
