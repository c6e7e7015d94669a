using Chimera;
using Chimera.UI;
using TMPro;
using UnityEngine;

/// <summary>
/// Empty element with no behaviour of its own.
/// </summary>
public class AsynchOperationsDisplay : BaseUIElement
{

}
