/// <summary>
/// Tests the building upgrade scripts, each run with upgradeMainBuilding. A successful run loads
/// its scene, raises the level by one and charges exactly the cost texts it shows. A run short of a
/// resource marks that cost red and changes nothing. Stock above the storage cap is held at the cap
/// before costs are compared.
/// </summary>
public class UpgradeTests
{
    static readonly string[] spent = { "wood", "iron", "mud", "farm" };

    /// <summary>
    /// Reads a cost text such as "1,234" as 1234; a resource with no cost text counts as 0, which
    /// matches a spent entry left at 0.
    /// </summary>
    static double Cost(Dictionary<string, string> page, string resource) =>
        page.TryGetValue(resource + "Text", out string cost) ? double.Parse(cost.Trim('"').Replace(",", "")) : 0;

    [Theory]
    [InlineData("Upgrade", 0, "mb")]
    [InlineData("UpgradeWood", 1, "wood")]
    [InlineData("UpgradeMine", 2, "mine")]
    [InlineData("UpgradeMud", 3, "mud")]
    [InlineData("UpgradeFarm", 4, "farm")]
    [InlineData("UpgradeSmith", 5, "smith")]
    [InlineData("UpgradeMarket", 6, "market")]
    [InlineData("UpgradeBarracks", 7, "barracks")]
    [InlineData("UpgradeStable", 8, "stable")]
    [InlineData("UpgradeWorship", 9, "worship")]
    [InlineData("UpgradeStorage", 10, "store")]
    [InlineData("UpgradeWall", 11, "wall")]
    public void UpgradeHoldsEachResourceAtItsCapRaisesTheLevelAndChargesTheCostShown(string script, int building, string scene)
    {
        using var game = new Game();
        Village alice = game.SignUpAndLogIn("alice");
        // 5000 wood and iron are far over the level-1 cap of 1000, so the run must hold both at
        // 1000 before charging.
        game.Post("updateResource.php", "resourcename=wood2", "resourceValue=5000");
        game.Post("updateResource.php", "resourcename=iron2", "resourceValue=5000");
        var page = Game.Run(script, "upgradeMainBuilding");
        Assert.Equal(scene, page["scene"]);
        Assert.Contains("\"Level 1\"", page.Values);
        // levels follows the order of the data rows, from 0 for the main building to 11 for the
        // wall, and every level starts at 1.
        Assert.Equal(2, alice.levels[building]);
        Assert.Equal((1000, 1000), (alice.resources[1], alice.resources[3]));
        for (int r = 0; r < spent.Length; r++)
            Assert.Equal(Cost(page, spent[r]), alice.resources[2 * r]);
    }

    [Fact]
    public void WoodProducedBeyondTheCapDoesNotPayForAnUpgrade()
    {
        using var game = new Game();
        Village alice = game.SignUpAndLogIn("alice");
        // Storage stays at level 1, so wood is capped at 1000 however much the clock set an hour
        // back has produced. The level-12 cost must then outrun it, which turns wood red and
        // charges nothing.
        game.Post("buildingsUpdate.php", "playerUsername=alice", "mainBuildingLvl=12", "farmBuildingLvl=10");
        game.Post("updateResource.php", "resourcename=iron2", "resourceValue=1000");
        game.Post("updateResource.php", "resourcename=mud2", "resourceValue=1000");
        game.Post("updateResource.php", "resourcename=farm2", "resourceValue=50");
        alice.clocks[0] = DateTime.UtcNow.AddHours(-1);
        var page = Game.Run("Upgrade", "upgradeMainBuilding");
        Assert.Equal(12, alice.levels[0]);
        Assert.EndsWith("color RGBA(1, 0, 0, 1)", page["woodText"]);
        Assert.Equal((1000, 0), (alice.resources[1], alice.resources[0]));
    }

    [Fact]
    public void UpgradeShortOfAResourceMarksItsCostAndPostsNothing()
    {
        using var game = new Game();
        Village alice = game.SignUpAndLogIn("alice");
        // 10 mud alone is too little for the barracks, so only mudText turns red.
        game.Post("updateResource.php", "resourcename=mud2", "resourceValue=10");
        var page = Game.Run("UpgradeBarracks", "upgradeMainBuilding");
        Assert.False(page.ContainsKey("scene"));
        Assert.EndsWith("color RGBA(1, 0, 0, 1)", page["mudText"]);
        Assert.DoesNotContain("color", page["woodText"]);
        Assert.Equal(1, alice.levels[7]);
        Assert.Equal(new double[4], spent.Select((_, r) => alice.resources[2 * r]));
    }
}
