/*
 * Boss-clear popup. Show lights one star and slides the claim button in after 2.5 s. Claiming
 * hides this popup and opens the victory popup.
 */
using System.Collections.Generic;
using DG.Tweening;
using Rooster;
using UnityEngine;

public class PopupFinishBoss : SingletonGame<PopupFinishBoss>
{
    public Transform buttonTouch;
    public List<GameObject> stars;

    public void Show(int starNumber)
    {
        // starNumber is 1-based, so 3 activates stars[2].
        stars[starNumber - 1].SetActive(true);

        Sequence seq = DOTween.Sequence();

        seq.AppendInterval(2.5f).AppendCallback(delegate ()
        {
            buttonTouch.DOLocalMoveY(-277, 0.5f);
        });
    }

    public void OnClickRecieve()
    {
        gameObject.SetActive(false);
        UIMainManager.Instance.ShowPopupVictory();
    }
}
