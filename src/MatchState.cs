using UnityEngine;

/// <summary>
/// A level starts in Startng while the countdown runs. Playing drives the clock and zoom; Win and
/// Lose reset the camera.
/// </summary>
public enum MatchState
{
    Waitting,
    Startng,
    Playing,
    Win,
    Lose
}
