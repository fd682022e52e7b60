/// <summary>
/// Tests training in the barracks and stable scripts and research in the smith script. Each run
/// first sets the cost texts the scene shows, then a slider count and an upgrade or reset call. It
/// then checks the soldiers, research flags and resources that the test's Village holds. The
/// assertions expect a new player to have 500 wood, iron and mud and 15 farm. Each resource's stock
/// sits at an odd index of resources, with the amount spent on it at the even index just before.
/// </summary>
public class TrainingTests
{
    static readonly string[] resources = { "wood", "iron", "mud", "farm" };
    /// <summary>
    /// Per-unit cost in wood, iron, mud and farm, in the order of resources; the empty code is the
    /// spear, whose cost texts carry no code.
    /// </summary>
    static readonly Dictionary<string, int[]> unitCosts = new()
    {
        [""] = new[] { 50, 30, 40, 1 },
        ["SW"] = new[] { 30, 30, 70, 1 },
        ["AX"] = new[] { 60, 30, 40, 1 },
        ["AR"] = new[] { 100, 30, 80, 2 },
    };
    static readonly string[] research = { "SW", "AX", "AR", "LC", "MC", "HC" };

    // The per-unit (or research) costs that the scene's texts hold.
    static IEnumerable<string> Costs(IEnumerable<string> codes, int resourceCount, Func<string, int, int> cost) =>
        codes.SelectMany(code => resources.Take(resourceCount).Select((r, i) => $"{r}{code}Text.text={cost(code, i)}"));

    /// <summary>
    /// The script name comes first, then four cost settings per unit code, then the extra steps;
    /// code SW gives woodSWText.text=30 through farmSWText.text=1.
    /// </summary>
    static string[] UnitCosts(string script, params string[] more) =>
        Costs(unitCosts.Keys, 4, (code, i) => unitCosts[code][i]).Prepend(script).Concat(more).ToArray();

    /// <summary>
    /// Research costs only the first three resources, each 100 plus 10 per place in research plus
    /// the resource's index: LC, at place 3, costs 130 wood, 131 iron and 132 mud.
    /// </summary>
    static string[] ResearchCosts(params string[] more) =>
        Costs(research, 3, (code, i) => 100 + 10 * Array.IndexOf(research, code) + i).Prepend("smithScript").Concat(more).ToArray();

    [Theory]
    [InlineData("barracksScript", "", "spear", 0, "SP")]
    [InlineData("barracksScript", "SW", "sword", 1, "SW")]
    [InlineData("barracksScript", "AX", "axe", 2, "AX")]
    [InlineData("barracksScript", "AR", "archer", 3, "AR")]
    [InlineData("stableScript", "", "spear", 4, "SP")]
    [InlineData("stableScript", "SW", "sword", 5, "SW")]
    [InlineData("stableScript", "AX", "axe", 7, "AX")]
    [InlineData("stableScript", "AR", "archer", 6, "AR")]
    public void TrainingAddsTheSoldiersChosenAndChargesCountTimesUnitCost(string script, string code, string slider, int soldier, string max)
    {
        using var game = new Game();
        Village alice = game.SignUpAndLogIn("alice");
        int[] cost = unitCosts[code];
        var page = Game.Run(UnitCosts(script, slider + "Slider.value=3", "upgradeSoldier" + code));
        // The largest count the starting stock pays for, rounded. For the archer, 500/100, 500/30,
        // 500/80 and 15/2 give 5, 16.7, 6.25 and 7.5, so 5.
        double most = Math.Round(Enumerable.Range(0, 4).Min(r => (r == 3 ? 15.0 : 500.0) / cost[r]));
        Assert.Equal($"value 3 max {most}", page[slider + "Slider"]);
        Assert.Equal(("\"3\"", $"\"{most}\""), (page[slider + "Input"], page["max" + max + "Soldiers"]));
        Assert.Equal(3, alice.soldiers[soldier]);
        Assert.Equal(3, alice.soldiers.Sum());
        for (int r = 0; r < 4; r++) Assert.Equal(3 * cost[r], alice.resources[2 * r]);
        // A reset after choosing 3 puts the slider and input back to 0; only the slider's first
        // seven characters are compared, which leaves out its max.
        page = Game.Run(UnitCosts(script, slider + "Slider.value=3", "resetSoldier" + code));
        Assert.Equal(("value 0", "\"0\""), (page[slider + "Slider"][..7], page[slider + "Input"]));
    }

