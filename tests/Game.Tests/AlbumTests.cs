using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using HeadlessPlayer = UnityEngine.Headless.Player;

// The photo album (UICatPhotoes): its tabs, buying dogs, the dog detail window and its accessories.
// Below dog grade 8 the dog list starts at dog 1001, and the player's best grade picks what its first row offers.
public class AlbumTests
{
    const string Album = "UICanvas/LevelOne/UICatPhotoes/", FirstDog = Album + "cat/Viewport/Content/DogItem(Clone)/";
    const string ShowDog = "UICanvas/LevelTwo/UIShowDog/";

    // A guest in the lobby past the guide whose best dog has the given grade (album prices 1000 a grade), with the album open.
    static DataManager OpenAlbum(int doggrade)
    {
        // Grade g costs 1000·g here, so the grade-1 dog the tests buy first costs 1000.
        DataManager data = GameFixture.Guest(d =>
        {
            d.CurRole.doggrade = doggrade;
            for (int grade = 1; grade <= doggrade; grade++) d.DicPrice[grade] = new XPrice(d.CurRole.roleid, grade, 1000 * grade);
        });
        GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_Photo", "wait 1");
        return data;
    }

    // The text of the open hint window, which is then closed.
    static string Hint()
    {
        // The message is the Text on the window's second child.
        string text = HeadlessPlayer.Find("UICanvas/LevelTwo/UIHint").transform.GetChild(1).GetComponent<Text>().text;
        // Closing it means a hint found later is a new one.
        GameFixture.Run("click UICanvas/LevelTwo/UIHint/Btn_close");
        return text;
    }

    static int[] Shelf(DataManager data)
    {
        // Slot contents in shelf order; 0 is an empty slot, and these guests have six.
        return data.DicItem.Values.OrderBy(i => i.pos).Select(i => i.cfgid).ToArray();
    }

    static GameObject Find(string path)
    {
        return HeadlessPlayer.Find(path);
    }

    [Fact]
    public void TheAlbumListsDogsByGradeAndSwitchesItsTabs()
    {
        OpenAlbum(6);
        Transform dogs = Find(Album + "cat/Viewport/Content").transform;
        // Grade 6 still lists all nine grades.
        Assert.Equal(Enumerable.Range(1, 9).Select(g => g + "级狗狗"), dogs.Cast<Transform>().Select(row => row.Find("txt_name").GetComponent<Text>().text));
        // Grade 1 for gold, 2 free, 3 for diamonds, 4-6 reached but locked, 7-9 not reached.
        Assert.Equal(new[] { "gold", "guanggao", "zuan50", "lock", "lock", "lock", "lock", "lock", "lock" }, dogs.Cast<Transform>().Select(row =>
            row.Find("Btn_price/lock").gameObject.activeSelf ? "lock" : row.Find("Btn_price/Btn_price").Cast<Transform>().Single(o => o.gameObject.activeSelf).name));
        // Only reached grades, up to doggrade, open their detail.
        Assert.Equal(new[] { true, true, true, true, true, true, false, false, false }, dogs.Cast<Transform>().Select(row => row.Find("Btn_Icon").GetComponent<Button>().enabled));

        GameFixture.Run("click " + Album + "Btn/Btn_nobility");
        // The shown tab has alpha 1, the others 0.
        Assert.Equal(new[] { 0f, 1f, 0f }, new[] { "cat", "nobility", "decorate" }.Select(tab => Find(Album + tab).GetComponent<CanvasGroup>().alpha));
        GameFixture.Run("click " + Album + "Btn/Btn_CatOrnament");
        Assert.Equal(new[] { 0f, 0f, 1f }, new[] { "cat", "nobility", "decorate" }.Select(tab => Find(Album + tab).GetComponent<CanvasGroup>().alpha));
        Assert.Equal(50, Find(Album + "decorate/Viewport/Content").transform.childCount);

        // Closing removes both the window's entry and its object.
        GameFixture.Run("click " + Album + "Btn/Btn_closePhoto", "wait 1");
        Assert.False(WindowManager._windows.ContainsKey("UICatPhotoes"));
        Assert.Null(Find("UICanvas/LevelOne/UICatPhotoes"));
    }

