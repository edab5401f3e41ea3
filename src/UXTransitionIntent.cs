using UnityEngine;

/// <summary>
/// Whether a UX transition happens immediately, moves forward or goes back.
/// </summary>
public enum UXTransitionIntent { Immediate, Forward, Back }
