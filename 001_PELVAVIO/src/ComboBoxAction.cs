using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Base for drop-down actions; subclasses return entries named after their labels.
/// </summary>
public abstract class ComboBoxAction : MonoBehaviour
{
    //prefix for the methods name
    protected const string m_itemActionPre = "ComboBoxItem_";
    public abstract Dictionary<string,ComboBoxItemAction> GetComboBoxItemActions();

    //This method is called by the parent to get all "automated" ComboBoxItems based 
    //on the achistichture that the inherent class uses.
    public Dictionary<string,ComboBoxItemAction> GetAllItemActionsFromMethods()
    {
        Dictionary<string, ComboBoxItemAction> result = new Dictionary<string, ComboBoxItemAction>();
        
        //get the public instance methods declared on this type
        var type = GetType();
        MethodInfo[] methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
    
        foreach (var method in methods)
        {
            //method must implement the prefix
            if (!method.Name.Contains(m_itemActionPre))
                continue;
            
            //create name
            var name = method.Name.Remove(0, m_itemActionPre.Length);
            name = name.Replace('_', ' ');
            
            //create invocation
            var del = (ComboBoxItemAction) Delegate.CreateDelegate(typeof(ComboBoxItemAction), this, method, true);
            
            //add to list
            result.Add(name, del);
        }
        return result;
    }
}
