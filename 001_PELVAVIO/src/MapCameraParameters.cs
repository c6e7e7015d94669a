/*
 * Serializable set of map camera limits shown in the inspector: horizontal and vertical bounds,
 * how far each direction may be overdragged, and drag speeds given relative to a full-screen drag.
 * It holds values only and has no logic.
 */
using System;
using UnityEngine;

[Serializable]
public class MapCameraParameters {
    [Tooltip("The Horizontal bound in left and right direction")]
    public float HorizontalBound;

    [Tooltip("how far can we overrag in horizontal direction (left and right)")]
    public float HorizontalOverdrag;

    [Tooltip("The Horizontal Drag speed in angles relativ to a complete screen drag")]
    public float HorizontalDragSpeed;

    [Tooltip("The lower bound of the camera in degrees ")]
    public float VerticalLowerBound;

    [Tooltip("The upper bound of the camera in degrees")]
    public float VerticalUpperBound;

    [Tooltip("The vertical overrag range in degrees up adn down")]
    public float VerticalOverdrag;

    [Tooltip("The Vertical Drag speed in angles relativ to a complete screen drag")]
    public float VerticalDragSpeed;

}
