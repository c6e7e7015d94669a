/*
 * Property attribute with no fields, usable only as a marker.
 */
using UnityEngine;


public class LayerAttribute : PropertyAttribute { }
