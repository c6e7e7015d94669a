/*
 * A PropertyAttribute with no fields, used only as a marker on serialized fields.
 */
using UnityEngine;

public class ShowOnlyAttribute : PropertyAttribute
{
    public ShowOnlyAttribute() {}
}
