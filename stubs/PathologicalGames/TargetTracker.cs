// Stand-in for PathologicalGames' TargetTracker
using UnityEngine;

namespace PathologicalGames
{
    public class TargetTracker : MonoBehaviour
    {
        public Vector3 perimeterPositionOffset;
    }
}
