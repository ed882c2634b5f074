/*
 * Shared yes/no dialog. Show sets the texts, stores the callbacks and plays the open tweens, and
 * each button runs its callback, if any, before Hide plays the tweens back. Only one pair of
 * callbacks is kept, so a second Show replaces the first.
 */
using System;
using DG.Tweening;
using Rooster;
using UnityEngine;

public class PopupConfirm : SingletonGame<PopupConfirm>
{
    public UILabel txtTitle;
    public UILabel txtMessage;
    public GameObject panelPopup;
    public GameObject fade;

    private Action OnYesActionP;
    private Action OnNoActionP;

    public TweenPosition tweenPosition;
    public TweenAlpha tweenAlpha;

    private void Start()
    {
        fade.SetActive(false);
    }

    public void Show(string title, string message, Action OnYesAction)
    {
        Show(title, message, OnYesAction, null);
    }

    public void Show(string title, string message, Action OnYesAction, Action OnNoAction)
    {
        fade.SetActive(true);

        txtTitle.text = title;
        txtMessage.text = message;

        OnYesActionP = OnYesAction;
        OnNoActionP = OnNoAction;

        tweenPosition.Play(true);
        tweenAlpha.Play(true);
    }

    public void Hide()
    {
        tweenAlpha.PlayReverse();
        tweenPosition.PlayReverse();

        //wait for tween completed then deactive object
        Sequence seq = DOTween.Sequence().SetUpdate(true);

        seq.AppendInterval(tweenPosition.duration)
           .AppendCallback(delegate ()
           {
               fade.SetActive(false);
           });
    }

    public void OnClickYes()
    {
        SoundManager.Instance.PlaySound("button_click");

        if (OnYesActionP != null)
        {
            OnYesActionP();
        }

       Hide();
    }

    public void OnClickNo()
    {
        SoundManager.Instance.PlaySound("button_click");

        if (OnNoActionP != null)
        {
            OnNoActionP();
        }

        Hide();
    }

    /// <summary>
    /// Closes without running either callback.
    /// </summary>
    public void OnClickExit()
    {
        Hide();
    }
}
