/*
 * Cuts the last four characters from a name ending in ")". If a ready combat template editor
 * exists and does not list this object yet, the object is added to it as rubble.
 */
using System.Linq;
using UnityEngine;

public class RubbleBalancingLink : BalancingLink
{
    private void Awake()
    {
        //Hack to fix wrong object naming
        if (gameObject.name.EndsWith(")"))
            gameObject.name = gameObject.name.Substring(0, gameObject.name.Length - 4);

        //Handle spawning in CombatEditor
        GameObject obj = GameObject.Find("CombatTemplateEditor");

        if (obj == null)
            return;

        CombatTemplateEditor templateEditor = obj.GetComponent<CombatTemplateEditor>();

        // Skipped before initialization or while a template is loading, and the Contains check
        // prevents a second registration.
        if (templateEditor == null || !templateEditor.Initialized || templateEditor.IsLoadingTemplate || templateEditor.m_RubbleList.Contains(gameObject))
            return;

        templateEditor.AddRubble(gameObject);
    }
}
