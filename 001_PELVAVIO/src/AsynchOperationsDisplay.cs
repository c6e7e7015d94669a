/*
 * Declares an empty UI element class with no members of its own.
 */
using Chimera;
using Chimera.UI;
using TMPro;
using UnityEngine;
using Bellanor.UI;

public class AsynchOperationsDisplay : BaseUIElement
{

}