    [Theory]
    [InlineData("barracksScript", "barracks", 1, "", "1")]
    [InlineData("barracksScript", "barracks", 8, "sw", "12")]
    [InlineData("barracksScript", "barracks", 15, "sw,ar", "12")]
    [InlineData("barracksScript", "barracks", 25, "sw,ax,ar", "1234")]
    [InlineData("stableScript", "stable", 8, "lc", "12")]
    [InlineData("stableScript", "stable", 25, "lc,hc,mc", "1234")]
    public void TheBuildingsLevelAndTheResearchOpenSoldierTypes(string script, string building, int level, string researched, string open)
    {
        using var game = new Game();
        game.SignUpAndLogIn("alice");
        game.Post("buildingsUpdate.php", "playerUsername=alice", building + "BuildingLvl=" + level);
        foreach (string flag in researched.Split(',', StringSplitOptions.RemoveEmptyEntries))
            game.Post("updateSoldiers.php", $"soldiername={flag}_researched", "soldierValue=1");
        var page = Game.Run(UnitCosts(script));
        // A divider whose number appears in open must be inactive and every other one active. At
        // barracks level 8 with SW researched, dividers 1 and 2 are inactive and 3 and 4 are
        // active.
        for (int i = 1; i <= 4; i++)
            Assert.EndsWith("active " + !open.Contains(i.ToString()), page["devider" + i]);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    public void SmithResearchSetsTheFlagAndChargesTheCost(int type)
    {
        using var game = new Game();
        Village alice = game.SignUpAndLogIn("alice");
        foreach (string spent in resources) game.Post("updateResource.php", "resourcename=" + spent, "resourceValue=20");
        Game.Run(ResearchCosts("upgradeSoldier" + research[type]));
        Assert.Equal(Enumerable.Range(0, 6).Select(i => i == type ? 1.0 : 0), alice.research);
        // For AR (type 2) the spent wood, iron and mud become 140, 141 and 142 over the 20 already
        // spent, while farm keeps its 20 because research charges no farm.
        for (int r = 0; r < 3; r++) Assert.Equal(20 + 100 + 10 * type + r, alice.resources[2 * r]);
        Assert.Equal(20, alice.resources[6]);
    }

    [Theory]
    [InlineData(10, 2)]
    [InlineData(7, 1)]
    public void TheSmithsLevelOpensItsDividers(int level, int open)
    {
        using var game = new Game();
        game.SignUpAndLogIn("alice");
        game.Post("buildingsUpdate.php", "playerUsername=alice", "smithBuildingLvl=" + level);
        var page = Game.Run(ResearchCosts());
        // At smith level 10 the first two of the six dividers are inactive; at level 7 only the
        // first is.
        for (int i = 1; i <= 6; i++) Assert.EndsWith("active " + (i > open), page["devider" + i]);
    }

    [Fact]
    public void ShortOfAResourceForTheCountChosenNothingIsTrainedOrResearched()
    {
        using var game = new Game();
        Village alice = game.SignUpAndLogIn("alice");
        // Each run below lacks one resource: 600 mud against 500, 20 farm for an archer against
        // 15, 20 swords at 30 wood each, 20 spears at 50 wood each, and 501 iron for LC research.
        Game.Run(UnitCosts("barracksScript", "mudText.text=600", "spearSlider.value=3", "upgradeSoldier"));
        Game.Run(UnitCosts("stableScript", "farmARText.text=20", "archerSlider.value=1", "upgradeSoldierAR"));
        Game.Run(UnitCosts("barracksScript", "swordSlider.value=20", "upgradeSoldierSW"));
        Game.Run(UnitCosts("stableScript", "spearSlider.value=20", "upgradeSoldier"));
        Game.Run(ResearchCosts("ironLCText.text=501", "upgradeSoldierLC"));
        Assert.Equal(new double[8], alice.soldiers);
        Assert.Equal(new double[6], alice.research);
        Assert.Equal(new double[] { 0, 500, 0, 500, 0, 500, 0, 15 }, alice.resources);
    }
}
