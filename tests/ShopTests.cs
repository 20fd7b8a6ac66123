/*
 * Shop tests fly into the shop and buy items. They check the levelled price, the level pip and the
 * saved level, the slide between panels and leaving the shop. They also cover a level bought
 * during play lengthening the boost, one-time items sold once, and that a maxed item or too little
 * money charges nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Play
{
    /// <summary>
    /// The down-left drag launches the player right into the shop; the helper waits up to 60 frames
    /// for dalam_shop.
    /// </summary>
    void EnterShop()
    {
        Launch(-200, -100);
        WaitFor(() => Gm.dalam_shop, 60);
    }

    /// <summary>
    /// Price reads the Harga text under the object named Item_ plus the item name.
    /// </summary>
    static string Price(string item) => GameObject.Find("Item_" + item).transform.Find("Harga").GetComponent<Text>().text;

    [Fact]
    public void ALevelledBuyTakesThePriceLightsAPipShowsTheNextPriceAndIsShownAgainAfterARestart()
    {
        StartGame(("Uang", 20000));
        EnterShop();
        Run("wait 30");
        // The shop dialog types out, so the text shown must be a non-empty prefix of one of the
        // Dialog_Toko lines.
        Assert.Contains(Find<Toko_Script>().Dialog_Toko, line => Gm.Dialog_Text.text.Length > 0 && line.StartsWith(Gm.Dialog_Text.text));

        Run("click Kecepatan", "click Beli");
        // Level 1 of Kecepatan costs 1500 (20000 → 18500); the next level is priced 3000, and the
        // first pip turns white.
        Assert.Equal(18500, Gm.UANG);
        Assert.Equal("3000$", Price("Kecepatan"));
        Assert.Equal(1, PlayerPrefs.GetInt("Kecepatan"));
        var pips = GameObject.Find("Item_Kecepatan").transform.Find("Level");
        Assert.Equal(Color.white, pips.GetChild(0).GetComponent<Image>().color);

        // After Next and 30 frames the Utilitas panel is at x = 0 and the Upgrade_Pemain panel has
        // moved out to −1000.
        Run("click Next", "wait 30");
        Assert.Equal(0, GameObject.Find("Utilitas").transform.localPosition.x);
        Assert.Equal(-1000, GameObject.Find("Upgrade_Pemain").transform.localPosition.x);
        Run("click Keluar", "wait 1");
        Assert.False(Gm.dalam_shop);
        Assert.Null(GameObject.Find("Toko_Frame"));

        // A new game started without values still shows the saved level 1 pip and the 3000 price.
        StartGame();
        var kecepatan = Gm.ListSkillUI[0].transform;
        Assert.Equal("3000$", kecepatan.Find("Harga").GetComponent<Text>().text);
        Assert.Equal(Color.white, kecepatan.Find("Level").GetChild(0).GetComponent<Image>().color);
    }

    [Fact]
    public void AnAutoMantulLevelBoughtDuringPlayLengthensTheNextBoost()
    {
        StartGame(("Uang", 20000));
        EnterShop();
        Run("click Auto Mantul", "click Beli", "click Keluar", "wait 1");
        float clicked = Time.time;
        Run("click Boost");
        WaitFor(() => !Boost_Button.LagiBoost, 60 * 8);
        // The boost bought in the shop lasts the same 6.45–6.6 seconds as a level-1 boost set
        // before the game.
        Assert.InRange(Time.time - clicked, 6.45f, 6.6f);
    }

    [Fact]
    public void EachOneTimeItemIsBoughtOnceShowsKehabisanAndIsSaved()
    {
        // 19,675,000 is exactly the sum of the four prices, because the money ends at 0.
        StartGame(("Uang", 19_675_000));
        EnterShop();
        foreach (var item in new[] { "Ledakan Roket", "Uang Bonus", "Kunci aneh", "Anti duri" })
        {
            int money = Gm.UANG;
            Run("click " + item, "click Beli");
            Assert.Equal(money - Gm.StatusTanpaLevel[item].Harga, Gm.UANG);
            Assert.Equal("Kehabisan", Price(item));
            Assert.Equal(1, PlayerPrefs.GetInt(item));
            // A second Beli on a bought item charges nothing.
            Run("click Beli");
            Assert.Equal(money - Gm.StatusTanpaLevel[item].Harga, Gm.UANG);
        }
        Assert.Equal(0, Gm.UANG);
    }

    [Fact]
    public void TooLittleMoneyShowsThePopupAndAMaxedItemIsNotBought()
    {
        StartGame(("Uang", 1000), ("Kecepatan", 6));
        EnterShop();
        // At Kecepatan level 6 the item shows Kehabisan; buying it takes no money and plays the
        // "gagal" clip.
        Assert.Equal("Kehabisan", Price("Kecepatan"));
        Run("click Kecepatan", "click Beli");
        Assert.Equal(1000, Gm.UANG);
        Assert.Equal("gagal", GameObject.Find("EventSystem").GetComponent<AudioSource>().clip.name);

        // Max Combo costs more than 1000, so the "Uang tidak cukup!" popup appears and nothing is
        // charged or saved; 70 frames later the popup is gone.
        Run("click Max Combo", "click Beli", "wait 1");
        Assert.Contains("Uang_Kurang: Uang tidak cukup!", Show());
        Assert.Equal(1000, Gm.UANG);
        Assert.Equal(0, PlayerPrefs.GetInt("Max Combo"));
        Run("wait 70");
        Assert.DoesNotContain("Uang_Kurang", Show());
    }
}
