/*
 * Drives the home-screen shop through ClickControl calls and checks coin spending, buy and upgrade
 * state, the shop labels, and what survives a relaunch through Play.Start on the same save folder.
 * Rich starts the program and then overwrites the coin counter, so each test begins from a known
 * balance. Char and Gun read shop entries from the "infor" object, and Led reads the Animator
 * state of a gun's indicator. Other tests cover turning VIP off and on, and coin packs that only
 * pay out when the store reports a paid purchase.
 */
using System.IO;
using System.Linq;
using LormeTix.Bridge;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static save_inforChar Char(int i) { return GameObject.Find("infor").GetComponent<saveBuyChar>().getInforBuyShop(i); }
    static save_inforVK Gun(int i) { return GameObject.Find("infor").GetComponent<saveBuy>().getInforBuyShop(i); }
    static string Led(int i) { return controllUpdate.instance.objled[i].GetComponent<Animator>().state; }

    static Play Rich(int coins)
    {
        var play = new Play();
        play.Do("wait 0.1");
        // The coin counter exists only once home has started, hence the short wait first.
        Scrpit_Coin.instance.coin = coins;
        return play;
    }

    [Fact]
    public void CharacterIsBoughtUpgradedAndKeptAfterARestart()
    {
        // Buying character 1 costs 1000 of the 1500, selects it, saves trueChar and writes the
        // character save file.
        using var play = Rich(1500);
        play.Do("call ClickControl.clickChar 1");
        Assert.Equal(500, Scrpit_Coin.instance.coin);
        Assert.Equal("IN USE", Play.Text("txt_Buy1"));
        Assert.Equal("USE", Play.Text("txt_Buy0"));
        Assert.Equal(1, PlayerPrefs.GetInt("trueChar"));
        Assert.True(File.Exists(Path.Combine(play.SaveDir, "save_OpenCHar.txt")));

        // Upgrading character 1 from level 0 costs 300, raises HP to 130 and shows 450 as the next
        // price.
        play.Do("call ClickControl.Updatechar");
        Assert.Equal(200, Scrpit_Coin.instance.coin);
        Assert.Equal(1, Char(1).lv_Char);
        Assert.Equal("130", Play.Text("txt_HP"));
        Assert.Equal("450", Play.Text("CoinHPUpChar"));

        // Character 2 is not owned, so upgrading it shows the lock and spends nothing.
        play.Do("call ClickControl.showChar 2", "call ClickControl.Updatechar");
        Assert.True(Play.Shown("dailockOBJ"));
        Assert.Equal(200, Scrpit_Coin.instance.coin);
        Assert.False(Char(2).BuyChar);

        // Relaunching on the same save folder must keep the purchase, the level, the selection and
        // the balance.
        play.Start();
        play.Do("wait 0.1");
        Assert.True(Char(1).BuyChar && Char(1).SelectChar);
        Assert.Equal(1, Char(1).lv_Char);
        Assert.Equal("IN USE", Play.Text("txt_Buy1"));
        Assert.Equal("130", Play.Text("txt_HP"));
        Assert.Equal(200, Scrpit_Coin.instance.coin);

        // a save file holding another list than its own is refused, not loaded
        File.Copy(Path.Combine(play.SaveDir, "save_OpenCHar.txt"), Path.Combine(play.SaveDir, "save_OpenVK.txt"), true);
        play.Start();
        play.Do("wait 0.1");
        // With the character list copied over the gun file, the game starts without errors and
        // keeps gun 0 and character 1 in use.
        Assert.Empty(Host.errors);
        Assert.Equal("IN USE", Play.Text("txt_BuyGun0"));
        Assert.Equal("IN USE", Play.Text("txt_Buy1"));
    }

    [Fact]
    public void UpgradeCostGrowsWithTheLevel()
    {
        using var play = Rich(10000);
        // Three upgrades of character 0 cost 200, 300 and 400, leaving 9100.
        play.Do("call ClickControl.clickChar 0", "call ClickControl.Updatechar", "call ClickControl.Updatechar", "call ClickControl.Updatechar");
        // 200 + 200 * lv * 50 / 100 for lv 0, 1, 2
        Assert.Equal(10000 - 200 - 300 - 400, Scrpit_Coin.instance.coin);
        // Two gun 0 upgrades cost 100 and 200, leaving 8800, with gun level 2 and damage 14.
        play.Do("call ClickControl.clickGun 0", "call ClickControl.Updatevk", "call ClickControl.Updatevk");
        // coinUpdate * (lv + 1) for lv 0, 1
        Assert.Equal(9100 - 100 - 200, Scrpit_Coin.instance.coin);
        Assert.Equal(2, Gun(0).lv_Vk);
        Assert.Equal("14", Play.Text("txt_dame"));
    }

    [Fact]
    public void GunIsBoughtShownAndUsedInTheNextMatch()
    {
        using var play = Rich(3000);
        // Buying gun 2 costs 1000, selects it, lights its indicator, dims gun 0's and switches the
        // gun skeleton to idle3.
        play.Do("call ClickControl.clickGun 2");
        Assert.Equal(2000, Scrpit_Coin.instance.coin);
        Assert.Equal("IN USE", Play.Text("txt_BuyGun2"));
        Assert.Equal("ondLed", Led(2));
        Assert.Equal("offdLed", Led(0));
        Assert.Equal("idle3", GameObject.Find("SkeleGun").GetComponent<Animator>().state);
        Assert.Equal(2, PlayerPrefs.GetInt("trueVK"));
        // Upgrades cost 200 and then 400.
        play.Do("call ClickControl.Updatevk", "call ClickControl.Updatevk");
        Assert.Equal(2000 - 200 - 400, Scrpit_Coin.instance.coin);
        Assert.True(File.Exists(Path.Combine(play.SaveDir, "save_OpenVK.txt")));

        // Gun 9 is not owned, so upgrading it shows the lock and keeps 1400.
        play.Do("call ClickControl.clickGun 9", "call ClickControl.Updatevk");
        Assert.True(Play.Shown("dailockOBJ"));
        Assert.Equal(1400, Scrpit_Coin.instance.coin);

        play.Start();
        play.Do("wait 0.1");
        Assert.Equal(2, Gun(2).lv_Vk);
        Assert.Equal("IN USE", Play.Text("txt_BuyGun2"));
        // After the relaunch the match uses gun 2 at level 2.
        play.Do("call ClickControl.ClickHome 2", "wait 2");
        // ammo 22 + (int)(2 * 1.5), damage 14 + 2 * 2
        Assert.Equal("25", Play.Text("Txt_SlDan"));
        // The first active bullet carries the upgraded damage.
        play.Do("touch 900 300", "wait 0.2");
        var bullet = Host.Objects().Select(o => o.GetComponent<scrpit_viendan>()).First(b => b != null && b.gameObject.activeInHierarchy);
        Assert.Equal(18, bullet.dameDan);
    }

    [Fact]
    public void VipOffResetsTheShopAndLocksTheVipItems()
    {
        using var play = Rich(20000);
        // After key M, VIP is off, gun 3 stays selected and the character selection falls back to
        // 0.
        play.Do("call ClickControl.clickGun 3", "call ClickControl.Updatevk", "call ClickControl.clickChar 2", "key M");
        Assert.False(LoadingScene.buy_VIP);
        Assert.Equal(3, PlayerPrefs.GetInt("trueVK"));
        Assert.Equal(0, PlayerPrefs.GetInt("trueChar"));
        Assert.Equal("IN USE", Play.Text("txt_Buy0"));
        int coins = Scrpit_Coin.instance.coin;
        // With VIP off, character 5 and gun 12 offer only "BUY VIP", stay unbought and cost
        // nothing.
        play.Do("call ClickControl.clickChar 5", "call ClickControl.clickGun 12");
        Assert.Equal("BUY VIP", Play.Text("txtUpdate"));
        Assert.Equal("BUY VIP", Play.Text("txtUpdateGun"));
        Assert.False(Char(5).BuyChar);
        Assert.False(Gun(12).BuyVK);
        Assert.Equal(coins, Scrpit_Coin.instance.coin);
        // Key N turns VIP back on and saves okBuyVip as 1.
        play.Do("key N");
        Assert.True(LoadingScene.buy_VIP);
        Assert.Equal(1, PlayerPrefs.GetInt("okBuyVip"));
    }

    [Fact]
    public void CoinPacksNeedAPaidStoreAndTheBridgeLines()
    {
        using var play = Rich(100);
        // Without a paid store the pack is refused and the coins stay at 100, while the two
        // buttons print leaderboard and share lines.
        play.Do("call ClickControl.ShopCoin 1", "call ClickControl.buttonXH 0", "call ClickControl.buttonXH 1");
        string output = play.Output();
        Assert.Contains("refused", output);
        Assert.Contains("leaderboard", output);
        Assert.Contains("share", output);
        Assert.Equal(100, Scrpit_Coin.instance.coin);

        // Once paid purchases are allowed, pack 0 adds 1000 and saves the new balance.
        BridgeController.instance.SetPaidForTest(true);
        play.Do("call ClickControl.ShopCoin 0");
        Assert.Equal(1100, Scrpit_Coin.instance.coin);
        Assert.Equal(1100, PlayerPrefs.GetInt("CoinGame"));
    }
}
