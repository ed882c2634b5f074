/*
 * Plays the shop scene: buying stat upgrades with coins through the confirm popup, the rising
 * price of each step up to the max, the switch to the in-app panel when coins run short, and
 * in-app buys whose result follows InAppManager's test flag. Game.Load adds its coin argument to
 * the first-run purse of 100, so a load with 900 starts at 1000. Buy clicks an item's coin button
 * and then Yes on the confirm.
 */
using Rooster;
using UnityEngine;
using Xunit;

// The shop
public class ShopTests
{
    private static void Buy(string item)
    {
        Host.Click(item, "OnClickBuyCoin");
        Host.Click("PopupConfirm", "OnClickYes");
    }

    [Fact]
    public void BuyingLifeWithCoinsPaysRaisesAndFliesTheIcon()
    {
        Game.Load("ShopScene", coin: 900);
        Assert.Equal("1000", Game.Text("CoinLabel"));
        Assert.Equal("300", Game.Text("LifeCoin"));
        // Life costs 300 of the 1000, leaving 700, and the next step's price becomes 1500.
        Host.Click("ShopLife", "OnClickBuyCoin");
        Assert.Equal("Are you sure to buy?", Game.Text("ConfirmMessage"));
        Host.Click("PopupConfirm", "OnClickYes");
        Assert.Equal(3, GameSharedPref.GetLife());
        Assert.Equal("700", Game.Text("CoinLabel"));
        Assert.Equal("1500", Game.Text("LifeCoin"));
        // The new heart icon starts at scale zero; the flying heart grows past 20 within a second
        // and by 3.5 s sits at (-622, -597) with the icon at full size.
        Assert.True(Game.Active("LifeIcon3"));
        Assert.Equal(Vector3.zero, Host.Find("LifeIcon3").transform.localScale);
        Host.Wait(1);
        Assert.True(Host.Find("IconHeart").transform.localScale.x > 20);
        Host.Wait(2.5f);
        Assert.Equal(new Vector3(-622, -597), Host.Find("IconHeart").transform.localPosition);
        Assert.Equal(Vector3.one, Host.Find("LifeIcon3").transform.localScale);
    }

    [Fact]
    public void EachStepCostsItsPriceUpToTheMax()
    {
        Game.Load("ShopScene", coin: 100000);
        // Each price is five times the last, and four buys take life from 2 to its max of 6; the 3
        // s wait lets each icon animation finish before the next buy.
        foreach (int price in new[] { 300, 1500, 7500, 37500 })
        {
            int before = GameSharedPref.GetCoin();
            Buy("ShopLife");
            Host.Wait(3);
            Assert.Equal(before - price, GameSharedPref.GetCoin());
        }
        // Power costs 400 and goes from 40 to 60; the purse is the 100000 loaded plus the
        // first-run 100, less all five prices.
        Buy("ShopPower");
        Assert.Equal(60, GameSharedPref.GetPower());
        Assert.Equal(100000 + 100 - 300 - 1500 - 7500 - 37500 - 400, GameSharedPref.GetCoin());
        Assert.Equal("Max", Game.Text("LifeCoin"));
        Assert.True(Game.Active("LifeMax"));

        // At the max the coin button shows a message instead of buying, and the in-app button
        // reaches no billing call.
        Host.Click("ShopLife", "OnClickBuyCoin");
        Assert.Equal("Max level reached", Game.Text("ConfirmMessage"));
        Host.Click("ShopLife", "OnClickBuyInApp");
        Assert.DoesNotContain("Billing", Game.Output);
    }

    [Fact]
    public void WithoutEnoughCoinsTheInAppPanelOpensAndBackReturns()
    {
        Game.Load("ShopScene");
        // With only the first-run 100 coins the kame buy fails, kame stays 2, and the in-app panel
        // slides in to x 0 with its back button shown.
        Buy("ShopKame");
        Host.Wait(0.7f);
        Assert.Equal(2, GameSharedPref.GetKame());
        Assert.Equal(0, Host.Find("ShopInApp").transform.localPosition.x);
        Assert.True(Game.Active("ButtonShop"));

        // Back from the in-app panel hides that button and returns the shop to x 0; back again
        // leaves for the menu.
        Host.Click("ShopManager", "OnClickBackShop");
        Host.Wait(0.7f);
        Assert.False(Game.Active("ButtonShop"));
        Assert.Equal(0, Host.Find("Shop").transform.localPosition.x);
        Host.Click("ShopManager", "OnClickBack");
        Assert.Equal("MenuScene", Scenes.Current);
    }

    [Fact]
    public void InAppBuysOnlyWhenBillingPays()
    {
        Game.Load("ShopScene");
        // Billing reports unpaid while the flag is off, so the purchase logs a failure and power
        // stays 40.
        Host.Click("ShopPower", "OnClickBuyInApp");
        Assert.Contains("Billing: PurchaseProduct item099a -> unpaid", Game.Output);
        Assert.Contains("Analytics: InAppFail", Game.Output);
        Assert.Equal(40, GameSharedPref.GetPower());

        // The flag is cleared right after the click, so later buys go back to unpaid.
        InAppManager.Instance.paysForTest = true;
        Host.Click("ShopPower", "OnClickBuyInApp");
        InAppManager.Instance.paysForTest = false;
        Assert.Contains("Analytics: InAppSuccess", Game.Output);
        Assert.Equal(60, GameSharedPref.GetPower());
    }
}