    [Fact]
    public void BuyingWithGoldFillsTheShelfThenMergesIntoATwinOrRefuses()
    {
        DataManager data = OpenAlbum(6);
        string buy = "click " + FirstDog + "Btn_price/Btn_price";
        GameFixture.Run(buy);
        // The guest starts with less than the 1000 the first dog costs.
        Assert.Equal("金币不足哦！", Hint());

        data.CurRole.goldnum = 100000;
        GameFixture.Run(buy);
        Assert.Equal(new[] { 1001, 0, 0, 0, 0, 0 }, Shelf(data).OrderByDescending(c => c));
        // 100000 − 1000; each buy then raises the price by a fifth: 1000 → 1200.
        Assert.Equal(99000, data.CurRole.goldnum);
        Assert.Equal(1200, data.DicPrice[1].price);
        Assert.Equal("1200", Find(FirstDog + "Btn_price/Btn_price/gold/txt_price").GetComponent<Text>().text);

        for (int i = 0; i < 5; i++) GameFixture.Run(buy);
        Assert.All(Shelf(data), c => Assert.Equal(1001, c));
        double gold = data.CurRole.goldnum, price = data.DicPrice[1].price;
        // The shelf holds six 1001s, so this seventh makes a pair merge: one 1002 and five 1001s.
        GameFixture.Run(buy);
        Assert.Equal("已为您自动合成宠物！", Hint());
        Assert.Equal(new[] { 1002, 1001, 1001, 1001, 1001, 1001 }, Shelf(data).OrderByDescending(c => c));
        Assert.Equal(gold - price, data.CurRole.goldnum);
        // The factor is a float: floor(1200 × 1.2f) = 1440, floor(1440 × 1.2f) = 1728.
        Assert.Equal(System.Math.Floor(price * 1.2f), data.DicPrice[1].price);

        // Merge on until every slot (one more comes with a level-up) holds a 1002.
        data.CurRole.goldnum = 10000000;
        // At most 20 buys; hints are closed so the check after each buy sees a fresh one.
        for (int i = 0; i < 20 && Shelf(data).Any(c => c != 1002); i++) { GameFixture.Run(buy); if (Find("UICanvas/LevelTwo/UIHint") != null) Hint(); }
        gold = data.CurRole.goldnum;
        price = data.DicPrice[1].price;
        // With every slot a 1002 the buy is refused: no gold is taken and the price stays.
        GameFixture.Run(buy);
        Assert.Equal("快去合成宠物吧，架子放不下啦~~o(>_<)o ~~", Hint());
        Assert.All(Shelf(data), c => Assert.Equal(1002, c));
        Assert.Equal(gold, data.CurRole.goldnum);
        Assert.Equal(price, data.DicPrice[1].price);
    }

    [Fact]
    public void TheFreeDogComesThreeTimesAGrade()
    {
        // Grade 5 makes the first row the free one.
        DataManager data = OpenAlbum(5);
        string take = "click " + FirstDog + "Btn_price/Btn_price";
        for (int i = 0; i < 3; i++) GameFixture.Run(take);
        Assert.Equal(new[] { 1001, 1001, 1001, 0, 0, 0 }, Shelf(data).OrderByDescending(c => c));
        // The counter shows three takes after three takes, matching DicPrice[1].times.
        Assert.Equal("3", Find(FirstDog + "Btn_price/Btn_price/guanggao/txt_times").GetComponent<Text>().text);

        // A fourth take is refused and changes neither the count nor the shelf.
        GameFixture.Run(take);
        Assert.Equal("狗狗购买已达上限！", Hint());
        Assert.Equal(3, data.DicPrice[1].times);
        Assert.Equal(3, Shelf(data).Count(c => c == 1001));
    }

    [Fact]
    public void ADogForAThousandDiamonds()
    {
        // Grade 4 makes the first row cost diamonds: 1000, as 1500 → 500 shows.
        DataManager data = OpenAlbum(4);
        string buy = "click " + FirstDog + "Btn_price/Btn_price";
        data.CurRole.diamondnum = 999;
        GameFixture.Run(buy);
        Assert.Equal("钻石不足哦！", Hint());
        // A refused buy leaves all six slots empty.
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, Shelf(data));

