/*
 * Plays whole game sessions through Session. Each test builds a new one and feeds Do
 * newline-separated commands such as tap, wait, rpc, leave, drop and join, and Do returns the text
 * logged meanwhile, such as sent RPCs and loaded scenes. The tests then read back ball positions
 * by tag, UI texts, halo and camera positions, and static state such as PhotonNetwork.inRoom.
 * Alice is the local red player, and Bob acts only through incoming RPCs.
 */
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// World positions of holes M2, M3 and A8; RD8 starts on A8.
    /// </summary>
    static readonly Vector3 M2 = new Vector3(-1.15481f, 1.22f, 4), M3 = new Vector3(0, 1.22f, 4), A8 = new Vector3(-0.57789f, 1.22f, 5);


    [Fact]
    public void PickingStepsHopsUndoRedoCancelAndTurns()
    {
        Session s = new Session();
        // The run ends in a game on Alice's turn, with the 50-second timer showing.
        string said = s.Do(Session.ToGame);
        Assert.Contains("Banner ad shown", said);
        Assert.Equal(new Vector3(0, 1.22f, 8), s.Position("RD1"));
        Assert.Equal(new Vector3(1.73264f, 1.22f, -5), s.Position("GN10"));
        Assert.Equal(new Vector3(7.65f, 2.8f, -14.1f), GameObject.FindWithTag("Red Player").transform.localPosition);
        Assert.Equal(new Vector3(10.88f, 2.8f, -14.1f), GameObject.FindWithTag("Green Player").transform.localPosition);
        Assert.Equal("Alice", s.Text("BoardManager.Current_Player"));
        Assert.Equal("50", s.Text("BoardManager.timerText"));

        // Announcing Bob in seat 1 sends ReturnNames back to the others, buffered for later
        // joiners.
        Assert.Contains("RPC to OthersBuffered: ReturnNames 1 Bob", s.Do("rpc AddNewPlayerName 1 Bob"));
        // GN1 is not a red ball, so tapping it offers no moves.
        s.Do("tap GN1");
        Assert.Empty(Session.Halos());
        // RD8 can step to M2 or M3, and the halos are numbered in that order, so Halo1 is M2.
        s.Do("tap RD8");
        Assert.Equal(new[] { M2, M3 }, Session.Halos());
        Assert.Equal(A8, s.Position("Glow"));
        // The glow on the picked ball shimmers by scrolling its texture offset over time.
        Material glow = s.Get<Renderer>("Glow").material;
        float shimmer = glow.mainTextureOffset.x;
        s.Do("wait 0.02");
        Assert.True(glow.mainTextureOffset.x > shimmer);

        // Taking a halo sends two buffered RPCs: one with the hole names, and one with the ball
        // tag and its new position.
        said = s.Do("tap Halo1\nwait 0.02");
        Assert.Contains("RPC to OthersBuffered: RemoteMoveBall A8 M2", said);
        Assert.Contains("RPC to OthersBuffered: RemoteMoveBallFN RD8 (-1.15481,1.22,4)", said);
        Assert.Equal(M2, s.Position("RD8"));
        // A single step ends the move, so no further halos appear and the glow stops scrolling.
        Assert.Empty(Session.Halos());
        shimmer = glow.mainTextureOffset.x;
        s.Do("wait 0.02");
        Assert.Equal(shimmer, glow.mainTextureOffset.x);
        // Reversals are buffered too, so a player who rejoins replays them with the moves.
        Assert.Contains("RPC to OthersBuffered: RemoteMoveBall M2 A8", s.Do("tap Undo\nwait 0.02"));
        Assert.Equal(A8, s.Position("RD8"));
        Assert.Contains("RPC to OthersBuffered: RemoteMoveBall A8 M2", s.Do("tap Redo\nwait 0.02"));
        Assert.Equal(M2, s.Position("RD8"));
        // Tapping x cancels the whole move and sends the same reversal as an undo.
        Assert.Contains("RPC to OthersBuffered: RemoteMoveBall M2 A8", s.Do("tap x\nwait 0.02"));
        Assert.Equal(A8, s.Position("RD8"));

        s.Do("tap RD6");
        Assert.Equal(new[] { M3, new Vector3(2.30889f, 1.22f, 4) }, Session.Halos());
        s.Do("tap Halo1\nwait 0.02");
        Assert.Equal(M3, s.Position("RD6"));
        // This landing leaves one further halo two rows back, at z 6, so the move can go on,
        // unlike the step to M2.
        Assert.Equal(new[] { new Vector3(1.15481f, 1.22f, 6) }, Session.Halos());

        // Confirm ends the turn for all players. The indicator at x 7.65 passes to Green, and the
        // timer text blanks while Bob plays.
        Assert.Contains("RPC to All: ChangeCurrentPlayer false", s.Do("tap Confirm\nwait 0.02"));
        Assert.Equal(new Vector3(7.65f, 2.8f, -14.1f), GameObject.FindWithTag("Green Player").transform.localPosition);
        Assert.Equal("Bob", s.Text("BoardManager.Current_Player"));
        Assert.Equal(" ", s.Text("BoardManager.timerText"));
        s.Do("tap RD1");
        Assert.Empty(Session.Halos());

        // Bob's turn arrives as three RPCs: the hole move, the ball move and the turn change,
        // which brings the timer back to 50.
        s.Do("rpc RemoteMoveBall B8 M58\nrpc RemoteMoveBallFN GN8 (-1.15481,1.22,-4)\nrpc ChangeCurrentPlayer false\nwait 0.02");
        Assert.Equal(new Vector3(-1.15481f, 1.22f, -4), s.Position("GN8"));
        Assert.Equal("Alice", s.Text("BoardManager.Current_Player"));
        Assert.Equal("50", s.Text("BoardManager.timerText"));
        // Letting the 50 seconds run out passes the turn on without any tap.
        Assert.Contains("RPC to All: ChangeCurrentPlayer false", s.Do("wait 52"));
        Assert.Equal("Bob", s.Text("BoardManager.Current_Player"));
    }

    [Fact]
    public void ANewMoveAfterAnUndoLeavesNothingToRedo()
    {
        Session s = new Session();
        // Three of Bob's balls go to M3, M15 and M16 to give RD8 a chain of hops.
        s.Do(Session.ToGame + "\nrpc RemoteMoveBall B1 M3\nrpc RemoteMoveBall B2 M15\nrpc RemoteMoveBall B3 M16");
        // RD8 hops to M9 and on to M22; undone, it hops from M9 to M24 instead.
        s.Do("tap RD8\ntap Halo2\nwait 0.02\ntap Halo1\nwait 0.02\ntap Undo\nwait 0.02\ntap Halo3\nwait 0.02\ntap Redo\nwait 0.02");
        // Redo does nothing here, so RD8 stays where the new hop put it.
        Assert.Equal(new Vector3(1.73262f, 1.22f, 1), s.Position("RD8"));
    }

    [Fact]
    public void GameSettingsRiseAndSetTheVolumes()
    {
        Session s = new Session();
        // Opening the settings raises all four items by setting their animators' "New Bool" to
        // true, and tapping the menu again lowers them.
        s.Do(Session.ToGame + "\ntap \"Game Settings\"");
        foreach (string tag in new[] { "SettingsMenu", "EffectsSlider", "MusicSlider", "Leave" })
            Assert.True((bool)s.Get<Animator>(tag).parameters["New Bool"]);
        s.Do("tap SettingsMenu");
        Assert.False((bool)s.Get<Animator>("Leave").parameters["New Bool"]);
        int pops = s.Get<AudioSource>("BoardManager.pop").timesPlayed;
        // The music slider sets only the Music volume, while the effects slider sets pop, Turn and
        // MarbleDrop. Across both slides, pop plays exactly once.
        s.Do("slide BoardManager.MusicSlider 0.3\nslide BoardManager.EffectsSlider 0.1");
        Assert.Equal(pops + 1, s.Get<AudioSource>("BoardManager.pop").timesPlayed);
        Assert.Equal(0.3f, s.Get<AudioSource>("BoardManager.Music").volume);
        foreach (string sound in new[] { "pop", "Turn", "MarbleDrop" })
            Assert.Equal(0.1f, s.Get<AudioSource>("BoardManager." + sound).volume);
    }

    [Theory]
    [InlineData(2, "RD GN", "GN", "(0, 180, 0)")]
    [InlineData(3, "RD YL WT", "WT", "(0, 120, 0)")]
    [InlineData(4, "BK WT YL BL", "BK", "(0, -60, 0)")]
    [InlineData(6, "RD GN BL YL BK WT", "BK", "(0, -60, 0)")]
    public void EachSizeSetsUpItsTeamsAndTheLastSeatPlaysItsOwn(int size, string teams, string ours, string angles)
    {
        Session s = new Session();
        // The local player joins room Den as the last of size seats. Only the teams listed for
        // that size get balls, and the rotating scene is turned to the angle given for that seat.
        s.Do("room Den " + size + " " + (size - 1) + "\n" + Session.ToMenu + "\ntap Join\ntap Room_" + size + "P_Den_1\ntap JoinButton\nwait 0.1");
        foreach (string team in new[] { "RD", "GN", "BL", "YL", "BK", "WT" })
            Assert.Equal(teams.Contains(team), GameObject.Find(team + "1") != null);
        Assert.Equal(angles, GameObject.Find("Rotating Scene").transform.localEulerAngles.ToString());
        // After size - 1 turn changes the turn reaches the last seat, whose own team's balls then
        // offer moves.
        for (int i = 1; i < size; i++)
            s.Do("rpc ChangeCurrentPlayer false");
        s.Do("tap " + ours + "10");
        Assert.NotEmpty(Session.Halos());
    }

    [Fact]
    public void AnotherPlayersWinShowsTheRanking()
    {
        Session s = new Session();
        // A win by another player moves the camera to the ranking and lists the winner first.
        s.Do(Session.ToGame + "\nrpc AddNewPlayerName 1 Bob\nrpc PlayerWin Bob");
        Assert.Equal(new Vector3(27.7f, 55.7f, 0), Session.Camera());
        Assert.Equal("Bob", s.Text("Winner 1"));
        Assert.Equal("Alice", s.Text("Winner 2"));
        // The rank labels are one text, with a leading space and a "\n\r" break.
        Assert.Equal(" 1.\n\r2.", s.Text("BoardManager.WinnersOrder"));
    }

    [Fact]
    public void OurWinRanksUsFirstAndAddsLeaderboardPoints()
    {
        Session s = new Session();
        s.Do(Session.ToGame + "\nrpc AddNewPlayerName 1 Bob");
        // Bob's ten balls leave base B for M27 to M36, and nine red balls then fill B1 to B9.
        for (int i = 1; i <= 10; i++)
            s.Do("rpc RemoteMoveBall B" + i + " M" + (26 + i));
        for (int i = 1; i <= 9; i++)
            s.Do("rpc RemoteMoveBall A" + i + " B" + i);
        // RD10 is placed on M61, next to B10, the one free hole left in the base, where GN10
        // started at (1.73264, 1.22, -5).
        s.Do("rpc RemoteMoveBall A10 M61\nrpc RemoteMoveBallFN RD10 (2.30889,1.22,-4)\ntap RD10");
        Assert.Contains(new Vector3(1.73264f, 1.22f, -5), Session.Halos());
        // Halos are named from 1 in the order Halos returns them, so the index is shifted by one.
        s.Do("tap Halo" + (System.Array.IndexOf(Session.Halos(), new Vector3(1.73264f, 1.22f, -5)) + 1) + "\nwait 0.02");
        Assert.Contains("RPC to All: PlayerWin Alice", s.Do("tap Confirm"));
        Assert.Equal("Alice", s.Text("Winner 1"));
        Assert.Equal("Bob", s.Text("Winner 2"));

        s.Do("tap \"Leave Game\"\nwait 0.2");
        // Back at the main menu the "Watch Tutorial" item stays down, and the score shows 20
        // points from the win.
        Assert.False(s.Rise("Watch Tutorial"));
        s.Do("tap Start\ntap Score");
        Assert.Equal("20", s.Text("Main_Menu.Score"));
    }

    [Fact]
    public void LeaveButtonsLeaveTheRoomForTheMainMenu()
    {
        // Each button gets a fresh session, and each one leaves the room and loads the main menu.
        foreach (string button in new[] { "\"Leave Game\"", "Leave", "\"Main Menu\"" })
        {
            Session s = new Session();
            string said = s.Do(Session.ToGame + "\ntap " + button + "\nwait 0.02");
            Assert.False(PhotonNetwork.inRoom);
            Assert.Contains("Scene loaded: Main Menu", said);
        }
    }

    [Fact]
    public void AnotherPlayerDroppingOutStartsTheCountdownThenWeLeave()
    {
        Session s = new Session();
        // When Bob leaves, the camera turns to a notice naming him, with a 20-second countdown.
        s.Do(Session.ToGame + "\nleave Bob");
        Assert.Equal(new Vector3(-28, 51, 0), Session.Camera());
        Assert.Equal("Bob", s.Text("BoardManager.DisconnectedPlayer"));
        Assert.StartsWith("20:", s.Text("BoardManager.RoomTTL"));
        // At zero the game scene is still loaded; two more seconds take the session back to the
        // main menu, out of the room.
        s.Do("wait 20");
        Assert.Equal("Chinese Checkers", Engine.sceneName);
        Assert.StartsWith("00:", s.Text("BoardManager.RoomTTL"));
        Assert.Contains("Scene loaded: Main Menu", s.Do("wait 2"));
        Assert.False(PhotonNetwork.inRoom);
    }

    [Fact]
    public void ALostConnectionReconnectsAndRejoinsTheRoom()
    {
        Session s = new Session();
        // Dropping the connection swings the camera aside. Within 0.04 s the session is back in
        // room Nest, with the camera at its game position.
        s.Do(Session.ToGame + "\ndrop");
        Assert.Equal(new Vector3(-25, 0, -14.07f), Session.Camera());
        s.Do("wait 0.04");
        Assert.Equal("Nest", PhotonNetwork.room.Name);
        Assert.Equal(new Vector3(0, 0, -14.07f), Session.Camera());
    }

    [Fact]
    public void ASecondGameInTheSameLaunchStartsFresh()
    {
        Session s = new Session();
        // The first game runs to a win and a dropout, then leaves for the menu before a second
        // room, Den, is hosted.
        s.Do(Session.ToGame + "\nrpc AddNewPlayerName 1 Bob\ntap RD8\ntap Halo1\nwait 0.02\ntap Confirm\nrpc PlayerWin Bob\nleave Bob\ntap \"Leave Game\"\nwait 0.2");
        s.Do("tap Start\nwait 1\ntap Host\ntap 2P\ntype Connection.RoomName Den\ntap Create\nwait 0.2\njoin Carol\nwait 0.5");
        // Balls, turn, camera and move choices start over rather than carrying over from the first
        // game.
        Assert.Equal(new Vector3(-0.57789f, 1.22f, 5), s.Position("RD8"));
        Assert.Equal("Alice", s.Text("BoardManager.Current_Player"));
        Assert.Equal(new Vector3(0, 0, -14.07f), Session.Camera());
        s.Do("tap RD8");
        Assert.Equal(new[] { M2, M3 }, Session.Halos());
        s.Do("rpc AddNewPlayerName 1 Carol\nleave Carol");
        // The dropout countdown and the win screen work again in the second game.
        Assert.StartsWith("20:", s.Text("BoardManager.RoomTTL"));
        s.Do("rpc PlayerWin Alice");
        Assert.Equal("Alice", s.Text("Winner 1"));
    }
}
