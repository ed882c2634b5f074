using UnityEngine;

public class BossTenshinhan : MonoBehaviour
{
    // the fight is over: the boss leaves
    public void EndGame()
    {
        gameObject.SetActive(false);
    }
}
