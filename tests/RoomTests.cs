/*
 * Tests hosting, listing and joining rooms, where a room command adds a room by name, size and
 * player count, and join and leave add or remove another player. Hosting checks the typed name and
 * chosen size before moving the camera to the waiting view. A room that reaches its size loads the
 * game scene once and prints the player count and this player's order. Joining lists open rooms as
 * Room_<size>P_<name>_<index> objects. Tapping a room picks it, JoinButton joins it, and Cancel
 * leaves.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests
{
    /// <summary>
    /// A sprite counts as shown when its renderer is enabled.
    /// </summary>
    static bool Shown(Session s, string name)
    {
        return s.Get<SpriteRenderer>(name).enabled;
    }

    [Fact]
    public void HostingChecksTheRoomThenWaitsAndAFullRoomOpensTheGameOnce()
    {
        Session s = new Session();
        s.Do(Session.ToMenu + "\ntap Host");
        Assert.True(s.Rise("Number of Players Options"));
        // Create with no name asks for a valid name. With a name but no size, it asks for the
        // number of players.
        s.Do("tap Create");
        Assert.Equal("Please Enter a valid room name ", s.Text("Connection.ErrorMessage"));
        s.Do("type Connection.RoomName Den\ntap Create");
        Assert.Equal("Please Choose The Number of players ", s.Text("Connection.ErrorMessage"));
        // Only one size halo stays lit: choosing 2P after 4P turns the four-player halo and the
        // others off.
        s.Do("tap 4P");
        Assert.True(s.Get<Image>("Connection.FourPlayersHalo").enabled);
        s.Do("tap 2P");
        Assert.True(s.Get<Image>("Connection.TwoPlayersHalo").enabled);
        Assert.False(s.Get<Image>("Connection.ThreePlayersHalo").enabled || s.Get<Image>("Connection.FourPlayersHalo").enabled || s.Get<Image>("Connection.SixPlayersHalo").enabled);
        s.Do("type Connection.RoomName \"A very long room\"\ntap Create");
        Assert.Equal("name must be less than 15 character ", s.Text("Connection.ErrorMessage"));
        // The room command adds Den with size 2 and one player, so Create refuses the same name as
        // taken.
        s.Do("room Den 2 1\ntype Connection.RoomName Den\ntap Create");
        Assert.Equal("This name is already taken!", s.Text("Connection.ErrorMessage"));

        // With visibility toggled off, Create pans the camera to x 10, and the new room stays out
        // of the room list.
        s.Do("type Connection.RoomName Nest\ntoggle Connection.Visabilty off\ntap Create");
        Assert.Equal(new Vector3(10, 0, -14.07f), Session.Camera());
        s.Do("wait 0.02");
        Assert.DoesNotContain(PhotonNetwork.GetRoomList(), r => r.Name == "Nest");
        Assert.Equal("Nest", s.Text("Main_Menu.WaitingRoomName"));
        Assert.Equal("1/2", s.Text("Main_Menu.WaitingNumberOfPlayers"));
        Assert.True(Shown(s, "Main_Menu.TwoPlayerBoard") && Shown(s, "Main_Menu.RedHalo"));

        // The count text and green halo are looked up before the join, and the checks after the
        // game scene loads read these same objects.
        Text waiting = s.Get<Text>("Main_Menu.WaitingNumberOfPlayers");
        SpriteRenderer green = s.Get<SpriteRenderer>("Main_Menu.GreenHalo");
        // The join brings the count to 2/2 and lights the green halo. The game scene loads exactly
        // once, counted by regex, with the player count printed.
        string said = s.Do("join Bob\nwait 0.5");
        Assert.Equal("2/2", waiting.text);
        Assert.True(green.enabled);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(said, "Scene loaded: Chinese Checkers"));
        Assert.Contains("NumberOfPlayers: 2", said);
    }

    [Fact]
    public void TheHostViewsCloseWithTheirBackButtons()
    {
        Session s = new Session();
        // Tapping the size panel itself closes it. After Create, the back button brings the camera
        // from x 10 back to the menu at x 0.
        s.Do(Session.ToMenu + "\ntap Host\ntap \"Number of Players Options\"");
        Assert.False(s.Rise("Number of Players Options"));
        s.Do("tap Start\ntap Host\ntap 2P\ntype Connection.RoomName Den\nroom Den 2 1\ntap Create");
        Assert.Equal(new Vector3(10, 0, -14.07f), Session.Camera());
        s.Do("tap \"BackButton (1)\"");
        Assert.Equal(new Vector3(0, 0, -14.07f), Session.Camera());
    }

    [Fact]
    public void JoiningPicksARoomFromTheListWaitsAndCancels()
    {
        Session s = new Session();
        // A room with 2 of 2 players is left out of the list. The others are numbered from 1 in
        // list order, with their names and counts in RoomNames and Player Count texts.
        s.Do("room Den 2 1\nroom Cave 4 2\nroom Full 2 2\n" + Session.ToMenu + "\ntap Join");
        Assert.Equal(new Vector3(20, 0, -14.07f), Session.Camera());
        string said = s.Do("tap Refresh\nlist Room_");
        Assert.Contains("Room_2P_Den_1", said);
        Assert.Contains("Room_4P_Cave_2", said);
        Assert.DoesNotContain("Full", said);
        Assert.Equal("Den", s.Text("RoomNames1"));
        Assert.Equal("1/2", s.Text("Player Count1"));
        Assert.Equal("Cave", s.Text("RoomNames2"));
        Assert.Equal("2/4", s.Text("Player Count2"));

        // JoinButton with nothing picked asks for a room. Tapping a room lights the halo with its
        // index, here Halo2.
        s.Do("tap JoinButton");
        Assert.Equal("Please Select A Room", s.Text("Main_Menu.JoinErrorMessage"));
        s.Do("tap Room_4P_Cave_2");
        Assert.True(s.Get<Image>("Halo2").enabled);
        Assert.False(s.Get<Image>("Halo1").enabled);
        // Cave holds two of four, so this player is third: the count reads 3/4, the four-player
        // board and blue halo show, and the stored order is 2, counting from 0.
        s.Do("tap JoinButton\nwait 0.02");
        Assert.Equal("Cave", PhotonNetwork.room.Name);
        Assert.Equal("3/4", s.Text("Main_Menu.WaitingNumberOfPlayers"));
        Assert.True(Shown(s, "Main_Menu.FourPlayerBoard") && Shown(s, "Main_Menu.BlueHalo"));
        Assert.Equal(new Vector3(10, 0, -14.07f), Session.Camera());
        Assert.Equal(2, PlayerPrefs.GetInt("Myorder"));

        // Cancel leaves the room, returns the camera and hides the board and halos. Hosting
        // afterwards prints order 0 for the host once the game starts.
        s.Do("tap Cancel");
        Assert.False(PhotonNetwork.inRoom);
        Assert.Equal(new Vector3(0, 0, -14.07f), Session.Camera());
        Assert.False(Shown(s, "Main_Menu.FourPlayerBoard") || Shown(s, "Main_Menu.BlueHalo") || Shown(s, "Main_Menu.RedHalo"));
        Assert.Contains("Myorder: 0", s.Do("wait 0.5\ntap Host\ntap 2P\ntype Connection.RoomName Nest\ntap Create\nwait 0.2\njoin Bob\nwait 0.5"));
    }

    [Fact]
    public void TheTenthRoomInTheListJoinsThoughItsNameHoldsAnUnderscore()
    {
        Session s = new Session();
        // Nine rooms come first, so Far_Den is tenth. The tap must pick index 10 rather than 1,
        // and the joined room keeps the underscore in its name.
        s.Do(string.Concat(Enumerable.Range(1, 9).Select(i => "room R" + i + " 2 1\n")) + "room Far_Den 3 1\n" + Session.ToMenu + "\ntap Join\ntap Room_3P_Far_Den_10");
        Assert.True(s.Get<Image>("Halo10").enabled);
        Assert.False(s.Get<Image>("Halo1").enabled);
        s.Do("tap JoinButton\nwait 0.02");
        Assert.Equal("Far_Den", PhotonNetwork.room.Name);
    }

    [Fact]
    public void TheListUpdatesByItselfAndRandomJoinsARoomWithSpace()
    {
        Session s = new Session();
        // Rooms added after the join view opens appear within 0.02 seconds without tapping
        // Refresh.
        s.Do(Session.ToMenu + "\ntap Join\nroom Den 2 1\nroom Lair 3 1\nwait 0.02");
        Assert.Equal("Lair", s.Text("RoomNames2"));
        // At the scroll's end the second entry is scaled to 4 and the first stays at 1.
        s.Do("slide Main_Menu.RoomsScroll 1");
        Assert.Equal(new Vector3(1, 1, 1), GameObject.Find("Room_2P_Den_1").transform.localScale);
        Assert.Equal(new Vector3(4, 4, 1), GameObject.Find("Room_3P_Lair_2").transform.localScale);
        // Random lands in Den here. That makes Den two of two, so the game scene loads at once.
        Assert.Contains("Scene loaded: Chinese Checkers", s.Do("tap Random\nwait 0.02"));
        Assert.Equal("Den", PhotonNetwork.room.Name);
    }

    [Fact]
    public void APlayerLeavingTheWaitingScreenMakesUsLeaveTheRoom()
    {
        Session s = new Session();
        s.Do(Session.ToMenu + "\ntap Host\ntap 3P\ntype Connection.RoomName Den\ntap Create\nwait 0.02\njoin Bob");
        Assert.Equal("2/3", s.Text("Main_Menu.WaitingNumberOfPlayers"));
        // When the other player leaves the waiting room, this player leaves the room too, within
        // 0.02 seconds.
        s.Do("leave Bob\nwait 0.02");
        Assert.False(PhotonNetwork.inRoom);
    }

    [Fact]
    public void JoiningARoomThatThenFillsOpensTheGameForItsSize()
    {
        Session s = new Session();
        // Big holds five of six, so this join fills it. The game loads once, with this player at
        // order 5 and 6 players.
        string said = s.Do("room Big 6 5\n" + Session.ToMenu + "\ntap Join\ntap Room_6P_Big_1\ntap JoinButton\nwait 0.1");
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(said, "Scene loaded: Chinese Checkers"));
        Assert.Contains("Myorder: 5", said);
        Assert.Contains("NumberOfPlayers: 6", said);
    }
}
