using UnityEngine;

public class BossPicollo : MonoBehaviour
{
    // the fight is over: the boss leaves
    public void EndGame()
    {
        gameObject.SetActive(false);
    }
}
