/*
 * Runs one upgrade slot in the shop for lives, kame or power. It reads the owned count from
 * GameSharedPref, turns it into a level index, and asks ShopManager for the coin price, in-app
 * price and sku at that index. A purchase, paid with coins after PopupConfirm or through
 * InAppManager, goes through CheckBuyItem. CheckBuyItem raises the stored count, refreshes the
 * labels and the coin display, and plays ShopManager's flying-icon effect. The effectRun flag is
 * shared by CheckBuyItem and that effect's callback, and it blocks coin purchases while an
 * animation plays.
 */
using System.Collections.Generic;
using DG.Tweening;
using Rooster;
using UnityEngine;

public class ShopItem : MonoBase
{
    /// <summary>
    /// Level count at which the slot is full. It equals the length of each ShopManager price table,
    /// so LoadIcon shows "Max" instead of looking up that index.
    /// </summary>
    private const int maxIndex = 6;

    public string title;

    /// <summary>
    /// Coin and money fill the labels in Start. LoadIcon then replaces them for the Life, Kame and
    /// Power types.
    /// </summary>
    public int coin;
    public float money;
    public string sku;
    public ShopItemType type;
    /// <summary>
    /// One icon per level. LoadIcon activates the first index entries, and CheckBuyItem animates
    /// the parent of the newest one.
    /// </summary>
    public List<GameObject> iconList;

    public UILabel txtTitle;
    public UILabel txtCoin;
    public UILabel txtMoney;
    public GameObject maxSprite;

    /// <summary>
    /// True from a completed purchase until the flying-icon effect calls back. OnClickBuyCoin
    /// ignores taps while it is set.
    /// </summary>
    private bool effectRun = false;

    private void Start()
    {
        txtTitle.text = title;
        txtCoin.text = coin.ToString();
        txtMoney.text = money.ToString() + "$";

        // Hidden before LoadIcon runs, because LoadIcon only ever switches it on.
        maxSprite.SetActive(false);

        LoadIcon();
    }

    //tap player buy coin with coin
    public void OnClickBuyCoin()
    {
        // Checked first, because GetCoin and GetSku index the price tables with the current count
        // and have no bound of their own.
        if (IsMax())
        {
            PopupConfirm.Instance.Show("Warning", "Max level reached", () =>
            {
            });
            return;
        }

        if (!effectRun)
        {
            PopupConfirm.Instance.Show("Confirm", "Are you sure to buy?", delegate ()
            {
                // Price and balance are read when the player confirms, not when the popup opened.
                // An exactly equal balance is enough to buy.
                if (GetCoin() <= GameSharedPref.GetCoin())
                {
                    CheckBuyItem();
                }
                else //not enough coin, open in-app shop
                {
                    ShopManager.Instance.OnClickInApp();
                }
            });
        }
    }
    //tap player buy coin with inApp
    public void OnClickBuyInApp()
    {
        // Same guard as the coin purchase, applied before the sku lookup.
        if (IsMax())
        {
            return;
        }

        InAppManager.Instance.PurchaseProduct(GetSku(), delegate (PurchaseCallBack shop)
        {
            if (shop.success)
            {
                CheckBuyItem();

                // GetSku is evaluated again here, after CheckBuyItem has already raised the count,
                // so on success the report names the next level's sku rather than the one bought.
                GoogleAnalyticManager.Instance.ReportEvent(EventCategory.InAppSuccess, "Buy InApp Success sku : " + GetSku());
            }
            else
            {
                GoogleAnalyticManager.Instance.ReportEvent(EventCategory.InAppFail, "Buy InApp Failed sku : " + GetSku());
            }
        });
    }
    /// <summary>
    /// Pays for and grants one level, then animates it. The negated coin price is passed to SetCoin
    /// before the count changes, because GetCoin reads the price from the current count; swapping
    /// the order would charge the next level's price. Power is stored in steps of 20, so one
    /// purchase adds 20, for example 40 to 60, which is level 3.
    /// </summary>
    public void CheckBuyItem()
    {
        GameSharedPref.SetCoin(-(int)GetCoin());

        if (type == ShopItemType.Life)
        {
            GameSharedPref.SetLife(1);

            GoogleAnalyticManager.Instance.ReportEvent(EventCategory.BuyLife, "Buy Life success : " + GameSharedPref.GetLife() + " || Coin : " + GameSharedPref.GetCoin());
        }
        else if (type == ShopItemType.Kame)
        {
            GameSharedPref.SetKame(1);
            GoogleAnalyticManager.Instance.ReportEvent(EventCategory.BuyKame, "Buy Kame success : " + GameSharedPref.GetKame() + " || Coin : " + GameSharedPref.GetCoin());
        }
        else if (type == ShopItemType.Power)
        {
            GameSharedPref.SetPower(20);
            GoogleAnalyticManager.Instance.ReportEvent(EventCategory.BuyPower, "Buy Power success : " + GameSharedPref.GetPower() + " || Coin : " + GameSharedPref.GetCoin());
        }

        // LoadIcon runs before the animation so the new icon and the next prices are already in
        // place. The icon's child is then shrunk to zero and regrown once the flying icon arrives.
        LoadIcon();
        ShopManager.Instance.UpdateCoin();

        effectRun = true;

        if (type == ShopItemType.Life)
        {
            // The newest icon is at count minus one: with 3 lives this is iconList[2], and its
            // parent is the target the flying heart moves to.
            Transform icon = iconList[GameSharedPref.GetLife() - 1].transform.parent;
            icon.GetChild(0).localScale = Vector3.zero;

            ShopManager.Instance.EffectHeart(icon, delegate ()
            {
                icon.GetChild(0).DOScale(1, 0.5f);
                effectRun = false;
            });
        }
        else if (type == ShopItemType.Kame)
        {
            Transform icon = iconList[GameSharedPref.GetKame() - 1].transform.parent;
            icon.GetChild(0).localScale = Vector3.zero;

            ShopManager.Instance.EffectKame(icon, delegate ()
            {
                icon.GetChild(0).DOScale(1, 0.5f);
                effectRun = false;
            });
        }
        else if (type == ShopItemType.Power)
        {
            // Power is divided by 20 first, so power 60 gives level 3 and iconList[2].
            Transform icon = iconList[GameSharedPref.GetPower() / 20 - 1].transform.parent;
            icon.GetChild(0).localScale = Vector3.zero;

            ShopManager.Instance.EffectPower(icon, delegate ()
            {
                icon.GetChild(0).DOScale(1, 0.5f);
                effectRun = false;
            });
        }
    }

