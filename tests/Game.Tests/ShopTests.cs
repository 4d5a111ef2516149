/*
 * Drives the lobby shop end to end through GameFixture scripts of clicks, waits and show commands,
 * and reads the results from DataManager and from the returned screen text. Lobby logs a QQ user
 * in, sets the guide step to 23 and can set diamonds; OpenShop adds the click on the shop button.
 * Each test then claims offers and checks currencies, the daily counters in xDayUpdate, the
 * cooldowns in xTime and the fragments in DicDebris. Dismiss closes whatever reward or hint window
 * a claim raised before the next click.
 */
using System.Text.RegularExpressions;
using cn.sharesdk.unity3d;
using UnityEngine.UI;
using Xunit;
using HeadlessPlayer = UnityEngine.Headless.Player;

// The shop (UIShop): its offers, their daily limits and refusals, and the reward windows.
public class ShopTests
{
    /// <summary>
    /// Path prefixes for the shop window, for the content of its scroll view where each offer
    /// lives, and for the LevelTwo layer where reward and hint windows appear.
    /// </summary>
    const string Shop = "UICanvas/LevelOne/UIShop/", C = Shop + "shop/Viewport/Content/", Two = "UICanvas/LevelTwo/";
    /// <summary>
    /// Hint texts matched in the refusal test: Limit for a used-up daily count, Short for too few
    /// diamonds.
    /// </summary>
    const string Limit = "今日次数已用尽，明天再来吧！", Short = "钻石不足哦！";

    // A QQ player past the guide, in the lobby; the shop is opened from the lobby's button.
    static DataManager Lobby(string user, double diamonds)
    {
        GameFixture.Start();
        ShareSDK.UserId = user;
        GameFixture.Run("click Logon/LoginButton/QQBtn", "wait 1");
        DataManager data = DataManager.instance;
        // Diamonds are set only after the nine-second wait, once the lobby is up.
        data.CurRole.step = 23;
        GameFixture.Run("wait 9");
        // A negative amount keeps whatever the role already has, which the reload in the limits
        // test uses to read back the saved diamonds.
        if (diamonds >= 0) data.CurRole.diamondnum = diamonds;
        return data;
    }

    static DataManager OpenShop(string user, double diamonds = 5000)
    {
        DataManager data = Lobby(user, diamonds);
        GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_shop", "wait 0.5");
        return data;
    }

    static string Text(string path)
    {
        return HeadlessPlayer.Find(path).GetComponent<Text>().text;
    }

    // Closes whichever reward or hint window is up.
    static void Dismiss()
    {
        // Tries each window's close button in turn, so one call works whichever of the four
        // windows was raised.
        GameFixture.Run("click " + Two + "UIShopAward/Btn_closeWin", "click " + Two + "UIAward/Btn_Affirm", "click " + Two + "UIAwardItem/Btn_OK", "click " + Two + "UIHint/Btn_close", "wait 1");
    }

    static int Items(string screen)
    {
        // Counts item entries in the dumped screen text, so a chest with three revealed items
        // gives 3.
        return Regex.Matches(screen, "shopAwardItem").Count;
    }

    // Every item a reward window names is in DicDebris.
    static void InDebris(string screen, string field, DataManager data)
    {
        // Captures the quoted text after the field name. Each captured name must equal the
        // ItemName of some owned fragment's config entry.
        MatchCollection names = Regex.Matches(screen, field + " \"(.+)\"");
        // Without this, a window that names nothing would pass the loop trivially.
        Assert.NotEmpty(names);
        foreach (Match name in names)
            Assert.Contains(data.DicDebris.Values, d => ZTConfig.instance.GetDBItem(d.cfgid).ItemName == name.Groups[1].Value);
    }

