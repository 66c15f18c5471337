using UnityEngine;

/// <summary>
/// Playing drives the clock and zoom; Win and Lose reset the camera.
/// </summary>
public enum MatchState
{
    Waitting,
    Playing,
    Win,
    Lose
}