    //load icon to display
    public void LoadIcon()
    {
        // index is the owned level: lives or kame as stored, power divided by 20 (for example, 100
        // gives 5).
        int index = 0;
        if (type == ShopItemType.Life)
        {
            index = GameSharedPref.GetLife();

            // The max marker needs the index to equal maxIndex exactly, while the "Max" text
            // covers any index of 6 or more.
            if (index == maxIndex)
            {
                maxSprite.SetActive(true);
            }

            if (index >= maxIndex)
            {
                txtCoin.text = "Max";
                txtMoney.text = "Max";
            }
            else
            {
                // Only reached for indices 0 to 5, the valid range of ShopManager's six-entry
                // tables. With 3 lives this shows coinHeart[3], which is 1500.
                txtCoin.text = ShopManager.Instance.GetBuyCoin(type, index).ToString();
                txtMoney.text = ShopManager.Instance.GetBuyInApp(type, index).ToString() + "$";
            }
        }
        else if (type == ShopItemType.Kame)
        {
            index = GameSharedPref.GetKame();

            if (index == maxIndex)
            {
                maxSprite.SetActive(true);
            }

            if (index >= maxIndex)
            {
                txtCoin.text = "Max";
                txtMoney.text = "Max";
            }
            else
            {
                txtCoin.text = ShopManager.Instance.GetBuyCoin(type, index).ToString();
                txtMoney.text = ShopManager.Instance.GetBuyInApp(type, index).ToString() + "$";
            }
        }
        else if (type == ShopItemType.Power)
        {
            index = GameSharedPref.GetPower() / 20;

            if (index == maxIndex)
            {
                maxSprite.SetActive(true);
            }

            if (index >= maxIndex)
            {
                txtCoin.text = "Max";
                txtMoney.text = "Max";
            }
            else
            {
                txtCoin.text = ShopManager.Instance.GetBuyCoin(type, index).ToString();
                txtMoney.text = ShopManager.Instance.GetBuyInApp(type, index).ToString() + "$";
            }
        }

        // Shows icons 0 to index-1 and hides the rest. For a type other than the three, index
        // stays 0 and every icon is hidden.
        for (int i = 0; i < iconList.Count; i++)
        {
           if (i < index)
           {
               iconList[i].SetActive(true);
           }
           else
           {
                iconList[i].SetActive(false);
            }
        }
    }

    //get sku to buy in app
    public string GetSku()
    {
        // Uses the same index rule as LoadIcon. An unknown type yields an empty sku.
        int index = 0;
        if (type == ShopItemType.Life)
        {
            index = GameSharedPref.GetLife();

            return ShopManager.Instance.GetSku(type, index);
        }
        if (type == ShopItemType.Kame)
        {
             index = GameSharedPref.GetKame();

            return ShopManager.Instance.GetSku(type, index);

        }
        if (type == ShopItemType.Power)
        {
            index = GameSharedPref.GetPower() / 20;

            return ShopManager.Instance.GetSku(type, index);
        }

        return string.Empty;
    }

    //return coin for this item
    public float GetCoin()
    {
        // Returns the price of the next level at the current count, for example kame 2 gives
        // coinKame[2], which is 500. An unknown type costs 0.
        int index = 0;
        if (type == ShopItemType.Life)
        {
            index = GameSharedPref.GetLife();

            return ShopManager.Instance.GetBuyCoin(type, index);
        }
        if (type == ShopItemType.Kame)
        {
            index = GameSharedPref.GetKame();

            return ShopManager.Instance.GetBuyCoin(type, index);

        }
        if (type == ShopItemType.Power)
        {
            index = GameSharedPref.GetPower() / 20;

            return ShopManager.Instance.GetBuyCoin(type, index);
        }

        return 0f;
    }

    //return max of shop item
    public bool IsMax()
    {
        // Relies on GameSharedPref's own max flags, not on maxIndex. Any other type is never full.
        if (type == ShopItemType.Life)
        {
            if (GameSharedPref.IsMaxLife)
            {
                return true;
            }
        }
        else if (type == ShopItemType.Kame)
        {
            if (GameSharedPref.IsMaxKame)
            {
                return true;
            }
        }
        else if (type == ShopItemType.Power)
        {
            if (GameSharedPref.IsMaxPower)
            {
                return true;
            }
        }
        return false;
    }
}
