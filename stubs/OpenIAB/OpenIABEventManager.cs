// Stand-in for OpenIAB's event manager (billing events), empty here
using UnityEngine;

public class OpenIABEventManager : MonoBehaviour
{
}
