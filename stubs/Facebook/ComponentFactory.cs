// Stands in for the social SDK (Facebook.Unity): finds or adds the SDK's components on the SDK's own object.
using UnityEngine;

namespace Facebook.Unity
{
    public static class ComponentFactory
    {
        public const string GameObjectName = "UnityFacebookSDKPlugin";

        public enum IfNotExist
        {
            AddNew,
            ReturnNull
        }

        private static GameObject s_facebookGameObject;

        /// <summary>The component T on the SDK's object (made on first use, kept across scenes); added when missing and AddNew is asked.</summary>
        public static T GetComponent<T>(IfNotExist ifNotExist = IfNotExist.AddNew) where T : MonoBehaviour
        {
            if (s_facebookGameObject == null)
            {
                s_facebookGameObject = new GameObject(GameObjectName);
                Object.DontDestroyOnLoad(s_facebookGameObject);
            }
            T component = s_facebookGameObject.GetComponent<T>();
            if (component == null && ifNotExist == IfNotExist.AddNew)
            {
                component = s_facebookGameObject.AddComponent<T>();
            }
            return component;
        }
    }
}
