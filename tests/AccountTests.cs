/*
 * Drives the account scripts through Game.Run and checks the result after each run: the scene
 * loaded, the messages shown, the PlayerPrefs kept and the players the server holds. Each Run
 * takes a script name, then field settings written as name.field=value, then the methods to call.
 * A later Run in the same test sees what an earlier Run stored.
 */
using UnityEngine;

public class AccountTests
{
    [Fact]
    public void SignUpHoldsThePlayerAndOpensTheMainMenu()
    {
        using var game = new Game();
        var page = Game.Run("signUp", "username.text=alice", "email.text=alice@example.org", "password.text=pw1", "signUpButtonTest");
        Assert.Equal("1.main", page["scene"]);
        Village alice = game.Player("alice");
        Assert.Equal(("alice@example.org", "pw1", 1), (alice.email, alice.password, alice.id));
        // The login button on the sign-up page goes to the same 1.main scene, with no fields
        // filled in.
        Assert.Equal("1.main", Game.Run("signUp", "loginButton")["scene"]);
    }

    [Fact]
    public void SignUpWithATakenNameStaysOnThePage()
    {
        using var game = new Game();
        Game.Run("signUp", "username.text=alice", "email.text=a@example.org", "password.text=pw1", "signUpButtonTest");
        var page = Game.Run("signUp", "username.text=alice", "email.text=b@example.org", "password.text=pw2", "signUpButtonTest");
        Assert.False(page.ContainsKey("scene"));
        // The rejected second attempt must not replace the first player: the server still holds
        // exactly one player, with the first password.
        Assert.Equal("pw1", Assert.Single(game.server.players).password);
    }

    [Fact]
    public void LogInKeepsNameAndPasswordAndOpensTheCheck()
    {
        using var game = new Game();
        var page = Game.Run("loginphp", "usernameInput.text=alice", "passwordInput.text=pw1", "loginPHP");
        Assert.Equal("2.checkLogin", page["scene"]);
        // No player is signed up in this test, so log-in only keeps the name and password it was
        // given and moves on to the check scene.
        Assert.Equal(("alice", "pw1"), (PlayerPrefs.GetString("username"), PlayerPrefs.GetString("password")));
        Assert.Equal("10.signUp", Game.Run("loginphp", "signUpButton")["scene"]);
    }

    [Fact]
    public void CheckLoginWithTheRightPasswordOpensTheGameAndForgetsThePassword()
    {
        using var game = new Game();
        Game.Run("signUp", "username.text=alice", "email.text=a@example.org", "password.text=secret", "signUpButtonTest");
        Game.Run("loginphp", "usernameInput.text=alice", "passwordInput.text=secret", "loginPHP");
        // No fields are set here: the check works from the name and password that the log-in run
        // above left in PlayerPrefs.
        var page = Game.Run("checkLoginSC");
        Assert.Equal("3.Game", page["scene"]);
        // A text's value is shown in quotes, so an empty message reads as two quote marks.
        Assert.Equal("\"\"", page["responseDisplay"]);
        Assert.Equal("", PlayerPrefs.GetString("password"));
    }

    [Fact]
    public void CheckLoginWithAWrongPasswordSaysSo()
    {
        using var game = new Game();
        Game.Run("signUp", "username.text=alice", "email.text=a@example.org", "password.text=secret", "signUpButtonTest");
        Game.Run("loginphp", "usernameInput.text=alice", "passwordInput.text=wrong", "loginPHP");
        var page = Game.Run("checkLoginSC");
        Assert.False(page.ContainsKey("scene"));
        Assert.StartsWith("\"Invalid name, password combination.", page["responseDisplay"]);
        // backToLogin returns to 1.main even after a failed check.
        Assert.Equal("1.main", Game.Run("checkLoginSC", "backToLogin")["scene"]);
    }
}