    [Fact]
    public void TheShopOpensFromItsThreeButtonsShowsTodaysCountersAndCooldownsAndCloses()
    {
        DataManager data = Lobby("shop-open", 0);
        foreach (string button in new[] { "UILobby/bottomPanel/Btn_shop", "HeadCanvas/HeadPanel/goldUI/Btn_GoShop", "HeadCanvas/HeadPanel/diamondUI/Btn_GoShop" })
        {
            // Counters and cooldown are reset before each opening, so every button is checked
            // against the same values: 30 s left shows as 00:2x after the half-second wait.
            data.xDayUpdate.getgoldtimes = 4;
            data.xTime.getgoldtime = 30;
            GameFixture.Run("click UICanvas/UIScene1/" + button, "wait 0.5");
            Assert.True(data.isCloseWin);
            Assert.Equal("4", Text(C + "jinbiKanshop/txt_times"));
            Assert.StartsWith("00:2", Text(C + "jinbiKanshop/jinbiTimemask/txt_time"));
            data.xTime.getgoldtime = 0;
            // Once the cooldown is cleared and the window refreshes, the time mask must be gone.
            Assert.DoesNotContain("jinbiTimemask", GameFixture.Run("wait 0.2", "show " + C + "jinbiKanshop"));

            GameFixture.Run("click " + Shop + "Btn_close", "wait 0.5");
            // Closing must leave no registered window and clear isCloseWin.
            Assert.Empty(WindowManager._windows);
            Assert.False(data.isCloseWin);
        }
    }

    [Fact]
    public void DiamondsAndGoldAreCreditedAsTheAwardFigureShowsThem()
    {
        DataManager data = OpenShop("shop-currency", 300);
        Transition figures = Transition.instance;

        GameFixture.Run("click " + C + "zuanshishop/Btn_zuanshishop");
        // This is the gain over the 300 starting diamonds; the free diamond offer pays 50 to 199.
        double diamonds = data.CurRole.diamondnum - 300;
        Assert.InRange(diamonds, 50, 199);
        // The award label uses the same ChangeChinese formatting that the shop's diamond label is
        // checked against after Dismiss.
        Assert.Equal(figures.ChangeChinese(diamonds), Text(Two + "UIAwardItem/txt_goldNum"));
        Assert.Equal(1, data.xDayUpdate.getdiatimes);
        Assert.True(HeadlessPlayer.Find(C + "zuanshishop/zuanshiTimemask").activeSelf);
        Dismiss();
        Assert.Equal(figures.ChangeChinese(data.CurRole.diamondnum), Text(Shop + "diamondUI/diamondNum"));

        // Gold is a multiple of the shelf's earnings: 5-19 of them free, 20-29 for 200 diamonds.
        foreach (string offer in new[] { "jinbiKanshop/Btn_jinbiKanshop", "jinbishop/Btn_jinbidia" })
        {
            double gold = data.CurRole.goldnum, left = data.CurRole.diamondnum;
            // With earnings at 10, the multiples give concrete ranges: 5 to 19 pays 50 to 190
            // free, and 20 to 29 pays 200 to 290 for 200 diamonds.
            data.CurRole.earnings = 10;
            GameFixture.Run("click " + C + offer);
            double got = data.CurRole.goldnum - gold;
            Assert.Equal(figures.ChangeChinese(got), Text(Two + "UIAwardItem/txt_goldNum"));
            Assert.InRange(got, offer.EndsWith("dia") ? 200 : 50, offer.EndsWith("dia") ? 290 : 190);
            // Only the paid gold offer takes diamonds.
            Assert.Equal(offer.EndsWith("dia") ? left - 200 : left, data.CurRole.diamondnum);
            Dismiss();
        }
        Assert.Equal(1, data.xDayUpdate.getgoldtimes);
        Assert.Equal(1, data.xDayUpdate.getgolddiatimes);
    }

    [Fact]
    public void FragmentOffersFillDicDebrisAndTheSpeedUpsCutTheCooldowns()
    {
        DataManager data = Lobby("shop-fragments", 2000);
        // Before step 11 the building offer is covered by the locked hint.
        data.CurRole.step = 10;
        GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_shop", "wait 0.5");
        Assert.Contains("家园未开启！", GameFixture.Run("click " + C + "jianzushop/Btn_no", "show " + Two));
        // The shop is closed and given time to go before it is reopened at step 23.
        GameFixture.Run("click " + Shop + "Btn_close", "wait 2");
        data.CurRole.step = 23;
        data.ischeck = true; // the chest shows everything at once
        GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_shop", "wait 0.5");

        // Accessories, buildings free and for 800 diamonds, noble dogs free and for 800 diamonds.
        string[] offers = { "shipinshop/Btn_shipinshop", "jianzushop/Btn_jianzu", "jianzushop/Btn_jianzudia", "guizugoushop/Btn_guizugou", "guizugoushop/Btn_guizugoudia" };
        foreach (string offer in offers)
        {
            double diamonds = data.CurRole.diamondnum;
            // Claims the offer and dumps the chest window; every name it shows must now be a
            // fragment the role holds.
            InDebris(GameFixture.Run("click " + C + offer, "show " + Two + "UIShopAward"), "txt_itemName", data);
            // Paid building and noble-dog offers cost 800 diamonds; the free ones cost nothing.
            Assert.Equal(offer.EndsWith("dia") ? diamonds - 800 : diamonds, data.CurRole.diamondnum);
            Dismiss();
        }
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { data.xDayUpdate.getshipintimes, data.xDayUpdate.getjianzhutimes, data.xDayUpdate.getjianzhudiatimes, data.xDayUpdate.getguizutimes, data.xDayUpdate.getguizudiatimes });

