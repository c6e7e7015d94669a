/*
 * Supplies the Facebook game object for Canvas builds: finds or adds a CanvasFacebookGameObject
 * component and gives it a CanvasFacebook instance on first access.
 */
namespace Facebook.Unity.Canvas
{
    using Facebook.Unity;
    using UnityEngine;

    internal class CanvasFacebookLoader : FB.CompiledFacebookLoader
    {
        protected override FacebookGameObject FBGameObject
        {
            get
            {
                CanvasFacebookGameObject component = ComponentFactory.GetComponent<CanvasFacebookGameObject>(ComponentFactory.IfNotExist.AddNew);
                // Later reads keep the existing instance instead of replacing it.
                if (component.Facebook == null)
                {
                    component.Facebook = new CanvasFacebook();
                }
                return component;
            }
        }
    }
}
