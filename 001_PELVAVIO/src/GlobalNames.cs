/*
 * Central string constants for Unity layer and tag names and for toast kinds, plus a minimum speed
 * threshold. The layer and tag strings must match the names defined in the project settings, or
 * name-based lookups will not find them.
 */
using UnityEngine;

public static class GlobalNames
{
    public const string LAYER_DEFAULT = "Default";
    public const string LAYER_UI = "UI";
    public const string LAYER_EDITOR = "Editor";
    public const string LAYER_USERINPUT = "UserInput";
    public const string LAYER_RUBBLE = "Rubble";
    public const string LAYER_SCENERY = "Scenery";
    public const string LAYER_HUD = "HUD";
    public const string LAYER_INTERACTABLES = "Interactables";
    public const string LAYER_MESHTOINTERFACE = "MeshToInterface";
    public const string LAYER_ARENABORDERS = "ArenaBorders";
    public const string LAYER_ARENASPECTATORS = "ArenaSpectators";
    public const string LAYER_LOGICTRIGGER = "LogicTrigger";
    public const string LAYER_INTERIOR = "Interior";
	
    public const string TAG_PIG = "Pig";
    public const string TAG_FLOCKER = "Flocker";
    public const string TAG_BIRDTOWN = "BirdTown";
    public const string TAG_LOOT = "Loot";

    /// <summary>
    /// These are toast kind identifiers, not layer or tag names.
    /// </summary>
    public const string TOAST_GENERIC = "Generic";
    public const string TOAST_MISSING_CURRENCY = "MissingCurrency";

    public const float SPEED_MIN_THRESHOLD = 0.001f;
	/// <summary>
	/// The squared form lets a speed check compare against sqrMagnitude without a square root;
	/// 0.001 squared is 0.000001.
	/// </summary>
	public const float SPEED_MIN_THRESHOLD_SQUARED = SPEED_MIN_THRESHOLD * SPEED_MIN_THRESHOLD;
}