        // Free buildings wait two hours, free noble dogs one; each speed-up takes an hour off.
        Assert.InRange(data.xTime.getjianzhutime, 7100, 7200);
        // 7200 s is two hours and 3600 s is one; the lower bounds allow for time already elapsed
        // since the claim.
        Assert.InRange(data.xTime.getguizutime, 3500, 3600);
        GameFixture.Run("click " + C + "jianzushop/Btn_jianzujiasu");
        // One speed-up takes about 7200 down to about 3600.
        Assert.InRange(data.xTime.getjianzhutime, 3500, 3600);
        GameFixture.Run("click " + C + "jianzushop/Btn_jianzujiasu", "click " + C + "guizugoushop/Btn_guizugoujiasu", "wait 0.5");
        // A second building speed-up and the first noble-dog one must bring both cooldowns exactly
        // to zero.
        Assert.Equal(0, data.xTime.getjianzhutime);
        Assert.Equal(0, data.xTime.getguizutime);
        Assert.True(HeadlessPlayer.Find(C + "jianzushop/Btn_jianzu").activeSelf && HeadlessPlayer.Find(C + "guizugoushop/Btn_guizugou").activeSelf);
        // With both cooldowns over, no speed-up button is left in the content.
        Assert.DoesNotContain("jiasu", GameFixture.Run("show " + C));
    }

    // Six grade-1 buildings owned and the seventh one fragment short: the free blueprint completes the grade.
    [Fact]
    public void TheSeventhBuildingOfAGradeRaisesTheBuildingGrade()
    {
        DataManager data = OpenShop("shop-building-grade");
        // Fragments 6001 to 6006 are owned with 6 pieces each, and 6007 has 5 pieces and is not
        // owned. The test expects the free blueprint to complete 6007, setting num to 1 and
        // raising jzgrade to 2.
        for (int id = 6001; id <= 6007; id++)
            data.DicDebris[id] = new XDebris { roleid = data.CurRole.roleid, cfgid = id, pos = id - 6000, type = "jz", debrisnum = id < 6007 ? 6 : 5, num = id < 6007 ? 1 : 0 };
        GameFixture.Run("click " + C + "jianzushop/Btn_jianzu");

        Assert.Equal(1, data.DicDebris[6007].num);
        Assert.Equal(2, data.CurRole.jzgrade);
        Assert.True(data.CurRole.ispaizhao);
    }

    [Fact]
    public void ACareItemCosts200DiamondsAndShowsInTheAwardWindow()
    {
        DataManager data = OpenShop("shop-care", 500);
        string award = GameFixture.Run("click " + C + "shiwushop/Btn_shiwu", "show " + Two + "UIAward");

        // 500 - 200 = 300, and the label counts today's claims, here 1.
        Assert.Equal(300, data.CurRole.diamondnum);
        Assert.Equal("1", Text(C + "shiwushop/Btn_shiwu/txt_times"));
        InDebris(award, "txt_award", data);
    }

    [Fact]
    public void DailyLimitsAndShortDiamondsRefuseAndTheCountsSurviveASaveAndReload()
    {
        DataManager data = OpenShop("shop-limits", 2000);
        data.ischeck = true;
        XDayUpdate day = data.xDayUpdate;
        // Every counter starts one below its daily cap (5, or 10 for gold), so each claim in the
        // loop is the last one allowed that day.
        day.getdiatimes = day.getshipintimes = day.getjianzhutimes = day.getjianzhudiatimes = day.getguizutimes = day.getguizudiatimes = day.getshiwutimes = 4;
        day.getgoldtimes = day.getgolddiatimes = 9;
        string[] offers = { "zuanshishop/Btn_zuanshishop", "shipinshop/Btn_shipinshop", "jianzushop/Btn_jianzu", "jianzushop/Btn_jianzudia", "guizugoushop/Btn_guizugou",
            "guizugoushop/Btn_guizugoudia", "shiwushop/Btn_shiwu", "jinbiKanshop/Btn_jinbiKanshop", "jinbishop/Btn_jinbidia" };
        foreach (string offer in offers)
        {
            data.CurRole.earnings = 10; // gold offers pay a multiple of it
            GameFixture.Run("click " + C + offer); // the last claim of the day
            Dismiss();
        }
        Assert.Equal(new[] { 5, 5, 5, 5, 5, 5, 5, 10, 10 }, new[] { day.getdiatimes, day.getshipintimes, day.getjianzhutimes, day.getjianzhudiatimes, day.getguizutimes, day.getguizudiatimes, day.getshiwutimes, day.getgoldtimes, day.getgolddiatimes });
        int debris = data.DicDebris.Count;
        // The free gold claim pays at least 50 and the paid one at least 200, so at least 250 in
        // all.
        Assert.True(data.CurRole.goldnum >= 250);
        double diamonds = data.CurRole.diamondnum, gold = data.CurRole.goldnum;
        GameFixture.Run("wait 6"); // the lobby saves every 6 s

        // The same player again: the server hands back the counters and the rewards.
        data = OpenShop("shop-limits", -1);
        Assert.Equal(diamonds, data.CurRole.diamondnum);
        Assert.Equal(debris, data.DicDebris.Count);
        Assert.Equal(gold, data.CurRole.goldnum);
        Assert.Equal("10", Text(C + "jinbishop/Btn_jinbidia/txt_times"));
        foreach (string offer in offers)
        {
            // At its cap every offer raises the limit hint, and diamonds and fragments stay
            // unchanged.
            Assert.Contains("\"" + Limit + "\"", GameFixture.Run("click " + C + offer, "show " + Two + "UIHint"));
            Dismiss();
        }
        Assert.Equal(diamonds, data.CurRole.diamondnum);
        Assert.Equal(debris, data.DicDebris.Count);

        // A new day's counters, but too few diamonds for the paid offers.
        data.xDayUpdate = new XDayUpdate();
        data.CurRole.diamondnum = 199;
        foreach (string offer in new[] { "jianzushop/Btn_jianzudia", "guizugoushop/Btn_guizugoudia", "shiwushop/Btn_shiwu", "jinbishop/Btn_jinbidia" })
        {
            Assert.Contains("\"" + Short + "\"", GameFixture.Run("click " + C + offer, "show " + Two + "UIHint"));
            Dismiss();
        }
        Assert.Equal(199, data.CurRole.diamondnum);
        // The refused paid gold claim must not be counted.
        Assert.Equal(0, data.xDayUpdate.getgolddiatimes);
    }

    [Fact]
    public void TheChestRevealsItemsOneByOneAndRemembersTheSkipToggle()
    {
        DataManager data = OpenShop("shop-chest");
        string chest = Two + "UIShopAward";
        GameFixture.Run("click " + C + "shipinshop/Btn_shipinshop", "wait 2.5");
        // Reveal timing: nothing 2.5 s after the claim, one item after each further 0.7 s, then
        // all three with the close button.
        Assert.Equal(0, Items(GameFixture.Run("show " + chest)));
        Assert.Equal(1, Items(GameFixture.Run("wait 0.7", "show " + chest)));
        Assert.Equal(1, Items(GameFixture.Run("wait 0.7", "show " + chest))); // the second replaces the first
        string all = GameFixture.Run("wait 1.5", "show " + chest);
        Assert.Equal(3, Items(all));
        Assert.Contains("Btn_closeWin", all);
        Dismiss();

        // Skip: everything at once, and so for the next chest too.
        GameFixture.Run("click " + C + "guizugoushop/Btn_guizugou", "click " + chest + "/Btn_check");
        Assert.True(data.ischeck);
        Assert.Contains("Btn_closeWin", GameFixture.Run("show " + chest));
        Dismiss();
        string next = GameFixture.Run("click " + C + "jianzushop/Btn_jianzu", "show " + chest);
        Assert.True(Items(next) >= 1 && next.Contains("Btn_closeWin"));
    }
}
