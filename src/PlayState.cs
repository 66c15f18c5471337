/*
 * Combat states; Playercontrol advances Fight to Fighting, then back to Free.
 */
using UnityEngine;

public enum PlayState
{
    Free, Fight, Fighting, Collison, Die
}
