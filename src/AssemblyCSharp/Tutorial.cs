/*
 * Runs a scripted Chinese checkers lesson for a red and a green side, with a talking character
 * whose text and face animators follow each step. Start builds lookup tables between hole names
 * and world positions, marks starting holes in Board.Holes, spawns the marbles and starts the
 * opening talk. Update shows the current step's prompt, finishes any pending marble move, then
 * passes an ended touch to mainfunc as a ray. mainfunc routes the tapped object by tag to
 * settings, marble selection, halo moves, confirm, cancel, undo or redo. These paths share
 * NumberOfClicks, Done, EnableBalls, the Undo and Redo stacks, and the move fields that
 * SmoothTransform reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using Photon;
using UnityEngine.SceneManagement;

namespace AssemblyCSharp
{
    /// <summary>
    /// The lesson step is kept in NumberOfClicks. At 0 the player selects and moves RD8. At 1 the
    /// buttons and Confirm are taught, and a scripted green reply follows. At 2 and 3 RD6 is
    /// selected for a hop. At 4 a chained jump is offered, and a further halo tap sets Done.
    /// </summary>
    public class Tutorial : MonoBehaviour
    {
        public Text timerText;
        public Text Current_Player;
        public Text RoomTTL;
        /// <summary>
        /// Speech text of the tutorial character. Each prompt also sets its font size, between 6
        /// and 8, to fit the sentence.
        /// </summary>
        public Text Character;
        /// <summary>
        /// Set by StartCharacterTalk after the opening lines. Until then marble taps are ignored
        /// and step 0 shows no glow.
        /// </summary>
        private bool IsFirstTalkFinished = false;
        /// <summary>
        /// Lesson step counter, read by Update's prompt switch and by mainfunc. Undo, redo and
        /// cancel move it back and forth together with the board.
        /// </summary>
        private int NumberOfClicks = 0;
        /// <summary>
        /// Set once the eye animator reaches the state "Redo Look Right". After that the step 1
        /// buttons prompt and Look 2 are no longer written every frame.
        /// </summary>
        private bool IsFirstAnimPlayed;
        /// <summary>
        /// Set by a halo tap at step 4. It blocks further moves, shows the closing line and makes
        /// the next Confirm load the main menu.
        /// </summary>
        private bool Done = false ;
        /// <summary>
        /// Timer values kept in static fields. Start resets CurrentTimes, ms and totaltime, because
        /// static fields keep their values when the scene is loaded again.
        /// </summary>
        public static float CurrentTimes;
        public static float ms;
        public static float DisconnectS = 20;
        public static float DisconnectMS = 99;
        /// <summary>
        /// The pending move read by SmoothTransform: Source is the tag of the marble to move,
        /// Destination its target world position and Stratpoint the spot it stood on.
        /// </summary>
        private Vector3 Destination;
        private Vector3 Stratpoint;
        private string Source;
        /// <summary>
        /// IsTransformed and IsTransforming together mark a pending marble move. Update calls
        /// SmoothTransform only while IsTransforming is true and IsTransformed is false.
        /// </summary>
        private bool IsTransformed;
        /// <summary>
        /// True while the current player may pick a marble and get halos. A halo tap clears it, so
        /// a second marble cannot be picked in the same turn. Confirm, cancel, undo and redo set it
        /// again.
        /// </summary>
        private bool EnableBalls = true;
        /// <summary>
        /// True until the first move of a turn is made. That move is saved in FirstMove so cancel
        /// can send the marble back to where the turn began.
        /// </summary>
        public bool IsFirstMove = true;
        /// <summary>
        /// Each move of the turn is pushed on Undo; undo moves it to Redo and redo moves it back.
        /// Both stacks are emptied on Confirm and on cancel, and Redo also on any new halo move.
        /// </summary>
        private Stack<Move> Undo = new Stack<Move>();
        private Stack<Move> Redo = new Stack<Move>();
        /// <summary>
        /// Name of the last tapped collider. The string "null" is the value before any tap.
        /// </summary>
        private string CurrentBall = "null";
        private List<Move> AllMoves = new List<Move>();
        /// <summary>
        /// Tags that mark a tap as a halo tap. SpawnHalo tags halos Halo1, Halo2 and so on in spawn
        /// order, so only the first twelve halos of one spawn round match this list.
        /// </summary>
        private List<string> Halos = new List<string>() {"Halo1","Halo2","Halo3","Halo4","Halo5","Halo6","Halo7","Halo8","Halo9","Halo10","Halo11","Halo12"};
        /// <summary>
        /// Maps hole names to world coordinates: A1 to F10 for the six bases and M1 to M61 for the
        /// middle.
        /// </summary>
        private Hashtable Positions = new Hashtable();
        /// <summary>
        /// Holds the same pairs as Positions in reverse, keyed by Vector3. Hashtable lookups use
        /// Vector3 equality, which compares components exactly, so a lookup by a marble's position
        /// succeeds only when that position equals a table entry. Marbles and halos are placed from
        /// Positions values.
        /// </summary>
        private Hashtable RPositions = new Hashtable();
        /// <summary>
        /// Maps a team letter to the tags of its ten marbles. mainfunc checks the tapped collider's
        /// name against the current team's list.
        /// </summary>
        private Hashtable ColliderList = new Hashtable();
        /// <summary>
        /// Where the indicator object of the team to move is placed. ChangeCurrentPlayerBall puts
        /// the others at a fixed spot beside it.
        /// </summary>
        private Vector3 CurrentPlayerBallPos = new Vector3(7.65f, 2.8f, -14.1f);
        /// <summary>
        /// Maps a team letter to its index in HaloPrefabs, so halos use the prefab of the team to
        /// move. For example, A maps to 0.
        /// </summary>
        private Hashtable Haloindex = new Hashtable();
        /// <summary>
        /// Every spawned marble and halo is recorded here. RemoveHalo destroys the objects in
        /// ActiveHalos and empties that list.
        /// </summary>
        private List<GameObject> ActiveMarbles =   new List<GameObject>();
        private List<GameObject> ActiveHalos = new List<GameObject>();

        /// <summary>
        /// Animators filled in Start from tagged scene objects and shared through static fields.
        /// </summary>
        public static Animator SettingsMenu;
        public static Animator BackButton;
        public static Animator MusicSlider_Settings;
        public static Animator EffectsSlider_Settings;
        public static Animator Leave;

        /// <summary>
        /// Pop plays on a marble selection and on effect-slider changes, MarbleDrop on halo moves
        /// and Turn on the scripted green reply. The effects slider sets the volume of these three.
        /// </summary>
        public AudioSource Music;
        public AudioSource Pop;
        public AudioSource MarbleDrop;
        public AudioSource Turn;

        /// <summary>
        /// Number of halo moves made in the current turn. Confirm needs it above zero, and undo and
        /// redo lower and raise it.
        /// </summary>
        private static int MovesNumber = 0;
        /// <summary>
        /// Index into Players of the team whose turn it is.
        /// </summary>
        private static int CurrentPlayer = 0;
        private float TransSpeed = 2f;
        private bool  IsTransforming = false;
        public static float DisconnectTotal;
        private bool isDisconnected = false;
        public static float totaltime = 0;
        public static  float EffectVolume = 0.5f;
        public static float MusicVolume = 0.5f ;
        private static List<string> winners = new List<string>(); 

        /// <summary>
        /// Board model holding which team occupies each hole. Every on-screen move is mirrored with
        /// board.MoveBall, using hole names looked up in RPositions.
        /// </summary>
        private Board board;
        private Ray ray;
        private RaycastHit hit;
        private const float HOLE_OFFSET = 0.5f;
        /// <summary>
        /// First move of the current turn. Cancel uses its tag and start position to return the
        /// marble.
        /// </summary>
        private Move FirstMove;
        /// <summary>
        /// Hole name of the selected marble, and after a move the hole it landed in.
        /// </summary>
        private string Mball;
        /// <summary>
        /// Turn order as team letters. CurrentPlayer indexes it, and ColliderList and Haloindex are
        /// keyed by its entries.
        /// </summary>
        private static string[] Players;
        /// <summary>
        /// Hole names for which halos are spawned.
        /// </summary>
        private List<string> balls;
        /// <summary>
        /// Number given to the next halo's tag. It is reset to 1 before each spawn round.
        /// </summary>
        private int HaloNumber;
        public Slider MusicSlider;
        public Slider EffectsSlider;
        private GameObject UndoButton;
        private GameObject RedoButton;
        private GameObject xButton;
        /// <summary>
        /// Set to 2 in Awake and twice in Start, so Start's player-count switch takes the
        /// two-player case.
        /// </summary>
        public static byte NumberOfPlayers;
        /// <summary>
        /// This device's turn index. Marble, confirm, cancel, undo and redo taps act only when it
        /// equals CurrentPlayer.
        /// </summary>
        public static int MyOrder;
        /// <summary>
        /// Maps each team letter to the tag of that team's turn indicator object.
        /// </summary>
        private Hashtable PlayersBalls;
        /// <summary>
        /// The currently selected marble. A halo tap moves this one.
        /// </summary>
        private GameObject Ball;
        private GameObject Halo;
        private GameObject Confirm;
        /// <summary>
        /// Marble prefabs, used by index 0 to 5 for RD, GN, BL, YL, BK and WT by the Spawn methods.
        /// </summary>
        public List<GameObject> MarblesPrefabs;
        /// <summary>
        /// Halo prefabs, indexed through Haloindex.
        /// </summary>
        public List<GameObject> HaloPrefabs;
        /// <summary>
        /// Marble objects looked up in Awake by tags made of a team code and a number from 1 to 10.
        /// </summary>
        private GameObject RD1;
        private GameObject RD2;
        private GameObject RD3;
        private GameObject RD4;
        private GameObject RD5;
        private GameObject RD6;
        private GameObject RD7;
        private GameObject RD8;
        private GameObject RD9;
        private GameObject RD10;
        private GameObject GN1;
        private GameObject GN2;
        private GameObject GN3;
        private GameObject GN4;
        private GameObject GN5;
        private GameObject GN6;
        private GameObject GN7;
        private GameObject GN8;
        private GameObject GN9;
        private GameObject GN10;
        private GameObject BL1;
        private GameObject BL2;
        private GameObject BL3;
        private GameObject BL4;
        private GameObject BL5;
        private GameObject BL6;
        private GameObject BL7;
        private GameObject BL8;
        private GameObject BL9;
        private GameObject BL10;
        private GameObject YL1;
        private GameObject YL2;
        private GameObject YL3;
        private GameObject YL4;
        private GameObject YL5;
        private GameObject YL6;
        private GameObject YL7;
        private GameObject YL8;
        private GameObject YL9;
        private GameObject YL10;
        private GameObject BK1;
        private GameObject BK2;
        private GameObject BK3;
        private GameObject BK4;
        private GameObject BK5;
        private GameObject BK6;
        private GameObject BK7;
        private GameObject BK8;
        private GameObject BK9;
        private GameObject BK10;
        private GameObject WT1;
        private GameObject WT2;
        private GameObject WT3;
        private GameObject WT4;
        private GameObject WT5;
        private GameObject WT6;
        private GameObject WT7;
        private GameObject WT8;
        private GameObject WT9;
        private GameObject WT10;
        /// <summary>
        /// Highlight moved onto the marble the lesson asks for. When hidden it is parked at (12, 2,
        /// -2.5).
        /// </summary>
        private GameObject Glow;
        public static Animator Eyebrow;
        public static Animator Mouth;
        public static Animator Left_Eye;
        public static Animator Right_Eye;
        /// <summary>
        /// Six camera presets, one per seat, filled in Start.
        /// </summary>
        private Cam[] Cams = new Cam[6];

        /// <summary>
        /// Field of view, position and rotation for one camera preset.
        /// </summary>
        private class Cam
        {
            public float FOV;
            public Vector3 Pos;
            public Quaternion Rot;

            public Cam(float FOV, Vector3 Pos, Quaternion Rot)
            {
                this.FOV = FOV;
                this.Pos = Pos;
                this.Rot = Rot;
            }
        }

        /// <summary>
        /// One marble move: the world positions before and after, and the moved marble's tag, which
        /// is also its name.
        /// </summary>
        private class Move
        {
            public Vector3 from;
            public Vector3 to;
            public string tag;

            public Move(Vector3 from, Vector3 to, string tag)
            {
                this.from = from;
                this.to = to;
                this.tag = tag;
            }
        }


        /// <summary>
        /// Caches scene objects by tag; Unity runs Awake before Start. GameObject.FindWithTag
        /// returns null for a tag with no active object. Ball and Halo start as new empty
        /// GameObjects so they are not null before the first selection.
        /// </summary>
        void Awake()
        {
            NumberOfPlayers = 2;
            // PlayerPrefs.GetInt returns 0 for a missing key, which is red's index in the turn
            // order.
            MyOrder = PlayerPrefs.GetInt("Myorder");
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
            Ball = new GameObject();
            Halo = new GameObject();
            Confirm = GameObject.FindWithTag("Confirm");
            UndoButton = GameObject.FindWithTag("Undo");
            RedoButton = GameObject.FindWithTag("Redo");
            xButton = GameObject.FindWithTag("x");
            Glow = GameObject.FindWithTag("Glow");
        }

        // Use this for initialization
        void Start()
        {
            // Start sets up, in order: audio, the settings and face animators, the opening talk,
            // cameras, the hole tables and the board. Positions must be filled before the Spawn
            // methods read it, and PlayersBalls before the final ChangeCurrentPlayerBall.
            Music.Play();
            MusicSlider.value = MusicVolume;
            EffectsSlider.value = EffectVolume;
            // The listeners are added after the sliders get their starting values, so those
            // assignments do not call EffectvolumeChange, which would play Pop.
            EffectsSlider.onValueChanged.AddListener(EffectvolumeChange);
            MusicSlider.onValueChanged.AddListener(MusicvolumeChange);
            //Do settings stuff.
            SettingsMenu = GameObject.FindWithTag("SettingsMenu").GetComponent<Animator>();
            // MusicSlider_Settings takes the animator tagged EffectsSlider, and
            // EffectsSlider_Settings the one tagged MusicSlider. mainfunc always sets both
            // together.
            MusicSlider_Settings = GameObject.FindWithTag("EffectsSlider").GetComponent<Animator>();
            EffectsSlider_Settings = GameObject.FindWithTag("MusicSlider").GetComponent<Animator>();
            Leave = GameObject.FindWithTag("Leave").GetComponent<Animator>();
            NumberOfPlayers = 2;
            Eyebrow = GameObject.FindWithTag("Top Eyebrow").GetComponent<Animator>();
            Mouth = GameObject.FindWithTag("Bottom Lip").GetComponent<Animator>();
            Left_Eye = GameObject.FindWithTag("Left Eye").GetComponent<Animator>();
            Right_Eye = GameObject.FindWithTag("Right Eye").GetComponent<Animator>();
            // Runs the timed opening lines while Start continues. The coroutine sets
            // IsFirstTalkFinished about 21 seconds later.
            StartCoroutine(StartCharacterTalk());
            IsFirstMove = true;
            // CurrentPlayer and MovesNumber are static and survive a scene reload, so each
            // tutorial start sets them back to 0.
            CurrentPlayer = 0;
            MovesNumber = 0;
            CurrentTimes = 19;
            ms = 99;
            totaltime = 0;
            // Presets for all six seats. The two-player case below writes seats 0 and 1 again with
            // the same values.
            Cams[0] = new Cam(33, new Vector3(0f, 14.5f, 17.2f), new Quaternion(0f, 0.932f, -0.362f, 0f));
            Cams[1] = new Cam(33, new Vector3(0f, 14f, -16.38f), new Quaternion(0.362f, 0f, 0f, 0.932f));
            Cams[3] = new Cam(33, new Vector3(-13.28f, 12.6f, -7.64f), new Quaternion(0.314f, 0.466f, -0.181f, 0.807f));
            Cams[2] = new Cam(33, new Vector3(13.28f, 12.6f, 7.64f), new Quaternion(-0.181f, 0.807f, -0.314f, -0.466f));
            Cams[4] = new Cam(33, new Vector3(-13.28f, 12.6f, 7.64f), new Quaternion(0.181f, 0.807f, -0.314f, 0.466f));
            Cams[5] = new Cam(33, new Vector3(13.28f, 12.6f, -7.64f), new Quaternion(-0.314f, 0.466f, -0.181f, -0.807f));
            // Maps team letters to halo prefab indices.
            Haloindex.Add("A", 0);
            Haloindex.Add("B", 1);
            Haloindex.Add("C", 2);
            Haloindex.Add("D", 3);
            Haloindex.Add("E", 4);
            Haloindex.Add("F", 5);
            // Maps team letters A to F to the tags of their marbles. These match the tags given by
            // SpawnRedTeam through SpawnWhiteTeam.
            ColliderList.Add("A", new List<string>() { "RD1", "RD2", "RD3", "RD4", "RD5", "RD6", "RD7", "RD8", "RD9", "RD10" });
            ColliderList.Add("B", new List<string>() { "GN1", "GN2", "GN3", "GN4", "GN5", "GN6", "GN7", "GN8", "GN9", "GN10" });
            ColliderList.Add("C", new List<string>() { "BL1", "BL2", "BL3", "BL4", "BL5", "BL6", "BL7", "BL8", "BL9", "BL10" });
            ColliderList.Add("D", new List<string>() { "YL1", "YL2", "YL3", "YL4", "YL5", "YL6", "YL7", "YL8", "YL9", "YL10" });
            ColliderList.Add("E", new List<string>() { "BK1", "BK2", "BK3", "BK4", "BK5", "BK6", "BK7", "BK8", "BK9", "BK10" });
            ColliderList.Add("F", new List<string>() { "WT1", "WT2", "WT3", "WT4", "WT5", "WT6", "WT7", "WT8", "WT9", "WT10" });
            // There are 121 holes: ten in each base A to F and 61 in the middle, M1 to M61. All
            // sit at height 1.22, and rows are one unit apart along z.
            Positions.Add("A1", new Vector3(0f, 1.22f, 8f));
            Positions.Add("A2", new Vector3(-0.57789f, 1.22f, 7f));
            Positions.Add("A3", new Vector3(0.57763f, 1.22f, 7f));
            Positions.Add("A4", new Vector3(-1.15481f, 1.22f, 6f));
            Positions.Add("A5", new Vector3(0f, 1.22f, 6f));
            Positions.Add("A6", new Vector3(1.15481f, 1.22f, 6f));
            Positions.Add("A7", new Vector3(-1.73204f, 1.22f, 5f));
            Positions.Add("A8", new Vector3(-0.57789f, 1.22f, 5f));
            Positions.Add("A9", new Vector3(0.57763f, 1.22f, 5f));
            Positions.Add("A10", new Vector3(1.73264f, 1.22f, 5f));
            Positions.Add("B1", new Vector3(0f, 1.22f, -8f));
            Positions.Add("B2", new Vector3(-0.57789f, 1.22f, -7f));
            Positions.Add("B3", new Vector3(0.57763f, 1.22f, -7f));
            Positions.Add("B4", new Vector3(-1.15481f, 1.22f, -6f));
            Positions.Add("B5", new Vector3(0f, 1.22f, -6f));
            Positions.Add("B6", new Vector3(1.15481f, 1.22f, -6f));
            Positions.Add("B7", new Vector3(-1.73204f, 1.22f, -5f));
            Positions.Add("B8", new Vector3(-0.57789f, 1.22f, -5f));
            Positions.Add("B9", new Vector3(0.57763f, 1.22f, -5f));
            Positions.Add("B10", new Vector3(1.73264f, 1.22f, -5f));
            Positions.Add("C1", new Vector3(6.92822f, 1.22f, 4f));
            Positions.Add("C2", new Vector3(5.77324f, 1.22f, 4f));
            Positions.Add("C3", new Vector3(6.35099f, 1.22f, 3f));
            Positions.Add("C4", new Vector3(4.61876f, 1.22f, 4f));
            Positions.Add("C5", new Vector3(5.19616f, 1.22f, 3f));
            Positions.Add("C6", new Vector3(5.77357f, 1.22f, 2f));
            Positions.Add("C7", new Vector3(3.46411f, 1.22f, 4f));
            Positions.Add("C8", new Vector3(4.04119f, 1.22f, 3f));
            Positions.Add("C9", new Vector3(4.61894f, 1.22f, 2f));
            Positions.Add("C10", new Vector3(5.19645f, 1.22f, 1f));
            Positions.Add("D1", new Vector3(-6.92822f, 1.22f, -4f));
            Positions.Add("D2", new Vector3(-6.35099f, 1.22f, -3f));
            Positions.Add("D3", new Vector3(-5.77324f, 1.22f, -4f));
            Positions.Add("D4", new Vector3(-5.77354f, 1.22f, -2f));
            Positions.Add("D5", new Vector3(-5.19614f, 1.22f, -3f));
            Positions.Add("D6", new Vector3(-4.61873f, 1.22f, -4f));
            Positions.Add("D7", new Vector3(-5.19643f, 1.22f, -1f));
            Positions.Add("D8", new Vector3(-4.61892f, 1.22f, -2f));
            Positions.Add("D9", new Vector3(-4.04116f, 1.22f, -3f));
            Positions.Add("D10", new Vector3(-3.4638f, 1.22f, -4f));
            Positions.Add("E1", new Vector3(-6.92822f, 1.22f, 4f));
            Positions.Add("E2", new Vector3(-6.35099f, 1.22f, 3f));
            Positions.Add("E3", new Vector3(-5.77324f, 1.22f, 4f));
            Positions.Add("E4", new Vector3(-5.77357f, 1.22f, 2f));
            Positions.Add("E5", new Vector3(-5.19616f, 1.22f, 3f));
            Positions.Add("E6", new Vector3(-4.61876f, 1.22f, 4f));
            Positions.Add("E7", new Vector3(-5.19614f, 1.22f, 1f));
            Positions.Add("E8", new Vector3(-4.61906f, 1.22f, 2f));
            Positions.Add("E9", new Vector3(-4.0413f, 1.22f, 3f));
            Positions.Add("E10", new Vector3(-3.4638f, 1.22f, 4f));
            Positions.Add("F1", new Vector3(6.92822f, 1.22f, -4f));
            Positions.Add("F2", new Vector3(5.77324f, 1.22f, -4f));
            Positions.Add("F3", new Vector3(6.35099f, 1.22f, -3f));
            Positions.Add("F4", new Vector3(4.61876f, 1.22f, -4f));
            Positions.Add("F5", new Vector3(5.19616f, 1.22f, -3f));
            Positions.Add("F6", new Vector3(5.77357f, 1.22f, -2f));
            Positions.Add("F7", new Vector3(3.46411f, 1.22f, -4f));
            Positions.Add("F8", new Vector3(4.04119f, 1.22f, -3f));
            Positions.Add("F9", new Vector3(4.61894f, 1.22f, -2f));
            Positions.Add("F10", new Vector3(5.19645f, 1.22f, -1f));
            Positions.Add("M1", new Vector3(-2.30889f, 1.22f, 4f));
            Positions.Add("M2", new Vector3(-1.15481f, 1.22f, 4f));
            Positions.Add("M3", new Vector3(0f, 1.22f, 4f));
            Positions.Add("M4", new Vector3(1.15482f, 1.22f, 4f));
            Positions.Add("M5", new Vector3(2.30889f, 1.22f, 4f));
            Positions.Add("M6", new Vector3(-2.88669f, 1.22f, 3f));
            Positions.Add("M7", new Vector3(-1.73262f, 1.22f, 3f));
            Positions.Add("M8", new Vector3(-0.57761f, 1.22f, 3f));
            Positions.Add("M9", new Vector3(0.57791f, 1.22f, 3f));
            Positions.Add("M10", new Vector3(1.73206f, 1.22f, 3f));
            Positions.Add("M11", new Vector3(2.8867f, 1.22f, 3f));
            Positions.Add("M12", new Vector3(-3.46409f, 1.22f, 2f));
            Positions.Add("M13", new Vector3(-2.31039f, 1.22f, 2f));
            Positions.Add("M14", new Vector3(-1.15479f, 1.22f, 2f));
            Positions.Add("M15", new Vector3(0f, 1.22f, 2f));
            Positions.Add("M16", new Vector3(1.15479f, 1.22f, 2f));
            Positions.Add("M17", new Vector3(2.31039f, 1.22f, 2f));
            Positions.Add("M18", new Vector3(3.46409f, 1.22f, 2f));
            Positions.Add("M19", new Vector3(-4.0415f, 1.22f, 1f));
            Positions.Add("M20", new Vector3(-2.88668f, 1.22f, 1f));
            Positions.Add("M21", new Vector3(-1.73262f, 1.22f, 1f));
            Positions.Add("M22", new Vector3(-0.57761f, 1.22f, 1f));
            Positions.Add("M23", new Vector3(0.57791f, 1.22f, 1f));
            Positions.Add("M24", new Vector3(1.73262f, 1.22f, 1f));
            Positions.Add("M25", new Vector3(2.88668f, 1.22f, 1f));
            Positions.Add("M26", new Vector3(4.0415f, 1.22f, 1f));
            Positions.Add("M27", new Vector3(-4.61929f, 1.22f, 0f));
            Positions.Add("M28", new Vector3(-3.46409f, 1.22f, 0f));
            Positions.Add("M29", new Vector3(-2.31039f, 1.22f, 0f));
            Positions.Add("M30", new Vector3(-1.15479f, 1.22f, 0f));
            Positions.Add("M31", new Vector3(0f, 1.22f, 0f));
            Positions.Add("M32", new Vector3(1.15479f, 1.22f, 0f));
            Positions.Add("M33", new Vector3(2.31039f, 1.22f, 0f));
            Positions.Add("M34", new Vector3(3.46409f, 1.22f, 0f));
            Positions.Add("M35", new Vector3(4.61929f, 1.22f, 0f));
            Positions.Add("M36", new Vector3(-4.0415f, 1.22f, -1f));
            Positions.Add("M37", new Vector3(-2.88668f, 1.22f, -1f));
            Positions.Add("M38", new Vector3(-1.73262f, 1.22f, -1f));
            Positions.Add("M39", new Vector3(-0.57761f, 1.22f, -1f));
            Positions.Add("M40", new Vector3(0.57791f, 1.22f, -1f));
            Positions.Add("M41", new Vector3(1.73262f, 1.22f, -1f));
            Positions.Add("M42", new Vector3(2.88668f, 1.22f, -1f));
            Positions.Add("M43", new Vector3(4.0415f, 1.22f, -1f));
            Positions.Add("M44", new Vector3(-3.46409f, 1.22f, -2f));
            Positions.Add("M45", new Vector3(-2.31039f, 1.22f, -2f));
            Positions.Add("M46", new Vector3(-1.15479f, 1.22f, -2f));
            Positions.Add("M47", new Vector3(0f, 1.22f, -2f));
            Positions.Add("M48", new Vector3(1.15479f, 1.22f, -2f));
            Positions.Add("M49", new Vector3(2.31039f, 1.22f, -2f));
            Positions.Add("M50", new Vector3(3.46409f, 1.22f, -2f));
            Positions.Add("M51", new Vector3(-2.88669f, 1.22f, -3f));
            Positions.Add("M52", new Vector3(-1.73262f, 1.22f, -3f));
            Positions.Add("M53", new Vector3(-0.57761f, 1.22f, -3f));
            Positions.Add("M54", new Vector3(0.57791f, 1.22f, -3f));
            Positions.Add("M55", new Vector3(1.73206f, 1.22f, -3f));
            Positions.Add("M56", new Vector3(2.8867f, 1.22f, -3f));
            Positions.Add("M57", new Vector3(-2.30889f, 1.22f, -4f));
            Positions.Add("M58", new Vector3(-1.15481f, 1.22f, -4f));
            Positions.Add("M59", new Vector3(0f, 1.22f, -4f));
            Positions.Add("M60", new Vector3(1.15482f, 1.22f, -4f));
            Positions.Add("M61", new Vector3(2.30889f, 1.22f, -4f));
            // The reverse of Positions, with the same 121 pairs keyed by position. Hashtable.Add
            // throws on a duplicate key, so every coordinate here must be distinct.
            RPositions.Add(new Vector3(0f, 1.22f, 8f), "A1");
            RPositions.Add(new Vector3(-0.57789f, 1.22f, 7f), "A2");
            RPositions.Add(new Vector3(0.57763f, 1.22f, 7f), "A3");
            RPositions.Add(new Vector3(-1.15481f, 1.22f, 6f), "A4");
            RPositions.Add(new Vector3(0f, 1.22f, 6f), "A5");
            RPositions.Add(new Vector3(1.15481f, 1.22f, 6f), "A6");
            RPositions.Add(new Vector3(-1.73204f, 1.22f, 5f), "A7");
            RPositions.Add(new Vector3(-0.57789f, 1.22f, 5f), "A8");
            RPositions.Add(new Vector3(0.57763f, 1.22f, 5f), "A9");
            RPositions.Add(new Vector3(1.73264f, 1.22f, 5f), "A10");
            RPositions.Add(new Vector3(0f, 1.22f, -8f), "B1");
            RPositions.Add(new Vector3(-0.57789f, 1.22f, -7f), "B2");
            RPositions.Add(new Vector3(0.57763f, 1.22f, -7f), "B3");
            RPositions.Add(new Vector3(-1.15481f, 1.22f, -6f), "B4");
            RPositions.Add(new Vector3(0f, 1.22f, -6f), "B5");
            RPositions.Add(new Vector3(1.15481f, 1.22f, -6f), "B6");
            RPositions.Add(new Vector3(-1.73204f, 1.22f, -5f), "B7");
            RPositions.Add(new Vector3(-0.57789f, 1.22f, -5f), "B8");
            RPositions.Add(new Vector3(0.57763f, 1.22f, -5f), "B9");
            RPositions.Add(new Vector3(1.73264f, 1.22f, -5f), "B10");
            RPositions.Add(new Vector3(6.92822f, 1.22f, 4f), "C1");
            RPositions.Add(new Vector3(5.77324f, 1.22f, 4f), "C2");
            RPositions.Add(new Vector3(6.35099f, 1.22f, 3f), "C3");
            RPositions.Add(new Vector3(4.61876f, 1.22f, 4f), "C4");
            RPositions.Add(new Vector3(5.19616f, 1.22f, 3f), "C5");
            RPositions.Add(new Vector3(5.77357f, 1.22f, 2f), "C6");
            RPositions.Add(new Vector3(3.46411f, 1.22f, 4f), "C7");
            RPositions.Add(new Vector3(4.04119f, 1.22f, 3f), "C8");
            RPositions.Add(new Vector3(4.61894f, 1.22f, 2f), "C9");
            RPositions.Add(new Vector3(5.19645f, 1.22f, 1f), "C10");
            RPositions.Add(new Vector3(-6.92822f, 1.22f, -4f), "D1");
            RPositions.Add(new Vector3(-6.35099f, 1.22f, -3f), "D2");
            RPositions.Add(new Vector3(-5.77324f, 1.22f, -4f), "D3");
            RPositions.Add(new Vector3(-5.77354f, 1.22f, -2f), "D4");
            RPositions.Add(new Vector3(-5.19614f, 1.22f, -3f), "D5");
            RPositions.Add(new Vector3(-4.61873f, 1.22f, -4f), "D6");
            RPositions.Add(new Vector3(-5.19643f, 1.22f, -1f), "D7");
            RPositions.Add(new Vector3(-4.61892f, 1.22f, -2f), "D8");
            RPositions.Add(new Vector3(-4.04116f, 1.22f, -3f), "D9");
            RPositions.Add(new Vector3(-3.4638f, 1.22f, -4f), "D10");
            RPositions.Add(new Vector3(-6.92822f, 1.22f, 4f), "E1");
            RPositions.Add(new Vector3(-6.35099f, 1.22f, 3f), "E2");
            RPositions.Add(new Vector3(-5.77324f, 1.22f, 4f), "E3");
            RPositions.Add(new Vector3(-5.77357f, 1.22f, 2f), "E4");
            RPositions.Add(new Vector3(-5.19616f, 1.22f, 3f), "E5");
            RPositions.Add(new Vector3(-4.61876f, 1.22f, 4f), "E6");
            RPositions.Add(new Vector3(-5.19614f, 1.22f, 1f), "E7");
            RPositions.Add(new Vector3(-4.61906f, 1.22f, 2f), "E8");
            RPositions.Add(new Vector3(-4.0413f, 1.22f, 3f), "E9");
            RPositions.Add(new Vector3(-3.4638f, 1.22f, 4f), "E10");
            RPositions.Add(new Vector3(6.92822f, 1.22f, -4f), "F1");
            RPositions.Add(new Vector3(5.77324f, 1.22f, -4f), "F2");
            RPositions.Add(new Vector3(6.35099f, 1.22f, -3f), "F3");
            RPositions.Add(new Vector3(4.61876f, 1.22f, -4f), "F4");
            RPositions.Add(new Vector3(5.19616f, 1.22f, -3f), "F5");
            RPositions.Add(new Vector3(5.77357f, 1.22f, -2f), "F6");
            RPositions.Add(new Vector3(3.46411f, 1.22f, -4f), "F7");
            RPositions.Add(new Vector3(4.04119f, 1.22f, -3f), "F8");
            RPositions.Add(new Vector3(4.61894f, 1.22f, -2f), "F9");
            RPositions.Add(new Vector3(5.19645f, 1.22f, -1f), "F10");
            RPositions.Add(new Vector3(-2.30889f, 1.22f, 4f), "M1");
            RPositions.Add(new Vector3(-1.15481f, 1.22f, 4f), "M2");
            RPositions.Add(new Vector3(0f, 1.22f, 4f), "M3");
            RPositions.Add(new Vector3(1.15482f, 1.22f, 4f), "M4");
            RPositions.Add(new Vector3(2.30889f, 1.22f, 4f), "M5");
            RPositions.Add(new Vector3(-2.88669f, 1.22f, 3f), "M6");
            RPositions.Add(new Vector3(-1.73262f, 1.22f, 3f), "M7");
            RPositions.Add(new Vector3(-0.57761f, 1.22f, 3f), "M8");
            RPositions.Add(new Vector3(0.57791f, 1.22f, 3f), "M9");
            RPositions.Add(new Vector3(1.73206f, 1.22f, 3f), "M10");
            RPositions.Add(new Vector3(2.8867f, 1.22f, 3f), "M11");
            RPositions.Add(new Vector3(-3.46409f, 1.22f, 2f), "M12");
            RPositions.Add(new Vector3(-2.31039f, 1.22f, 2f), "M13");
            RPositions.Add(new Vector3(-1.15479f, 1.22f, 2f), "M14");
            RPositions.Add(new Vector3(0f, 1.22f, 2f), "M15");
            RPositions.Add(new Vector3(1.15479f, 1.22f, 2f), "M16");
            RPositions.Add(new Vector3(2.31039f, 1.22f, 2f), "M17");
            RPositions.Add(new Vector3(3.46409f, 1.22f, 2f), "M18");
            RPositions.Add(new Vector3(-4.0415f, 1.22f, 1f), "M19");
            RPositions.Add(new Vector3(-2.88668f, 1.22f, 1f), "M20");
            RPositions.Add(new Vector3(-1.73262f, 1.22f, 1f), "M21");
            RPositions.Add(new Vector3(-0.57761f, 1.22f, 1f), "M22");
            RPositions.Add(new Vector3(0.57791f, 1.22f, 1f), "M23");
            RPositions.Add(new Vector3(1.73262f, 1.22f, 1f), "M24");
            RPositions.Add(new Vector3(2.88668f, 1.22f, 1f), "M25");
            RPositions.Add(new Vector3(4.0415f, 1.22f, 1f), "M26");
            RPositions.Add(new Vector3(-4.61929f, 1.22f, 0f), "M27");
            RPositions.Add(new Vector3(-3.46409f, 1.22f, 0f), "M28");
            RPositions.Add(new Vector3(-2.31039f, 1.22f, 0f), "M29");
            RPositions.Add(new Vector3(-1.15479f, 1.22f, 0f), "M30");
            RPositions.Add(new Vector3(0f, 1.22f, 0f), "M31");
            RPositions.Add(new Vector3(1.15479f, 1.22f, 0f), "M32");
            RPositions.Add(new Vector3(2.31039f, 1.22f, 0f), "M33");
            RPositions.Add(new Vector3(3.46409f, 1.22f, 0f), "M34");
            RPositions.Add(new Vector3(4.61929f, 1.22f, 0f), "M35");
            RPositions.Add(new Vector3(-4.0415f, 1.22f, -1f), "M36");
            RPositions.Add(new Vector3(-2.88668f, 1.22f, -1f), "M37");
            RPositions.Add(new Vector3(-1.73262f, 1.22f, -1f), "M38");
            RPositions.Add(new Vector3(-0.57761f, 1.22f, -1f), "M39");
            RPositions.Add(new Vector3(0.57791f, 1.22f, -1f), "M40");
            RPositions.Add(new Vector3(1.73262f, 1.22f, -1f), "M41");
            RPositions.Add(new Vector3(2.88668f, 1.22f, -1f), "M42");
            RPositions.Add(new Vector3(4.0415f, 1.22f, -1f), "M43");
            RPositions.Add(new Vector3(-3.46409f, 1.22f, -2f), "M44");
            RPositions.Add(new Vector3(-2.31039f, 1.22f, -2f), "M45");
            RPositions.Add(new Vector3(-1.15479f, 1.22f, -2f), "M46");
            RPositions.Add(new Vector3(0f, 1.22f, -2f), "M47");
            RPositions.Add(new Vector3(1.15479f, 1.22f, -2f), "M48");
            RPositions.Add(new Vector3(2.31039f, 1.22f, -2f), "M49");
            RPositions.Add(new Vector3(3.46409f, 1.22f, -2f), "M50");
            RPositions.Add(new Vector3(-2.88669f, 1.22f, -3f), "M51");
            RPositions.Add(new Vector3(-1.73262f, 1.22f, -3f), "M52");
            RPositions.Add(new Vector3(-0.57761f, 1.22f, -3f), "M53");
            RPositions.Add(new Vector3(0.57791f, 1.22f, -3f), "M54");
            RPositions.Add(new Vector3(1.73206f, 1.22f, -3f), "M55");
            RPositions.Add(new Vector3(2.8867f, 1.22f, -3f), "M56");
            RPositions.Add(new Vector3(-2.30889f, 1.22f, -4f), "M57");
            RPositions.Add(new Vector3(-1.15481f, 1.22f, -4f), "M58");
            RPositions.Add(new Vector3(0f, 1.22f, -4f), "M59");
            RPositions.Add(new Vector3(1.15482f, 1.22f, -4f), "M60");
            RPositions.Add(new Vector3(2.30889f, 1.22f, -4f), "M61");
            // Fresh board model. Board.Holes is static, so the assignments below write into shared
            // state.
            board = new Board();
            NumberOfPlayers = 2;
            // NumberOfPlayers is set to 2 just above, so only case 2 runs. It marks the red and
            // green starting holes, spawns those two teams and sets the turn order to A then B.
            switch (NumberOfPlayers)
            {
                case 2:
                    
                    Cams[0] = new Cam(33, new Vector3(0f, 14.5f, 17.2f), new Quaternion(0f, 0.932f, -0.362f, 0f));
                    Cams[1] = new Cam(33, new Vector3(0f, 14f, -16.38f), new Quaternion(0.362f, 0f, 0f, 0.932f));
                    // Board.Holes records the owning team letter for each starting hole of that
                    // team.
                    foreach (String p in board.PlayerABalls)
                    {
                        Board.Holes[p] = "A";
                    }
                    foreach (String p in board.PlayerBBalls) {
                        Board.Holes[p] = "B";
                    }
                    SpawnRedTeam();
                    SpawnGreenTeam();
                    Players = new string[2] { "A", "B" };
                    break;
                case 3:
                   
                    Cams[0] = new Cam(33, new Vector3(0f, 14.5f, 17.2f), new Quaternion(0f, 0.932f, -0.362f, 0f));
                    Cams[2] = new Cam(33, new Vector3(-13.28f, 12.6f, -7.64f), new Quaternion(0.314f, 0.466f, -0.181f, 0.807f));
                    Cams[1] = new Cam(33, new Vector3(-13.28f, 12.6f, 7.64f), new Quaternion(0.181f, 0.807f, -0.314f, 0.466f));
                    foreach (String p in board.PlayerABalls)
                    {
                        Board.Holes[p] = "A";
                    }
                    foreach (String p in board.PlayerDBalls)
                    {
                        Board.Holes[p] = "D";
                    }
                    foreach (String p in board.PlayerFBalls)
                    {
                        Board.Holes[p] = "F";
                    }
                    SpawnRedTeam();
                    SpawnYellowTeam();
                    SpawnWhiteTeam();
                    Players=new string[3] {"A","D","F"};
                    break;
                case 4:
                  
                    Cams[0] = new Cam(33, new Vector3(13.28f, 12.6f, 7.64f), new Quaternion(-0.181f, 0.807f, -0.314f, -0.466f));
                    Cams[1] = new Cam(33, new Vector3(13.28f, 12.6f, -7.64f), new Quaternion(-0.314f, 0.466f, -0.181f, -0.807f));
                    Cams[2] = new Cam(33, new Vector3(13.28f, 12.6f, 7.64f), new Quaternion(-0.181f, 0.807f, -0.314f, -0.466f));
                    Cams[3] = new Cam(33, new Vector3(-13.28f, 12.6f, -7.64f), new Quaternion(0.314f, 0.466f, -0.181f, 0.807f));
                    foreach (String p in board.PlayerCBalls)
                    {
                        Board.Holes[p] = "C";
                    }
                    foreach (String p in board.PlayerFBalls)
                    {
                        Board.Holes[p] = "F";
                    }
                    foreach (String p in board.PlayerEBalls)
                    {
                        Board.Holes[p] = "E";
                    }
                    foreach (String p in board.PlayerDBalls)
                    {
                        Board.Holes[p] = "D";
                    }

                    SpawnBlackTeam();
                    SpawnWhiteTeam();
                    SpawnYellowTeam();
                    SpawnBlueTeam();
                    Players = new string[4] {"C","F","D","E"};
                    break; 
                case 6:
                    
                    Cams[0] = new Cam(33, new Vector3(0f, 14.5f, 17.2f), new Quaternion(0f, 0.932f, -0.362f, 0f));
                    Cams[1] = new Cam(33, new Vector3(0f, 14f, -16.38f), new Quaternion(0.362f, 0f, 0f, 0.932f));
                    Cams[3] = new Cam(33, new Vector3(-13.28f, 12.6f, -7.64f), new Quaternion(0.314f, 0.466f, -0.181f, 0.807f));
                    Cams[2] = new Cam(33, new Vector3(13.28f, 12.6f, 7.64f), new Quaternion(-0.181f, 0.807f, -0.314f, -0.466f));
                    Cams[4] = new Cam(33, new Vector3(-13.28f, 12.6f, 7.64f), new Quaternion(0.181f, 0.807f, -0.314f, 0.466f));
                    Cams[5] = new Cam(33, new Vector3(13.28f, 12.6f, -7.64f), new Quaternion(-0.314f, 0.466f, -0.181f, -0.807f));
                    foreach (String p in board.PlayerABalls)
                    {
                        Board.Holes[p] = "A";
                    }
                    foreach (String p in board.PlayerBBalls)
                    {
                        Board.Holes[p] = "B";
                    }
                    foreach (String p in board.PlayerCBalls)
                    {
                        Board.Holes[p] = "C";
                    }
                    foreach (String p in board.PlayerDBalls)
                    {
                        Board.Holes[p] = "D";
                    }
                    foreach (String p in board.PlayerEBalls)
                    {
                        Board.Holes[p] = "E";
                    }
                    foreach (String p in board.PlayerFBalls)
                    {
                        Board.Holes[p] = "F";
                    }
                    SpawnBlackTeam();
                    SpawnYellowTeam();
                    SpawnWhiteTeam();
                    SpawnBlueTeam();
                    SpawnRedTeam();
                    SpawnGreenTeam();
                    Players = new string[6] { "A", "C", "F", "B", "D", "E"};
                    break;
            }
            // Maps each team letter to its indicator tag. All six teams are listed, so
            // ChangeCurrentPlayerBall needs six tagged indicator objects even in a two-player
            // game.
            PlayersBalls = new Hashtable();
            PlayersBalls.Add("A" ,"Red Player");
            PlayersBalls.Add("B","Green Player");
            PlayersBalls.Add("C" , "Black Player");
            PlayersBalls.Add("D", "Yellow Player");
            PlayersBalls.Add("E","Blue Player");
            PlayersBalls.Add("F", "White Player");
            // Shows red as the first team to move.
            ChangeCurrentPlayerBall();
        }

        /// <summary>
        /// Puts the indicator of Players[CurrentPlayer] at CurrentPlayerBallPos and the other five
        /// at (10.88, 2.8, -14.1). Update calls this every frame, so the indicator follows any
        /// change to CurrentPlayer by the next frame. Each tag must name an object in the scene,
        /// because FindWithTag returns null otherwise.
        /// </summary>
        private void ChangeCurrentPlayerBall(){
            foreach (var p in PlayersBalls.Keys)
            {
                if (Players[CurrentPlayer] == (String)p)
                {
                    GameObject Pball = GameObject.FindWithTag((String)PlayersBalls[p]);
                    Pball.transform.position = CurrentPlayerBallPos;
                }
                else {
                    GameObject Pball = GameObject.FindWithTag((String)PlayersBalls[p]);
                    Pball.transform.position = new Vector3(10.88f, 2.8f, -14.1f);
                }
                
            }
        }

        /// <summary>
        /// Slider listener: plays Pop as feedback, then gives Turn, Pop and MarbleDrop the new
        /// volume.
        /// </summary>
        void EffectvolumeChange(float arg0)
        {
            Pop.Play();
            this.Turn.volume = arg0;
            this.Pop.volume = arg0;
            this.MarbleDrop.volume = arg0;
        }

        void MusicvolumeChange(float arg0)
        {
            this.Music.volume = arg0;
        }

        // Update is called once per frame
        void Update()
        {
            // Update reads the music slider, shows the prompt for the current lesson step,
            // finishes any pending move, refreshes the turn indicator and then handles a tap. The
            // move is finished before the tap is handled, so a halo tapped in a later frame
            // already sees the marble at its new position.
            Music.volume = MusicSlider.value;
            Debug.Log(NumberOfClicks);
            
            // Prompts per lesson step: 0 glows RD8 once the talk ends, 1 walks the eyes over the
            // buttons, 2 glows RD6 and 4 hints at chained jumps. Step 3 has no case, so the jump
            // text set in mainfunc stays on screen.
            switch (NumberOfClicks)
            {
                case 0:
                    if (IsFirstTalkFinished)
                    {
                        UV.EnableGlow = true;
                        Glow.transform.position = GameObject.FindWithTag("RD8").transform.position;
                    }
                    
                    break;
                case 1:
                    // While IsFirstAnimPlayed is false, the buttons prompt is shown and Look is
                    // set to 2 every frame. Reaching "Redo Look Right" sets Look 3 and ends that,
                    // "Undo Look Right" sets 1, and "Confirm Look Right" sets 0, stops talking and
                    // shows the confirm prompt. The animator controller decides which state
                    // follows which Look value.
                    if (Right_Eye.GetCurrentAnimatorStateInfo(0).IsName("Redo Look Right"))
                        {
                            IsFirstAnimPlayed = true;
                            Right_Eye.SetInteger("Look", 3);
                            Left_Eye.SetInteger("Look", 3);
                        }
                    if (Right_Eye.GetCurrentAnimatorStateInfo(0).IsName("Undo Look Right"))
                        {
                            Right_Eye.SetInteger("Look", 1);
                            Left_Eye.SetInteger("Look", 1);
                        }

                    if (Right_Eye.GetCurrentAnimatorStateInfo(0).IsName("Confirm Look Right"))
                        {
                            Right_Eye.SetInteger("Look", 0);
                            Left_Eye.SetInteger("Look", 0);
                            Mouth.SetBool("Talk", false);
                        Character.fontSize = 7;
                            Character.text = "Now hit confirm and wait for the green player to play";
                        }
                    if (!IsFirstAnimPlayed) {
                        Mouth.SetBool("Talk", true);
                        Character.fontSize = 6;
                        Character.text = "You can undo, redo, cancel or confirm your move using the buttons below";
                        Right_Eye.SetInteger("Look", 2);
                        Left_Eye.SetInteger("Look", 2);
                    }
                    break;
                // Step 2 is reached through the scripted green reply after Confirm. Talk is
                // switched on and off in the same frame, so the mouth ends up not talking.
                case 2:
                    Mouth.SetBool("Talk", true);
                    UV.EnableGlow = true;
                    Glow.transform.position = GameObject.FindWithTag("RD6").transform.position;
                    Character.fontSize = 8;
                    Character.text = "Now touch the glowing marble";
                    Mouth.SetBool("Talk", false);
                    break;
                case 4:
                    Mouth.SetBool("Talk", true);
                    Character.fontSize = 7;
                    Character.text = "you also continue to jump as long as you can";
                    break;
            }
            // Checked every frame after the step switch, so the closing line replaces the step 4
            // hint once Done is set.
            if (Done)
            {
                Mouth.SetBool("Talk", true);
                Character.fontSize = 7;
                Character.text = "That concludes the tutorial, thanks for watching";
                Mouth.SetBool("Talk", false);
            }
            // A move left pending by a halo tap, undo or redo is completed here in the next frame.
            if ((IsTransformed == false) && IsTransforming == true)
            {
                SmoothTransform(Source, Destination, TransSpeed, Stratpoint);
            }
            ChangeCurrentPlayerBall();
            // Only the first touch is used, and only in the frame it ends, so a tap acts once when
            // the finger lifts.
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
                    mainfunc(ray);
                    
                }
            }
            
        }

       /// <summary>
       /// Plays the opening talk as a timed sequence: each line is shown, the mouth stops, then the
       /// next line follows. The waits before IsFirstTalkFinished add up to 21 seconds
       /// (2+2+2+3+2+3+2+3+2), and the coroutine ends 2 seconds after that.
       /// </summary>
       private IEnumerator StartCharacterTalk()
        {
            Character.fontSize = 7;
            Mouth.SetBool("Talk", true);
            Character.text = "Hello, I'm Checky";
            yield return new WaitForSeconds(2f);
            Character.text = "Welcome to the tutortial";
            yield return new WaitForSeconds(2f);
            Mouth.SetBool("Talk", false);
            yield return new WaitForSeconds(2f);
            Mouth.SetBool("Talk", true);
            Character.fontSize = 6;
            Character.text = "Chinese checkers is very simple yet very strategic";
            yield return new WaitForSeconds(3f);
            Mouth.SetBool("Talk", false);
            yield return new WaitForSeconds(2f);
            Mouth.SetBool("Talk", true);
            Character.fontSize = 6;
            Character.text = "You win when all your marbles are at your oppenent's base";
            yield return new WaitForSeconds(3f);
            Mouth.SetBool("Talk", false);
            yield return new WaitForSeconds(2f);
            Mouth.SetBool("Talk", true);
            Character.fontSize = 6;
            Character.text = "each player has 50 seconds to play, as the timer shows";
            yield return new WaitForSeconds(3f);
            Mouth.SetBool("Talk", false);
            yield return new WaitForSeconds(2f);
            Mouth.SetBool("Talk", true);
            Character.fontSize = 8;
            Character.text = "Now touch the glowing marble";
            // From here the step 0 glow appears and marble taps are accepted.
            IsFirstTalkFinished = true;
            yield return new WaitForSeconds(2f);
            Mouth.SetBool("Talk", false);
        }

        /// <summary>
        /// Handles one tap by casting the ray and acting on the hit collider's tag or name; a ray
        /// that hits nothing does nothing. The settings tags are checked first, on their own. The
        /// rest form one chain in which the first match wins: own marble, halo, Confirm, x for
        /// cancel, Undo, then Redo.
        /// </summary>
        private void mainfunc(Ray ray)
        {
            if (Physics.Raycast(ray, out hit))
            {
                string hitname = hit.collider.name;
                string hittag = hit.collider.tag;
                // Tapping a different object while halos are offered clears them. After a move
                // EnableBalls is false, so chain-jump halos survive other taps.
                if (CurrentBall != "null" && CurrentBall != hitname && EnableBalls == true)
                {
                    RemoveHalo();
                }

                // Remembers this collider, so a second tap on the same marble keeps its halos.
                CurrentBall = hitname;
                Halo = GameObject.FindWithTag(hittag);
                if (hit.collider != null)
                {
                    if (hittag == "Game Settings")
                    {
                        // The settings panel opens and closes by setting the animator bool "New
                        // Bool" on the menu and on both slider animators.
                        SettingsMenu.SetBool("New Bool", true);
                        EffectsSlider_Settings.SetBool("New Bool", true);
                        MusicSlider_Settings.SetBool("New Bool", true);
                    }
                    else if (hittag == "BackButton_Settings")
                    {
                        SettingsMenu.SetBool("New Bool", false);
                        EffectsSlider_Settings.SetBool("New Bool", false);
                        MusicSlider_Settings.SetBool("New Bool", false);
                    }
                    else if (hittag == "Leave")
                    {
                        // Clears Main_Menu.IsHostGameMenu before loading the Main Menu scene.
                        Main_Menu.IsHostGameMenu = false;
                        SceneManager.LoadScene("Main Menu");
                    }

                    // Marble branch. The name must be one of the current team's marble tags, it
                    // must be this device's turn, the opening talk must be over and the lesson
                    // must not be finished.
                    if ((ColliderList[Players[CurrentPlayer]] as List<string>).Contains(hitname) && MyOrder == CurrentPlayer && IsFirstTalkFinished == true && Done == false)
                    {
                        Pop.Play();
                        // && binds tighter than ||, so this reads as (step 0 and RD8) or (step 2
                        // and RD6). Any other own marble only plays the pop sound.
                        if (NumberOfClicks == 0 && hitname == "RD8" || NumberOfClicks == 2 && hitname == "RD6")
                        {
                            Right_Eye.SetInteger("Look", 0);
                            Left_Eye.SetInteger("Look", 0);
                            // EnableBalls is false once a move has been made this turn, so no new
                            // halos are offered until confirm, cancel, undo or redo.
                            if (EnableBalls)
                            {
                                if (NumberOfClicks == 0)
                                {
                                    Character.fontSize = 7;
                                    Character.text = "The halos represent your possible moves";
                                    Mouth.SetBool("Talk", true);
                                }
                                // At step 2 the counter becomes 3 here, so the halo tap that
                                // follows raises it to 4.
                                if (NumberOfClicks == 2) {
                                    Mouth.SetBool("Talk", true);
                                    Character.fontSize = 6;
                                    Character.text = "Notice that you can jump across a marble to a position symmetric to the distance between you";
                                    NumberOfClicks++;
                                }
                                Ball = GameObject.FindWithTag(hitname);
                                HaloNumber = 1;
                                UV.EnableGlow = true;
                                // Finds the marble's hole from its exact position. The halos are
                                // the adjacent holes followed by the hop targets from that hole,
                                // numbered from Halo1. Each is placed at Positions after trailing
                                // whitespace is trimmed from the hole name.
                                Mball = (string)RPositions[Ball.transform.position];
                                Glow.transform.position = Ball.transform.position;
                                balls = board.GetPossibleAdjacents(Mball);
                                foreach (string ball in board.GetPossibleHops(Mball))
                                {
                                    balls.Add(ball);
                                }
                                foreach (string ball in balls)
                                {
                                    SpawnHalo((int)Haloindex[Players[CurrentPlayer]], (Vector3)Positions[ball.TrimEnd()], HaloNumber);
                                    HaloNumber++;
                                }

                            }
                        }
                    }
                    else if (Halos.Contains(hittag) && Done == false)
                    {
                        // Halo branch: moves the selected marble to the tapped halo. Steps below 4
                        // advance by one, while a halo tap at step 4 sets Done instead; for
                        // example, a further hop after the RD6 move ends the lesson.
                        MarbleDrop.Play();
                        if (NumberOfClicks < 4)
                        {
                            NumberOfClicks++;
                        }
                        else
                        {
                            Done = true;
                        }
                        // Stops selection for the rest of the turn and hides the glow by parking
                        // it at (12, 2, -2.5).
                        EnableBalls = false;
                        UV.EnableGlow = false;
                        Glow.transform.position = new Vector3(12f, 2f, -2.5f);
                        // Ball already sits where the previous move left it, because Update
                        // completes pending moves before handling taps. Its position is therefore
                        // the start hole of this move.
                        Vector3 BallPos = Ball.transform.position;
                        Stratpoint = BallPos;
                        GameObject Dball = GameObject.FindWithTag(hittag);
                        // The board is updated first, from the marble's hole to the halo's hole,
                        // with both names found by exact position in RPositions.
                        board.MoveBall((string)RPositions[BallPos], (string)RPositions[Dball.transform.position]);
                        Source = Ball.tag;
                        Destination = Dball.transform.position;
                        // Only the first move of the turn is kept in FirstMove. Later hops of a
                        // chain do not replace it.
                        if (IsFirstMove)
                        {
                            FirstMove = new Move(BallPos, Dball.transform.position, Ball.tag);
                            IsFirstMove = false;
                        }
                        Undo.Push(new Move(BallPos, Dball.transform.position, Ball.tag));
                        // A new move discards the redo history.
                        Redo.Clear();

                        // The marble itself moves in the next Update, through SmoothTransform.
                        IsTransforming = true;
                        IsTransformed = false;
                        HaloNumber = 1;
                        MovesNumber++;
                        // The landing hole is used to offer further hops. This round's halos are
                        // removed first, and new ones reuse the tags from Halo1.
                        Mball = (string)RPositions[Dball.transform.position];
                        RemoveHalo();
                       
                            // If the landing hole is listed in board.AdjecentMoves, no halos
                            // follow. Otherwise hops from it are offered, so the marble can keep
                            // jumping with another halo tap.
                            if (!board.AdjecentMoves.Contains(Mball))
                            {
                                balls = board.GetPossibleHops(Mball);
                                foreach (string ball in balls)
                                {
                                    SpawnHalo((int)Haloindex[Players[CurrentPlayer]], (Vector3)Positions[ball.TrimEnd()], HaloNumber);
                                    HaloNumber++;
                                }
                            }
                        

                    }
                    else if (hittag == "Confirm" && MovesNumber > 0 && MyOrder == CurrentPlayer)
                    {
                        // Confirm branch, which needs at least one move this turn. It clears halos
                        // and the glow and advances CurrentPlayer around Players; with two
                        // players, 0 becomes 1 and 1 becomes 0. It then re-enables selection and
                        // empties both stacks.
                        MovesNumber = 0;
                        RemoveHalo();
                        UV.EnableGlow = false;
                        Glow.transform.position = new Vector3(12f, 2f, -2.5f);
                        if (CurrentPlayer == Players.Length - 1)
                        {
                            CurrentPlayer = 0;
                        }
                        else
                        {
                            CurrentPlayer++;
                        }
                        EnableBalls = true;
                        // Emptied so the next turn's hop check starts from an empty list.
                        board.AdjecentMoves.Clear();
                        IsFirstMove = true;
                        ChangeCurrentPlayerBall();
                        Redo.Clear();
                        Undo.Clear();
                        FirstMove = null;
                        // At step 1 the green reply is scripted: GN7 moves from its hole to M57,
                        // on the board and on screen in the same frame. SmoothTransform sees GN7
                        // arrive, sets CurrentPlayer back to 0 and raises the step from 1 to 2.
                        if (NumberOfClicks == 1) {

                            Source = "GN7";
                            Destination = (Vector3)Positions["M57"];
                            Stratpoint = GameObject.FindWithTag("GN7").transform.position;
                            board.MoveBall((string)RPositions[Stratpoint], "M57");
                            SmoothTransform(Source, Destination, TransSpeed, Stratpoint);
                            Turn.Play();
                        }
                         // Once Done is set, Confirm returns to the main menu.
                         if (Done) {
                            SceneManager.LoadScene("Main Menu");
                        }
                        
                    }
                    else if (hittag == "x" && !IsFirstMove && MyOrder == CurrentPlayer && Done == false)
                    {
                        
                        // Cancel branch, which needs a move this turn (IsFirstMove false). The
                        // step is rewound to the start of the current lesson move: 1 becomes 0,
                        // and 3 or 4 become 2. For example, after hopping from RD6 the lesson asks
                        // for RD6 again.
                        if (NumberOfClicks == 1)
                        {
                            NumberOfClicks = 0;
                        }
                        else if (NumberOfClicks >= 3)
                        {
                            NumberOfClicks = 2;

                        }
                        UV.EnableGlow = false;
                        Glow.transform.position = new Vector3(12f, 2f, -2.5f);
                        RemoveHalo();
                        IsTransforming = true;
                        IsTransformed = false;
                        // Source, Destination and Stratpoint are set before SmoothTransform is
                        // called, because it compares the marble's position with the Source and
                        // Destination fields rather than with its arguments. Calling it directly
                        // returns the marble in this frame.
                        Source = FirstMove.tag;
                        Destination = FirstMove.from;
                        Stratpoint = GameObject.FindWithTag(Source).transform.position;
                        SmoothTransform(FirstMove.tag, FirstMove.from, TransSpeed, Stratpoint);
                        // The board is updated from the hole the marble stood on, however many
                        // hops followed the first move, to its origin.
                        board.MoveBall((string)RPositions[Stratpoint], (string)RPositions[FirstMove.from]);
                        // Selection is enabled again, and the turn's move count and both stacks
                        // are reset as if no move had been made.
                        EnableBalls = true;
                        board.AdjecentMoves.Clear();
                        MovesNumber = 0;
                        Undo.Clear();
                        Redo.Clear();
                    }
                    else if (hittag == "Undo" && Undo.Count > 0 && MyOrder == CurrentPlayer && Done == false)
                    {
                        // Undo branch, which needs a recorded move. Halos and the glow are cleared
                        // before the move is reversed.
                        RemoveHalo();
                        UV.EnableGlow = false;
                        Glow.transform.position = new Vector3(12f, 2f, -2.5f);
                        // Undo reverses the most recent single hop and keeps it on Redo. Redo is
                        // cleared on Confirm, cancel or a new move, so undo and redo can be
                        // repeated freely until then.
                        Move move = Undo.Pop();
                        Redo.Push(move);
                        // Stratpoint is the marble's current spot. The on-screen move back to
                        // move.from happens in the next Update.
                        IsTransforming = true;
                        IsTransformed = false;
                        Source = move.tag;
                        Destination = move.from;
                        Stratpoint = GameObject.FindWithTag(Source).transform.position;
                        board.MoveBall((string)RPositions[move.to], (string)RPositions[move.from]);
                        EnableBalls = true;
                        board.AdjecentMoves.Clear();
                        // Undo and redo step the tutorial counter and the move count in step with
                        // the move. Undoing the first red move turns step 1 back into 0 and
                        // restores the first prompt.
                        NumberOfClicks--;
                        MovesNumber--;
                    }
                    else if (hittag == "Redo" && Redo.Count > 0 && MyOrder == CurrentPlayer && Done == false)
                    {
                        // Redo branch, which mirrors undo. The popped move goes back on Undo, the
                        // board moves from move.from to move.to, and the marble follows in the
                        // next Update. Selection is enabled again.
                        UV.EnableGlow = false;
                        Glow.transform.position = new Vector3(12f, 2f, -2.5f);
                        RemoveHalo();
                        Move move = Redo.Pop();
                        Undo.Push(move);
                        IsTransforming = true;
                        IsTransformed = false;
                        Source = move.tag;
                        Destination = move.to;
                        Stratpoint = GameObject.FindWithTag(Source).transform.position;
                        board.MoveBall((string)RPositions[move.from], (string)RPositions[move.to]);
                        EnableBalls = true;
                        board.AdjecentMoves.Clear();
                        // Raises the step and the move count by one, matching the decrement made
                        // by Undo.
                        NumberOfClicks++;
                        MovesNumber++;
                    }
                }
            }
        }
    
        /// <summary>
        /// Instantiates the prefab at index under this object and gives it a tag and name made of
        /// the team code and number; for example, RD and 1 give RD1. Unity throws when a tag that
        /// is not defined in the project's tag list is assigned, so RD1 to WT10 must be defined
        /// there.
        /// </summary>
        private void SpawnMarbles(int index, Vector3 position, string TeamName , int BallNumber)
        {
            GameObject TempBall = Instantiate(MarblesPrefabs[index], position, Quaternion.identity);
            TempBall.transform.SetParent(this.transform);
            TempBall.gameObject.tag = TeamName + BallNumber;
            TempBall.gameObject.name = TeamName + BallNumber;
            ActiveMarbles.Add(TempBall);

        }

        /// <summary>
        /// Instantiates a halo prefab at a hole and tags and names it Halo plus its number. It
        /// records the halo in ActiveHalos for RemoveHalo and turns it -90 degrees about x.
        /// </summary>
        private void SpawnHalo(int index, Vector3 position, int HaloNumber)
        {
            GameObject TempHalo = Instantiate(HaloPrefabs[index], position, Quaternion.identity);
            TempHalo.transform.SetParent(this.transform);
            TempHalo.gameObject.tag = "Halo" + HaloNumber;
            TempHalo.gameObject.name = "Halo" + HaloNumber;
            ActiveHalos.Add(TempHalo);
            TempHalo.transform.Rotate(new Vector3(-90, 0, 0));
        }

        /// <summary>
        /// Destroys every tracked halo, then empties the list so the next spawn round starts from
        /// nothing. Unity's Destroy takes effect at the end of the frame.
        /// </summary>
        void RemoveHalo()
        {
            foreach (var halo in ActiveHalos)
            {
                Destroy(halo);
            }
            ActiveHalos.Clear();
        }

        /// <summary>
        /// Spawns the red marbles at team A's starting holes with prefab 0, numbered from 1 in the
        /// order of board.PlayerABalls. The other Spawn methods do the same with their own team
        /// letter, code and prefab index.
        /// </summary>
        private void SpawnRedTeam()
        {
            int BallNumber = 1;
            foreach (var p in board.PlayerABalls)
            {
                SpawnMarbles(0,(Vector3)Positions[p],"RD",BallNumber);
                BallNumber++;
            }
        }
        /// <summary>
        /// Team B, code GN, prefab 1.
        /// </summary>
        private void SpawnGreenTeam()
        {
            int BallNumber = 1;
            foreach (var p in board.PlayerBBalls)
            {
                SpawnMarbles(1, (Vector3)Positions[p], "GN", BallNumber);
                BallNumber++;
            }
        }
        /// <summary>
        /// Team C, code BL, prefab 2.
        /// </summary>
        private void SpawnBlueTeam()
        {
            int BallNumber = 1;
            foreach (var p in board.PlayerCBalls)
            {
                SpawnMarbles(2, (Vector3)Positions[p], "BL", BallNumber);
                BallNumber++;
            }
        }
        /// <summary>
        /// Team D, code YL, prefab 3.
        /// </summary>
        private void SpawnYellowTeam()
        {
            int BallNumber = 1;
            foreach (var p in board.PlayerDBalls)
            {
                SpawnMarbles(3, (Vector3)Positions[p], "YL", BallNumber);
                BallNumber++;
            }
        }
        /// <summary>
        /// Team E, code BK, prefab 4.
        /// </summary>
        private void SpawnBlackTeam()
        {
            int BallNumber = 1;
            foreach (var p in board.PlayerEBalls)
            {
                SpawnMarbles(4, (Vector3)Positions[p], "BK",BallNumber);
                BallNumber++;
            }
        }
        /// <summary>
        /// Team F, code WT, prefab 5.
        /// </summary>
        private void SpawnWhiteTeam()
        {
            int BallNumber = 1;
            foreach (var p in board.PlayerFBalls)
            {
                SpawnMarbles(5, (Vector3)Positions[p],"WT",BallNumber);
                BallNumber++;
            }
        }

        /// <summary>
        /// Sets the position of the marble tagged Src straight to Dest in one step. It then
        /// compares the position of the Source marble with the Destination field; every caller has
        /// already set these fields to the same values as Src and Dest. On arrival it clears the
        /// pending-move flags.
        /// </summary>
        void SmoothTransform(string Src, Vector3 Dest, float Speed, Vector3 Stratpoint)
        {
            GameObject.FindWithTag(Src).transform.position = Dest;
            if (GameObject.FindWithTag(Source).transform.position == Destination)
            {
                // The scripted green reply is the only code that sets Source to GN7. Its arrival
                // hands the turn back to red and moves the lesson step from 1 to 2.
                if (Source == "GN7")
                {
                    CurrentPlayer = 0;
                    NumberOfClicks++;
                }
                IsTransformed = true;
                IsTransforming = false;
            }
            else
            {
                IsTransformed = false;
                IsTransforming = true;
            }
        }

    }
}
