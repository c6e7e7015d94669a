// The quests' and dialogs' screens: the task rows QuestDetailsUI instantiates per task (story and daily),
// each a QuestTaskUI with its placeholders; the dialog sequence loaded at start, as UIRoot.ShowDialogSequence
// looks it up without loading it; and, on both screens' UIChild, the render texture manager the presenters
// are drawn with (blank: no render setups under it); the currency bar's two currencies.
using System;
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		private static readonly bool s_questScenes = QuestScenes();

		private static bool QuestScenes()
		{
			FieldPrefab(typeof(QuestDetailsUI), "m_questTaskPrefab", typeof(QuestTaskUI));
			FieldPrefab(typeof(QuestDetailsUI), "m_questTaskDailyPrefab", typeof(QuestTaskUI));
			UiScene("DialogSequence", typeof(DialogSequenceUI), UILoadingState.StartLoading);
			After("QuestDetails", PresenterRendering);
			After("DialogSequence", PresenterRendering);
			// The dialog counts as shown once its visibility layer is in a state tagged "Visible".
			After("DialogSequence", script => script.GetComponent<Animator>().runtimeAnimatorController.AddState("Visibility", "Visible", 0f, "Visible"));
			After("CurrenciesDisplay", CurrencyValues);
			After("QuestLog", script => script.gameObject.AddComponent<QuestLogWatch>());
			After("Tutorial", script => script.gameObject.AddComponent<TutorialWatch>());
			After("QuestDetails", script => script.gameObject.AddComponent<ScreenTextWatch>());
			After("DialogSequence", script => script.gameObject.AddComponent<ScreenTextWatch>());
			return true;
		}

		// The currency bar's soft and hard currency (each named as its item, its value label the place
		// a claimed reward flies to).
		private static void CurrencyValues(MonoBehaviour script)
		{
			List<UICurrency> currencies = (List<UICurrency>)Host.Get(script, "m_uiCurrencies");
			foreach (string currency in new[] { "item_currency_soft", "item_currency_hard" })
			{
				currencies.Add((UICurrency)Part(currency, script.transform, typeof(UICurrency)));
			}
		}

		private static void PresenterRendering(MonoBehaviour script)
		{
			script.GetComponent<UIChild>().m_RenderTextureManager = (RenderTextureManager)Part("RenderTextureManager", script.transform, typeof(RenderTextureManager));
		}
	}

	// The example's print of the player's quest log when it changes: each quest with its status and its
	// tasks' progress.
	internal class QuestLogWatch : MonoBehaviour
	{
		private string m_last;

		private void Update()
		{
			if (DIContainer.Player == null || DIContainer.Player.QuestLog == null)
			{
				return;
			}
			List<string> quests = new List<string>();
			foreach (QuestSharedGameData quest in DIContainer.Player.QuestLog.Quests)
			{
				List<string> tasks = new List<string>();
				foreach (TaskSharedGameData task in quest.Tasks)
				{
					tasks.Add(task.Data.NameId + " " + task.Data.TriggersDone + "/" + (task.BalancingData != null ? task.BalancingData.TargetAmount : 0) + " " + task.Data.Status);
				}
				quests.Add(quest.Data.NameId + " " + quest.Data.Status + " (" + string.Join(", ", tasks) + ")");
			}
			string now = string.Join("; ", quests);
			if (now != m_last)
			{
				m_last = now;
				Program.Stamp("quest log: " + now);
			}
		}
	}

	// The example's print of the texts a screen shows (its labels, once they are filled) when they change,
	// after Label (by default "<object name> shows").
	internal class ScreenTextWatch : MonoBehaviour
	{
		public string Label;
		private string m_last = string.Empty;

		private void Update()
		{
			List<string> texts = new List<string>();
			foreach (TMPro.TextMeshProUGUI label in GetComponentsInChildren<TMPro.TextMeshProUGUI>(true))
			{
				if (!string.IsNullOrEmpty(label.text))
				{
					texts.Add(label.text);
				}
			}
			string now = string.Join(" / ", texts);
			if (now != m_last)
			{
				m_last = now;
				if (now.Length > 0)
				{
					Program.Stamp((string.IsNullOrEmpty(Label) ? name + " shows" : Label) + ": " + now);
				}
			}
		}
	}

	// The example's print of the tutorials when they move on: each with its current step, finished ones
	// (sent to the server with FinishTutorial) as finished, and the server's answer still awaited.
	internal class TutorialWatch : MonoBehaviour
	{
		private string m_last;

		private void Update()
		{
			TutorialMgr manager = DIContainer.TutorialMgr as TutorialMgr;
			if (manager == null)
			{
				return;
			}
			List<string> tutorials = new List<string>();
			foreach (global::Tutorial tutorial in manager.GetTutorialProgress().Values)
			{
				tutorials.Add(tutorial.NameId + (tutorial.IsFinished ? " finished" : " step " + (tutorial.TutorialProgress + 1) + "/" + tutorial.TutorialSteps.Count
					+ " " + tutorial.TutorialSteps[tutorial.TutorialProgress].Balancing.NameId));
			}
			string now = string.Join(", ", tutorials) + (manager.IsFinishPending ? " (finish sent)" : string.Empty);
			if (now != m_last)
			{
				m_last = now;
				Program.Stamp("tutorials: " + now);
			}
		}
	}
}
