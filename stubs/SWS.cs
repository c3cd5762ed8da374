// Stand-in for the SWS (Simple Waypoint System) asset: a path-following component that the game
// only switches on.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
    }
}
