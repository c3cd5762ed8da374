using UnityEngine;

/// <summary>
/// The arrows that point the player to the next target. PlayerController finds it and uses none
/// of its members.
/// </summary>
public class RadarArrows : MonoBehaviour
{
}
