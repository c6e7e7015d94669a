using UnityEngine;

namespace Chimera.UI
{
    /// <summary>
    /// Disables UI object (KEEP IN MIND THAT IT WILL STILL BE UPDATING) used for easier access
    /// </summary>
    public class BaseUIDisabler : MonoBehaviour
    {
        /// <summary>
        /// The base behaviour toggles the whole GameObject. Subclasses override this.
        /// </summary>
        public virtual void EnableUI(bool enable)
        {
            this.gameObject.SetActive(enable);
        }
    }
}
