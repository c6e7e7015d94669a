/*
 * Defines the base for item visuals. Subclasses supply SetItem, ResolveCollection and GetItem, and
 * this class offers ways to start collection at once, after a fixed delay, or by the item's own
 * rules.
 */
using UnityEngine;
using UnityEngine.Events;

using System.Collections;


namespace PELVAVIO.Client.Loot
{
	public abstract class BaseItemAsset : MonoBehaviour
	{
		public UnityEvent OnFinishedCollection;
		/// <summary>
		/// Set by FinalizeCollection; subclasses such as the map display check it so that
		/// collection runs only once.
		/// </summary>
		protected bool m_resolved = false;
		public abstract BaseItemAsset SetItem (PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData item);
		public abstract IEnumerator ResolveCollection ();
		public abstract PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData GetItem ();

		public void InvokeResolveCollection()
		{
			// Started by name, so a subclass can stop it with the same string.
			StartCoroutine ("ResolveCollection");
		}

		public virtual void OnDestroy ()
		{
			// Listeners fire when the object is destroyed and are then removed, so they cannot
			// fire again.
			if (OnFinishedCollection != null) 
			{
				OnFinishedCollection.Invoke ();		
				OnFinishedCollection.RemoveAllListeners ();
			}
		}

		public IEnumerator ResolveCollectionDelayed (float delay)
		{
			yield return new WaitForSeconds (delay);
			yield return StartCoroutine (ResolveCollection ());
		}

		public virtual IEnumerator ResolveCollectionDelayedManagedByItem ()
		{
			yield return StartCoroutine (ResolveCollection ());
		}

        public virtual void OnClicked ()
        {

        }

		public virtual void InstantResolveCollection ()
		{
			Destroy (gameObject);
		}

        public virtual void FinalizeCollection()
        {
            m_resolved = true;
        }
	}
}
