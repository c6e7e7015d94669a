// The quests' and dialogs' screens: the task rows QuestDetailsUI instantiates per task (story and daily),
// each a QuestTaskUI with its placeholders; the dialog sequence loaded at start, as UIRoot.ShowDialogSequence
// looks it up without loading it; and, on both screens' UIChild, the render texture manager the presenters
// are drawn with (blank: no render setups under it); the currency bar's two currencies.
using System;
using System.Collections.Generic;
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
			After("CurrenciesDisplay", CurrencyValues);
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
}
