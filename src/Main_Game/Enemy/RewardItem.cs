using UnityEngine;

// Base of the rewards an enemy drops
public class RewardItem : MonoBehaviour
{
    // thrown up, then falls under gravity
    public void Drop()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 4);
    }
}
