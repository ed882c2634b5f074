/*
 * Runs the shop scene. It shows the coin balance, slides between the coin shop and the in-app
 * shop, and holds per-level price and sku tables that ShopItem reads with the owned level as
 * index. It also plays the flying-icon effect that ShopItem starts after a purchase and waits on
 * through a callback. Each table has six entries, valid for indices 0 to 5, and entries 0 and 1
 * carry a zero price and an empty sku.
 */
using System;
using DG.Tweening;
using Rooster;
using UnityEngine;

public class ShopManager : SingletonGame<ShopManager>
{
    public UILabel txtCoin;
    public Transform shop;
    public Transform shopInApp;
    public GameObject buttonShop;
    public AnimationCurve animCurve;

    //flying icons
    public Transform IconHeart;
    public Transform IconKame;
    public Transform IconPower;

    //cost to buy item
    private float[] coinHeart = { 0, 0, 300, 1500, 7500, 37500 };
    private float[] coinKame =  { 0, 0, 500, 1500, 4500, 13500 };
    private float[] coinPower = { 0, 0, 400, 1600, 6400, 25600 };

    //cost to buy bundle
    private float[] inAppsHeart = { 0, 0, 0.99f, 4.99f, 24.99f, 124.99f };
    private float[] inAppsKame =  { 0, 0, 0.99f, 2.99f, 8.99f, 26.99f };
    private float[] inAppsPower = { 0, 0, 0.99f, 3.99f, 15.99f, 63.99f };

    //sku in app from google store
    private string[] skuinAppsHeart = { "", "", "item099a", "item499a", "item2499a", "item12499a" };
    private string[] skuinAppsKame = { "", "", "item099a", "item299a", "item899a", "item2699a" };
    private string[] skuinAppsPower = { "", "", "item099a", "item399a", "item1599a", "item6399a" };

    private void Start()
    {
        // Fills the balance label on scene start. ShopItem calls UpdateCoin again after each
        // purchase.
        UpdateCoin();

        AdmobManager.Instance.ShowBanner();
        GoogleAnalyticManager.Instance.LogScreen(ScreenTrack.ShopScene.ToString());
    }

    //update coin for player
    public void UpdateCoin()
    {
        txtCoin.text = GameSharedPref.GetCoin().ToString();
    }

    public void OnClickBack()
    {
        SoundManager.Instance.PlaySound("button_click");
        Application.LoadLevel("MenuScene");
    }

    public void OnClickBackShop()
    {
        SoundManager.Instance.PlaySound("button_click");

        // The back button is hidden at once, while OnClickInApp shows it only after its slide has
        // finished, so it is not visible while the in-app panel moves in.
        buttonShop.SetActive(false);

        shopInApp.DOLocalMoveX(1500, 0.6f).SetEase(animCurve);
        shop.DOLocalMoveX(0, 0.6f).SetEase(animCurve);
    }

    public void OnClickInApp()
    {
        SoundManager.Instance.PlaySound("button_click");
        // Both panels move 1500 units left over 0.6 s along animCurve. The in-app panel moves to
        // centre from where OnClickBackShop parks it, and the coin shop moves off to the left.
        shopInApp.DOLocalMoveX(0, 0.6f).SetEase(animCurve).OnComplete(

            delegate ()
            {
                buttonShop.SetActive(true);
            }
         );

        shop.DOLocalMoveX(-1500, 0.6f).SetEase(animCurve);
    }

    //return coin to buy item
    public float GetBuyCoin(ShopItemType type, int index)
    {
        // There is no bound check, so index must be 0 to 5 or the array access throws. An unknown
        // type returns 0.
        if (type == ShopItemType.Life)
        {
            return coinHeart[index];
        }
        if (type == ShopItemType.Kame)
        {
            return coinKame[index];
        }
        if (type == ShopItemType.Power)
        {
            return coinPower[index];
        }

        return 0f;
    }

    //return value in app
    public float GetBuyInApp(ShopItemType type, int index)
    {
        if (type == ShopItemType.Life)
        {
            return inAppsHeart[index];
        }
        if (type == ShopItemType.Kame)
        {
            return inAppsKame[index];
        }
        if (type == ShopItemType.Power)
        {
            return inAppsPower[index];
        }

        return 0f;
    }

    //return sku in app
    public string GetSku(ShopItemType type, int index)
    {
        if (type == ShopItemType.Life)
        {
           return skuinAppsHeart[index];
        }
        if (type == ShopItemType.Kame)
        {
            return skuinAppsKame[index];
        }
        if (type == ShopItemType.Power)
        {
            return skuinAppsPower[index];
        }

        return string.Empty;
    }

    //effect heart icon when buy complete
    public void EffectHeart(Transform icon, Action callback)
    {

        // Over about 2 s the icon grows to scale 100 and moves to its parent's origin. Over the
        // next 0.5 s it shrinks to 20 and moves to the target's local position; the scale tweens
        // run outside the sequence, timed by their own delay. On arrival it snaps back to its
        // resting position, and the callback fires 0.2 s later, about 2.7 s after the call.
        Sequence seq = DOTween.Sequence();

        IconHeart.DOScale(100, 2f);
        IconHeart.DOScale(20, 0.5f).SetDelay(2);

        // The target's localPosition is used as is, so the icon lands on the slot only if the icon
        // and the target share a parent space.
        seq.Append(IconHeart.DOLocalMove(Vector3.zero, 2))
        .Append(IconHeart.DOLocalMove(icon.localPosition, 0.5f)
            .OnComplete(delegate ()
            {
                IconHeart.localPosition = new Vector3(-622, -597);

                seq = DOTween.Sequence();

                seq.AppendInterval(0.2f).AppendCallback(delegate ()
                {
                    if (callback != null)
                    {
                        callback();
                    }
                });
            }));
    }

    //effect kame icon when buy complete
    public void EffectKame(Transform icon, Action callback)
    {
        // Same timeline as EffectHeart, moving IconKame.
        Sequence seq = DOTween.Sequence();

        IconKame.DOScale(100, 2f);
        IconKame.DOScale(20, 0.5f).SetDelay(2);

        seq.Append(IconKame.DOLocalMove(Vector3.zero, 2))
        .Append(IconKame.DOLocalMove(icon.localPosition, 0.5f)
            .OnComplete(delegate ()
            {
                IconKame.localPosition = new Vector3(-622, -597);

                seq = DOTween.Sequence();

                seq.AppendInterval(0.2f).AppendCallback(delegate ()
                {
                    if (callback != null)
                    {
                        callback();
                    }
                });
            }));
    }

    //effect power icon when buy complete
    public void EffectPower(Transform icon, Action callback)
    {
        // Same timeline as EffectHeart, moving IconPower.
        Sequence seq = DOTween.Sequence();

        IconPower.DOScale(100, 2f);
        IconPower.DOScale(20, 0.5f).SetDelay(2);

        seq.Append(IconPower.DOLocalMove(Vector3.zero, 2))
        .Append(IconPower.DOLocalMove(icon.localPosition, 0.5f)
            .OnComplete(delegate ()
            {
                IconPower.localPosition = new Vector3(-622, -597);

                seq = DOTween.Sequence();

                seq.AppendInterval(0.2f).AppendCallback(delegate ()
                {
                    if (callback != null)
                    {
                        callback();
                    }
                });
            }));
    }
}
