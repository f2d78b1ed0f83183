/*
 * Drives the intro and main menu through Session command scripts and checks what results: animator
 * Rise flags, texts, sprite colours and enabled flags, camera position and the printed output.
 * Each test builds a new Session, so it starts from the first logo. Do returns only what was
 * printed during that call, and the tests search it for scene loads, opened URLs and log lines.
 * Timing checks rely on waits adding up. The menu scene loads after 6 and by 11 seconds, which is
 * why other tests wait 8.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TheLogosPlayOneAfterTheOtherThenTheMainMenuOpens()
    {
        // The camera holds its start position through the first 3 seconds and has moved by 3.2, so
        // the logo switch falls in that window.
        Session s = new Session();
        Assert.Equal(new Vector3(0, 0, -14.07f), Session.Camera());
        Assert.DoesNotContain("Main Menu", s.Do("wait 3"));
        Assert.Equal(new Vector3(0, 0, -14.07f), Session.Camera());
        s.Do("wait 0.2");
        Assert.Equal(new Vector3(6.74f, 0.13f, -10), Session.Camera());
        // The total time is 6 seconds here and the menu is still not loaded. The next wait brings
        // the total to 11, and the menu is loaded by then.
        Assert.DoesNotContain("Main Menu", s.Do("wait 2.8"));
        Assert.Contains("Scene loaded: Main Menu", s.Do("wait 5"));
    }

    [Fact]
    public void WithoutAnAccountTheQuestionBlocksStartAndTheMenusOpenAndClose()
    {
        Session s = new Session();
        s.Do("wait 8");
        // With no signin command the player is unknown. The name reads Unknown User, the connect
        // sprite is red with the Connect word shown, and the tutorial question is raised.
        Assert.Equal("Unknown User", s.Text("Main_Menu.PlayerNameText"));
        Assert.True(s.Rise("Watch Tutorial") && s.Rise("Player Name"));
        Assert.Equal(Color.red, s.Get<SpriteRenderer>("Main_Menu.GoogleConnect").color);
        Assert.True(s.Get<SpriteRenderer>("Main_Menu.ConnectWord").enabled);
        Assert.False(s.Get<SpriteRenderer>("Main_Menu.ConnectedWord").enabled);

        // While the question is up, Start does nothing. The menu parent rises only after No has
        // lowered the question and its name panel.
        s.Do("tap Start");
        Assert.False(s.Rise("Menu Parent"));
        s.Do("tap No");
        Assert.False(s.Rise("Watch Tutorial") || s.Rise("Player Name"));
        s.Do("tap Start");
        Assert.True(s.Rise("Menu Parent"));

        s.Do("tap Settings");
        Assert.True(s.Rise("SettingsMenu") && s.Rise("EffectsSlider") && s.Rise("MusicSlider"));
        Assert.False(s.Rise("Menu Parent"));
        // The pop count is read just before the slide, so the check proves that one slider move
        // plays the sound exactly once.
        int pops = s.Get<AudioSource>("Main_Menu.pop").timesPlayed;
        s.Do("slide Main_Menu.MusicSlider 0.2");
        Assert.Equal(pops + 1, s.Get<AudioSource>("Main_Menu.pop").timesPlayed);
        s.Do("tap \"BackButton Music Settings\"");
        Assert.False(s.Rise("SettingsMenu") || s.Rise("MusicSlider"));

        // Store only opens the coming-soon panel from the open menu, so Start is tapped first.
        // Tapping the panel itself closes it.
        s.Do("tap Store");
        Assert.False(s.Rise("coming soon"));
        s.Do("tap Start\ntap Store");
        Assert.True(s.Rise("coming soon"));
        s.Do("tap \"coming soon\"");
        Assert.False(s.Rise("coming soon"));

        s.Do("tap Start\ntap Score");
        // Without an account the score view shows a prompt in a 5-point font. Signed in, it shows
        // the number at 14 points.
        Assert.Equal("connect to google play", s.Text("Main_Menu.Score"));
        Assert.Equal(5, s.Get<Text>("Main_Menu.Score").fontSize);
        s.Do("tap \"Scores Menu\"");
        Assert.False(s.Rise("Scores Menu"));

        Assert.Contains("Opened URL: https://play.google.com/store/apps/details?id=com.VelleLor.ChineseCheckers", s.Do("tap \"Rate us\""));
        // At the scroll's end the six-player image grows to 1.69, and the two-player image takes a
        // negative scale of -1.3.
        s.Do("slide Main_Menu.PlayersScroll 1");
        Assert.Equal(new Vector3(1.69f, 1.69f, 1), s.Get<Image>("Main_Menu.SixPlayers").transform.localScale);
        Assert.Equal(new Vector3(-1.3f, -1.3f, 1), s.Get<Image>("Main_Menu.TwoPlayers").transform.localScale);

        Assert.Contains("Scene loaded: Tutorial", s.Do("tap Start\ntap Tutorial"));
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Session s = new Session();
        // Quit makes the host's Run report a stop, so Do breaks before the next command and its
        // echo never appears.
        string said = s.Do(Session.ToMenu + "\ntap Quit\nshow Start");
        Assert.Contains("Application.Quit", said);
        Assert.DoesNotContain("> show Start", said);
    }

    [Fact]
    public void ASignedInPlayerSeesScoreLeaderboardAndCanSignOutAndIn()
    {
        Session s = new Session();
        // Signing in before the wait makes the menu open connected: white sprite, Connected word,
        // the player's name, with the question still raised.
        s.Do("signin Alice\nwait 8");
        Assert.Equal(Color.white, s.Get<SpriteRenderer>("Main_Menu.GoogleConnect").color);
        Assert.True(s.Get<SpriteRenderer>("Main_Menu.ConnectedWord").enabled);
        Assert.False(s.Get<SpriteRenderer>("Main_Menu.ConnectWord").enabled);
        Assert.Equal("Alice", s.Text("Main_Menu.PlayerNameText"));
        Assert.True(s.Rise("Watch Tutorial"));

        s.Do("tap No\ntap Start\ntap Score");
        Assert.Equal("0", s.Text("Main_Menu.Score"));
        Assert.Equal(14, s.Get<Text>("Main_Menu.Score").fontSize);
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID:", s.Do("tap \"Scores Menu\"\ntap Leaderboard"));

        // Google Connect toggles the sign-in. The first tap turns the sprite red with the Connect
        // word, and the second turns it white with the Connected word.
        s.Do("tap \"Google Connect\"");
        Assert.Equal(Color.red, s.Get<SpriteRenderer>("Main_Menu.GoogleConnect").color);
        Assert.True(s.Get<SpriteRenderer>("Main_Menu.ConnectWord").enabled);
        s.Do("tap \"Google Connect\"");
        Assert.Equal(Color.white, s.Get<SpriteRenderer>("Main_Menu.GoogleConnect").color);
        Assert.True(s.Get<SpriteRenderer>("Main_Menu.ConnectedWord").enabled);
    }

    [Fact]
    public void YesAtTheQuestionOpensTheTutorial()
    {
        Session s = new Session();
        // Yes at the question loads the Tutorial scene straight from the intro.
        Assert.Contains("Scene loaded: Tutorial", s.Do("signin Alice\nwait 8\ntap Yes"));
    }

    [Fact]
    public void AfterALostConnectionTheMenuReconnectsByItself()
    {
        Session s = new Session();
        // Dropping the connection pans the camera to x -25. A tenth of a second later the menu has
        // reconnected, entered the lobby and brought the camera back.
        s.Do(Session.ToMenu + "\ndrop");
        Assert.Equal(new Vector3(-25, 0, -14.07f), Session.Camera());
        Assert.False(PhotonNetwork.connected);
        s.Do("wait 0.1");
        Assert.Equal(new Vector3(0, 0, -14.07f), Session.Camera());
        Assert.True(PhotonNetwork.insideLobby);
    }

    [Fact]
    public void TheTestSceneQueuesTheTurnOrder()
    {
        Session s = new Session();
        // Click 0 logs the queue as 1, 2, 3. Click 1 logs four lines ending in 0. Space logs a
        // peek of 1, and click 2 then logs the same four lines as click 1.
        s.Do("wait 0.1\nscene TEST");
        Assert.Equal("Order Queue: 1\nOrder Queue: 2\nOrder Queue: 3\n", Logged(s.Do("click 0")));
        Assert.Equal("Order Queue: 1\nOrder Queue: 2\nOrder Queue: 3\nOrder Queue: 0\n", Logged(s.Do("click 1")));
        Assert.Equal("Order Peek: 1\n", Logged(s.Do("key space")));
        Assert.Equal("Order Queue: 1\nOrder Queue: 2\nOrder Queue: 3\nOrder Queue: 0\n", Logged(s.Do("click 2")));
    }

    static string Logged(string said)
    {
        // Drops everything up to the first newline, the echoed command, and strips carriage
        // returns so the expected strings match either line ending.
        return said.Substring(said.IndexOf('\n') + 1).Replace("\r", "");
    }
}
