/*
 * Tests the world map grid and the attack script. It covers the tiles and their sprites, choosing
 * one of twelve target buttons at a time while paging with next and back, the map's buttons and
 * where they sit, and the outcome of an attack. The chosen target's id is read back from
 * PlayerPrefs under playerID.
 */
using UnityEngine;

public class WorldTests
{
    /// <summary>
    /// Tile numbers, out of 72, that lie off the land and must show no sprite.
    /// </summary>
    static readonly int[] offTheMap = { 11, 13, 15, 16, 20, 25, 30, 32, 35, 37, 41, 42, 47, 48, 50, 53, 56, 58, 60, 61 };

    static void AssertSelected(Dictionary<string, string> map, int selected)
    {
        // Only the button numbered selected is interactable and shows the atcSp sprite; every
        // other button shows maskSp, and selected 0 means that none is chosen.
        for (int i = 1; i <= 12; i++)
        {
            Assert.Equal("interactable " + (i == selected), map["atc" + i]);
            Assert.StartsWith("sprite " + (i == selected ? "atcSp" : "maskSp"), map[$"atc{i}Img"]);
        }
    }

    [Fact]
    public void TheWorldMapScattersTheLandOverItsTilesAndKnowsThePlayer()
    {
        using var game = new Game();
        game.SignUpAndLogIn("bob");
        game.SignUpAndLogIn("alice");
        var map = Game.Run("grid", "player6Button");
        // Groups the 72 tiles by whether they lie off the map, keeping the second word of each
        // tile's value, which is its sprite name.
        var tiles = Enumerable.Range(1, 72).ToLookup(i => offTheMap.Contains(i), i => map["grid" + i].Split(' ')[1]);
        Assert.All(tiles[true], sprite => Assert.Equal("none", sprite));
        Assert.Contains("trees", tiles[false]);
        Assert.All(tiles[false], sprite => Assert.Contains(sprite, new[] { "none", "trees", "lake", "mn" }));
        Assert.Equal(2, PlayerPrefs.GetInt("playerID"));
    }

    [Fact]
    public void TheWorldMapSelectsOneTargetAtATime()
    {
        using var game = new Game();
        game.SignUpAndLogIn("alice");
        AssertSelected(Game.Run("grid", "player7Button", "player8Button"), 8);
        Assert.Equal(2, PlayerPrefs.GetInt("playerID"));
        Game.Run("grid", "nextButtonClick", "player9Button");
        Assert.Equal(6 + 3, PlayerPrefs.GetInt("playerID"));
        Game.Run("grid", "nextButtonClick", "player6Button");
        Assert.Equal(6, PlayerPrefs.GetInt("playerID"));
        // Clicking the same target twice clears the choice, and moving to the next page clears it
        // as well.
        AssertSelected(Game.Run("grid", "player8Button", "player8Button"), 0);
        AssertSelected(Game.Run("grid", "player7Button", "nextButtonClick"), 0);
        Game.Run("grid", "nextButtonClick", "nextButtonClick", "player1Button");
        Assert.Equal(12 - 5, PlayerPrefs.GetInt("playerID"));
        Game.Run("grid", "nextButtonClick", "nextButtonClick", "backButtonClick", "player12Button");
        Assert.Equal(6 + 6, PlayerPrefs.GetInt("playerID"));
    }

    [Fact]
    public void TheWorldMapsButtonsAndPlaces()
    {
        using var game = new Game();
        game.SignUpAndLogIn("alice");
        // With the same camera size as the HUD test, the village button sits at the same place,
        // (-112, -60).
        var map = Game.Run("grid", "cam.orthographicSize=75", "atcTabButtonClose");
        Assert.EndsWith("active False", map["atcTab"]);
        Game.AssertVector(map["villageButton"], "position", -112, -60, 1.25f);
        Game.AssertVector(map["nextButton"], "position", 120, 0, 1.25f);
        Game.AssertVector(map["backButton"], "position", -112, 0, 1.25f);
        Assert.EndsWith("active True", Game.Run("grid", "atcTabButtonClose", "attackbutton")["atcTab"]);
        Assert.Equal("3.Game", Game.Run("grid", "villageButtonClick")["scene"]);
    }

    [Theory]
    [InlineData(5, 0, true)]
    [InlineData(20, 0, false)]
    [InlineData(5, 5, false)]
    public void AnAttackIsWonOnlyWhenStrongerInInfantryAndCavalryEachTime(int defendingSpears, int defendingScouts, bool won)
    {
        using var game = new Game();
        Village bob = game.SignUpAndLogIn("bob");
        // These posts come while bob is the player logged in, so they set bob's defence.
        game.Post("updateSoldiers.php", "soldiername=spearman", "soldierValue=" + defendingSpears);
        game.Post("updateSoldiers.php", "soldiername=scout", "soldierValue=" + defendingScouts);
        Village alice = game.SignUpAndLogIn("alice");
        game.Post("updateSoldiers.php", "soldiername=spearman", "soldierValue=10");
        game.Post("updateSoldiers.php", "soldiername=scout", "soldierValue=1");
        var attack = Game.Run("attackScript");
        Assert.Equal(("\"10\"", "\"1\"", "\"0\""), (attack["maxSPText"], attack["maxSCText"], attack["maxHCText"]));
        // The attack is confirmed twice, so each outcome is counted twice: two lost defences for
        // bob on a win, or two lost attacks for alice otherwise.
        Game.Run("grid", "player7Button", "atcTabButtonTrue", "atcTabButtonTrue");
        // alice attacks with 10 spears and 1 scout, so she beats only 5 spears with no scouts; 20
        // spears or 5 scouts outmatch her in one arm.
        Assert.Equal((won ? 2 : 0, won ? 0 : 2), (bob.lostDefences, alice.lostAttacks));
        Assert.Equal((0, 0), (alice.lostDefences, bob.lostAttacks));
        Assert.Equal("3.Game", Game.Run("attackScript", "backToGameButton")["scene"]);
    }
}
