/*
 * Plays the tutorial scene through taps and waits, checking the character's lines, the glow,
 * marble positions and the halos of possible moves. WalkThrough follows the full path from
 * greeting to closing line and ends in the main menu. The first test runs it twice in one session,
 * then starts a game to show that no tutorial move carries over. The second test covers cancel,
 * undo, redo, settings and leaving mid-tutorial.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// A8 is RD8's starting position, and M2 and M3 are the two positions its halos offer, in Halo1
    /// and Halo2 order.
    /// </summary>
    static readonly Vector3 A8 = new Vector3(-0.57789f, 1.22f, 5), M2 = new Vector3(-1.15481f, 1.22f, 4), M3 = new Vector3(0, 1.22f, 4);

    // The walk-through from the first word to the last.
    static void WalkThrough(Session s)
    {
        s.Do("wait 1");
        Assert.Equal("Hello, I'm Checky", s.Text("Tutorial.Character"));
        // The talk runs past 21 seconds before asking for the glowing marble at A8. Tapping
        // another marble, RD6, shows no halos.
        s.Do("wait 21");
        Assert.Equal("Now touch the glowing marble", s.Text("Tutorial.Character"));
        Assert.Equal(A8, s.Position("Glow"));
        s.Do("tap RD6");
        Assert.Empty(Session.Halos());
        s.Do("tap RD8");
        Assert.Equal("The halos represent your possible moves", s.Text("Tutorial.Character"));
        Assert.Equal(new[] { M2, M3 }, Session.Halos());
        // The marble needs a short wait to arrive. Undo waits 0.04 and returns both the marble and
        // the glow to A8.
        s.Do("tap Halo1\nwait 0.02");
        Assert.Equal(M2, s.Position("RD8"));
        Assert.Equal("You can undo, redo, cancel or confirm your move using the buttons below", s.Text("Tutorial.Character"));
        s.Do("tap Undo\nwait 0.04");
        Assert.Equal(A8, s.Position("RD8"));
        Assert.Equal(A8, s.Position("Glow"));
        s.Do("tap Redo\nwait 0.02");
        Assert.Equal(M2, s.Position("RD8"));
        // The three anim commands play the eye animations, after which the character asks for
        // confirm.
        s.Do("anim \"Right Eye\" \"Undo Look Right\"\nanim \"Right Eye\" \"Redo Look Right\"\nanim \"Right Eye\" \"Confirm Look Right\"");
        Assert.Equal("Now hit confirm and wait for the green player to play", s.Text("Tutorial.Character"));
        // Confirm lets the green side move GN7, and the glow then moves to a new marble, RD6.
        s.Do("tap Confirm\nwait 0.02");
        Assert.Equal(new Vector3(-2.30889f, 1.22f, -4), s.Position("GN7"));
        Assert.Equal("Now touch the glowing marble", s.Text("Tutorial.Character"));
        Assert.Equal(new Vector3(1.15481f, 1.22f, 6), s.Position("Glow"));
        s.Do("tap RD6");
        Assert.StartsWith("Notice that you can jump", s.Text("Tutorial.Character"));
        Assert.Equal(new[] { M3, new Vector3(2.30889f, 1.22f, 4) }, Session.Halos());
        // After the first jump two more halos appear without a confirm. Taking Halo1 ends the
        // chain and brings the closing line.
        s.Do("tap Halo1\nwait 0.02");
        Assert.Equal(M3, s.Position("RD6"));
        Assert.Equal("you also continue to jump as long as you can", s.Text("Tutorial.Character"));
        Assert.Equal(new[] { new Vector3(-2.30889f, 1.22f, 4), new Vector3(1.15481f, 1.22f, 6) }, Session.Halos());
        s.Do("tap Halo1\nwait 0.02");
        Assert.Equal(new Vector3(-2.30889f, 1.22f, 4), s.Position("RD6"));
        Assert.Equal("That concludes the tutorial, thanks for watching", s.Text("Tutorial.Character"));
        Assert.Contains("Scene loaded: Main Menu", s.Do("tap Confirm"));
    }

    [Fact]
    public void TheTutorialRunsToItsEndTwiceAndAGameFollows()
    {
        Session s = new Session();
        s.Do("signin Alice\n" + Session.ToMenu + "\ntap Tutorial");
        WalkThrough(s);
        // The second pass starts after answering No again and checks the same lines and positions
        // from the start.
        s.Do("wait 0.1\ntap No\ntap Start\ntap Tutorial");
        WalkThrough(s);
        // In a game played afterwards, RD8 is offered the same two halos, M2 and M3.
        s.Do("wait 0.1\ntap No\ntap Start\nwait 1\ntap Host\ntap 2P\ntype Connection.RoomName Nest\ntap Create\nwait 0.2\njoin Bob\nwait 0.5\ntap RD8");
        Assert.Equal(new[] { M2, M3 }, Session.Halos());
    }

    [Fact]
    public void CancelSettingsAndLeave()
    {
        Session s = new Session();
        // x cancels the move and puts both the marble and the glow back at A8.
        s.Do(Session.ToMenu + "\ntap Tutorial\nwait 22\ntap RD8\ntap Halo1\nwait 0.02\ntap x\nwait 0.04");
        Assert.Equal(A8, s.Position("RD8"));
        Assert.Equal(A8, s.Position("Glow"));
        // A cancelled or undone move leaves nothing to confirm, redo or undo, and the marble's hole free.
        s.Do("tap Confirm\ntap RD8\ntap Halo1\nwait 0.02\ntap Undo\nwait 0.04\ntap Confirm\ntap RD8\ntap Halo2\nwait 0.02\ntap Redo\nwait 0.02\ntap x\nwait 0.04\ntap Undo\nwait 0.04\ntap Confirm\ntap RD8");
        Assert.Equal(A8, s.Position("RD8"));
        Assert.Equal(new[] { M2, M3 }, Session.Halos());
        // The pop count is read before the slide, so the check proves one pop. The animator's New
        // Bool flag follows the settings panel opening and closing.
        int pops = s.Get<AudioSource>("Tutorial.Pop").timesPlayed;
        s.Do("tap Halo1\nwait 0.02\ntap \"Game Settings\"\nslide Tutorial.EffectsSlider 0.1");
        Assert.True((bool)s.Get<Animator>("SettingsMenu").parameters["New Bool"]);
        Assert.Equal(pops + 1, s.Get<AudioSource>("Tutorial.Pop").timesPlayed);
        s.Do("tap BackButton_Settings");
        Assert.False((bool)s.Get<Animator>("SettingsMenu").parameters["New Bool"]);
        Assert.Contains("Scene loaded: Main Menu", s.Do("tap Leave"));
        // Left after a move, the tutorial opens again with no move to confirm.
        s.Do("wait 0.1\ntap No\ntap Start\ntap Tutorial\nwait 22\ntap Confirm\ntap RD8");
        Assert.Equal(new[] { M2, M3 }, Session.Halos());
    }
}
