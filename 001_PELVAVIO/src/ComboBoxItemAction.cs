/// <summary>
/// Delegate for handling comboboxitem actions (i.e. in BeforeOpenCallback lambda expression). 
/// </summary>
public delegate void ComboBoxItemAction();
