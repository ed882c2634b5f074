using UnityEngine;

// The player
public class Songoku : MonoBehaviour
{
    // damage one hit deals an enemy
    public float attack = 1;
}
