/*
 * Queues toast messages and plays them one at a time through a single animated canvas. When the
 * element starts showing, the next message is dequeued and its type fires the animator trigger of
 * the same name. Every child BaseUIToast then gets the parameters, and each acts only on its own
 * type. Once shown, a coroutine hides the element after the "Delay" parameter or the default
 * length. When hidden, the element asks UIRoot to show it again while messages remain, so the
 * queue drains in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Bellanor.UI;

namespace Chimera.UI
{
    public class ToastMessageInfo
    {
        public string m_MessageType;
        public Dictionary<string, string> m_ParameterList = new Dictionary<string, string>();

        /// <summary>
        /// Two messages are equal when their types match and their parameter dictionaries hold the
        /// same keys with the same values; two null dictionaries count as equal, one null and one
        /// non-null do not.
        /// </summary>
        public override bool Equals(object obj)
        {
            ToastMessageInfo thing = obj as ToastMessageInfo;

            if (thing == null)
            {
                return false;
            }

            if (m_ParameterList == null || thing.m_ParameterList == null)
            {
                return m_ParameterList == thing.m_ParameterList && thing.m_MessageType == m_MessageType;
            }

            if(m_ParameterList.Count != thing.m_ParameterList.Count)
            {
                return false;
            }

            foreach(var item in m_ParameterList)
            {
                if(!thing.m_ParameterList.ContainsKey(item.Key))
                {
                    return false;
                }

                if(thing.m_ParameterList[item.Key] != item.Value)
                {
                    return false;
                }
            }

            if(thing.m_MessageType != m_MessageType)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(Canvas))]
    public class UIToastsElement : BaseUIElement
    {
        private UIRoot m_uiRoot;
        
		[SerializeField]
		private List<GameObject> m_contextSensitiveGameObjects = new List<GameObject>();
        [SerializeField]
        private float m_defaultShowLength = 3.5f;

        /// <summary>
        /// Message currently displayed; null when the queue was empty at show time, which makes
        /// OnShown return without scheduling a hide.
        /// </summary>
        private ToastMessageInfo m_toastMessage;
        private Queue<ToastMessageInfo> m_messageQueue = new Queue<ToastMessageInfo>();
        private List<BaseUIToast> m_toastsElements = new List<BaseUIToast>();

        protected override void Awake()
        {
            base.Awake();

            m_uiRoot = GameObject.FindObjectOfType<UIRoot>();

            m_toastsElements.Clear();

            // Inactive children are included, so toast views that are currently hidden still
            // receive content.
            BaseUIToast[] moreElements = GetComponentsInChildren<BaseUIToast>(true);
            foreach(var toast in moreElements)
            {
                m_toastsElements.Add(toast);
            }

            // Places the canvas at the depth UIRoot assigns to its sorting layer, so a UIRoot must
            // exist in the scene when Awake runs.
            m_Canvas.planeDistance = m_uiRoot.GetZValueBySortingLayer(m_Canvas.sortingLayerName);
        }

        public void AddMessageToQueue( string substate, Dictionary<string, string> parameters)
        {
            var newToastMessage = new ToastMessageInfo()
            {
                m_MessageType = substate,
                m_ParameterList = parameters
            };
            // Only the front (oldest) entry is compared: with A then B queued, adding another B
            // still enqueues it.
            if (m_messageQueue.Count > 0 && m_messageQueue.Peek().Equals( newToastMessage) )
            {
                return;
            }
            m_messageQueue.Enqueue( newToastMessage );
        }

        public override void OnStartShow(string substate)
        {
            foreach(var conGO in m_contextSensitiveGameObjects)
            {
                conGO.SetActive(false);
            }
            ManualSetSubstate();
       }

        private void ManualSetSubstate()
        {
            // Cleared first so a stale message is not reused when the queue is empty.
            m_toastMessage = null;
            if (m_messageQueue.Count <= 0)
            {
                return;
            }

            m_toastMessage = m_messageQueue.Dequeue();
            if (m_toastMessage == null)
            {
                return;
            }

            m_Animator.SetTrigger(m_toastMessage.m_MessageType);

            // this is "evil", but prevents a one-frame issue where the old animation would be shown for a frame after the trigger was set 
            m_Animator.Update(0);

            // Cleared right after the forced evaluation so the trigger cannot stay set and fire
            // again on a later frame.
            m_Animator.ResetTrigger(m_toastMessage.m_MessageType);

            foreach (var toast in m_toastsElements)
            {
                toast.SetToastContent(m_toastMessage.m_MessageType, m_toastMessage.m_ParameterList);
            }
        }

        protected override void SetSubstate(string substate, bool set)
        {
        }

        public override void OnShown(string substate)
        {
            // Starts at the default; a present "Delay" overwrites it, and an unparseable value
            // becomes 0, so for example "abc" gives 0 and hides the toast at once.
            float number = m_defaultShowLength;
            if(m_toastMessage == null)
            {
                return;
            }

            if(m_toastMessage.m_ParameterList != null && m_toastMessage.m_ParameterList.ContainsKey("Delay"))
            {
                float.TryParse(m_toastMessage.m_ParameterList["Delay"], out number);
            }
            if(m_toastMessage != null && number > 0)
            {
                // Stopping earlier coroutines keeps a pending hide from a previous message from
                // cutting this one short.
                StopAllCoroutines();
                StartCoroutine(DelayedHide(substate, number));
            }
            else
            {
                HideUIElementAgain(substate);
            }
        }

        private void HideUIElementAgain(string substate)
        {
            // The hide name is the GameObject name, plus "." and the substate when one is given,
            // e.g. "Toasts" with substate "Reward" gives "Toasts.Reward".
            if (string.IsNullOrEmpty(substate))
            {
                m_uiRoot.HideUIElement(gameObject.name);
            }
            else
            {
                m_uiRoot.HideUIElement(gameObject.name + "." + substate);
            }
        }

        private System.Collections.IEnumerator DelayedHide(string substate, float delay)
        {
            yield return new WaitForSeconds(delay);
            HideUIElementAgain(substate);
        }

        public override void OnHidden(string substate)
        {
            // Reopens the element while messages remain; the next show dequeues the following
            // message, one toast per show cycle.
            if(m_messageQueue.Count > 0)
            {
                m_uiRoot.ShowUIElement(gameObject.name);
            }
        }

        public override bool AlwaysShow
        {
            get { return true; }
        }
    }
}
