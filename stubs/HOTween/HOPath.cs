// Stand-in for HOTween's HOPath (path points edited in the scene)
using UnityEngine;

namespace Holoville.HOTween.Path
{
    public class HOPath : MonoBehaviour
    {
        public Vector3[] Points = new Vector3[0];
    }
}
