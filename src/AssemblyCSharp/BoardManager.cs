/*
 * Runs one networked Chinese Checkers match in a Unity scene. It builds node-to-position tables,
 * spawns the marbles of the teams in play and turns taps into marble selections, halo targets and
 * moves. Update sends finished touches to mainfunc, which updates the Board model with MoveBall,
 * records each step on Undo and Redo stacks, mirrors the step to the other clients through
 * RemoteMoveBall and RemoteMoveBallFN, and places the marble through SmoothTransform. A Confirm
 * tap or an expired turn clock calls Confrim, which makes every client run ChangeCurrentPlayer and
 * rotate its own Order queue of seats. EndGameEvaluator decides wins, PlayerWin collects names in
 * finishing order, and win shows the ranking and awards leaderboard points once one player is
 * left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using GoogleMobileAds.Api;

namespace AssemblyCSharp
{
    /// <summary>
    /// Scene component for the whole match. It derives from PunBehaviour, which provides photonView
    /// for the RPCs below and lets the Photon callbacks (OnLeftRoom, OnPhotonPlayerDisconnected and
    /// the connection ones) reach it.
    /// </summary>
    public class BoardManager : PunBehaviour
    {
        /// <summary>
        /// Texts for the turn clock, the active player's name, the rejoin countdown and the place
        /// numbers of the final ranking. They are assigned in the Inspector.
        /// </summary>
        public Text timerText ,Current_Player,DisconnectedPlayer,RoomTTL,winner1,winner2,winner3,winner4,winner5,winner6,WinnersOrder;
        public static string adUnitId = "YOUR_ADMOB_APP_ID";
        /// <summary>
        /// Ad unit identifier passed to the BannerView that Start creates.
        /// </summary>
        public static string adUnitIdBanner = "YOUR_ADMOB_BANNER_UNIT_ID";
        /// <summary>
        /// Names in finishing order. PlayerWin fills it on every client, and win adds the remaining
        /// names once all but one player have finished. It is static, so Start clears it for each
        /// new match.
        /// </summary>
        private static List<string> winners = new List<string>();
        /// <summary>
        /// Target position and tag of the marble being placed. SmoothTransform reads these fields,
        /// and they are set both by the local move code and by RemoteMoveBallFN.
        /// </summary>
        private Vector3 Destination;
        private string Source;
        /// <summary>
        /// Node name, such as M31, of the marble currently selected or moved. It is compared with
        /// the node of a newly tapped marble, and with FirstMove's node to detect a return to the
        /// start of the turn.
        /// </summary>
        private string Mball;
        private string DisconnectedPlayerName;
        /// <summary>
        /// Leaderboard identifier that SetLeaderboardScore uses both to load the stored score and
        /// to report the new total.
        /// </summary>
        public static string TopScoresLBID = "YOUR_LEADERBOARD_ID";
		/// <summary>
		/// Team letters in play, indexed by seat: Players[CurrentPlayer] is the team whose turn it
		/// is. Start fills it for the seat count, so every seat number in Order must be below its
		/// length.
		/// </summary>
		private static string[] Players;
        /// <summary>
        /// Node names that currently get a halo: the legal targets of the selected marble, built
        /// from adjacent steps and then hops.
        /// </summary>
        List<string> balls;
        public List<Text> WinnersList = new List<Text>();
        const float HOLE_OFFSET = .5f;
        /// <summary>
        /// Steps taken in the current turn. Confirm only acts when it is above zero. Undo lowers
        /// it, Redo raises it, and x or a return to the starting node resets it to 0.
        /// </summary>
        static int MovesNumber = 0;
        /// <summary>
        /// The turn clock is whole seconds (CurrentTimes) plus a hundredths counter (ms);
        /// DisconnectS and DisconnectMS form the rejoin countdown in the same way. These values are
        /// static, so Start and ChangeCurrentPlayer reset them explicitly instead of relying on the
        /// initial values.
        /// </summary>
        public static float DisconnectTotal, totaltime, CurrentTimes, ms,DisconnectS = 20, DisconnectMS = 99, 
        EffectVolume = Main_Menu.EffectVolume, MusicVolume = Main_Menu.MusicVolume;
        public float Angle;
        /// <summary>
        /// isDisconnected starts the rejoin countdown in Update. IsTransforming and IsTransformed
        /// track whether the last placement has finished, and Confirm needs IsTransformed and not
        /// IsTransforming. isWin is set once the final ranking is shown; after that, a disconnect
        /// no longer moves the camera or makes this client leave.
        /// </summary>
        bool isDisconnected = false,IsTransforming = false,IsTransformed = false,isWin = false;
        /// <summary>
        /// Seat whose turn it is. It is copied from the front of Order, compared with MyOrder to
        /// decide whether this client may act, and used to index Players.
        /// </summary>
        static int CurrentPlayer = 0;
        /// <summary>
        /// Animators of the settings panel and its controls. The Game Settings and SettingsMenu
        /// taps toggle their "New Bool" parameter.
        /// </summary>
        public static Animator SettingsMenu,MusicSlider_Settings,EffectsSlider_Settings,Leave;
        public Slider MusicSlider,EffectsSlider;
        /// <summary>
        /// Board model shared through a static field. The code here calls MoveBall,
        /// GetPossibleAdjacents and GetPossibleHops on it with node names.
        /// </summary>
        public static Board board;
        Ray ray;
        RaycastHit hit;
        /// <summary>
        /// Step that started the current turn. Its from position is where x sends the marble back
        /// and where Undo switches to first-move mode again. It is null outside this client's turn.
        /// </summary>
        Move FirstMove;
        /// <summary>
        /// PlayersBalls maps a team letter to the tag of its turn indicator, Positions maps a node
        /// name to a scene position and RPositions does the reverse. ColliderList maps a team
        /// letter to its marble names, Haloindex and MarbleIndex pick prefabs, and PlayersNames
        /// maps a seat number to a player name. RPositions is keyed by Vector3, so a lookup finds a
        /// node only when a marble stands exactly on one of the stored vectors; the spawn and move
        /// code here keeps that true by placing marbles only at those values.
        /// </summary>
        Hashtable PlayersBalls,Positions = new Hashtable(), RPositions = new Hashtable(), ColliderList = new Hashtable(), Haloindex = new Hashtable(), MarbleIndex = new Hashtable(), PlayersNames = new Hashtable();
        List<Move> AllMoves = new List<Move>();
        List<GameObject> ActiveMarbles = new List<GameObject>();
        List<GameObject> ActiveHalos = new List<GameObject>();
        /// <summary>
        /// Number of the next halo to spawn. It restarts at 1 for each new set of halos and becomes
        /// the halo's tag and name Halo&lt;n&gt;.
        /// </summary>
        int HaloNumber, NumberOfActivePlayer;
        /// <summary>
        /// Seat count read from PlayerPrefs. It drives the switch in Start, EndGameEvaluator and
        /// win. Only 2, 3, 4 and 6 are handled; any other value leaves Players null and Cams empty.
        /// </summary>
        public static byte NumberOfPlayers;
        /// <summary>
        /// This client's seat number. It selects the scene rotation in Cams and is compared with
        /// CurrentPlayer before any turn action.
        /// </summary>
        public static int MyOrder;

        //Prefabs
        public List<GameObject> MarblesPrefabs;
        /// <summary>
        /// MarblesPrefabs and HaloPrefabs are indexed through MarbleIndex and Haloindex. Each list
        /// therefore needs six entries in the order set in Start: red, green, blue, yellow, black,
        /// white.
        /// </summary>
        public List<GameObject> HaloPrefabs;

        /// <summary>
        /// Display position of the active team's indicator ball. ChangeCurrentPlayerBall parks the
        /// other teams' indicators at x 10.88.
        /// </summary>
        Vector3 CurrentPlayerBallPos = new Vector3(7.65f, 2.8f, -14.1f);
        /// <summary>
        /// Read when the component is created, so the scene must load while this client is already
        /// in a Photon room; otherwise PhotonNetwork.room is null here.
        /// </summary>
        string RoomName = PhotonNetwork.room.Name;
        /// <summary>
        /// Name of the last tapped collider. The text "null", not a null reference, marks that
        /// nothing has been tapped yet.
        /// </summary>
        string CurrentBall = "null";
        /// <summary>
        /// Tags that mainfunc treats as halo taps. SpawnHalo tags halos Halo1, Halo2 and so on, so
        /// only the first twelve halos of a set are recognised.
        /// </summary>
        List<string> Halos = new List<string> { "Halo1", "Halo2", "Halo3", "Halo4", "Halo5", "Halo6", "Halo7", "Halo8", "Halo9", "Halo10", "Halo11", "Halo12" };
        float TransSpeed = 10f;
        /// <summary>
        /// While false, tapping an own marble no longer selects it. A step sets it false so the
        /// turn continues only with the moved marble. It becomes true again when the marble returns
        /// to its starting node, after x, and when the turn ends.
        /// </summary>
        bool EnableBalls = true;
        /// <summary>
        /// True until the first step of the turn. While true, a selected marble is offered adjacent
        /// steps as well as hops, and the next step is recorded as FirstMove.
        /// </summary>
        public bool IsFirstMove = true;
        /// <summary>
        /// Scene rotation for each seat, filled in Start for the seat count and indexed by MyOrder.
        /// Entries beyond the seat count stay null.
        /// </summary>
        Cam[] Cams = new Cam[6];
        /// <summary>
        /// Steps of the current turn. A new step clears Redo, Undo moves a step onto Redo, and Redo
        /// moves it back. Both stacks are emptied when the turn ends, and every frame while it is
        /// not this client's turn.
        /// </summary>
        Stack<Move> Undo = new Stack<Move>();
        Stack<Move> Redo = new Stack<Move>();
        /// <summary>
        /// Seats still playing, front first; the front is the current seat. Each client keeps its
        /// own queue and stays in step only by running every ChangeCurrentPlayer RPC in the same
        /// order.
        /// </summary>
        Queue<int> Order = new Queue<int>();

        //Audio
        public AudioSource Music,pop,MarbleDrop,Turn,Win,Clapping;
        
        //Objects
        GameObject Glow,UndoButton, RedoButton, xButton, Ball, Halo, Confirm, Silver, Bronze, RotatingScene, RD1, RD2, RD3, RD4, RD5, RD6, RD7, RD8, RD9, RD10, 
               GN1, GN2, GN3, GN4, GN5, GN6, GN7, GN8, GN9, GN10, 
               BL1, BL2, BL3, BL4, BL5, BL6, BL7, BL8, BL9, BL10, 
               YL1, YL2, YL3, YL4, YL5, YL6, YL7, YL8, YL9, YL10, 
               BK1, BK2, BK3, BK4, BK5, BK6, BK7, BK8, BK9, BK10, 
               WT1, WT2, WT3, WT4, WT5, WT6, WT7, WT8, WT9, WT10;

        /// <summary>
        /// Runs before Start. It reads the seat count and this client's seat from PlayerPrefs,
        /// which must already hold "NumberofPlayers" and "Myorder", and looks up scene objects by
        /// tag. GetInt returns 0 for a missing key, which gives NumberOfPlayers 0 and matches no
        /// case in Start.
        /// </summary>
        void Awake()
        {
            NumberOfPlayers = (byte)PlayerPrefs.GetInt("NumberofPlayers");
            MyOrder = PlayerPrefs.GetInt("Myorder");

            Debug.Log("Myorder: " + MyOrder);
            Debug.Log("NumberOfPlayers: " + NumberOfPlayers);

            //Finding Main Objects
            Silver = GameObject.FindWithTag("Silver");
            Bronze = GameObject.FindWithTag("Bronze");
            // Parent object whose rotation turns the board. Start rotates it by Cams[MyOrder] so
            // this client's own corner faces the camera.
            RotatingScene = GameObject.Find("Rotating Scene");

            //Finding Teams Objects
            RD1 = GameObject.FindWithTag("RD1");
            RD2 = GameObject.FindWithTag("RD2");
            RD3 = GameObject.FindWithTag("RD3");
            RD4 = GameObject.FindWithTag("RD4");
            RD5 = GameObject.FindWithTag("RD5");
            RD6 = GameObject.FindWithTag("RD6");
            RD7 = GameObject.FindWithTag("RD7");
            RD8 = GameObject.FindWithTag("RD8");
            RD9 = GameObject.FindWithTag("RD9");
            RD10 = GameObject.FindWithTag("RD10");

            GN1 = GameObject.FindWithTag("GN1");
            GN2 = GameObject.FindWithTag("GN2");
            GN3 = GameObject.FindWithTag("GN3");
            GN4 = GameObject.FindWithTag("GN4");
            GN5 = GameObject.FindWithTag("GN5");
            GN6 = GameObject.FindWithTag("GN6");
            GN7 = GameObject.FindWithTag("GN7");
            GN8 = GameObject.FindWithTag("GN8");
            GN9 = GameObject.FindWithTag("GN9");
            GN10 = GameObject.FindWithTag("GN10");

            BL1 = GameObject.FindWithTag("BL1");
            BL2 = GameObject.FindWithTag("BL2");
            BL3 = GameObject.FindWithTag("BL3");
            BL4 = GameObject.FindWithTag("BL4");
            BL5 = GameObject.FindWithTag("BL5");
            BL6 = GameObject.FindWithTag("BL6");
            BL7 = GameObject.FindWithTag("BL7");
            BL8 = GameObject.FindWithTag("BL8");
            BL9 = GameObject.FindWithTag("BL9");
            BL10 = GameObject.FindWithTag("BL10");

            YL1 = GameObject.FindWithTag("YL1");
            YL2 = GameObject.FindWithTag("YL2");
            YL3 = GameObject.FindWithTag("YL3");
            YL4 = GameObject.FindWithTag("YL4");
            YL5 = GameObject.FindWithTag("YL5");
            YL6 = GameObject.FindWithTag("YL6");
            YL7 = GameObject.FindWithTag("YL7");
            YL8 = GameObject.FindWithTag("YL8");
            YL9 = GameObject.FindWithTag("YL9");
            YL10 = GameObject.FindWithTag("YL10");

            BK1 = GameObject.FindWithTag("BK1");
            BK2 = GameObject.FindWithTag("BK2");
            BK3 = GameObject.FindWithTag("BK3");
            BK4 = GameObject.FindWithTag("BK4");
            BK5 = GameObject.FindWithTag("BK5");
            BK6 = GameObject.FindWithTag("BK6");
            BK7 = GameObject.FindWithTag("BK7");
            BK8 = GameObject.FindWithTag("BK8");
            BK9 = GameObject.FindWithTag("BK9");
            BK10 = GameObject.FindWithTag("BK10");

            WT1 = GameObject.FindWithTag("WT1");
            WT2 = GameObject.FindWithTag("WT2");
            WT3 = GameObject.FindWithTag("WT3");
            WT4 = GameObject.FindWithTag("WT4");
            WT5 = GameObject.FindWithTag("WT5");
            WT6 = GameObject.FindWithTag("WT6");
            WT7 = GameObject.FindWithTag("WT7");
            WT8 = GameObject.FindWithTag("WT8");
            WT9 = GameObject.FindWithTag("WT9");
            WT10 = GameObject.FindWithTag("WT10");

            //Clicking objects on board
            Ball = new GameObject();
            // Ball and Halo start as new empty objects, so they are not null before the first tap;
            // mainfunc replaces them with the tapped marble and halo.
            Halo = new GameObject();
            Confirm = GameObject.FindWithTag("Confirm");
            UndoButton = GameObject.FindWithTag("Undo");
            RedoButton = GameObject.FindWithTag("Redo");
            xButton = GameObject.FindWithTag("x");
            Glow = GameObject.FindWithTag("Glow");
        }

        /// <summary>
        /// Sets up the match after Awake: audio and settings UI, the banner, the lookup tables, the
        /// board model, the teams for the seat count and the scene rotation. It then registers this
        /// player's name with the master client and shows whose turn it is. The tables must be
        /// filled before the switch, because SpawnTeam reads MarbleIndex and Positions.
        /// </summary>
        private void Start()
        {
            // Both volumes start at one half, replacing the values copied from Main_Menu. The
            // sliders are set from them a few lines down.
            MusicVolume = .5f;
            EffectVolume = .5f;
            NumberOfActivePlayer = PhotonNetwork.room.MaxPlayers;

            // Seats 0 to MaxPlayers-1 are queued in order, so seat 0 moves first. For example,
            // MaxPlayers 4 gives the queue 0, 1, 2, 3. The values index Players, so MaxPlayers
            // must equal NumberOfPlayers.
            for (int i = 0; i < PhotonNetwork.room.MaxPlayers; i++)
            {
                Order.Enqueue(i);
                Debug.Log("start peek: " + i);
            }

            // A bottom banner is created, loaded and shown through the Google Mobile Ads API each
            // time this scene starts.
            BannerView bannerView = new BannerView(adUnitIdBanner, AdSize.Banner, AdPosition.Bottom);
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
            bannerView.Show();

            Music.Play();
            MusicSlider.value = MusicVolume;
            EffectsSlider.value = EffectVolume;
            // The listeners are added after the slider values are set. Assigning Slider.value
            // invokes onValueChanged, so this order keeps the initial setup from playing the pop
            // sound.
            EffectsSlider.onValueChanged.AddListener(EffectvolumeChange);
            MusicSlider.onValueChanged.AddListener(MusicvolumeChange);
            SettingsMenu = GameObject.FindWithTag("SettingsMenu").GetComponent<Animator>();
            MusicSlider_Settings = GameObject.FindWithTag("EffectsSlider").GetComponent<Animator>();
            EffectsSlider_Settings = GameObject.FindWithTag("MusicSlider").GetComponent<Animator>();
            Leave = GameObject.FindWithTag("Leave").GetComponent<Animator>();
            // The turn clock starts at 50 seconds and 99 hundredths. Update counts it down only on
            // the active seat's client.
            CurrentTimes = 50;
            ms = 99;
            totaltime = 0;
            //Initiate the dictionary mapping each team to the tag of its current player indicator ball
            PlayersBalls = new Hashtable();
            // Team letters A to F stand for red, green, blue, yellow, black and white in
            // PlayersBalls, MarbleIndex, Haloindex, ColliderList and SpawnTeam. Changing one of
            // these tables means changing all of them.
            PlayersBalls.Add("A", "Red Player");
            PlayersBalls.Add("B", "Green Player");
            PlayersBalls.Add("C", "Blue Player");
            PlayersBalls.Add("D", "Yellow Player");
            PlayersBalls.Add("E", "Black Player");
            PlayersBalls.Add("F", "White Player");

            //Initiate the dictionary mapping the type of Marble to thetype of object in the prefabs list
            MarbleIndex.Add("RD", 0);
            MarbleIndex.Add("GN", 1);
            MarbleIndex.Add("BL", 2);
            MarbleIndex.Add("YL", 3);
            MarbleIndex.Add("BK", 4);
            MarbleIndex.Add("WT", 5);
            //Initiate the dictionary mapping the team color to the type of Halo in the prefab list
            Haloindex.Add("A", 0);
            Haloindex.Add("B", 1);
            Haloindex.Add("C", 2);
            Haloindex.Add("D", 3);
            Haloindex.Add("E", 4);
            Haloindex.Add("F", 5);

            //Initiate the dictionary mapping each team to the tags of its marbles
            ColliderList.Add("A", new List<string> { "RD1", "RD2", "RD3", "RD4", "RD5", "RD6", "RD7", "RD8", "RD9", "RD10" });
            ColliderList.Add("B", new List<string> { "GN1", "GN2", "GN3", "GN4", "GN5", "GN6", "GN7", "GN8", "GN9", "GN10" });
            ColliderList.Add("C", new List<string> { "BL1", "BL2", "BL3", "BL4", "BL5", "BL6", "BL7", "BL8", "BL9", "BL10" });
            ColliderList.Add("D", new List<string> { "YL1", "YL2", "YL3", "YL4", "YL5", "YL6", "YL7", "YL8", "YL9", "YL10" });
            ColliderList.Add("E", new List<string> { "BK1", "BK2", "BK3", "BK4", "BK5", "BK6", "BK7", "BK8", "BK9", "BK10" });
            ColliderList.Add("F", new List<string> { "WT1", "WT2", "WT3", "WT4", "WT5", "WT6", "WT7", "WT8", "WT9", "WT10" });


            //Initiate the dictionary mapping each node to position in the scene
            Positions.Add("A1", new Vector3(0, 1.22f, 8));
            Positions.Add("A2", new Vector3(-0.57789f, 1.22f, 7));
            Positions.Add("A3", new Vector3(0.57763f, 1.22f, 7));
            Positions.Add("A4", new Vector3(-1.15481f, 1.22f, 6));
            Positions.Add("A5", new Vector3(0, 1.22f, 6));
            Positions.Add("A6", new Vector3(1.15481f, 1.22f, 6));
            Positions.Add("A7", new Vector3(-1.73204f, 1.22f, 5));
            Positions.Add("A8", new Vector3(-0.57789f, 1.22f, 5));
            Positions.Add("A9", new Vector3(0.57763f, 1.22f, 5));
            Positions.Add("A10", new Vector3(1.73264f, 1.22f, 5));

            Positions.Add("B1", new Vector3(0, 1.22f, -8));
            Positions.Add("B2", new Vector3(-0.57789f, 1.22f, -7));
            Positions.Add("B3", new Vector3(0.57763f, 1.22f, -7));
            Positions.Add("B4", new Vector3(-1.15481f, 1.22f, -6));
            Positions.Add("B5", new Vector3(0, 1.22f, -6));
            Positions.Add("B6", new Vector3(1.15481f, 1.22f, -6));
            Positions.Add("B7", new Vector3(-1.73204f, 1.22f, -5));
            Positions.Add("B8", new Vector3(-0.57789f, 1.22f, -5));
            Positions.Add("B9", new Vector3(0.57763f, 1.22f, -5));
            Positions.Add("B10", new Vector3(1.73264f, 1.22f, -5));

            Positions.Add("C1", new Vector3(6.92822f, 1.22f, 4));
            Positions.Add("C2", new Vector3(5.77324f, 1.22f, 4));
            Positions.Add("C3", new Vector3(6.35099f, 1.22f, 3));
            Positions.Add("C4", new Vector3(4.61876f, 1.22f, 4));
            Positions.Add("C5", new Vector3(5.19616f, 1.22f, 3));
            Positions.Add("C6", new Vector3(5.77357f, 1.22f, 2));
            Positions.Add("C7", new Vector3(3.46411f, 1.22f, 4));
            Positions.Add("C8", new Vector3(4.04119f, 1.22f, 3));
            Positions.Add("C9", new Vector3(4.61894f, 1.22f, 2));
            Positions.Add("C10", new Vector3(5.19645f, 1.22f, 1));

            Positions.Add("D1", new Vector3(-6.92822f, 1.22f, -4));
            Positions.Add("D2", new Vector3(-6.35099f, 1.22f, -3));
            Positions.Add("D3", new Vector3(-5.77324f, 1.22f, -4));
            Positions.Add("D4", new Vector3(-5.77354f, 1.22f, -2));
            Positions.Add("D5", new Vector3(-5.19614f, 1.22f, -3));
            Positions.Add("D6", new Vector3(-4.61873f, 1.22f, -4));
            Positions.Add("D7", new Vector3(-5.19643f, 1.22f, -1));
            Positions.Add("D8", new Vector3(-4.61892f, 1.22f, -2));
            Positions.Add("D9", new Vector3(-4.04116f, 1.22f, -3));
            Positions.Add("D10", new Vector3(-3.4638f, 1.22f, -4));

            Positions.Add("E1", new Vector3(-6.92822f, 1.22f, 4));
            Positions.Add("E2", new Vector3(-6.35099f, 1.22f, 3));
            Positions.Add("E3", new Vector3(-5.77324f, 1.22f, 4));
            Positions.Add("E4", new Vector3(-5.77357f, 1.22f, 2));
            Positions.Add("E5", new Vector3(-5.19616f, 1.22f, 3));
            Positions.Add("E6", new Vector3(-4.61876f, 1.22f, 4));
            Positions.Add("E7", new Vector3(-5.19614f, 1.22f, 1));
            Positions.Add("E8", new Vector3(-4.61906f, 1.22f, 2));
            Positions.Add("E9", new Vector3(-4.0413f, 1.22f, 3));
            Positions.Add("E10", new Vector3(-3.4638f, 1.22f, 4));

            Positions.Add("F1", new Vector3(6.92822f, 1.22f, -4));
            Positions.Add("F2", new Vector3(5.77324f, 1.22f, -4));
            Positions.Add("F3", new Vector3(6.35099f, 1.22f, -3));
            Positions.Add("F4", new Vector3(4.61876f, 1.22f, -4));
            Positions.Add("F5", new Vector3(5.19616f, 1.22f, -3));
            Positions.Add("F6", new Vector3(5.77357f, 1.22f, -2));
            Positions.Add("F7", new Vector3(3.46411f, 1.22f, -4));
            Positions.Add("F8", new Vector3(4.04119f, 1.22f, -3));
            Positions.Add("F9", new Vector3(4.61894f, 1.22f, -2));
            Positions.Add("F10", new Vector3(5.19645f, 1.22f, -1));

            Positions.Add("M1", new Vector3(-2.30889f, 1.22f, 4));
            Positions.Add("M2", new Vector3(-1.15481f, 1.22f, 4));
            Positions.Add("M3", new Vector3(0f, 1.22f, 4));
            Positions.Add("M4", new Vector3(1.15482f, 1.22f, 4));
            Positions.Add("M5", new Vector3(2.30889f, 1.22f, 4));
            Positions.Add("M6", new Vector3(-2.88669f, 1.22f, 3));
            Positions.Add("M7", new Vector3(-1.73262f, 1.22f, 3));
            Positions.Add("M8", new Vector3(-0.57761f, 1.22f, 3));
            Positions.Add("M9", new Vector3(0.57791f, 1.22f, 3));
            Positions.Add("M10", new Vector3(1.73206f, 1.22f, 3));
            Positions.Add("M11", new Vector3(2.8867f, 1.22f, 3));
            Positions.Add("M12", new Vector3(-3.46409f, 1.22f, 2));
            Positions.Add("M13", new Vector3(-2.31039f, 1.22f, 2));
            Positions.Add("M14", new Vector3(-1.15479f, 1.22f, 2));
            Positions.Add("M15", new Vector3(0f, 1.22f, 2));
            Positions.Add("M16", new Vector3(1.15479f, 1.22f, 2));
            Positions.Add("M17", new Vector3(2.31039f, 1.22f, 2));
            Positions.Add("M18", new Vector3(3.46409f, 1.22f, 2));
            Positions.Add("M19", new Vector3(-4.0415f, 1.22f, 1));
            Positions.Add("M20", new Vector3(-2.88668f, 1.22f, 1));
            Positions.Add("M21", new Vector3(-1.73262f, 1.22f, 1));
            Positions.Add("M22", new Vector3(-0.57761f, 1.22f, 1));
            Positions.Add("M23", new Vector3(0.57791f, 1.22f, 1));
            Positions.Add("M24", new Vector3(1.73262f, 1.22f, 1));
            Positions.Add("M25", new Vector3(2.88668f, 1.22f, 1));
            Positions.Add("M26", new Vector3(4.0415f, 1.22f, 1));
            Positions.Add("M27", new Vector3(-4.61929f, 1.22f, 0));
            Positions.Add("M28", new Vector3(-3.46409f, 1.22f, 0));
            Positions.Add("M29", new Vector3(-2.31039f, 1.22f, 0));
            Positions.Add("M30", new Vector3(-1.15479f, 1.22f, 0));
            Positions.Add("M31", new Vector3(0f, 1.22f, 0));
            Positions.Add("M32", new Vector3(1.15479f, 1.22f, 0));
            Positions.Add("M33", new Vector3(2.31039f, 1.22f, 0));
            Positions.Add("M34", new Vector3(3.46409f, 1.22f, 0));
            Positions.Add("M35", new Vector3(4.61929f, 1.22f, 0));
            Positions.Add("M36", new Vector3(-4.0415f, 1.22f, -1));
            Positions.Add("M37", new Vector3(-2.88668f, 1.22f, -1));
            Positions.Add("M38", new Vector3(-1.73262f, 1.22f, -1));
            Positions.Add("M39", new Vector3(-0.57761f, 1.22f, -1));
            Positions.Add("M40", new Vector3(0.57791f, 1.22f, -1));
            Positions.Add("M41", new Vector3(1.73262f, 1.22f, -1));
            Positions.Add("M42", new Vector3(2.88668f, 1.22f, -1));
            Positions.Add("M43", new Vector3(4.0415f, 1.22f, -1));
            Positions.Add("M44", new Vector3(-3.46409f, 1.22f, -2));
            Positions.Add("M45", new Vector3(-2.31039f, 1.22f, -2));
            Positions.Add("M46", new Vector3(-1.15479f, 1.22f, -2));
            Positions.Add("M47", new Vector3(0f, 1.22f, -2));
            Positions.Add("M48", new Vector3(1.15479f, 1.22f, -2));
            Positions.Add("M49", new Vector3(2.31039f, 1.22f, -2));
            Positions.Add("M50", new Vector3(3.46409f, 1.22f, -2));
            Positions.Add("M51", new Vector3(-2.88669f, 1.22f, -3));
            Positions.Add("M52", new Vector3(-1.73262f, 1.22f, -3));
            Positions.Add("M53", new Vector3(-0.57761f, 1.22f, -3));
            Positions.Add("M54", new Vector3(0.57791f, 1.22f, -3));
            Positions.Add("M55", new Vector3(1.73206f, 1.22f, -3));
            Positions.Add("M56", new Vector3(2.8867f, 1.22f, -3));
            Positions.Add("M57", new Vector3(-2.30889f, 1.22f, -4));
            Positions.Add("M58", new Vector3(-1.15481f, 1.22f, -4));
            Positions.Add("M59", new Vector3(0f, 1.22f, -4));
            Positions.Add("M60", new Vector3(1.15482f, 1.22f, -4));
            Positions.Add("M61", new Vector3(2.30889f, 1.22f, -4));

            //Initiate the reverse dictionary mapping each position in the scene back to its node
            RPositions.Add(new Vector3(0, 1.22f, 8), "A1");
            RPositions.Add(new Vector3(-0.57789f, 1.22f, 7), "A2");
            RPositions.Add(new Vector3(0.57763f, 1.22f, 7), "A3");
            RPositions.Add(new Vector3(-1.15481f, 1.22f, 6), "A4");
            RPositions.Add(new Vector3(0, 1.22f, 6), "A5");
            RPositions.Add(new Vector3(1.15481f, 1.22f, 6), "A6");
            RPositions.Add(new Vector3(-1.73204f, 1.22f, 5), "A7");
            RPositions.Add(new Vector3(-0.57789f, 1.22f, 5), "A8");
            RPositions.Add(new Vector3(0.57763f, 1.22f, 5), "A9");
            RPositions.Add(new Vector3(1.73264f, 1.22f, 5), "A10");

            RPositions.Add(new Vector3(0, 1.22f, -8), "B1");
            RPositions.Add(new Vector3(-0.57789f, 1.22f, -7), "B2");
            RPositions.Add(new Vector3(0.57763f, 1.22f, -7), "B3");
            RPositions.Add(new Vector3(-1.15481f, 1.22f, -6), "B4");
            RPositions.Add(new Vector3(0, 1.22f, -6), "B5");
            RPositions.Add(new Vector3(1.15481f, 1.22f, -6), "B6");
            RPositions.Add(new Vector3(-1.73204f, 1.22f, -5), "B7");
            RPositions.Add(new Vector3(-0.57789f, 1.22f, -5), "B8");
            RPositions.Add(new Vector3(0.57763f, 1.22f, -5), "B9");
            RPositions.Add(new Vector3(1.73264f, 1.22f, -5), "B10");

            RPositions.Add(new Vector3(6.92822f, 1.22f, 4), "C1");
            RPositions.Add(new Vector3(5.77324f, 1.22f, 4), "C2");
            RPositions.Add(new Vector3(6.35099f, 1.22f, 3), "C3");
            RPositions.Add(new Vector3(4.61876f, 1.22f, 4), "C4");
            RPositions.Add(new Vector3(5.19616f, 1.22f, 3), "C5");
            RPositions.Add(new Vector3(5.77357f, 1.22f, 2), "C6");
            RPositions.Add(new Vector3(3.46411f, 1.22f, 4), "C7");
            RPositions.Add(new Vector3(4.04119f, 1.22f, 3), "C8");
            RPositions.Add(new Vector3(4.61894f, 1.22f, 2), "C9");
            RPositions.Add(new Vector3(5.19645f, 1.22f, 1), "C10");

            RPositions.Add(new Vector3(-6.92822f, 1.22f, -4), "D1");
            RPositions.Add(new Vector3(-6.35099f, 1.22f, -3), "D2");
            RPositions.Add(new Vector3(-5.77324f, 1.22f, -4), "D3");
            RPositions.Add(new Vector3(-5.77354f, 1.22f, -2), "D4");
            RPositions.Add(new Vector3(-5.19614f, 1.22f, -3), "D5");
            RPositions.Add(new Vector3(-4.61873f, 1.22f, -4), "D6");
            RPositions.Add(new Vector3(-5.19643f, 1.22f, -1), "D7");
            RPositions.Add(new Vector3(-4.61892f, 1.22f, -2), "D8");
            RPositions.Add(new Vector3(-4.04116f, 1.22f, -3), "D9");
            RPositions.Add(new Vector3(-3.4638f, 1.22f, -4), "D10");

            RPositions.Add(new Vector3(-6.92822f, 1.22f, 4), "E1");
            RPositions.Add(new Vector3(-6.35099f, 1.22f, 3), "E2");
            RPositions.Add(new Vector3(-5.77324f, 1.22f, 4), "E3");
            RPositions.Add(new Vector3(-5.77357f, 1.22f, 2), "E4");
            RPositions.Add(new Vector3(-5.19616f, 1.22f, 3), "E5");
            RPositions.Add(new Vector3(-4.61876f, 1.22f, 4), "E6");
            RPositions.Add(new Vector3(-5.19614f, 1.22f, 1), "E7");
            RPositions.Add(new Vector3(-4.61906f, 1.22f, 2), "E8");
            RPositions.Add(new Vector3(-4.0413f, 1.22f, 3), "E9");
            RPositions.Add(new Vector3(-3.4638f, 1.22f, 4), "E10");

            RPositions.Add(new Vector3(6.92822f, 1.22f, -4), "F1");
            RPositions.Add(new Vector3(5.77324f, 1.22f, -4), "F2");
            RPositions.Add(new Vector3(6.35099f, 1.22f, -3), "F3");
            RPositions.Add(new Vector3(4.61876f, 1.22f, -4), "F4");
            RPositions.Add(new Vector3(5.19616f, 1.22f, -3), "F5");
            RPositions.Add(new Vector3(5.77357f, 1.22f, -2), "F6");
            RPositions.Add(new Vector3(3.46411f, 1.22f, -4), "F7");
            RPositions.Add(new Vector3(4.04119f, 1.22f, -3), "F8");
            RPositions.Add(new Vector3(4.61894f, 1.22f, -2), "F9");
            RPositions.Add(new Vector3(5.19645f, 1.22f, -1), "F10");

            RPositions.Add(new Vector3(-2.30889f, 1.22f, 4), "M1");
            RPositions.Add(new Vector3(-1.15481f, 1.22f, 4), "M2");
            RPositions.Add(new Vector3(0f, 1.22f, 4), "M3");
            RPositions.Add(new Vector3(1.15482f, 1.22f, 4), "M4");
            RPositions.Add(new Vector3(2.30889f, 1.22f, 4), "M5");
            RPositions.Add(new Vector3(-2.88669f, 1.22f, 3), "M6");
            RPositions.Add(new Vector3(-1.73262f, 1.22f, 3), "M7");
            RPositions.Add(new Vector3(-0.57761f, 1.22f, 3), "M8");
            RPositions.Add(new Vector3(0.57791f, 1.22f, 3), "M9");
            RPositions.Add(new Vector3(1.73206f, 1.22f, 3), "M10");
            RPositions.Add(new Vector3(2.8867f, 1.22f, 3), "M11");
            RPositions.Add(new Vector3(-3.46409f, 1.22f, 2), "M12");
            RPositions.Add(new Vector3(-2.31039f, 1.22f, 2), "M13");
            RPositions.Add(new Vector3(-1.15479f, 1.22f, 2), "M14");
            RPositions.Add(new Vector3(0f, 1.22f, 2), "M15");
            RPositions.Add(new Vector3(1.15479f, 1.22f, 2), "M16");
            RPositions.Add(new Vector3(2.31039f, 1.22f, 2), "M17");
            RPositions.Add(new Vector3(3.46409f, 1.22f, 2), "M18");
            RPositions.Add(new Vector3(-4.0415f, 1.22f, 1), "M19");
            RPositions.Add(new Vector3(-2.88668f, 1.22f, 1), "M20");
            RPositions.Add(new Vector3(-1.73262f, 1.22f, 1), "M21");
            RPositions.Add(new Vector3(-0.57761f, 1.22f, 1), "M22");
            RPositions.Add(new Vector3(0.57791f, 1.22f, 1), "M23");
            RPositions.Add(new Vector3(1.73262f, 1.22f, 1), "M24");
            RPositions.Add(new Vector3(2.88668f, 1.22f, 1), "M25");
            RPositions.Add(new Vector3(4.0415f, 1.22f, 1), "M26");
            RPositions.Add(new Vector3(-4.61929f, 1.22f, 0), "M27");
            RPositions.Add(new Vector3(-3.46409f, 1.22f, 0), "M28");
            RPositions.Add(new Vector3(-2.31039f, 1.22f, 0), "M29");
            RPositions.Add(new Vector3(-1.15479f, 1.22f, 0), "M30");
            RPositions.Add(new Vector3(0f, 1.22f, 0), "M31");
            RPositions.Add(new Vector3(1.15479f, 1.22f, 0), "M32");
            RPositions.Add(new Vector3(2.31039f, 1.22f, 0), "M33");
            RPositions.Add(new Vector3(3.46409f, 1.22f, 0), "M34");
            RPositions.Add(new Vector3(4.61929f, 1.22f, 0), "M35");
            RPositions.Add(new Vector3(-4.0415f, 1.22f, -1), "M36");
            RPositions.Add(new Vector3(-2.88668f, 1.22f, -1), "M37");
            RPositions.Add(new Vector3(-1.73262f, 1.22f, -1), "M38");
            RPositions.Add(new Vector3(-0.57761f, 1.22f, -1), "M39");
            RPositions.Add(new Vector3(0.57791f, 1.22f, -1), "M40");
            RPositions.Add(new Vector3(1.73262f, 1.22f, -1), "M41");
            RPositions.Add(new Vector3(2.88668f, 1.22f, -1), "M42");
            RPositions.Add(new Vector3(4.0415f, 1.22f, -1), "M43");
            RPositions.Add(new Vector3(-3.46409f, 1.22f, -2), "M44");
            RPositions.Add(new Vector3(-2.31039f, 1.22f, -2), "M45");
            RPositions.Add(new Vector3(-1.15479f, 1.22f, -2), "M46");
            RPositions.Add(new Vector3(0f, 1.22f, -2), "M47");
            RPositions.Add(new Vector3(1.15479f, 1.22f, -2), "M48");
            RPositions.Add(new Vector3(2.31039f, 1.22f, -2), "M49");
            RPositions.Add(new Vector3(3.46409f, 1.22f, -2), "M50");
            RPositions.Add(new Vector3(-2.88669f, 1.22f, -3), "M51");
            RPositions.Add(new Vector3(-1.73262f, 1.22f, -3), "M52");
            RPositions.Add(new Vector3(-0.57761f, 1.22f, -3), "M53");
            RPositions.Add(new Vector3(0.57791f, 1.22f, -3), "M54");
            RPositions.Add(new Vector3(1.73206f, 1.22f, -3), "M55");
            RPositions.Add(new Vector3(2.8867f, 1.22f, -3), "M56");
            RPositions.Add(new Vector3(-2.30889f, 1.22f, -4), "M57");
            RPositions.Add(new Vector3(-1.15481f, 1.22f, -4), "M58");
            RPositions.Add(new Vector3(0f, 1.22f, -4), "M59");
            RPositions.Add(new Vector3(1.15482f, 1.22f, -4), "M60");
            RPositions.Add(new Vector3(2.30889f, 1.22f, -4), "M61");

            //Initiate a new board attached to the current scene
            board = new Board();
            CurrentPlayer = 0;
            // winners is static and would otherwise keep names from the previous match.
            winners.Clear();
            DisconnectS = 20;
            DisconnectMS = 99;


            //Declaring the board according to the number of players
            switch (NumberOfPlayers)
            {
                // Each case sets the seat rotations and marks the starting nodes of every team in
                // play in Board.Holes with that team's letter. It then spawns the marbles and
                // fixes the seat-to-team order in Players. For example, with 3 seats, seat 0 is A
                // (red) at 0 degrees, seat 1 is D (yellow) at -120 and seat 2 is F (white) at 120.
                case 2:
                    Cams[0] = new Cam(new Vector3(0, 0, 0));
                    Cams[1] = new Cam(new Vector3(0, 180, 0));


                    //we need those hashes to know where each team needs to go
                    //for exmaple red players need to go to empty hole (2) and the dictionary is made so hole (2) belongs to team A
                    foreach (var i in board.PlayerABalls)
                        Board.Holes[i] = "A";

                    foreach (var i in board.PlayerBBalls)
                        Board.Holes[i] = "B";

                    //Red and Green are the only active players in the game

                    SpawnTeam("RD");
                    SpawnTeam("GN");

                    Players = new string[] { "A", "B" };
                    break;

                case 3:
                    Cams[0] = new Cam(new Vector3(0, 0, 0));
                    Cams[1] = new Cam(new Vector3(0, -120, 0));
                    Cams[2] = new Cam(new Vector3(0, 120, 0));

                    //we need those hashes to know where each team needs to go
                    foreach (var i in board.PlayerABalls)
                        Board.Holes[i] = "A";

                    foreach (var i in board.PlayerDBalls)
                        Board.Holes[i] = "D";

                    foreach (var i in board.PlayerFBalls)
                        Board.Holes[i] = "F";

                    //Red, Yellow and White are the active players in the game

                    SpawnTeam("RD");
                    SpawnTeam("YL");
                    SpawnTeam("WT");

                    Players = new string[] { "A", "D", "F" };
                    break;

                // In the four-seat game A and B sit out. Seat 0 plays C (blue), seat 1 F (white),
                // seat 2 D (yellow) and seat 3 E (black), so both opposite pairs, C/D and E/F, are
                // fully in play.
                case 4:
                    Cams[0] = new Cam(new Vector3(0, 60, 0));
                    Cams[1] = new Cam(new Vector3(0, 120, 0));
                    Cams[2] = new Cam(new Vector3(0, -120, 0));
                    Cams[3] = new Cam(new Vector3(0, -60, 0));

                    //we need those hashes to know where each team needs to go
                    foreach (var i in board.PlayerCBalls)
                        Board.Holes[i] = "C";

                    foreach (var i in board.PlayerFBalls)
                        Board.Holes[i] = "F";

                    foreach (var i in board.PlayerEBalls)
                        Board.Holes[i] = "E";

                    foreach (var i in board.PlayerDBalls)
                        Board.Holes[i] = "D";

                    //Black, White, Yellow and Blue are the active players in the game

                    SpawnTeam("BK");
                    SpawnTeam("WT");
                    SpawnTeam("YL");
                    SpawnTeam("BL");

                    Players = new string[] { "C", "F", "D", "E" };

                    break;

                // Six seats turn the scene in 60-degree steps. Players pairs seats 0 to 5 with
                // teams A, C, F, B, D and E.
                case 6:
                    Cams[0] = new Cam(new Vector3(0, 0, 0));
                    Cams[1] = new Cam(new Vector3(0, 60, 0));
                    Cams[2] = new Cam(new Vector3(0, 120, 0));
                    Cams[3] = new Cam(new Vector3(0, 180, 0));
                    Cams[4] = new Cam(new Vector3(0, -120, 0));
                    Cams[5] = new Cam(new Vector3(0, -60, 0));

                    //we need those hashes to know where each team needs to go
                    foreach (var i in board.PlayerABalls)
                        Board.Holes[i] = "A";

                    foreach (var i in board.PlayerBBalls)
                        Board.Holes[i] = "B";

                    foreach (var i in board.PlayerCBalls)
                        Board.Holes[i] = "C";

                    foreach (var i in board.PlayerDBalls)
                        Board.Holes[i] = "D";

                    foreach (var i in board.PlayerEBalls)
                        Board.Holes[i] = "E";

                    foreach (var i in board.PlayerFBalls)
                        Board.Holes[i] = "F";

                    //All six teams are active in the game

                    SpawnTeam("BK");
                    SpawnTeam("YL");
                    SpawnTeam("WT");
                    SpawnTeam("BL");
                    SpawnTeam("RD");
                    SpawnTeam("GN");

                    Players = new string[] { "A", "C", "F", "B", "D", "E" };
                    break;
            }

            // Rotates the whole scene so this client's corner faces the camera. MyOrder must be a
            // seat that the chosen case filled, or Cams[MyOrder] is null.
            RotatingScene.transform.localEulerAngles = Cams[MyOrder].Rot;

            // The platform user's name becomes the Photon name. PlayerWin sends this name and win
            // compares winners against it, so it must be set before any win is reported.
            PhotonNetwork.playerName = Social.Active.localUser.userName;
            // Only the master client receives this call. It stores the name and relays it to
            // everyone else through ReturnNames.
            photonView.RPC("AddNewPlayerName", PhotonTargets.MasterClient, new object[] { MyOrder, PhotonNetwork.playerName });
            ChangeCurrentPlayerBall();

        }

        /// <summary>
        /// Moves the indicator of the team at Players[CurrentPlayer] to the display spot and parks
        /// every other team's indicator at x 10.88. All six indicators are looked up, so every tag
        /// in PlayersBalls must exist in the scene.
        /// </summary>
        private void ChangeCurrentPlayerBall()
        {

            foreach (var k in PlayersBalls.Keys)
            {
                if (Players[CurrentPlayer] == (string)k)
                {
                    GameObject playerBall = GameObject.FindWithTag((string)PlayersBalls[k]);
                    playerBall.transform.localPosition = CurrentPlayerBallPos;
                    // The label shows PlayersNames[CurrentPlayer]. It is null until that seat's
                    // name has reached this client.
                    if (PhotonNetwork.inRoom)
                        Current_Player.text = (string)PlayersNames[CurrentPlayer];
                }
                else
                {
                    GameObject playerBall = GameObject.FindWithTag((string)PlayersBalls[k]);
                    playerBall.transform.localPosition = new Vector3(10.88f, 2.8f, -14.1f);
                    if (PhotonNetwork.inRoom)
                        Current_Player.text = (string)PlayersNames[CurrentPlayer];
                }
            }
        }

        //Game Settings

        private void EffectvolumeChange(float arg0)
        {
            // Plays pop at the new level and applies the slider value to Turn, pop and MarbleDrop;
            // Music, Win and Clapping are not changed here.
            pop.Play();
            Turn.volume = arg0;
            pop.volume = arg0;
            MarbleDrop.volume = arg0;
        }

        private void MusicvolumeChange(float arg0)
        {
            // Update also copies the music slider into Music.volume every frame, so the music
            // follows the slider either way.
            Music.volume = arg0;
        }

        //Update
        private void Update()
        {

            // Each frame this applies the music slider and finishes a pending placement. It then
            // runs the turn clock on the active seat's client (or wipes turn state everywhere
            // else), runs the rejoin countdown after a disconnect, and passes a finished touch to
            // mainfunc.
            Music.volume = MusicSlider.value;

            if (!IsTransformed && IsTransforming)
            {
                // Runs while a placement is pending. SmoothTransform sets IsTransformed when the
                // marble has reached Destination, which unlocks Confirm.
                SmoothTransform(Source, Destination, TransSpeed);
            }

            // ms drops by 100 per second; at 60 frames per second that is about 1.67 per frame. It
            // runs from 99 to below 0 in about a second, then one second comes off CurrentTimes.
            // Starting from 50, the turn lasts about 51 seconds. While a disconnect is pending,
            // the else branch runs instead and stops this clock.
            if (MyOrder == CurrentPlayer && !isDisconnected)
            {
                ms -= Time.deltaTime * 100;
                if (ms < 0)
                {
                    ms = 99;
                    CurrentTimes--;
                }
                // When time runs out the position is still checked for a win, so a winning step
                // left unconfirmed still counts. Otherwise the turn passes as if it had been
                // confirmed.
                if (CurrentTimes < 0)
                {
                    if (EndGameEvaluator(Players[CurrentPlayer], board))
                    {
                        photonView.RPC("PlayerWin", PhotonTargets.All, PhotonNetwork.playerName);
                        Confrim(true);
                    }
                    else
                    {
                        Confrim(false);
                    }
                }
                timerText.text = CurrentTimes.ToString("f0");
            }
            else
            {
                // On every client that is not the active seat, the clock is zeroed, the label
                // blanked, and Undo, Redo and FirstMove cleared each frame. No undo history
                // survives the end of a turn.
                CurrentTimes = 0;
                ms = 0;
                totaltime = 0;
                timerText.text = " ";
                Redo.Clear();
                Undo.Clear();
                FirstMove = null;
            }

            if (isDisconnected)
            {
                // Same hundredths scheme as the turn clock, starting at 20 seconds and 99
                // hundredths, so DisconnectS falls below 0 about 21 seconds after the disconnect.
                DisconnectMS -= Time.deltaTime * 100;
                if (DisconnectMS < 0)
                {
                    DisconnectMS = 99;
                    DisconnectS--;
                }
                if (DisconnectS < 0)
                {
                    // From then on, in each frame where the room's player count differs from
                    // NumberOfPlayers and no ranking is shown, this client leaves the room.
                    if (PhotonNetwork.playerList.Length != NumberOfPlayers)
                    {
                        if (!isWin)
                            PhotonNetwork.LeaveRoom();
                    }
                }
                // "00" pads each part to two digits and rounds; for example, 5 seconds and 7.3
                // hundredths show as 05:07.
                RoomTTL.text = DisconnectS.ToString("00") + ":" + DisconnectMS.ToString("00");
                DisconnectedPlayer.text = DisconnectedPlayerName;
            }

            // Only the first touch is read, and only in the frame it ends, so one tap produces one
            // mainfunc call.
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
                    mainfunc(ray);
                }
            }


        }

        //The main function that controls the game logic, determines what to happen when the player clicks any collider

        private void mainfunc(Ray ray)
        {
            // Casts the tap ray and acts on the collider hit, chosen by its name or tag. An own
            // marble is selected and gets halos on its targets, and a halo moves the selected
            // marble there. Confirm ends the turn, x sends the marble back to where the turn
            // began, and Undo and Redo step through the turn. The menu tags leave the room or open
            // and close the settings. The marble, Confirm, x, Undo and Redo branches check MyOrder
            // == CurrentPlayer; halos only exist on the client that spawned them.
            if (Physics.Raycast(ray, out hit))
            {
                string hitname = hit.collider.name;
                //make shure there are no duplicate halos after hitting other objects
                if (CurrentBall != "null")
                {
                    // Tapping a different collider removes the previous halos first, unless a step
                    // has been taken (EnableBalls false); in that case the moved marble's halos
                    // stay.
                    if (CurrentBall != hitname)
                    {
                        if (EnableBalls) RemoveHalo();

                    }
                }
                //Take the most up to date ball and assign it to the current ball then swap all the halos that needs to be activated
                CurrentBall = hitname;
                Halo = GameObject.FindWithTag(hit.collider.tag);
                if (hit.collider != null)
                {
                    //Checking if the current ball taped is within the cell of the actvive player and not empty
                    //Enable the halos of the surrounding balls
                    if (((List<string>)ColliderList[Players[CurrentPlayer]]).Contains(hitname) && MyOrder == CurrentPlayer)
                    {
                        // Selection works only while no step stands this turn. Tapping a marble
                        // always moves the glow onto it and rebuilds its halos from scratch.
                        if (EnableBalls)
                        {
                            pop.Play();
                            // Undo and Redo are kept only when the tapped marble stands on Mball,
                            // the node already selected.
                            if ((string)RPositions[GameObject.FindWithTag(CurrentBall).transform.position] != Mball)
                            {
                                Undo.Clear();
                                Redo.Clear();
                            }
                            Ball = GameObject.FindWithTag(hitname);
                            HaloNumber = 1;
                            //make shure the glow located carrectly and empty the halo holders
                            UV.EnableGlow = true;
                            Mball = (string)RPositions[Ball.transform.position];
                            Glow.transform.position = Ball.transform.position;
                            RemoveHalo();


                            // Adjacent steps are offered only before the first step.
                            // GetPossibleAdjacents supplies the list, and the hops are appended to
                            // it. When IsFirstMove is false, balls keeps the list it already held.
                            if (IsFirstMove)
                            {
                                //grab the possible places the ball can go
                                //only for first move because sometimes a ball that moved reaches a spot that making it reachable for jumps
                                //that will confuse the halos so we keep only the first move as a refernce
                                balls = board.GetPossibleAdjacents(Mball);
                            }


                            //grab the possible places the ball can jump
                            foreach (string ball in board.GetPossibleHops(Mball))
                            {
                                balls.Add(ball);
                            }

                            //now we loop through all the balls we need to put a halo under, and we simply instaniate it
                            foreach (var ball in balls)
                            {
                                // Haloindex picks the active team's halo prefab. TrimEnd strips
                                // trailing whitespace from the node name before the Positions
                                // lookup, and a name missing from Positions fails the unboxing to
                                // Vector3.
                                SpawnHalo(((int)Haloindex[Players[CurrentPlayer]]), ((Vector3)Positions[ball.TrimEnd()]), HaloNumber);
                                HaloNumber++;
                            }
                        }
                    }

                    //If the player tapped on a halo, we want to move the ball to that spot
                    else if (Halos.Contains(hit.collider.tag))
                    {
                        // A halo tap commits one step. The Move is pushed for Undo and Redo is
                        // cleared, the board model moves the marble, and the halo's position
                        // becomes Destination for SmoothTransform. Both changes go to the other
                        // clients. EnableBalls becomes false, so no other marble can be picked
                        // this turn.
                        MarbleDrop.Play();
                        EnableBalls = false;
                        UV.EnableGlow = false;
                        // (50, 50, 50) is the spot used throughout to hide the glow.
                        Glow.transform.position = new Vector3(50, 50, 50);
                        Vector3 from = Ball.transform.position;

                        Halo = GameObject.FindWithTag(hit.collider.tag);
                        // The Move holds the current balls list and Board.Holes by reference; the
                        // balls.Clear call below empties the same list object.
                        Undo.Push(new Move(from, Halo.transform.position, Ball.tag, IsFirstMove, balls, Board.Holes));
                        Redo.Clear();

                        // RPositions turns the start and target positions into node names for the
                        // board model before the scene marble moves.
                        board.MoveBall((string)RPositions[from], (string)RPositions[Halo.transform.position]);

                        Source = Ball.tag;
                        Destination = Halo.transform.position;

                        // The first step of a turn records FirstMove, the origin used by x and
                        // Undo, and resets the count. MovesNumber is then raised to 1 a few lines
                        // below.
                        if (IsFirstMove)
                        {
                            FirstMove = new Move(from, Halo.transform.position, Ball.tag, IsFirstMove, balls, Board.Holes);
                            IsFirstMove = false;
                            MovesNumber = 0;
                        }

                        // OthersBuffered skips the sender, which has already applied the step.
                        // Photon also stores the call in the room, so clients that join later
                        // receive it too.
                        photonView.RPC("RemoteMoveBall", PhotonTargets.OthersBuffered, (string)RPositions[from], (string)RPositions[Halo.transform.position]);
                        photonView.RPC("RemoteMoveBallFN", PhotonTargets.OthersBuffered, Source, Destination);

                        IsTransforming = true;
                        IsTransformed = false;

                        HaloNumber = 1;
                        MovesNumber++;
                        // Mball follows the marble to its new node, so the halos that follow and
                        // the return-to-start check use that node.
                        Mball = (string)RPositions[Halo.transform.position];
                        RemoveHalo();
                        balls.Clear();

                        //only for the first move to always keep the ball in the list of moves to undo because 
                        //sometimes a ball reaches a spot while going during the first move that can be jumped over
                        if (Mball == (string)RPositions[FirstMove.from])
                        {
                            // Landing back on the node where the turn began restores first-move
                            // mode: adjacent steps are offered again and any own marble can be
                            // selected.
                            IsFirstMove = true;
                            balls = board.GetPossibleAdjacents(Mball);
                            EnableBalls = true;
                        }

                        // A step onto an adjacent node ends the marble's movement, so no further
                        // halos appear. After a hop, only the hops from the new node are offered;
                        // for example, a marble that hopped from M31 over M32 to M33 gets halos
                        // from GetPossibleHops("M33").
                        if (!board.AdjecentMoves.Contains(Mball))
                        {

                            var hops = board.GetPossibleHops(Mball);

                            foreach (string ball in hops)
                            {
                                balls.Add(ball);
                            }

                            //now we loop through all the balls we need to put a halo under, and we simply instaniate it
                            foreach (var ball in balls)
                            {
                                SpawnHalo(((int)Haloindex[Players[CurrentPlayer]]), ((Vector3)Positions[ball.TrimEnd()]), HaloNumber);
                                HaloNumber++;
                            }
                        }
                    }

                    //Confirms the move for the active player
                    else if (hit.collider.tag == "Confirm" && MovesNumber > 0 && MyOrder == CurrentPlayer && !IsTransforming && IsTransformed)
                    {
                        //checks if the player won before confirming their move
                        if (EndGameEvaluator(Players[CurrentPlayer], board))
                        {

                            // Confirm needs at least one step this turn and a finished placement.
                            // A winning position is announced to every client through PlayerWin
                            // before Confrim(true) removes this seat from the turn queue.
                            photonView.RPC("PlayerWin", PhotonTargets.All, PhotonNetwork.playerName);
                            Confrim(true);
                        }
                        else
                        {
                            Confrim(false);
                        }
                    }
                    else if (hit.collider.tag == "Main Menu")
                    {
                        // All three leave taps end in OnLeftRoom, which disconnects and loads the
                        // main menu.
                        PhotonNetwork.LeaveRoom();
                        Main_Menu.IsHostGameMenu = false;
                    }
                    else if (hit.collider.tag == "Leave")
                    {
                        PhotonNetwork.LeaveRoom();
                        Main_Menu.IsHostGameMenu = false;
                    }
                    else if (hit.collider.tag == "Leave Game")
                    {
                        Debug.Log("LeaveGame");
                        PhotonNetwork.LeaveRoom();
                        Main_Menu.IsHostGameMenu = false;
                    }
                    else if (hit.collider.tag == "Game Settings")
                    {
                        // Setting "New Bool" to true on all four animators opens the settings
                        // panel; the SettingsMenu tap sets it back to false.
                        SettingsMenu.SetBool("New Bool", true);
                        EffectsSlider_Settings.SetBool("New Bool", true);
                        MusicSlider_Settings.SetBool("New Bool", true);
                        Leave.SetBool("New Bool", true);
                    }
                    else if (hit.collider.tag == "SettingsMenu")
                    {
                        SettingsMenu.SetBool("New Bool", false);
                        EffectsSlider_Settings.SetBool("New Bool", false);
                        MusicSlider_Settings.SetBool("New Bool", false);
                        Leave.SetBool("New Bool", false);
                    }
                    //Reverts the moves back to the first the ball position WITHOUT the need to confirm the first move
                    else if (hit.collider.tag == "x" && Undo.Count > 0 && MyOrder == CurrentPlayer)
                    {
                        // Cancels the whole turn in one jump. The marble tagged FirstMove.tag goes
                        // from wherever it stands straight back to FirstMove.from, in the model,
                        // on screen and on the other clients, and every turn flag returns to its
                        // start value. The Undo.Count > 0 check means a step was recorded, so
                        // FirstMove is set.
                        Undo.Clear();
                        Redo.Clear();
                        RemoveHalo();
                        MovesNumber = 0;
                        IsFirstMove = true;
                        EnableBalls = true;
                        balls.Clear();
                        board.AdjecentMoves.Clear();
                        UV.EnableGlow = false;
                        Glow.transform.position = new Vector3(50, 50, 50);
                        IsTransforming = true;
                        IsTransformed = false;
                        Source = FirstMove.tag;
                        Destination = FirstMove.from;
                        // The current node is read from the marble's position. The RPC on the next
                        // line reads the same node, because SmoothTransform moves the marble only
                        // in the next Update.
                        board.MoveBall((string)RPositions[GameObject.FindWithTag(FirstMove.tag).transform.position], (string)RPositions[FirstMove.from]);
                        photonView.RPC("RemoteMoveBall", PhotonTargets.OthersBuffered, (string)RPositions[GameObject.FindWithTag(FirstMove.tag).transform.position], (string)RPositions[FirstMove.from]);
                        photonView.RPC("RemoteMoveBallFN", PhotonTargets.OthersBuffered, FirstMove.tag, FirstMove.from);
                        FirstMove = null;
                    }
                    //Undo the moves one by one and changes the MovesNumber to track how many moves were made
                    //and makes adding to Redo to undo the undo
                    else if (hit.collider.tag == "Undo" && Undo.Count > 0 && MyOrder == CurrentPlayer)
                    {
                        // Reverses the last step. The Move goes from Undo to Redo, the marble
                        // returns to move.from in the model, on screen and on the other clients,
                        // and halos show the hops from that node.
                        balls.Clear();
                        RemoveHalo();
                        MovesNumber--;
                        UV.EnableGlow = false;
                        Glow.transform.position = new Vector3(50, 50, 50);
                        Move move = Undo.Pop();
                        Redo.Push(move);
                        IsTransforming = true;
                        IsTransformed = false;
                        Source = move.tag;
                        Destination = move.from;

                        // Returning to the turn's origin restores first-move mode and a zero step
                        // count; any other node keeps the turn in hop mode.
                        if (move.from == FirstMove.from)
                        {
                            IsFirstMove = true;
                            EnableBalls = true;
                            MovesNumber = 0;
                        }
                        else
                        {
                            IsFirstMove = false;
                        }

                        board.MoveBall((string)RPositions[move.to], (string)RPositions[move.from]);
                        board.AdjecentMoves.Clear();

                        photonView.RPC("RemoteMoveBall", PhotonTargets.OthersBuffered, (string)RPositions[move.to], (string)RPositions[move.from]);
                        photonView.RPC("RemoteMoveBallFN", PhotonTargets.OthersBuffered, Source, Destination);

                        //Makes the halos now after undoing a move under the possible moves after the undo has been done
                        HaloNumber = 1;
                        // Only hops from the restored node get halos. balls was cleared above, so
                        // adjacent steps are not offered here even when the origin is reached.
                        var hops = board.GetPossibleHops((string)RPositions[move.from]);

                        foreach (string ball in hops)
                        {
                            balls.Add(ball);
                        }

                        //now we loop through all the balls we need to put a halo under, and we simply instaniate it
                        foreach (var ball in balls)
                        {
                            SpawnHalo(((int)Haloindex[Players[CurrentPlayer]]), ((Vector3)Positions[ball.TrimEnd()]), HaloNumber);
                            HaloNumber++;
                        }
                    }
                    else if (hit.collider.tag == "Redo" && Redo.Count > 0 && MyOrder == CurrentPlayer)
                    {
                        // Re-applies the step last undone. It goes back onto Undo, the marble
                        // moves to move.to in the model, on screen and on the other clients, and
                        // selecting another marble stays off because a step now stands.
                        EnableBalls = false;
                        IsFirstMove = false;
                        balls.Clear();
                        RemoveHalo();
                        MovesNumber++;
                        UV.EnableGlow = false;
                        Glow.transform.position = new Vector3(50, 50, 50);
                        Move move = Redo.Pop();
                        Undo.Push(move);
                        IsTransforming = true;
                        IsTransformed = false;
                        Source = move.tag;
                        Destination = move.to;
                        board.GetPossibleAdjacents((string)RPositions[move.from]);
                        board.MoveBall((string)RPositions[move.from], (string)RPositions[move.to]);
                        photonView.RPC("RemoteMoveBall", PhotonTargets.OthersBuffered, (string)RPositions[move.from], (string)RPositions[move.to]);
                        photonView.RPC("RemoteMoveBallFN", PhotonTargets.OthersBuffered, Source, Destination);

                        //after we redo a hop we have to make the halos under the place where the ball was moved
                        HaloNumber = 1;

                        if (IsFirstMove)
                        {
                            //grab the possible place where the ball can go first
                            //only for first move because sometimes a ball that moved reaches a spot that making it reachable for jumps
                            //that will confuse the halos so we keep only the first move as a refernce
                            balls = board.GetPossibleAdjacents((string)RPositions[move.to]);
                        }

                        //grab the possible places the ball can jump, unless the move was a step
                        if (!board.AdjecentMoves.Contains((string)RPositions[move.to]))
                        {
                            // Further hops are offered only when the redone step did not land on
                            // an adjacent node, the same rule as for a new step.
                            foreach (string b in board.GetPossibleHops((string)RPositions[move.to]))
                            {
                                balls.Add(b);
                            }
                        }

                        //now we loop through all the balls we need to put a halo under, and we simply instaniate it
                        foreach (var b in balls)
                        {
                            SpawnHalo(((int)Haloindex[Players[CurrentPlayer]]), ((Vector3)Positions[b.TrimEnd()]), HaloNumber);
                            HaloNumber++;
                        }
                    }
                }
            }
        }

        //Shows the final ranking once all but one player have finished and awards leaderboard points
        private void win()
        {
            // PlayerWin calls this on every client after adding a name. Once all but one seat have
            // finished (1 of 2, 2 of 3, 3 of 4 or 5 of 6), it adds the last player and fills the
            // Winner 1 to Winner 6 texts. It then moves the camera to the results view and awards
            // leaderboard points to the local player by place. Earlier calls only set the
            // place-number label.
            switch (NumberOfPlayers)
            {
                case 2:
                    WinnersOrder.text = " 1.\n" + "\r" + "2.";
                    if (winners.Count == 1)
                    {
                        Debug.Log("won 2 player");
                        isWin = true;
                        Win.Play();
                        Camera.main.transform.localPosition = new Vector3(27.7f, 55.7f, 0);

                        // Adds every name not yet in winners. With all names known and distinct,
                        // this adds only the remaining player, as last place.
                        foreach (var i in PlayersNames.Values)
                        {
                            if (!winners.Contains((string)i))
                                winners.Add((string)i);
                        }

                        GameObject.Find("Winner 1").GetComponent<Text>().text = winners[0];
                        GameObject.Find("Winner 2").GetComponent<Text>().text = winners[1];

                        GameObject.Find("Winner 3").GetComponent<Text>().text = " ";

                        GameObject.Find("Winner 4").GetComponent<Text>().text = " ";

                        GameObject.Find("Winner 5").GetComponent<Text>().text = " ";

                        GameObject.Find("Winner 6").GetComponent<Text>().text = " ";

                        Silver.transform.position = new Vector3(50, 0, -3.37f);
                        Bronze.transform.position = new Vector3(50, 0, -3.37f);

                        //Adding scores to leaderboard
                        if (winners[0] == PhotonNetwork.playerName)
                        {
                            // Points are 20 times the number of players finishing behind. With 2
                            // seats, first place gets 20; with 3, places get 40 and 20; with 4,
                            // 60, 40 and 20; with 6, 100 down to 20. Last place gets nothing.
                            SetLeaderboardScore(20);
                        }
                    }
                    break;
                case 3:
                    WinnersOrder.text = " 1.\n" + "\r" + "2.\n" + "\r" + "3.";
                    if (winners.Count == 2)
                    {
                        isWin = true;
                        Win.Play();
                        Camera.main.transform.localPosition = new Vector3(27.7f, 55.7f, 0);
                        foreach (var i in PlayersNames.Values)
                        {
                            if(!winners.Contains((string)i))
                                winners.Add((string)i);
                        }
                        // The texts are found by object name "Winner <i>". winners[i-1] fills
                        // place i up to the seat count; with 3 seats, for example, Winner 4 to
                        // Winner 6 are blanked.
                        for (int i = 1; i <= 6; i++)
                        {
                            var t = GameObject.Find("Winner " + i.ToString()).GetComponent<Text>();

                            if (i <= NumberOfPlayers)
                                t.text = winners[i - 1];
                            else
                                t.text = " ";
                        }

                        if (winners[0] == PhotonNetwork.playerName)
                        {
                            SetLeaderboardScore(40);
                        }
                        else if (winners[1] == PhotonNetwork.playerName)
                        {
                            SetLeaderboardScore(20);
                        }
                    }
                    break;

                case 4:
                    WinnersOrder.text = " 1.\n" + "\r" + "2.\n" + "\r" + "3.\n" + "\r" + "4.";
                    if (winners.Count == 3)
                    {
                        isWin = true;
                        Win.Play();
                        foreach (var i in PlayersNames.Values)
                        {
                            if (!winners.Contains((string)i))
                                winners.Add((string)i);
                        }
                        Camera.main.transform.localPosition = new Vector3(27.7f, 55.7f, 0);
                        for (int i = 1; i <= 6; i++)
                        {
                            var t = GameObject.Find("Winner " + i.ToString()).GetComponent<Text>();

                            if (i <= NumberOfPlayers)
                                t.text = winners[i - 1];
                            else
                                t.text = " ";
                        }

                        if (winners[0] == PhotonNetwork.playerName)
                        {
                            SetLeaderboardScore(60);
                        }
                        else if (winners[1] == PhotonNetwork.playerName)
                        {
                            SetLeaderboardScore(40);
                        }
                        else if (winners[2] == PhotonNetwork.playerName)
                        {
                            SetLeaderboardScore(20);
                        }
                    }
                    break;

                case 6:
                    WinnersOrder.text = " 1.\n" + "\r" + "2.\n" + "\r" + "3.\n" + "\r" + "4.\n" + "\r" + "5.\n" + "\r" + " 6.";
                    if (winners.Count == 5)
                    {
                        isWin = true;
                        Win.Play();
                        foreach (var i in PlayersNames.Values)
                        {
                            if (!winners.Contains((string)i))
                                winners.Add((string)i);
                        }
                        Camera.main.transform.localPosition = new Vector3(27.7f, 55.7f, 0);
                        for (int i = 1; i <= 6; i++)
                        {
                            var t = GameObject.Find("Winner " + i.ToString()).GetComponent<Text>();

                            if (i <= NumberOfPlayers)
                                t.text = winners[i - 1];
                            else
                                t.text = " ";
                        }

                        if (winners[0] == PhotonNetwork.playerName)
                        {
                            SetLeaderboardScore(100);
                        }
                        else if (winners[1] == PhotonNetwork.playerName)
                        {
                            SetLeaderboardScore(80);
                        }
                        else if (winners[2] == PhotonNetwork.playerName)
                        {
                            SetLeaderboardScore(60);
                        }
                        else if (winners[3] == PhotonNetwork.playerName)
                        {
                            SetLeaderboardScore(40);
                        }
                        else if (winners[4] == PhotonNetwork.playerName)
                        {
                            SetLeaderboardScore(20);
                        }
                    }
                    break;
            }
        }

        //Removes all the halos after the player confirms the move and sends the team token to the other playrs

        private void Confrim(bool isWin)
        {
            // Ends this client's turn. It clears the halos, glow and move history, re-enables
            // marble selection and sends ChangeCurrentPlayer to every client. The isWin parameter
            // shadows the field of the same name and does not set it.
            MovesNumber = 0;
            RemoveHalo();
            UV.EnableGlow = false;
            Glow.transform.position = new Vector3(50, 50, 50);
            // The win flag decides whether this seat leaves the turn queue or goes to its back.
            // Every client rotates its own Order from this one call.
            photonView.RPC("ChangeCurrentPlayer", PhotonTargets.All,isWin);
            EnableBalls = true;
            board.AdjecentMoves.Clear();
            IsFirstMove = true;
            Redo.Clear();
            Undo.Clear();
            FirstMove = null;
        }

        //When a player leave, the time will start countdown to rejoin the room and if not rejoin room, the player that left will remove from the game

        public override void OnPhotonPlayerDisconnected(PhotonPlayer player)
        {

            // Photon calls this on the remaining clients when another player leaves the room or
            // drops. It stores the name shown during the countdown, switches to the waiting camera
            // view unless the ranking is already up, and starts the countdown that Update runs.
            DisconnectedPlayerName = player.NickName;

            if (!isWin)
            {
                Camera.main.transform.localPosition = new Vector3(-28, 51, 0);
            }

            isDisconnected = true;
        }

        //When player lefts the game, the scene will unload and reload the Main menu scene (Prevent conflict when joining new room and starts a new game)

        public override void OnLeftRoom()
        {
            // Disconnects from Photon and clears the static Board tables, so a new match starts
            // empty. It then swaps the game scene for the main menu.
            PhotonNetwork.Disconnect();
            Main_Menu.IsHostGameMenu = false;
            Board.Holes.Clear();
            Board.Map.Clear();
            UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync("Chinese Checkers");
            UnityEngine.SceneManagement.SceneManager.LoadScene("Main Menu");
        }

        public override void OnConnectedToPhoton()
        {
            Debug.Log("connected");
            // Camera returns to the game view once a connection is made.
            Camera.main.transform.position = new Vector3(0, 0, -14.07f);
        }
        public override void OnDisconnectedFromPhoton()
        {
            // When the connection is lost, the camera moves to the offline view and PUN tries to
            // reconnect and rejoin the same room.
            Debug.Log("Disconnected");
            Camera.main.transform.position = new Vector3(-25, 0, -14.07f);
            PhotonNetwork.ReconnectAndRejoin();
        }

        //grab the dictionary and check if the target holes are truly occupied by the right team
        public static bool EndGameEvaluator(string player, Board board)
        {
            // A team has won when every starting node of the opposite corner is marked with its
            // letter in Board.Holes. A faces B, C faces D and E faces F. In the three-seat game A
            // checks B's corner, D checks C's and F checks E's. A letter not handled for the seat
            // count returns false. For example, in the four-seat game team E wins only when all
            // ten PlayerFBalls nodes read "E".
            if (NumberOfPlayers == 2)
            {
                //Start checking the player that we send
                if (player == "A")
                {
                    //Grab the balls that belong to PLAYERB (opposite playe)
                    foreach (var ball in board.PlayerBBalls)
                    {

                        //if the ball is not in the targeted area
                        if (!Board.Holes[ball].Equals("A"))
                            return false;

                    }
                }
                else
                {
                    //Grab the balls that belong to PLAYERA (opposite playe)
                    foreach (var ball in board.PlayerABalls)
                    {

                        //if the ball is not in the targeted area
                        if (!Board.Holes[ball].Equals("B"))
                            return false;

                    }
                }
                // The two-seat case treats every letter other than A as B.
                return true;
            }
            else if (NumberOfPlayers == 3)
            {

                // With three seats, each team's target is the corner that stayed empty at the
                // start: B for A, C for D and E for F.
                if (player == "A")
                {
                    //Grab the balls that belong to PLAYERB (opposite playe)
                    foreach (var ball in board.PlayerBBalls)
                    {

                        //if the ball is not in the targeted area
                        if (!Board.Holes[ball].Equals("A"))
                            return false;

                    }
                    return true;
                }

                else if (player == "D")
                {
                    //Grab the balls that belong to PLAYERC (opposite playe)
                    foreach (var ball in board.PlayerCBalls)
                    {

                        //if the ball is not in the targeted area
                        if (!Board.Holes[ball].Equals("D"))
                            return false;

                    }
                    return true;
                }

                else if (player == "F")
                {
                    //Grab the balls that belong to PLAYERE (opposite playe)
                    foreach (var ball in board.PlayerEBalls)
                    {

                        //if the ball is not in the targeted area
                        if (!Board.Holes[ball].Equals("F"))
                            return false;

                    }
                    return true;
                }

            }
            else if (NumberOfPlayers == 4)
            {

                // The four-seat checks pair the active corners with each other: C with D and E
                // with F.
                if (player == "C")
                {
                    //Grab the balls that belong to PLAYERD (opposite playe)
                    foreach (var ball in board.PlayerDBalls)
                    {

                        //if the ball is not in the targeted area
                        if (!Board.Holes[ball].Equals("C"))
                            return false;

                    }
                    return true;
                }

                else if (player == "F")
                {
                    //Grab the balls that belong to PLAYERE (opposite playe)
                    foreach (var ball in board.PlayerEBalls)
                    {

                        //if the ball is not in the targeted area
                        if (!Board.Holes[ball].Equals("F"))
                            return false;

                    }
                    return true;

                }

                else if (player == "D")
                {
                    //Grab the balls that belong to PLAYERC (opposite playe)
                    foreach (var ball in board.PlayerCBalls)
                    {

                        //if the ball is not in the targeted area
                        if (!Board.Holes[ball].Equals("D"))
                            return false;

                    }
                    return true;
                }

                else if (player == "E")
                {
                    //Grab the balls that belong to PLAYERF (opposite playe)
                    foreach (var ball in board.PlayerFBalls)
                    {

                        //if the ball is not in the targeted area
                        if (!Board.Holes[ball].Equals("E"))
                            return false;

                    }
                    return true;
                }
            }
            else if (NumberOfPlayers == 6)
            {
                //Start checking the player that we send
                if (player == "A")
                {
                    //Grab the balls that belong to PLAYERB (opposite playe)
                    foreach (var ball in board.PlayerBBalls)
                    {

                        //if the ball is not in the targeted area
                        if (!Board.Holes[ball].Equals("A"))
                            return false;

                    }
                    return true;

                }

                else if (player == "B")
                {
                    //Grab the balls that belong to PLAYERA (opposite playe)
                    foreach (var ball in board.PlayerABalls)
                    {

                        //if the ball is not in the targeted area
                        if (!Board.Holes[ball].Equals("B"))
                            return false;

                    }
                    return true;
                }

                else if (player == "C")
                {
                    //Grab the balls that belong to PLAYERD (opposite playe)
                    foreach (var ball in board.PlayerDBalls)
                    {

                        //if the ball is not in the targeted area
                        if (!Board.Holes[ball].Equals("C"))
                            return false;

                    }
                    return true;
                }

                else if (player == "D")
                {
                    //Grab the balls that belong to PLAYERC (opposite playe)
                    foreach (var ball in board.PlayerCBalls)
                    {

                        //if the ball is not in the targeted area
                        if (!Board.Holes[ball].Equals("D"))
                            return false;

                    }
                    return true;
                }

                else if (player == "E")
                {
                    //Grab the balls that belong to PLAYERF (opposite playe)
                    foreach (var ball in board.PlayerFBalls)
                    {

                        //if the ball is not in the targeted area
                        if (!Board.Holes[ball].Equals("E"))
                            return false;

                    }
                    return true;
                }

                else if (player == "F")
                {
                    //Grab the balls that belong to PLAYERE (opposite playe)
                    foreach (var ball in board.PlayerEBalls)
                    {

                        //if the ball is not in the targeted area
                        if (!Board.Holes[ball].Equals("F"))
                            return false;

                    }
                    return true;
                }
            }

            //if we didn't win
            return false;
        }

        ////////////Team Activities///////////////////

        void SpawnMarbles(int index, Vector3 position, string TeamName, int BallNumber)
        {
            // Instantiates one marble as a child of this object and gives it the same tag and
            // name; for example, team BL ball 3 becomes BL3. mainfunc uses the name for
            // ColliderList and the tag for FindWithTag, so every such tag must be defined in the
            // project.
            GameObject newMarble =
            Instantiate(MarblesPrefabs[index], position, Quaternion.identity);
            newMarble.transform.SetParent(this.transform);
            newMarble.gameObject.tag = TeamName + BallNumber;
            newMarble.gameObject.name = TeamName + BallNumber;
            ActiveMarbles.Add(newMarble);
        }

        /// <summary>
        /// Spawns a halo tagged and named Halo&lt;n&gt; at a node, rotated -90 degrees about x. It
        /// is tracked in ActiveHalos so RemoveHalo can destroy it.
        /// </summary>
        void SpawnHalo(int index, Vector3 position, int HaloNumber)
        {
            GameObject newHalo =
            Instantiate(HaloPrefabs[index], position, Quaternion.identity);
            newHalo.transform.SetParent(this.transform);
            newHalo.gameObject.tag = "Halo" + HaloNumber;
            newHalo.gameObject.name = "Halo" + HaloNumber;
            ActiveHalos.Add(newHalo);
            newHalo.transform.Rotate(new Vector3(-90, 0, 0));
        }

        /// <summary>
        /// Destroys every tracked halo and empties the list. Destroy takes effect at the end of the
        /// frame, so the objects still exist for the rest of the current one.
        /// </summary>
        void RemoveHalo()
        {
            foreach (var halo in ActiveHalos)
            {
                Destroy(halo);
            }
            ActiveHalos.Clear();
        }

        private void SpawnTeam(string TeamName)
        {
            // Maps a colour prefix to that team's starting node list on the board model and spawns
            // one marble per node, numbered from 1 in list order, so the first node of
            // PlayerCBalls gets BL1. An unknown prefix leaves PlayerBalls null, and the foreach
            // throws.
            int BallNumber = 1;
            string[] PlayerBalls = null;
            switch (TeamName)
            {
                case "RD":
                    PlayerBalls = board.PlayerABalls;
                    break;
                case "GN":
                    PlayerBalls = board.PlayerBBalls;
                    break;
                case "BL":
                    PlayerBalls = board.PlayerCBalls;
                    break;
                case "YL":
                    PlayerBalls = board.PlayerDBalls;
                    break;
                case "BK":
                    PlayerBalls = board.PlayerEBalls;
                    break;
                case "WT":
                    PlayerBalls = board.PlayerFBalls;
                    break;
            }

            foreach (string ball in PlayerBalls)
            {
                SpawnMarbles(((int)MarbleIndex[TeamName]), ((Vector3)Positions[ball]), TeamName, BallNumber);
                BallNumber++;
            }
        }

        /// <summary>
        /// Sets the marble tagged Src directly to Dest. When the marble tagged Source stands at
        /// Destination, the placement is marked done. Every caller passes the Source and
        /// Destination fields, so both parts act on the same marble.
        /// </summary>
        void SmoothTransform(string Src, Vector3 Dest, float Speed)
        {
            GameObject.FindWithTag(Src).transform.position = (Dest);

            if (GameObject.FindWithTag(Source).transform.position == Destination)
            {
                IsTransformed = true;
                IsTransforming = false;
            }
        }

        /// <summary>
        /// Adds score to the local player's stored leaderboard total. Nothing happens unless the
        /// player is signed in to Google Play Games. The load and the report both happen inside an
        /// asynchronous callback.
        /// </summary>
        private void SetLeaderboardScore(int score)
        {
            if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
            {
                string LBScore = string.Empty;
                int intLBScore = 0;
                GooglePlayGames.PlayGamesPlatform.Instance.LoadScores(TopScoresLBID, GooglePlayGames.BasicApi.LeaderboardStart.TopScores, 1, GooglePlayGames.BasicApi.LeaderboardCollection.Public, GooglePlayGames.BasicApi.LeaderboardTimeSpan.AllTime, (GooglePlayGames.BasicApi.LeaderboardScoreData data) =>
                {
                    // The loaded data also carries the local player's own score; a missing score
                    // becomes "0".
                    LBScore = data.PlayerScore?.value.ToString();

                    if (string.IsNullOrEmpty(LBScore))
                    {
                        LBScore = "0";
                    }

                    // Reports the old total plus the award; for example, a stored 60 plus a
                    // second-place 40 reports 100.
                    if (int.TryParse(LBScore, out intLBScore))
                    {
                        intLBScore += score;
                        Social.ReportScore(intLBScore, TopScoresLBID, (bool success) => { });
                    }
                });
            }
        }

        /// <summary>
        /// Receives a seat's name relayed by the master client, including this client's own name.
        /// The call is buffered, so clients that join later still get every name. Hashtable.Add
        /// throws ArgumentException if the seat already has an entry.
        /// </summary>
        [PunRPC]
        public void ReturnNames(int myorder, string Name)
        {
            Debug.Log("Name Returned: " + Name);
            PlayersNames.Add(myorder, Name);
        }

        /// <summary>
        /// Runs on the master client for every seat that Start registers, the master's own
        /// included. It stores the name and relays it to the other clients, which is how they learn
        /// all the names.
        /// </summary>
        [PunRPC]
        public void AddNewPlayerName(int myorder, string Name)
        {
            Debug.Log("PlayerName Added: " + "Order: " + myorder + " Name: " + Name);
            PlayersNames.Add(myorder, Name);
            photonView.RPC("ReturnNames", PhotonTargets.OthersBuffered, myorder, Name);
        }

        /// <summary>
        /// The winner sends this to all clients, so each one appends the same name in the same
        /// order, updates the ranking and plays applause.
        /// </summary>
        [PunRPC]
        public void PlayerWin(string Name)
        {
            //Add the winner name to the list and call the function to show the winners
            winners.Add(Name);
            win();
            Clapping.Play();
        }

        //give other players the change to move a ball on their screens
        [PunRPC]
        public void RemoteMoveBall(string from, string to)
        {
            // Applies another client's step to this client's board model, using the node names the
            // sender computed. RemoteMoveBallFN, sent right after it, moves the scene marble.
            Debug.Log("RemoteMoveBall called");
            board.MoveBall(from, to);
        }

        //moves the marble object on the other players' screens
        [PunRPC]
        public void RemoteMoveBallFN(string ballname, Vector3 newlocation)
        {
            // Places the named marble at once. Setting the transform flags lets Update finish any
            // placement still pending.
            Debug.Log("RemoteMoveBallFN called");
            Source = ballname;
            Destination = newlocation;
            IsTransforming = true;
            IsTransformed = false;
            SmoothTransform(Source, Destination, TransSpeed);
        }

        /// <summary>
        /// Runs on every client after a confirm or timeout. A normal turn moves the front seat to
        /// the back; a win removes it for good. For example, Order 0, 1, 2 without a win becomes 1,
        /// 2, 0 and seat 1 plays; a win by seat 1 then leaves 2, 0 and seat 2 plays.
        /// </summary>
        [PunRPC]
        public void ChangeCurrentPlayer(bool isWin)
        {
            if (isWin)
            {
                Order.Dequeue();
                Debug.Log("isWin count: " + Order.Count);
                Debug.Log("isWin peek: " + Order.Peek());
            }
            else
            {

                // Front seat goes to the back of the queue after a turn without a win.
                int ID = Order.Peek();
                Order.Dequeue();
                Order.Enqueue(ID);
                Debug.Log("else count: " + Order.Count);
                Debug.Log("else peek: " + Order.Peek());
                foreach (var i in Order.ToArray())
                {
                    Debug.Log("Order: " + i);
                }
            }

            Turn.Play();
            // The new front seat becomes CurrentPlayer, its indicator is shown and the clock
            // restarts at 50 seconds for the next turn.
            CurrentPlayer = Order.Peek();
            ChangeCurrentPlayerBall();
            CurrentTimes = 50;
            ms = 99;
        }

        /// <summary>
        /// Holds one seat's scene rotation as Euler angles in degrees.
        /// </summary>
        private class Cam
        {
            public Vector3 Rot;

            public Cam(Vector3 Rot)
            {
                this.Rot = Rot;
            }
        }

        /// <summary>
        /// One step of a turn: from and to are scene positions, turned into node names through
        /// RPositions when they are applied, and tag names the marble. Undo, Redo and x read only
        /// from, to and tag.
        /// </summary>
        private class Move
        {
            public Vector3 from;
            public Vector3 to;
            public string tag;
            public bool IsFirstMove;
            public List<string> balls;
            public System.Collections.Hashtable Holes;

            /// <summary>
            /// All arguments are stored as given; balls and Holes keep the references that were
            /// passed in.
            /// </summary>
            public Move(Vector3 from, Vector3 to, string tag, bool IsFirstMove, List<string> balls, System.Collections.Hashtable Holes)
            {
                this.from = from;
                this.to = to;
                this.tag = tag;
                this.IsFirstMove = IsFirstMove;
                this.balls = balls;
                this.Holes = Holes;
            }
        }
    }
}
