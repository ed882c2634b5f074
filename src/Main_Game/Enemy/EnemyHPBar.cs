/*
 * Shows a clipped health bar for half a second after a hit, sizing its child sprite to the
 * remaining fraction of health.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyHPBar : MonoBehaviour
{
    public GameObject barMain;
    public tk2dClippedSprite barChild;
    Rect rect;

    void Start()
    {
        rect = new Rect(0f, 0f, 1f, 1f);
    }

    /// <summary>
    /// Acts only while the bar is hidden. Example: hp 30 of maxHP 100 clips the sprite rect to
    /// width 0.3.
    /// </summary>
    public void Show(float hp, float maxHP)
    {
        if(!barMain.activeSelf)
        {
            barMain.SetActive(true);

            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(delegate {
                Hide();
            });

            rect.width = hp / maxHP;
            barChild.ClipRect = rect;
        }
    }

    public void Hide()
    {
        barMain.SetActive(false);
    }
}
