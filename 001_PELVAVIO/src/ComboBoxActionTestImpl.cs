using System.Collections.Generic;

/// <summary>
/// Reflection turns the three empty methods into entries named "Test 1", "Test 2" and "Test 3".
/// </summary>
public class ComboBoxActionTestImpl : ComboBoxAction
{
    public void ComboBoxItem_Test_1()
    {
    }
    public void ComboBoxItem_Test_2()
    {
    }
    public void ComboBoxItem_Test_3()
    {
    }
    public override Dictionary<string, ComboBoxItemAction> GetComboBoxItemActions()
    {
        return GetAllItemActionsFromMethods();
    }
}
