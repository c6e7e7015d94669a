/*
 * Loads UI scenes additively and keeps one UILoadingInfo per scene whose state field records its
 * progress. After each load it finds the scene's root object by component type and name, moves it
 * under m_SceneRoot and turns its UI off through any BaseUIDisabler. Init starts the blocking
 * entries first at priority 100, then the plain StartLoading entries at priority 0. When a
 * MonoBehaviourRegistry instance exists, Init then yields each frame until every blocking entry
 * reads Loaded or NotLoaded. Unloading waits for Loaded, then either calls UIChild.Unload or
 * destroys the root, and marks the entry NotLoaded at the end of the frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Bellanor.UI;
using Object = UnityEngine.Object;

namespace Chimera.UI
{
	public class UILoader : MonoBehaviour
	{
		public Transform m_LoadingRoot;
		public Transform m_SceneRoot;
		
		/// <summary>
		/// Loads and unloads look entries up by m_LevelName, but GetLoadingInfo matches
		/// m_StateName. Every method changes the state of these shared entries in place.
		/// </summary>
		public List<UILoadingInfo> m_sceneLoadingInfos = new List<UILoadingInfo>();
		/// <summary>
		/// Filled by Init. It is emptied by CleanupBlockingScenes, or by HasBlockingLoadingScene
		/// once none of its entries is still Loading.
		/// </summary>
		private List<UILoadingInfo> m_blockingSceneLoadingInfos = new List<UILoadingInfo>();

		public void Start()
		{
		}

		public void InvokeInit()
		{
			StartCoroutine(Init());
		}

		
		public IEnumerator Init()
		{
			var loader = default(ContentLoader);
			if (MonoBehaviourRegistry.Instance != null)
			{
				loader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
			}
			var currentProgress = 0.0f;
			// Counts the entries, not scenes finished. For example, with 3 blocking entries of
			// which 2 are Loaded and 1 is Loading, FinishedBlockingLoadingScenes gives 2, and 2 <
			// 3 keeps the loop waiting.
			var totalProgress = m_sceneLoadingInfos.Count(i => i.m_LoadingState == UILoadingState.StartLoadingBlocking);
			foreach (var info in m_sceneLoadingInfos)
			{
				if (info.m_LoadingState == UILoadingState.StartLoadingBlocking)
				{
					m_blockingSceneLoadingInfos.Add(info);
					// The priority is copied to AsyncOperation.priority on the async path, so
					// blocking scenes are favoured over the later ones started at 0. Because the
					// callbacks are empty, progress is read only from the state.
					LoadUiScene(info.m_LevelName, info1 => { }, false, 100);
				}
			}
			foreach (var info in m_sceneLoadingInfos)
			{
				if (info.m_LoadingState == UILoadingState.StartLoading)
				{
					LoadUiScene(info.m_LevelName, info1 => { }, false, 0);
				}
			}
			// With no registry instance, Init ends at once and does not wait for the blocking
			// scenes.
			if (MonoBehaviourRegistry.Instance != null)
			{
				currentProgress = FinishedBlockingLoadingScenes();
				while (currentProgress < totalProgress)
				{
					yield return null;
					currentProgress = FinishedBlockingLoadingScenes();
				}
			}
		}

		/// <summary>
		/// Returns the first entry whose m_StateName equals the argument, or null when none
		/// matches.
		/// </summary>
		public UILoadingInfo GetLoadingInfo(string stateName)
		{
			foreach (var info in m_sceneLoadingInfos)
			{
				if (info.m_StateName.Equals(stateName))
				{
					return info;
				}
			}
			return null;
		}

		/// <summary>
		/// An entry that was never loaded counts as finished, because NotLoaded is counted with
		/// Loaded.
		/// </summary>
		public int FinishedLoadingScenes()
		{
			var finished = 0;
			foreach (var sceneLoadingInfo in m_sceneLoadingInfos)
			{
				if (sceneLoadingInfo.m_LoadingState == UILoadingState.Loaded ||
				    sceneLoadingInfo.m_LoadingState == UILoadingState.NotLoaded)
				{
					finished++;
				}
			}
			return finished;
		}
		
		public int FinishedBlockingLoadingScenes()
		{
			var finished = 0;
			foreach (var sceneLoadingInfo in m_blockingSceneLoadingInfos)
			{
				if (sceneLoadingInfo.m_LoadingState == UILoadingState.Loaded ||
				    sceneLoadingInfo.m_LoadingState == UILoadingState.NotLoaded)
				{
					finished++;
				}
			}
			return finished;
		}

		public void CleanupBlockingScenes()
		{
			m_blockingSceneLoadingInfos.Clear();
		}

		public bool HasLoadingScene()
		{
			foreach (var info in m_sceneLoadingInfos)
			{
				if (info.m_LoadingState == UILoadingState.Loading)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Besides reporting, this clears the blocking list the first time a call finds no entry
		/// still Loading.
		/// </summary>
		public bool HasBlockingLoadingScene()
		{
			foreach (var info in m_blockingSceneLoadingInfos)
			{
				if (info.m_LoadingState == UILoadingState.Loading)
				{
					return true;
				}
			}
			if (m_blockingSceneLoadingInfos.Count > 0)
			{
				m_blockingSceneLoadingInfos.Clear();
			}
			return false;
		}

		/// <summary>
		/// This function loads a UI scene additively and places it onto a m_SceneRoot
		/// gameobject thereby making it a child of the m_SceneRoot gameobject.
		/// The scene must have a root GameObject with the same name as the scene.
		/// </summary>
		/// <param name="sceneName"></param>
		public IEnumerator LoadUiScene(string sceneName)
		{
			// This coroutine form accepts only NotLoaded or StartLoading, not
			// StartLoadingBlocking. It always uses the first entry whose m_LevelName matches.
			var loadingInfo = default(UILoadingInfo);
			foreach (var sceneLoadingInfo in m_sceneLoadingInfos)
			{
				if (sceneLoadingInfo.m_LevelName == sceneName)
				{
					loadingInfo = sceneLoadingInfo;
					break;
				}
			}
			if (loadingInfo == null || (loadingInfo.m_LoadingState != UILoadingState.NotLoaded &&
			                              loadingInfo.m_LoadingState != UILoadingState.StartLoading))
			{
				yield break;
			}
			loadingInfo.m_LoadingState = UILoadingState.Loading;
			// On the sync path the root object is registered within this same coroutine, and no
			// callback is invoked.
			if (!loadingInfo.m_LoadAsynch)
			{
				SceneManager.LoadScene(loadingInfo.m_LevelName, LoadSceneMode.Additive);
				// The scene is only in place on the next frame (see RegisterSceneDelayed).
				yield return null;
				FindSceneAndRegister(loadingInfo);
				if (loadingInfo.m_LevelRootObject == null)
				{
					yield break;
				}
				// Assigning transform.parent keeps the world position. The async path uses
				// SetParent(..., false), which keeps the local transform instead.
				loadingInfo.m_LevelRootObject.transform.parent = m_SceneRoot;
				var uiDisabler = loadingInfo.m_LevelRootObject.GetComponent<BaseUIDisabler>();
				if (uiDisabler != null)
				{
					uiDisabler.EnableUI(false);
				}
				loadingInfo.m_LoadingState = UILoadingState.Loaded;
				yield break;
			}

			// This path sets no load priority and passes an empty callback.
			yield return StartCoroutine(TakeActionAfterLevelLoaded(SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive), l => { }, loadingInfo));
		}

		/// <summary>
		/// Searches only the active objects of the component type chosen by m_UiSceneType. When
		/// several names match, the last one found wins. When none matches, m_LevelRootObject keeps
		/// whatever value it had before.
		/// </summary>
		private static void FindSceneAndRegister(UILoadingInfo loadingInfo)
		{
			switch (loadingInfo.m_UiSceneType)
			{
				case UISceneType.UIScene:
					var children = Object.FindObjectsOfType<UIChild>();
					foreach (var uiElement in children)
					{
						if ((uiElement).name == loadingInfo.m_LevelName)
						{
							loadingInfo.m_LevelRootObject = uiElement.gameObject;
						}
					}
					break;
				case UISceneType.UIElement:
					var elements = Object.FindObjectsOfType<BaseUIElement>();
					foreach (var uiElement in elements)
					{
						if ((uiElement).name == loadingInfo.m_LevelName)
						{
							loadingInfo.m_LevelRootObject = uiElement.gameObject;
						}
					}
					break;
				case UISceneType.Overlay:
					var overlays = Object.FindObjectsOfType<BaseUIOverlay>();
					foreach (var uiOverlay in overlays)
					{
						if ((uiOverlay).name == loadingInfo.m_LevelName)
						{
							loadingInfo.m_LevelRootObject = uiOverlay.gameObject;
						}
					}
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Returns false when no entry has this level name or its state is not one of the three
		/// startable states. forceSync overrides m_LoadAsynch, and priority is used only on the
		/// async path.
		/// </summary>
		public bool LoadUiScene(string sceneName, Action<UILoadingInfo> callback, bool forceSync = false, int priority = 0)
		{
			var loadingInfo = default(UILoadingInfo);
			foreach (var sceneLoadingInfo in m_sceneLoadingInfos)
			{
				if (sceneLoadingInfo.m_LevelName == sceneName)
				{
					loadingInfo = sceneLoadingInfo;
					break;
				}
			}
			if (loadingInfo == null || (loadingInfo.m_LoadingState != UILoadingState.NotLoaded &&
			                              loadingInfo.m_LoadingState != UILoadingState.StartLoading && 
			                              loadingInfo.m_LoadingState != UILoadingState.StartLoadingBlocking))
			{
				return false;
			}
			// Setting Loading before the load starts makes a repeated call for the same scene
			// return false.
			loadingInfo.m_LoadingState = UILoadingState.Loading;
			if (!loadingInfo.m_LoadAsynch || forceSync)
			{
				SceneManager.LoadScene(loadingInfo.m_LevelName, LoadSceneMode.Additive);
				StartCoroutine(RegisterSceneDelayed(loadingInfo, callback));
				return true;
			}
			var aop = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
			aop.priority = priority;
			StartCoroutine(TakeActionAfterLevelLoaded(aop, callback, loadingInfo));
			return true;
		}

		/// <summary>
		/// A scene loaded with LoadScene is in place only on the next frame, so the search waits
		/// one frame. The state becomes Loaded and the callback runs even when no root object was
		/// found.
		/// </summary>
		private IEnumerator RegisterSceneDelayed(UILoadingInfo loadingInfo, Action<UILoadingInfo> callback)
		{
			yield return null;
			FindSceneAndRegister(loadingInfo);
			if (loadingInfo.m_LevelRootObject != null)
			{
				loadingInfo.m_LevelRootObject.transform.parent = m_SceneRoot;
				var uiDisabler = loadingInfo.m_LevelRootObject.GetComponent<BaseUIDisabler>();
				if (uiDisabler != null)
				{
					uiDisabler.EnableUI(false);
				}		
			}
			
			loadingInfo.m_LoadingState = UILoadingState.Loaded;
			callback(loadingInfo);
		}

		/// <summary>
		/// Checks isDone once per frame. After registration, a root that has a UI3DDisabler but no
		/// UI3DStateHandler delays the callback by m_initialHideTime seconds.
		/// </summary>
		private IEnumerator TakeActionAfterLevelLoaded(AsyncOperation aop, Action<UILoadingInfo> callback, UILoadingInfo loadingInfo)
		{
			while (!aop.isDone)
			{
				yield return null;
			}
			loadingInfo.m_LoadingState = UILoadingState.Loaded;
			FindSceneAndRegister(loadingInfo);
			if (loadingInfo.m_LevelRootObject != null)
			{
				loadingInfo.m_LevelRootObject.transform.SetParent(m_SceneRoot, false);
				var uiDisabler = loadingInfo.m_LevelRootObject.GetComponent<BaseUIDisabler>();
				if (uiDisabler != null)
				{
					uiDisabler.EnableUI(false);
				}
				var uiDisabler3d = loadingInfo.m_LevelRootObject.GetComponent<UI3DDisabler>();
				var uiStateHandler3d = loadingInfo.m_LevelRootObject.GetComponent<UI3DStateHandler>();
				if (uiDisabler3d != null && uiStateHandler3d == null)
				{
					yield return new WaitForSeconds(uiDisabler3d.m_initialHideTime);
				}
			}
			if (callback != null)
			{
				callback(loadingInfo);
			}
		}

		/// <summary>
		/// Also accepts a scene that is still Loading. The unload coroutine then waits for the load
		/// to finish before acting.
		/// </summary>
		public bool UnloadUIScene(string sceneName)
		{
			var loadingInfo = GetLoadingInfo(sceneName);
			if (loadingInfo == null ||
			    (loadingInfo.m_LoadingState != UILoadingState.Loaded &&
			     loadingInfo.m_LoadingState != UILoadingState.Loading))
			{
				return false;
			}
			StartCoroutine(UnloadUISceneCoroutine(loadingInfo));
			return true;
		}

		
		
		/// <summary>
		/// Checks the same states as UnloadUIScene, but lets the caller yield until the unload
		/// completes.
		/// </summary>
		public IEnumerator UnloadUISceneCoroutine(string sceneName)
		{
			var loadingInfo = GetLoadingInfo(sceneName);
			if (loadingInfo == null ||
			    (loadingInfo.m_LoadingState != UILoadingState.Loaded &&
			     loadingInfo.m_LoadingState != UILoadingState.Loading))
			{
				yield break;
			}
			yield return StartCoroutine(UnloadUISceneCoroutine(loadingInfo));
		}

		private IEnumerator UnloadUISceneCoroutine(UILoadingInfo loadingInfo)
		{
			// Waiting for Loaded keeps the root object from being removed while the scene is still
			// being set up.
			while (loadingInfo.m_LoadingState != UILoadingState.Loaded)
			{
				yield return null;
			}
			// The StartUnloading state makes a second UnloadUIScene call for this entry return
			// false until the entry reaches NotLoaded.
			loadingInfo.m_LoadingState = UILoadingState.StartUnloading;
			var childToUnload = loadingInfo.m_LevelRootObject.GetComponent<UIChild>();
			if (childToUnload != null)
			{
				childToUnload.GetComponent<UIChild>().Unload();
				yield return new WaitForEndOfFrame();
				// Setting NotLoaded lets LoadUiScene load this scene again.
				loadingInfo.m_LoadingState = UILoadingState.NotLoaded;
			}
			else
			{
				Destroy(loadingInfo.m_LevelRootObject);
				yield return new WaitForEndOfFrame();
				loadingInfo.m_LoadingState = UILoadingState.NotLoaded;
			}
		}
	}
}
