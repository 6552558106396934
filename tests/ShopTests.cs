/*
 * Tests GameManager2's shop, gift box and startup loading in a scene harness. Shop builds a
 * GameManager2 with six count labels, hidden panels, six sprites and a giftbox armature registered
 * with the DragonBones factory, then runs one frame. Tests seed PlayerPrefs before calling Shop,
 * drive the button handlers, and assert on panel visibility, label text and saved prefs.
 */
using System;
using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
    // In BoostSprite order: vertical, horizontal, bomb, color, hammer, pin.
    Text[] counts;
    /// <summary>
    /// Holds the instance from the latest Shop call, which the tests and Counts read.
    /// </summary>
    GameManager2 shop;

    /// <summary>
    /// Prefs must be set before this call, because the frame it runs at the end is when startup
    /// loads coins and counts. Passing map true makes startup load coins only.
    /// </summary>
    GameManager2 Shop(bool map = false)
    {
        counts = new[] { Label(), Label(), Label(), Label(), Label(), Label() };
        UnityDragonBonesData box = new UnityDragonBonesData { dataName = "giftbox" };
        // The explode animation is named "explore", and the gift box test checks for that exact
        // name.
        box.armatures["box"] = new[] { "idle", "explore" };
        UnityFactory.factory.LoadData(box);
        shop = Make<GameManager2>(g =>
        {
            g.map = map;
            (g.boostV_text, g.boostH_text, g.boostB_text, g.boostC_text, g.hammer_text, g.pin_text) = (counts[0], counts[1], counts[2], counts[3], counts[4], counts[5]);
            (g.CoinText1, g.requireCoin, g.totalitem_text) = (Label(), Label(), Label());
            (g.ShopCoin, g.ShopItem, g.ConfirmBuyItem, g.blackitem, g.blackcoin) = (Hidden(), Hidden(), Hidden(), Hidden(), Hidden());
            g.itemImage = new GameObject("item").AddComponent<Image>();
            // Each sprite is a distinct object, so Array.IndexOf can turn the reward image back
            // into a count index.
            g.BoostSprite = Array.ConvertAll(new int[6], i => new Sprite());
            g.rewardgifbox_image = new GameObject("reward").AddComponent<Image>();
            (g.ItemGift, g.blackgift, g.particlebox) = (Hidden(), Hidden(), Hidden());
            g.giftboxanimation = UnityFactory.factory.BuildArmatureComponent("box").gameObject;
            g.giftboxclick = new GameObject("giftboxclick");
        });
        Frames(1, 0.25f);
        return shop;
    }

    string[] Counts()
    {
        return Array.ConvertAll(counts, c => c.text);
    }

    [Fact]
    public void ShopChecksThePriceAndConfirmTakesCoinsAndAddsItems()
    {
        PlayerPrefs.SetInt("totalcoin", 70);
        Shop();
        shop.ButtonClickEvent("shopitem");
        // GameManager.isadding is a static flag that opening the shop sets and closing it clears.
        Assert.True(shop.ShopItem.activeSelf && shop.blackitem.activeSelf && GameManager.isadding);

        shop.BuyItemClick("V1");
        Assert.True(shop.ConfirmBuyItem.activeSelf);
        // With 70 coins, V1 shows a price of 70 for one item. Confirming drops the coins to 0 and
        // raises boostV from the first-run 3 to 4.
        Assert.Equal("70", shop.requireCoin.text);
        Assert.Equal("x1", shop.totalitem_text.text);
        Assert.Same(shop.BoostSprite[0], shop.itemImage.sprite);
        shop.ButtonClickEvent("okconfirm");
        Assert.Equal(1, State(shop.ConfirmBuyItem));
        Assert.Equal("0", shop.CoinText1.text);
        Assert.Equal("4", counts[0].text);
        Assert.Equal(4, PlayerPrefs.GetInt("boostV"));
        Assert.Equal(0, PlayerPrefs.GetInt("totalcoin"));

        shop.ButtonClickEvent("closeshopitem");
        Assert.Equal(1, State(shop.ShopItem));
        Assert.False(GameManager.isadding);
    }

    [Fact]
    public void OneCoinShortOpensTheCoinShopAndTakesNothing()
    {
        PlayerPrefs.SetInt("totalcoin", 1999);
        Shop();
        shop.BuyItemClick("pin1");
        Assert.True(shop.ConfirmBuyItem.activeSelf);
        shop.ButtonClickEvent("closeconfirm");
        // With 1999 coins, pin1 still opens the confirm panel, but pin3 opens the coin shop
        // instead and leaves Coin unchanged.
        shop.BuyItemClick("pin3");
        Assert.True(shop.ShopCoin.activeSelf && shop.blackcoin.activeSelf);
        Assert.Equal(1999, shop.Coin);
    }

    [Fact]
    public void GiftBoxExplodesThenGrantsOneOfTheItemItShows()
    {
        AudioSource sound = Sounds("firework", "openbox");
        Shop();
        shop.ClickGiftBox();
        Assert.False(shop.giftboxclick.activeSelf);
        Assert.Equal("explore", shop.giftboxanimation.GetComponent<UnityArmatureComponent>().animation.lastAnimationName);
        Assert.True(shop.blackgift.activeSelf);
        // The sequence runs on quarter-second frames: particles and both sounds come after the
        // second frame, and the item panel after the third.
        Frames(1, 0.25f);
        Assert.False(shop.particlebox.activeSelf);
        Frames(1, 0.25f);
        Assert.True(shop.particlebox.activeSelf);
        Assert.Equal(new[] { "firework", "openbox" }, sound.playedOneShots);
        Assert.False(shop.ItemGift.activeSelf);
        Frames(1, 0.25f);
        Assert.True(shop.ItemGift.activeSelf);

        int item = Array.IndexOf(shop.BoostSprite, shop.rewardgifbox_image.sprite);
        string[] expected = Counts();
        // First-run counts are 3 for the four boosts and 1 for hammer and pin, so claiming adds
        // one: "4" or "2".
        expected[item] = item < 4 ? "4" : "2";
        shop.ClaimGiftBox();
        Assert.Equal(expected, Counts());
        Assert.False(shop.ItemGift.activeSelf || shop.blackgift.activeSelf || shop.giftboxanimation.activeSelf);
    }

    [Fact]
    public void FirstRunGrantsBoostsLaterRunsLoadSavedCounts()
    {
        PlayerPrefs.SetInt("totalcoin", 120);
        Shop();
        // With no saved counts, the first run grants three of each boost and one hammer and one
        // pin.
        Assert.Equal(new[] { "3", "3", "3", "3", "1", "1" }, Counts());
        Assert.Equal("120", shop.CoinText1.text);

        // The scene is cleared but PlayerPrefs are kept, so the next Shop loads saved counts. A
        // saved zero shows "+" instead of a number.
        Engine.Clear();
        PlayerPrefs.SetInt("boostV", 0);
        PlayerPrefs.SetInt("boostPin", 5);
        Shop();
        Assert.Equal(new[] { "+", "3", "3", "3", "1", "5" }, Counts());
    }

    [Fact]
    public void MapSceneLoadsCoinsOnly()
    {
        PlayerPrefs.SetInt("totalcoin", 55);
        Shop(map: true);
        // In map mode every label stays null and bonusboost is not set.
        Assert.Equal(new string[6], Counts());
        Assert.Equal("55", shop.CoinText1.text);
        Assert.Equal(0, PlayerPrefs.GetInt("bonusboost"));
    }
}
