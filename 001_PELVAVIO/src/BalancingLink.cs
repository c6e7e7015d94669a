/*
 * Empty component that runs in edit mode; the template editor keeps pig and prop subtypes of it in
 * lists.
 */
using System.Diagnostics.CodeAnalysis;
using PELVAVIO.Shared.vLatest;
using UnityEngine;

[ExecuteInEditMode]
public class BalancingLink : MonoBehaviour { }