        data.CurRole.diamondnum = 1500;
        GameFixture.Run(buy);
        Assert.Equal(500, data.CurRole.diamondnum);
        Assert.Equal(new[] { 1001, 0, 0, 0, 0, 0 }, Shelf(data).OrderByDescending(c => c));
    }

    [Fact]
    public void WearingAnAccessoryDressesTheShelfPetsAndRaisesTheIncome()
    {
        DataManager data = OpenAlbum(6);
        data.DicDebris[2001] = new XDebris { cfgid = 2001, num = 1 };            // dog 1001's first accessory, unlocked
        data.DicDebris[2002] = new XDebris { cfgid = 2002, num = 0, debrisnum = 1 }; // its second, one fragment of two
        // Exactly the 1000 the first dog costs.
        data.CurRole.goldnum = 1000;
        GameFixture.Run("click " + FirstDog + "Btn_price/Btn_price", "click " + FirstDog + "Btn_Icon", "wait 3");
        Assert.Equal("1级狗狗", Find(ShowDog + "txt_name").GetComponent<Text>().text);
        // The shelf pet of dog 1001, whose accessory flag the wear button sets.
        CatObj pet = data.dicInsItem.First(go => go != null && go.GetComponent<CatObj>().cfgid == 1001).GetComponent<CatObj>();
        // Income with no accessory worn, the baseline for both checks below.
        double plain = data.CurRole.earnings;

        GameFixture.Run("click " + ShowDog + "shipin/Icon1/Btn/Btn_wear", "wait 3");
        Assert.True(data.DicDebris[2001].ischuandai);
        Assert.True(pet.accessories1);
        Assert.True(data.CurRole.earnings > plain);
        // The album's decorate card of dog 1001 now offers to take it off.
        Assert.True(Find(Album + "decorate/Viewport/Content/DecorateItem(Clone)/Icon1/Btn/Btn_remove").activeSelf);

        GameFixture.Run("click " + ShowDog + "shipin/Icon1/Btn/Btn_remove", "wait 3");
        Assert.False(pet.accessories1);
        // Taking the accessory off restores the income exactly.
        Assert.Equal(plain, data.CurRole.earnings);

        // One fragment held of the two needed.
        Assert.Equal("1", Find(ShowDog + "shipin/Icon2/debris/txt_have").GetComponent<Text>().text);
        Assert.Equal("/2", Find(ShowDog + "shipin/Icon2/debris/sum").GetComponent<Text>().text);
        // The fragment button leaves both windows for the shop.
        GameFixture.Run("click " + ShowDog + "shipin/Icon2/debris/Btn_SuiPian", "wait 1");
        Assert.Equal(new[] { false, false, true }, new[] { "UIShowDog", "UICatPhotoes", "UIShop" }.Select(WindowManager._windows.ContainsKey));
    }

    [Fact]
    public void TheNobleDogsShowTheirFragments()
    {
        GameFixture.Guest(data =>
        {
            // Dog 1101 is still locked, with four of six fragments.
            data.DicDebris[1101] = new XDebris { cfgid = 1101, num = 0, debrisnum = 4 };
            // Dog 1102 is owned, so its fragment bar is hidden.
            data.DicDebris[1102] = new XDebris { cfgid = 1102, num = 1 };
        });
        GameFixture.Run("click UICanvas/UIScene1/UILobby/bottomPanel/Btn_Photo", "click " + Album + "Btn/Btn_nobility");

        Transform[] rows = Find(Album + "nobility/Viewport/Content").transform.Cast<Transform>().ToArray();
        Assert.Equal(9, rows.Length);
        Assert.Equal("贵族狗狗1", rows[0].Find("txt_name").GetComponent<Text>().text);
        Assert.Equal(4, rows[0].Find("debris/Slider").GetComponent<Slider>().value);
        Assert.Equal("/6", rows[0].Find("debris/sum").GetComponent<Text>().text);
        Assert.Equal("未解锁", rows[0].Find("Btn_ruzhuzhong/txt_ruzhu").GetComponent<Text>().text);
        Assert.Equal("入住", rows[1].Find("Btn_ruzhuzhong/txt_ruzhu").GetComponent<Text>().text);
        Assert.False(rows[1].Find("debris").gameObject.activeSelf);
        // Dog 1103 has no entry and shows zero fragments.
        Assert.Equal(0, rows[2].Find("debris/Slider").GetComponent<Slider>().value);
    }
}
