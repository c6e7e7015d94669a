/*
 * Immediate-mode cheat overlay. OnGUI always draws an enable toggle. When cheats are on, it draws
 * the menu for the GameArea set through SetState plus a version label. Map and Battle each show
 * three category buttons that open or close a panel through m_categoryIndex. Layout uses a
 * 1024x768 reference space, which ScalingButton and ScalingLabel map to the actual screen. The
 * cheat, time and frame-rate toggles are static, so they are shared by every instance.
 */
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DebugUI : MonoBehaviour
{
	#region private members

	private GameArea m_state;
	/// <summary>
	/// -1 means no category panel is open. Changing the area through SetState resets it to -1.
	/// </summary>
	private int m_categoryIndex = -1;
	private string m_btnName = "Map 3D HQ test";
	/// <summary>
	/// Static, so the toggle state persists across instances and scene loads within one run.
	/// </summary>
	private static bool m_timeScaleAltered = false;
	private static bool m_FPSAltered = false;
	private static bool m_cheatsEnabled = false;
	#endregion

	#region public members

	#endregion

	public void SetState(GameArea state)
	{
		// Setting the same area again keeps the open category.
		if (m_state == state)
		{
			return;
		}

		m_state = state;
		m_categoryIndex = -1;
	}

	public void Awake()
	{
		// Removes this component as soon as it wakes. Unity performs the destruction at the end of
		// the current frame.
		Destroy(this);
		return;
	}

	/// <summary>
	/// Toggle the enabled state
	/// </summary>
	public void Toggle()
	{
		// While disabled, Unity stops calling OnGUI.
		enabled = !enabled;
	}

	private void DelayedAwake()
	{
		MonoBehaviourRegistry.Instance.AddMonoBehaviour<DebugUI>(this);
	}

	private void OnDestroy()
	{
		// Deregistration is skipped when the registry instance is null.
		if (MonoBehaviourRegistry.Instance != null)
			MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<DebugUI>();
	}

	/// <summary>
	/// Label with the option to do nothing after the label has been drawn. This function wraps the GUI.Label and scales it according to the current screen size.
	/// </summary>
	public static void ScalingLabel(ref Rect rect, string label, bool adjustPosition = true)
	{
		// Maps reference coordinates to the screen. On 2048x1536, rect (250,10,150,50) becomes
		// (500,20,300,100).
		GUI.Label(new Rect(rect.position.x * Screen.width / 1024, rect.position.y * Screen.height / 768, rect.width * Screen.width / 1024, rect.height * Screen.height / 768), label);

		if (adjustPosition)
		{
			// Advances by one row height in reference units, so the next label stacks directly
			// below.
			rect.y += rect.height;
		}
	}

	/// <summary>
	/// Button with the option to switch to a new row. This function wraps the GUI.Button and scales it according to the current screen size.
	/// </summary>
	public static bool ScalingButton(ref Rect rect, string label, bool adjustPosition = true, bool switchRow = false)
	{
		bool result = GUI.Button(new Rect(rect.position.x * Screen.width / 1024, rect.position.y * Screen.height / 768, rect.width * Screen.width / 1024, rect.height * Screen.height / 768), label);

		if (adjustPosition)
		{
			if (switchRow)
			{
				// Moves one column right and resets y to four row heights. With height 50, the
				// next row starts at y 200.
				rect.x += rect.width;
				rect.y = rect.height * 4;
			}
			else
			{
				rect.y += rect.height;
			}
		}

		return result;
	}

	/// <summary>
	/// Static, so the skin is rescaled only once per run. The changes made to GUI.skin stay in
	/// effect afterwards.
	/// </summary>
	private static bool m_guiStyleInitDone = false;

	private void OnGUI()
	{
		if (!m_guiStyleInitDone)
		{
			InitGUIStyles();
			m_guiStyleInitDone = true;
		}

		// Position in 1024x768 reference units. The cheat toggle always sits here.
		Rect rect = new Rect(250f, 10f, 150f, 50f);

		if (ScalingButton(ref rect, m_cheatsEnabled ? "Disable Cheats" : "Enable Cheats"))
		{
			m_cheatsEnabled = !m_cheatsEnabled;
		}

		if (!m_cheatsEnabled)
		{
			return;
		}

		switch (m_state)
		{
			case GameArea.None:
				break;
			case GameArea.Map:
				WorldMapDebugUI(ref rect);
				break;
			case GameArea.Battle:
				BattleDebugUI(ref rect);
				break;
		}

		// Drawn for every area, including None, whenever cheats are enabled.
		rect = new Rect(700f, 100f, 150f, 50f);
		ScalingLabel(ref rect, "Version : " + VersionNumberDisplay.FullVersionString);
	}

	private void InitGUIStyles()
	{
		// Integer division, so the factor is a whole number. 1920 wide gives 1, 2560 gives 2, and
		// widths under 1024 give 0.
		float factor = Screen.width / 1024;
		GUIStyle newStyle = new GUIStyle(GUI.skin.button);
		newStyle.fontSize = (int)(factor * newStyle.fontSize);
		GUI.skin.button = newStyle;

		newStyle = new GUIStyle(GUI.skin.label);
		newStyle.fontSize = (int)(factor * newStyle.fontSize);
		newStyle.normal.textColor = Color.black;
		GUI.skin.label = newStyle;
	}

	private void WorldMapDebugUI(ref Rect rect)
	{
		rect.x = 150f;
		rect.y = 100f;

		// adjustPosition is false, so the three category buttons share one row and x is advanced
		// by hand.
		if (ScalingButton(ref rect, "Map", false, false))
		{
			// Clicking the open category again closes it by setting -1.
			if (m_categoryIndex != 0)
			{
				m_categoryIndex = 0;
			}
			else
			{
				m_categoryIndex = -1;
			}
		}

		rect.x += 150;

		if (ScalingButton(ref rect, "General", false, false))
		{
			if (m_categoryIndex != 1)
			{
				m_categoryIndex = 1;
			}
			else
			{
				m_categoryIndex = -1;
			}
		}

		rect.x += 150;

		if (ScalingButton(ref rect, "Server", false, false))
		{
			if (m_categoryIndex != 2)
			{
				m_categoryIndex = 2;
			}
			else
			{
				m_categoryIndex = -1;
			}
		}

		// Panels always start at reference (150,200), below the category row.
		rect.x = 150;
		rect.y = 200;

		switch (m_categoryIndex)
		{
			case 0:
				WorldMapDebugUIMap(ref rect);
				break;
			case 1:
				WorldMapDebugUINavigation(ref rect);
				// General shows navigation at x 150 and the global controls in a second column at
				// x 300.
				rect.x = 300f;
				rect.y = 200f;
				GlobalUI(ref rect);
				break;
			case 2:
				WorldMapDebugUIServer(ref rect);
				break;
		}
	}

	private void WorldMapDebugUIMap(ref Rect rect)
	{
	}

	private void WorldMapDebugUINavigation(ref Rect rect)
	{
	}


	private void WorldMapDebugUIServer(ref Rect rect)
	{
	}

	/// <summary>
	/// Logging only: the error code and message go to DebugLog.
	/// </summary>
	private void OnSignupFailure(int errorCode, string message)
	{
		DebugLog.Log("IdentityService login failed: " + errorCode + " message: " + message);
	}

	private void OnSignupSucces()
	{
	}

	private void BattleDebugUICategorys(ref Rect rect)
	{
		rect.x = 150f;
		rect.y = 100f;

		if (ScalingButton(ref rect, "Game", false, false))
		{
			if (m_categoryIndex != 0)
			{
				m_categoryIndex = 0;
			}
			else
			{
				m_categoryIndex = -1;
			}
		}

		rect.x += 150;

		if (ScalingButton(ref rect, "Load Template", false, false))
		{
			if (m_categoryIndex != 1)
			{
				m_categoryIndex = 1;
			}
			else
			{
				m_categoryIndex = -1;
			}
		}

		rect.x += 150;

		if (ScalingButton(ref rect, "General", false, false))
		{
			if (m_categoryIndex != 2)
			{
				m_categoryIndex = 2;
			}
			else
			{
				m_categoryIndex = -1;
			}
		}

		rect.x = 150;
		rect.y = 200;

		switch (m_categoryIndex)
		{
			case 0:
				BattleDebugUIGame(ref rect);
				break;
			case 1:
				BattleDebugUITemplate(ref rect);
				break;
			case 2:
				rect.x = 300;
				rect.y = 200;
				GlobalUI(ref rect);
				break;
		}
	}

	/// <summary>
	/// Each button advances y, so these stack vertically.
	/// </summary>
	private void BattleDebugUIGame(ref Rect rect)
	{
		if (ScalingButton(ref rect, "Kill Pigs", true, false))
		{
			// Requires a CoreGamePlayBase registered in MonoBehaviourRegistry.
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().KillPigs();
		}

		if (ScalingButton(ref rect, "Team Manager", true, false))
		{
			UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
			uiRoot.AddUiState("TeamManager", string.Empty, MenuAnimationTransition.None);
			UIChild teamManagerUIChild = uiRoot.GetUiChildForState("TeamManager");
			// Passing true also finds scenes on inactive children. Only the first match is
			// configured.
			TeamManagerUIScene[] teamManagerUIScenes = teamManagerUIChild.GetComponentsInChildren<TeamManagerUIScene>(true);
			if (teamManagerUIScenes.Length > 0)
			{
				var myFlockerList = new List<FlockerSharedGameData>();
				// Only items that are FlockerSharedGameData are kept. Other entries under the
				// Flocker key are skipped.
				foreach (var item in DIContainer.Player.Inventory.Items[InventoryItemType.Flocker])
				{
					var flocker = item as FlockerSharedGameData;

					if (flocker != null)
					{
						myFlockerList.Add (flocker);
					}
				}
                
				teamManagerUIScenes[0].SetModel(myFlockerList, DIContainer.Player.SelectedFlockerList);
				teamManagerUIScenes[0].SetSubstate("Team");
			}
		}

		if (ScalingButton(ref rect, "Tmpro test", true, false))
		{
			UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
			uiRoot.AddUiState("TextMeshProTest", string.Empty, MenuAnimationTransition.None);
		}
	}

	private void BattleDebugUITemplate(ref Rect rect)
	{
		// The Load Template category reuses the server panel drawer.
		WorldMapDebugUIServer(ref rect);
	}

	private void BattleDebugUI(ref Rect rect)
	{
		BattleDebugUICategorys(ref rect);
	}

	private void GlobalUI(ref Rect rect)
	{
		if (ScalingButton(ref rect, "Toggle Time : " + Time.timeScale.ToString("0.0"), true, false))
		{
			// Alternates between 1 and 0.2. The static flag, not the current Time.timeScale,
			// decides which value is set next.
			if (m_timeScaleAltered)
			{
				Time.timeScale = 1f;
			}
			else
			{
                Time.timeScale = 0.2f;
			}

			m_timeScaleAltered = !m_timeScaleAltered;
		}

		if (ScalingButton(ref rect, "Toggle FPS : " + Application.targetFrameRate, true, false))
		{
			// Alternates between 60 and 10 frames per second, tracked by a static flag like the
			// time toggle.
			if (m_FPSAltered)
			{
				Application.targetFrameRate = 60;
			}
			else
			{
                Application.targetFrameRate = 10;
			}

			m_FPSAltered = !m_FPSAltered;
		}

		if (ScalingButton(ref rect, "FrameTrap", true, false))
		{
			// Inverts the flag on the registered CoreGamePlayBase.
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_frameTrapDisabled = !MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_frameTrapDisabled;
		}
		if (ScalingButton(ref rect, " test walk", true, false))
		{
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetRandomPig().Walk (Vector3.forward, 10.0f, 0.5f,0.25f);
		}
			
        // Create a Button to switch to the RenderTextureUIEvaluation scene.
        if (ScalingButton(ref rect, "Rendertexture Test", true, false))
		{
			// LoadScene without a mode uses Single, which unloads all currently loaded scenes.
			SceneManager.LoadScene("RenderToTextureUIEvaluation");
		}
	}
}
