using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PartTests : GameTest
{
    [Fact]
    public void TheSettingsFileKeepsTheCountsAndRefusesAnotherType()
    {
        var settings = PEGameSettings.instance;
        var file = Path.Combine(Application.persistentDataPath, "settings.dat");
        // The two assignments count as two played games. The file then holds the best score 30, a
        // playcount of 2 and an average of (30 + 10) / 2 = 20.
        settings.highscore = 30;
        settings.highscore = 10;
        settings.theme = 2;
        // Clearing data first proves that Load reads these values back from the file.
        settings.data = null;
        settings.Load();
        Assert.Equal(30, settings.highscore);
        Assert.Equal(2, settings.playcount);
        Assert.Equal(20, settings.average);
        Assert.Equal(2, settings.theme);

        // Reset brings highscore back to 0 but leaves the file in place; only Delete removes it.
        settings.Reset();
        Assert.Equal(0, settings.highscore);
        Assert.True(File.Exists(file));
        settings.Delete();
        Assert.False(File.Exists(file));

        // A file holding another serialized type must make Load throw SerializationException.
        using (var stream = File.Create(file)) new BinaryFormatter().Serialize(stream, new List<int>());
        Assert.Throws<SerializationException>(() => settings.Load());
    }

    [Fact]
    public void APurchaseIsLookedUpAfterTheStoreIsSetUpFailsUnpaidAndSucceedsWhenProcessed()
    {
        var purchase = new PEIAPurchase();
        Product bought = null, failed = null;
        purchase.handleSuccessPurchase = p => bought = p;
        purchase.handleFaliedPurchase = p => failed = p;
        // Before OnInitialized has supplied a store, a price lookup gives null and a title lookup
        // gives an empty string.
        Assert.Null(purchase.PriceForProductId("coins"));
        Assert.Equal("", purchase.TitleForProductId("coins"));

        var coins = new Product("coins", ProductType.Consumable, "$0.99", "Coins", "100 coins");
        var store = new StandInStoreController(purchase, coins);
        purchase.OnInitialized(store, store);
        Assert.Equal("$0.99", purchase.PriceForProductId("coins"));
        Assert.Equal("Coins", purchase.TitleForProductId("coins"));
        Assert.Equal("100 coins", purchase.DescriptionForProductId("coins"));
        // An id the store does not list gives the same results as an unset store.
        Assert.Null(purchase.PriceForProductId("gems"));
        Assert.Equal("", purchase.DescriptionForProductId("gems"));

        purchase.Purchase("coins");
        Assert.Same(coins, failed);
        Assert.Null(bought);
        Assert.Equal(PurchaseProcessingResult.Complete, purchase.ProcessPurchase(new PurchaseEventArgs(coins)));
        Assert.Same(coins, bought);
    }

    [Fact]
    public void OnlyTheFirstCollisionWithAGhostIsDrawn()
    {
        // Both radii are 0.5 and the ghost stays at the origin. Moving at speed 10, the ball
        // travels from x = -2 to 3 in half a second and then back, so it starts to touch the ghost
        // twice. Only one output line may begin with "line:".
        new GameObject("ghost", typeof(CircleCollider2D), typeof(PEGhost));
        var ball = new GameObject("ball", typeof(CircleCollider2D), typeof(Rigidbody2D));
        ball.transform.position = new Vector3(-2, 0);
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
        Player.Wait(0.5f);
        ball.GetComponent<Rigidbody2D>().velocity = new Vector2(-10, 0);
        Player.Wait(0.5f);
        Assert.Single(Output.Split('\n'), line => line.StartsWith("line:"));
    }
}
