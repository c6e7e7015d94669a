// The quests' and dialogs' screens: the task rows QuestDetailsUI instantiates per task (story and daily),
// each a QuestTaskUI with its placeholders; the dialog sequence loaded at start, as UIRoot.ShowDialogSequence
// looks it up without loading it; and, on both screens' UIChild, the render texture manager the presenters
// are drawn with (blank: no render setups under it).
using System;
using Chimera.UI;
using UnityEngine;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		private static readonly bool s_questScenes = QuestScenes();

		private static bool QuestScenes()
		{
			UiScenes["QuestDetails"].Prefabs["m_questTaskPrefab"] = typeof(QuestTaskUI);
			UiScenes["QuestDetails"].Prefabs["m_questTaskDailyPrefab"] = typeof(QuestTaskUI);
			UiScene("DialogSequence", typeof(DialogSequenceUI), UILoadingState.StartLoading);
			After("QuestDetails", PresenterRendering);
			After("DialogSequence", PresenterRendering);
			// The dialog counts as shown once its visibility layer is in a state tagged "Visible".
			After("DialogSequence", script => script.GetComponent<Animator>().runtimeAnimatorController.AddState("Visibility", "Visible", 0f, "Visible"));
			return true;
		}

		private static void PresenterRendering(MonoBehaviour script)
		{
			script.GetComponent<UIChild>().m_RenderTextureManager = (RenderTextureManager)Part("RenderTextureManager", script.transform, typeof(RenderTextureManager));
		}
	}
}
