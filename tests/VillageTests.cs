/// <summary>
/// Tests the village view, the HUD placement, the navigation buttons, and scripts whose requests
/// fail. Levels and resources are set through the server first. A script's output is then checked
/// for sprites, flags, resource texts and sliders.
/// </summary>
public class VillageTests
{
    /// <summary>
    /// The wall has two images, wall_1 and wall_2, so images has one entry more than levelFields.
    /// </summary>
    static readonly string[] images = { "main", "wood", "mine", "mud", "farm", "smith", "market", "barracks", "stable", "worship", "store", "wall_1", "wall_2" };
    static readonly string[] levelFields = { "main", "wood", "iron", "mud", "farm", "smith", "market", "barracks", "stable", "worship", "store", "wall" };

    [Theory]
    [InlineData(1, "")]
    [InlineData(7, "5")]
    [InlineData(12, "10")]
    [InlineData(25, "20")]
    public void VillageShowsEachBuildingsLevelBandAndTheResources(int level, string band)
    {
        using var game = new Game();
        game.SignUpAndLogIn("alice");
        game.Post("buildingsUpdate.php", levelFields.Select(b => b + "BuildingLvl=" + level).Append("playerUsername=alice").ToArray());
        var village = Game.Run("GameBuildingsLevels");
        // Sprites come in level bands: the plain name at level 1, then the 5, 10 and 20 bands, so
        // level 12 shows mainBSP10.
        foreach (string building in images)
            Assert.StartsWith("sprite " + building + "BSP" + band + " ", village[building + "BuildingImg"]);
        Assert.Equal("enabled " + (level >= 5), village["flag_2"]);
        Assert.Equal("enabled " + (level >= 10), village["flag_3"]);
        // Storage grows 23% a level from 1000: level 7 gives 1000 × 1.23^6 ≈ 3463, shown as "500 /
        // 3,463". Farm grows 20% a level from 15, which gives 45 at level 7.
        double storage = Math.Round(1000 * Math.Pow(1.23, level - 1));
        Assert.Equal($"\"500 / {storage:#,#}\"", village["woodText"]);
        Assert.Equal($"\"15 / {Math.Round(15 * Math.Pow(1.2, level - 1)):#,#}\"", village["farmText"]);
        // The slider value is the stock as a percentage of the cap, so 500 of 1000 at level 1
        // gives value 50.
        Assert.Equal($"value {500 / (float)storage * 100} max 1", village["ironSlider"]);
    }

    [Fact]
    public void AResourceOverItsCapIsHeldAtTheCapAndItsClockRestarts()
    {
        using var game = new Game();
        Village alice = game.SignUpAndLogIn("alice");
        game.Post("updateResource.php", "resourcename=wood2", "resourceValue=5000");
        game.Post("updateResource.php", "resourcename=wood", "resourceValue=200");
        game.Post("updateResource.php", "resourcename=farm2", "resourceValue=40");
        DateTime signUp = alice.clocks[0];
        // The pause makes a restarted clock strictly later than the sign-up time.
        Thread.Sleep(20);
        var village = Game.Run("GameBuildingsLevels");
        Assert.Equal(("\"1,000 / 1,000\"", "value 100 max 1"), (village["woodText"], village["woodSlider"]));
        Assert.Equal("\"15 / 15\"", village["farmText"]);
        // The shown 1,000 is the stock less the 200 spent, so holding wood at the cap stores 1200.
        // Iron was never over its cap and keeps 500.
        Assert.Equal((1200, 500, 15), (alice.resources[1], alice.resources[3], alice.resources[7]));
        // Only the clocks of the two resources that were held, wood (0) and farm (3), restart;
        // iron's clock (1) is left alone.
        Assert.True(alice.clocks[0] > signUp && alice.clocks[3] > signUp && alice.clocks[1] == signUp);
        Assert.Equal("\"1,000 / 1,000\"", Game.Run("GameBuildingsLevels")["woodText"]);
    }

    [Theory]
    [InlineData("GameBuildingsLevels")]
    [InlineData("grid")]
    [InlineData("UpgradeWorship")]
    public void AFailedReplyStopsTheScriptWithoutAnError(string script)
    {
        using var game = new Game();
        // No player is signed up, so the script's requests name no known player. The stub engine
        // writes a failed request's error and any exception a coroutine throws to Console.Error,
        // which is captured here and must stay empty.
        var errors = new StringWriter();
        TextWriter console = Console.Error;
        Console.SetError(errors);
        try { Game.Run(script); }
        finally { Console.SetError(console); }
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void TheHudFollowsTheCamera()
    {
        using var game = new Game();
        Game.AssertVector(Game.Run("NavigationMenu", "cam.orthographicSize=75")["transform"], "position", -112, -60, 1.25f);
        var bar = Game.Run("Bar1", "cam.orthographicSize=75");
        // With orthographicSize 75 and the stub's 16:9 aspect, viewport x 0.18 lands at (0.18 −
        // 0.5) × 150 × 16/9 ≈ −85.3.
        Game.AssertVector(bar["woodSlider"], "position", (0.18f - 0.5f) * 150 * 16 / 9, 60, 1.25f);
        Game.AssertVector(bar["farmSlider"], "position", (0.9f - 0.5f) * 150 * 16 / 9, 60, 1.25f);
        Game.AssertVector(bar["worldButton"], "position", 120, -60, 1.25f);
        foreach (string script in new[] { "panelZoom", "panelZoom22" })
        {
            var zoom = Game.Run(script, "cam.orthographicSize=200");
            Game.AssertVector(zoom["scrollView"], "sizeDelta", 1560, 900);
            Game.AssertVector(zoom["buttonBuild"], "scale", 0.5f, 0.5f, 0);
        }
        // touchCount is a static field that other tests share, so it is put back to 0 straight
        // after this check.
        UnityEngine.Input.touchCount = 2;
        Game.AssertVector(Game.Run("panelZoom")["scrollView"], "sizeDelta", 816, 469);
        UnityEngine.Input.touchCount = 0;
        Game.AssertVector(Game.Run("testSc")["player"], "position", 100, 100, 0);
    }

    [Theory]
    [InlineData("NavigationMenu", "buildButton", "4.buildScene")]
    [InlineData("NavigationMenu", "barracksButton", "5.barracksScene")]
    [InlineData("NavigationMenu", "stableButton", "6.stableScene")]
    [InlineData("NavigationMenu", "backToGame", "3.Game")]
    [InlineData("NavigationMenu", "goToWorldmap", "7.World")]
    [InlineData("BuildOrders", "mainBuilding", "mb")]
    [InlineData("BuildOrders", "barracksBuilding", "barracks")]
    [InlineData("BuildOrders", "farmBuilding", "farm")]
    [InlineData("BuildOrders", "marketBuilding", "market")]
    [InlineData("BuildOrders", "mineBuilding", "mine")]
    [InlineData("BuildOrders", "mudBuilding", "mud")]
    [InlineData("BuildOrders", "smithBuilding", "smith")]
    [InlineData("BuildOrders", "stableBuilding", "stable")]
    [InlineData("BuildOrders", "storeBuilding", "store")]
    [InlineData("BuildOrders", "wallBuilding", "wall")]
    [InlineData("BuildOrders", "woodBuilding", "wood")]
    [InlineData("BuildOrders", "worshipBuilding", "worship")]
    [InlineData("backToBuild", "backToBuildButton", "4.buildScene")]
    public void SceneButtonsLoadTheirScene(string script, string button, string scene)
    {
        using var game = new Game();
        Assert.Equal(scene, Game.Run(script, button)["scene"]);
    }
}
