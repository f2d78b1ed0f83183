using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace AssemblyCSharp
{
    public class Main_Menu : MonoBehaviour
    {
        public static string TopScoresLBID = "YOUR_LEADERBOARD_ID";

        private Ray ray;
        private RaycastHit hit;

        //Room Search grabbed here
        public InputField RoomSearch;

        private InputField.OnChangeEvent searchChanged = new InputField.OnChangeEvent();
    
        //Images for the number of players option
        public Image TwoPlayers;
        public Image ThreePlayers;
        public Image FourPlayers;
        public Image SixPlayers;

        //Halo around the player
        public GameObject TwoPlayerBoard;
        public GameObject ThreePlayerBoard;
        public GameObject FourPlayerBoard;
        public GameObject SixPlayerBoard;
        
        //Halos
        public GameObject RedHalo;
        public GameObject GreenHalo;
        public GameObject BlueHalo;
        public GameObject YellowHalo;
        public GameObject BlackHalo;
        public GameObject WhiteHalo;


        //Halos around the waiting screens
        private Image TwoPlayersHalo;
        private Image ThreePlayersHalo;
        private Image FourPlayersHalo;
        private Image SixPlayersHalo;
        


        //Google Connect Button
        public GameObject GoogleConnect;
        public GameObject ConnectWord;
        public GameObject ConnectedWord;

        //Text Labels
        private string RoomNameString;
        private string NumberofPlayers;
        private string Order;
        private string RoomToJoin;
        private string LBScore;

        //Animators of all menus
        public static Animator Menu;
        public static Animator P2;
        public static Animator P3;
        public static Animator P4;
        public static Animator P6;

        public static Animator Host_Game_Options;
        public static Animator BackButton;

        public static Animator Waiting;

        public static Animator Score_Menu;
        public static Animator Score_Text;

        public static Animator Settings_Menu;
        public static Animator Effects_Slider;
        public static Animator Music_Slider;
        public static Animator BackButton_Settings;

        public static Animator ComingSoon;
        public static Animator PlayerName;
        public static Animator WatchTutorial;

        //Text GameObjects
        public Text RoomNames;
        public Text PlayersCount;
        public Text Score;
        public Text WaitingRoomName;
        public Text WaitingNumberOfPlayers;
        public Text PlayerNameText;
        public Text JoinErrorMessage;

        //Timers for the Animations
        public static float TimeStart;
        public static float TimeNow;
        public static float AnimTimer;

        //Audio source used for button pops
        public AudioSource pop;

        //Music and Effects Sliders
        public Slider MusicSlider;
        public Slider EffectsSlider;

        //Scorllbar of Number of Players
        public Scrollbar PlayersScroll;
        public Scrollbar RoomsScroll;

        //Conditions to Enable buttons and be in available Menues
        public static float EffectVolume;
        public static float MusicVolume;
        private bool enable;
        private bool EnableButtons;
        public static bool IsHostGameMenu;
        private bool success;
        private bool Disconnected;
        public static bool IsJoinMenu;
        public static SpriteRenderer ButtonRenderer;
        private bool TutorialPlayed = true;
        private bool Connected = true;

        //GO used to Create the Rooms list and their attributes
        private GameObject Room;
        private GameObject RoomName;
        private GameObject PlayerCount;
        private GameObject Halo;
        public GameObject ButtonPrefab;
        private GameObject StartButton;
        private GameObject ScaledObject;

        //lists where I collect the active rooms and buttons
        private List<GameObject> ActiveRoomsPlayers = new List<GameObject>();
        private List<GameObject> ActiveHalos = new List<GameObject>();
        private List<GameObject> tmpRoomsGO = new List<GameObject>();
        private List<GameObject> ButtonsList = new List<GameObject>();

        //Boolean to enable some function calls to work
        private bool started;
        private bool delaycheck;

        //references the cancel button in the waiting room
        private GameObject Cancel;

        //which order I am in, used to decide which starting spot is mine
        private Vector3 ButtonPos;
        public static int Myorder;
        private Vector3 Velocity = Vector3.zero;

        private int intLBScore;
    	public List<GameObject> RoomsPlayersPrefabs;

        //Prepping the things i need to use at the start of the game
        void Awake()
        {
            StartButton = GameObject.Find ("Start");
            Cancel = GameObject.FindWithTag ("Cancel");
            // Clears every saved preference at launch, so any NumberofPlayers or Myorder left over
            // is not read by a later scene.
            PlayerPrefs.DeleteAll ();
            // Overrides the field's initial true, so the tutorial question is asked once each
            // launch.
            TutorialPlayed = false;
        }

        //getting the animations ready and enabling the sprites where needed and activating the sliders/scrollbars
        void Start()
        {
            Menu = GameObject.Find("Menu Parent").GetComponent<Animator>();
            Host_Game_Options = GameObject.Find("Number of Players Options").GetComponent<Animator>();

            Settings_Menu = GameObject.FindWithTag("SettingsMenu").GetComponent<Animator>();
            Effects_Slider = GameObject.FindWithTag("EffectsSlider").GetComponent<Animator>();
            Music_Slider = GameObject.FindWithTag("MusicSlider").GetComponent<Animator>();
            BackButton_Settings = GameObject.FindWithTag("BackButton_Settings").GetComponent<Animator>();

            Score_Menu = GameObject.Find("Scores Menu").GetComponent<Animator>();
            Score_Text = GameObject.Find("Score Text").GetComponent<Animator>();
            ComingSoon = GameObject.Find("coming soon").GetComponent<Animator>();
            PlayerName = GameObject.Find("Player Name").GetComponent<Animator>();
            WatchTutorial = GameObject.Find ("Watch Tutorial").GetComponent<Animator> ();

            MusicSlider.value = .5f;
            EffectsSlider.value = .5f;
            EffectsSlider.onValueChanged.AddListener (volumeChange);
            MusicSlider.onValueChanged.AddListener (volumeChange);

            TwoPlayerBoard.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            ThreePlayerBoard.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            FourPlayerBoard.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            SixPlayerBoard.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            
            RedHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            GreenHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            BlueHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            YellowHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            BlackHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            WhiteHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            
            PlayersScroll.onValueChanged.AddListener(delegate { Scrolled(); });
            RoomsScroll.onValueChanged.AddListener(delegate { RoomScrolled(); });
            
            // Called once so the player-count images start at their scaled sizes before the
            // scrollbar is first moved.
            Scrolled();
            PlayGamesPlatform.Activate();
            
            //initializing the play games functions and buttons
            GooglePlayGames.BasicApi.PlayGamesClientConfiguration clientConfiguration = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build();
            
            //logging function
            PlayGamesPlatform.DebugLogEnabled = true;
            
            //the PlayGamesPlatform Class, which initializes another class that is specific to Android to run on the device
            PlayGamesPlatform.InitializeInstance(clientConfiguration);
            
            //checks if the user is connected or not and takes action accordingly
            Social.localUser.Authenticate((bool success) =>
                                          {
                // The sign-in result decides which tint the connect button gets and which word
                // sprite shows: white with the connected word, or red with the connect word.
                if (success)
                {
                    Debug.Log("Signed In Successfuly");
                    GoogleConnect.GetComponent<SpriteRenderer>().color = Color.white;
                    ConnectWord.GetComponent<SpriteRenderer>().enabled = false;
                    ConnectedWord.GetComponent<SpriteRenderer>().enabled = true;
                    LBScore = GetLeaderboardScore();
                }
                else
                {
                    Debug.Log("Failed To Sign In");
                    PlayerNameText.text = "Unknown User";
                    WatchTutorial.SetBool ("Rise", true);

                    PlayerName.SetBool ("Rise", true);
                    IsHostGameMenu = true;
                    Settings_Menu.SetBool("Rise", false);
                    Music_Slider.SetBool("Rise", false);
                    Effects_Slider.SetBool("Rise", false);
                    GoogleConnect.GetComponent<SpriteRenderer>().color = Color.red;
                    ConnectWord.GetComponent<SpriteRenderer>().enabled = true;
                    ConnectedWord.GetComponent<SpriteRenderer>().enabled = false;
                }
            });
            
            //Listener for the room search input field
            searchChanged.AddListener (search);
            // The listener is attached to searchChanged first and searchChanged is then set as
            // the whole event, so any listener already on the field is replaced.
            RoomSearch.onValueChanged = searchChanged;
        }
        
        //keeps the room search field text as it changes
        void search(string arg0)
        {
            RoomSearch.text = arg0;
        }
        
        //controls the audio pop on pressing
        void volumeChange(float arg0)
        {
            pop.Play ();
        }
        
        //maps a value into the given range
        float Normalize(float Variable, float Min, float Max)
        {	
            // Linear map from 0..Max onto Min..Max. With Min 1 and Max 2, an input of 0 gives 1, 1
            // gives 1.5 and 2 gives 2. Max must not be zero.
            Variable = Variable * ((Max - Min) / (Max)) + Min;
            return Variable;
        }
        
        //connect to google play button
        void GoogleButton()
        {
            //signs out if the user is already signed in
            if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated ()) 
            {
                GooglePlayGames.PlayGamesPlatform.Instance.SignOut ();
                GoogleConnect.GetComponent<SpriteRenderer>().color = Color.red;
                ConnectWord.GetComponent<SpriteRenderer>().enabled = true;
                ConnectedWord.GetComponent<SpriteRenderer>().enabled = false;
            }
            //otherwise it prompts the user with the authentication
            else
            {
                Social.localUser.Authenticate ((bool success) => {
                    if (success) 
                    {
                        Debug.Log ("Signed In Successfuly");
                        GoogleConnect.GetComponent<SpriteRenderer>().color = Color.white;
                        ConnectWord.GetComponent<SpriteRenderer>().enabled = false;
                        ConnectedWord.GetComponent<SpriteRenderer>().enabled = true;
                        LBScore = GetLeaderboardScore();
                    }
                    else
                    {
                        Debug.Log ("Failed To Sign In");
                    }
                });
            }
        }
        
        //gets the Leaderboard score and updates it
        string GetLeaderboardScore()
        {
            // Loads one top-score entry from the public all-time board. Only the player's own
            // score is read from the result.
            PlayGamesPlatform.Instance.LoadScores (TopScoresLBID, LeaderboardStart.TopScores, 1, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime,
                                                   (LeaderboardScoreData data) => 
                {
                // A player with no score gives no score at all, which is treated as 0 so it parses
                // below.
                LBScore = data.PlayerScore?.value.ToString();
                if (string.IsNullOrEmpty(LBScore)) 
                {
                    LBScore = "0";
                }
                Score.text = LBScore;
                
                //a user without a score who has not answered the tutorial question yet is prompted to watch the tutorial
                if (int.TryParse(LBScore, out intLBScore)) 
                {
                    // A zero score and an unanswered tutorial question raise the tutorial prompt.
                    // IsHostGameMenu is set so Start stays blocked until Yes or No is tapped.
                    if(intLBScore == 0 && !TutorialPlayed)
                    {
                        PlayerNameText.text = Social.localUser.userName;
                        IsHostGameMenu = true;
                        WatchTutorial.SetBool("Rise", true);
                        PlayerName.SetBool ("Rise", true);
                        Settings_Menu.SetBool("Rise", false);
                        Music_Slider.SetBool("Rise", false);
                        Effects_Slider.SetBool("Rise", false);
                    }
                    else
                    {
                        WatchTutorial.SetBool("Rise", false);
                        PlayerName.SetBool ("Rise", false);
                    }
                }
                else 
                {
                    WatchTutorial.SetBool("Rise", true);
                    PlayerName.SetBool ("Rise", true);
                    IsHostGameMenu = true;
                    Settings_Menu.SetBool("Rise", false);
                    Music_Slider.SetBool("Rise", false);
                    Effects_Slider.SetBool("Rise", false);
                    PlayerNameText.text = "Parsing Failed";
                }
            });
            // This returns LBScore as it stands when LoadScores returns. The callback writes
            // LBScore and the Score text again whenever it runs.
            return LBScore;
        }
        
        //function to scale the view as you swipe the sccroll bar left and right
        Vector3 ScaleScrollViewElement(Image element, float MaxScale, float MinScale, float NumberOfElements, float OrderInScroll)
        {
            float newScaleX = element.transform.localScale.x;
            float newScaleY = element.transform.localScale.y;
            // Maps the 1-based order onto 0..1 across the scrollbar. With 4 elements, orders 1, 2,
            // 3 and 4 sit at 0, 0.333, 0.667 and 1. NumberOfElements must be above 1 or this
            // divides by zero.
            float posX = (OrderInScroll - 1) / (NumberOfElements - 1);
            posX = Mathf.Clamp(posX, 0, 1);
            // Scale drops by 3 for each full scrollbar width away from this element's spot. With
            // MaxScale 1.7, element 2 (posX 0.333) and the scrollbar at 0, the scale is 1.7 - 3 *
            // 0.333 = 0.7. At the element's own spot it is the full 1.7.
            newScaleX = MaxScale - 3 * (Mathf.Abs(posX - PlayersScroll.value));
            newScaleY = MaxScale - 3 * (Mathf.Abs(posX - PlayersScroll.value));
            Vector3 newScale = new Vector3(newScaleX, newScaleY, 1);
            return newScale;
        }
        
        //same function as the ScaleScrollViewElement() slightly differs from its purpose
        //found this function crucial to make it in order to use on the rooms list
        Vector3 RoomScaleScrollView(GameObject element, float MaxScale, float MinScale, float NumberOfElements, float OrderInScroll)
        {
            float newScaleX = element.transform.localScale.x;
            float newScaleY = element.transform.localScale.y;
            // Same mapping as ScaleScrollViewElement. The caller skips this when there is only one
            // room, because the divisor would then be zero.
            float posX = (OrderInScroll - 1) / (NumberOfElements - 1);
            posX = Mathf.Clamp(posX, 0, 1);
            Debug.Log(posX);
            // Scales against RoomsScroll rather than PlayersScroll, which is the only difference
            // from ScaleScrollViewElement.
            newScaleX = MaxScale - 3 * (Mathf.Abs(posX - RoomsScroll.value));
            newScaleY = MaxScale - 3 * (Mathf.Abs(posX - RoomsScroll.value));
            Vector3 newScale = new Vector3(newScaleX, newScaleY, 1);
            return newScale;
        }
        
        //a very simple function scaling the 4 images of the number of players as they are scrolled with 
        //the scroll bar
        public void Scrolled()
        {
            TwoPlayers.transform.localScale = ScaleScrollViewElement(TwoPlayers, 1.7f, 1.0f, 4f, 1f);
            ThreePlayers.transform.localScale = ScaleScrollViewElement(ThreePlayers, 1.7f, 1.0f, 4f, 2f);
            FourPlayers.transform.localScale = ScaleScrollViewElement(FourPlayers, 1.64f, 1.0f, 4f, 3f);
            SixPlayers.transform.localScale = ScaleScrollViewElement(SixPlayers, 1.69f, 1.0f, 4f, 4f);
        }
        
        //This updates the waiting room so the players can see each other
        public void UpdateWaitingScreen()
        {
            Debug.Log("PlayerJoined");
            WaitingNumberOfPlayers.text = PhotonNetwork.room.PlayerCount + "/" + PhotonNetwork.room.MaxPlayers;
            // In a 2-player room the seats are red and green.
            if (PhotonNetwork.room.MaxPlayers == 2) 
            {
                if (PhotonNetwork.room.PlayerCount == 1) 
                {
                    RedHalo.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    GreenHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
                
                else 
                {
                    GreenHalo.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            // In a 3-player room the seats are red, blue and white.
            if (PhotonNetwork.room.MaxPlayers == 3) 
            {
                if (PhotonNetwork.room.PlayerCount == 1) 
                {
                    RedHalo.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    BlueHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    WhiteHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
                
                else if (PhotonNetwork.room.PlayerCount == 2) 
                {
                    BlueHalo.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    WhiteHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
                else if (PhotonNetwork.room.PlayerCount == 3) 
                {
                    WhiteHalo.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            
            // In a 4-player room the first seat is blue, then yellow, black and white.
            if (PhotonNetwork.room.MaxPlayers == 4) 
            {
                if (PhotonNetwork.room.PlayerCount == 1) 
                {
                    BlueHalo.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    YellowHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    BlackHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    WhiteHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
                else if (PhotonNetwork.room.PlayerCount == 2) 
                {
                    YellowHalo.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    BlackHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    WhiteHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
                else if (PhotonNetwork.room.PlayerCount == 3) 
                {
                    BlackHalo.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    WhiteHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
                else if (PhotonNetwork.room.PlayerCount == 4) 
                {
                    WhiteHalo.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            
            // In a 6-player room the seats are red, green, blue, yellow, black and white.
            if (PhotonNetwork.room.MaxPlayers == 6) 
            {
                if (PhotonNetwork.room.PlayerCount == 1) 
                {
                    RedHalo.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    GreenHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    BlueHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    YellowHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    BlackHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    WhiteHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
                else if (PhotonNetwork.room.PlayerCount == 2) 
                {
                    GreenHalo.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    BlueHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    YellowHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    BlackHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    WhiteHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
                else if (PhotonNetwork.room.PlayerCount == 3) 
                {
                    BlueHalo.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    YellowHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    BlackHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    WhiteHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
                else if (PhotonNetwork.room.PlayerCount == 4) 
                {
                    YellowHalo.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    BlackHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    WhiteHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
                else if (PhotonNetwork.room.PlayerCount == 5) 
                {
                    BlackHalo.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    WhiteHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
                else if (PhotonNetwork.room.PlayerCount == 6) 
                {
                    WhiteHalo.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                }
            }
        }
        
        //Updates the waiting room when another player joins
        public void OnPhotonPlayerConnected()
        {
            UpdateWaitingScreen ();
        }
        
        //Leaves the waiting room when another player leaves
        public void OnPhotonPlayerDisconnected()
        {
            // Leaving triggers OnLeftRoom, which resets the boards and halos and disconnects.
            PhotonNetwork.LeaveRoom ();
        }
        
        //Used to detect disconnecting from photon
        public void OnDisconnectedFromPhoton ()
        {
            // While this is true, Update calls ConnectUsingSettings every frame.
            Disconnected = true;
            Debug.Log("Disconnected");
            // The camera is moved to the view at x -25 while the connection is lost.
            // OnConnectedToPhoton moves it back to x 0.
            Camera.main.transform.position = new Vector3(-25,0,-14.07f);
            PhotonNetwork.ReconnectAndRejoin();
        }
        
        //Detect if we are connected back to photon
        public void OnConnectedToPhoton ()
        {
            Debug.Log("connected");
            Disconnected = false;
            Camera.main.transform.position = new Vector3(0,0,-14.07f);
        }
        
        //if we left the room, simply disconnect to photon
        //show all images as disabled
        //returns to the main menu
        public void OnLeftRoom()
        {
            Camera.main.transform.position = new Vector3(0,0,-14.07f);
            // The waiting room is torn down here. Every board and halo is hidden so the next room
            // starts from a blank screen.
            PhotonNetwork.Disconnect ();
            TwoPlayerBoard.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            ThreePlayerBoard.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            FourPlayerBoard.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            SixPlayerBoard.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            
            RedHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            GreenHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            BlueHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            YellowHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            BlackHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            WhiteHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
        
        void Update()
        {
            //Reconnects to photon if the client got disconnected
            if (Disconnected) 
            {
                Debug.Log("Connecting");
                PhotonNetwork.ConnectUsingSettings ("0.0.2");
            }
            
            //Getting the values of the sliders
            EffectVolume = EffectsSlider.value;
            MusicVolume = MusicSlider.value;
            
            //checks if a touch has ended and handles what was touched
            if (Input.touchCount > 0) {
                // Acts when the first touch lifts, so one tap gives one raycast.
                if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                    //Getting the screen point and manipulating what we have to in the mainfunc
                    ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
                    mainfunc(ray);
                }
            }
            
            //once the room we joined is full, loads the game scene
            if (PhotonNetwork.connected && !PhotonNetwork.connecting && PhotonNetwork.inRoom && (PhotonNetwork.room.PlayerCount == PhotonNetwork.room.MaxPlayers) && enable) {
                SceneManager.LoadScene("Chinese Checkers");
            }
        }
        
        //when pressed in the scene everything comes in action
        void mainfunc(Ray ray)
        {
            //ray tracing I try my best not to touch
            if (Physics.Raycast(ray, out hit)) { // ray ends at hit.point
                Debug.Log(hit.collider.name);
                pop.volume = EffectVolume;
                pop.Play();
                
                if(hit.collider != null && hit.collider.name == "Refresh")
                {
                    RefreshList();
                }
                if (hit.collider != null && hit.collider.name == "Random")
                {
                    PhotonNetwork.JoinRandomRoom();
                }

                //if no is pressed, the user gets back to the main menu
                if (hit.collider != null && hit.collider.name == "No")
                {
                    // Marks the prompt as answered, so GetLeaderboardScore will not raise it again
                    // this session. Clearing IsHostGameMenu lets Start work again.
                    TutorialPlayed = true;
                    IsHostGameMenu = false;
                    WatchTutorial.SetBool("Rise", false);
                    PlayerName.SetBool("Rise", false);
                }

                //else yes and load the tutorial and never ask the question again
                if (hit.collider != null && hit.collider.name == "Yes")
                {
                    TutorialPlayed = true;
                    SceneManager.LoadScene("Tutorial");
                }

                //opens the main menu when start is pressed
                if (hit.collider != null && hit.collider.name == "Start" && !IsHostGameMenu)
                {
                    Debug.Log("Start");
                    PlayerPrefs.DeleteAll();
                    Menu.SetBool("Rise", true);
                    EnableButtons = true;
                    started = true;
                }
            
                else if(hit.collider != null && hit.collider.name == "Join" && EnableButtons)
                {
                    // Moves to the room list view at x 20. The view still opens without a
                    // connection, but with an error line shown.
                    Camera.main.transform.position = new Vector3(20,0,-14.07f);
                    if (!PhotonNetwork.connected) 
                    {
                        JoinErrorMessage.text = "please make sure you are connected";
                    }
                    IsJoinMenu = true;
                }
                else if (hit.collider != null && hit.collider.name == "Settings" && EnableButtons)
                {
                    Settings_Menu.SetBool("Rise", true);
                    Music_Slider.SetBool("Rise",true);
                    Effects_Slider.SetBool("Rise", true);
                    IsHostGameMenu = true;
                    
                }
                else if (hit.collider != null && hit.collider.name == "BackButton Music Settings")
                {
                    Settings_Menu.SetBool("Rise", false);
                    Music_Slider.SetBool("Rise",false);
                    Effects_Slider.SetBool("Rise", false);
                    IsHostGameMenu = false;
                }
                else if (hit.collider != null && hit.collider.name == "Host" && EnableButtons)
                {
                    Host_Game_Options.SetBool("Rise", true);
                    IsHostGameMenu = true;
                }
                else if (hit.collider != null && hit.collider.name == "coming soon")
                {
                    ComingSoon.SetBool("Rise", false);
                }
                else if (hit.collider != null && hit.collider.name == "Google Connect")
                {
                    GoogleButton();
                }
            
                else if(hit.collider != null && hit.collider.name == "Score" && EnableButtons)
                {
                    PlayerPrefs.DeleteAll();
                    Score_Menu.SetBool("Rise", true);
                    Score_Text.SetBool("Rise", true);
                    IsHostGameMenu = true;
                    Menu.SetBool("Rise", false);
                    // With no Play Games sign-in, a smaller font is used for the longer message.
                    //check if connected to play games then updates the user's score
                    if(GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
                    {
                        Score.fontSize = 14;
                        Score.text = GetLeaderboardScore();
                    }
                    //if not connected it says "connect to google play"
                    else
                    {
                        Score.fontSize = 5;
                        Score.text = "connect to google play";
                    }
                }
            
                else if(hit.collider != null && hit.collider.tag == "Cancel")
                {
                    PhotonNetwork.LeaveRoom();
                    Camera.main.transform.position = new Vector3(0,0,-14.07f);
                    TwoPlayerBoard.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    ThreePlayerBoard.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    FourPlayerBoard.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    SixPlayerBoard.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    
                    RedHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    GreenHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    BlueHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    YellowHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    BlackHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    WhiteHalo.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
            
                else if(hit.collider != null && hit.collider.name == "Number of Players Options")
                {
                    Host_Game_Options.SetBool("Rise", false);
                    IsHostGameMenu = false;
                }
                else if (hit.collider != null && hit.collider.name == "Scores Menu")
                {
                    Score_Menu.SetBool ("Rise", false);
                    Score_Text.SetBool ("Rise", false);
                    IsHostGameMenu = false;
                }

                else if (hit.collider != null && hit.collider.name == "BackButton (2)")
                {
                    Camera.main.transform.position = new Vector3(0,0,-14.07f);
                }
                else if(hit.collider != null && hit.collider.name == "Quit" && EnableButtons)
                {
                    Application.Quit();
                }
                else if(hit.collider != null && hit.collider.name == "Tutorial" && EnableButtons)
                {
                    SceneManager.LoadScene("Tutorial");
                }
                else if(hit.collider != null && hit.collider.name.Length > 6)
                {
                    // Room buttons are named Button_RoomName, so field 1 after the split is the
                    // room name to join.
                    if (hit.collider.name.Substring(0, 6) == "Button" && PhotonNetwork.insideLobby) 
                    {
                        PhotonNetwork.JoinRoom (hit.collider.name.Split ('_') [1]);
                    }
                }
            
                else if(hit.collider != null && hit.collider.tag == "Refresh")
                {
                    RefreshList ();
                }
                else if(hit.collider != null && hit.collider.name == "Store" && EnableButtons)
                {
                    ComingSoon.SetBool("Rise", true);
                }
            
                else if (hit.collider != null && hit.collider.tag == "Search")
                {
                }

                //if leaderboard is clicked we use the Play Games Platform to show UI for the scores
                if(hit.collider != null && hit.collider.name == "Leaderboard")
                {
                    Debug.Log ("Leader");
                    PlayGamesPlatform.Instance.ShowLeaderboardUI (TopScoresLBID);
                }

                //Opens the url to rate us if the rate us button was clliked
                if (hit.collider != null && hit.collider.name == "Rate us") 
                {
                    Application.OpenURL ("https://play.google.com/store/apps/details?id=com.VelleLor.ChineseCheckers");
                }
                //hides the main menu and disables its buttons when one of them was pressed
                if(hit.collider != null && (new List<string>{ "Host", "Join", "Quit", "Settings", "Store", "Score" }.Contains(hit.collider.name)) )
                {
                    Menu.SetBool("Rise", false);
                    EnableButtons = false;
                }
            
                //Rooms are spawned as Room_(NumberOfPlayers)P_RoomName_Order
                if (hit.collider != null && hit.collider.name.Length >= 4 && hit.collider.name.Substring(0, 4) == "Room")
                {
                    // Field 1 is the player count such as 4P, the last field the order in the
                    // list, and the fields between them the room name, which may hold '_'.
                    RoomNameString = string.Join ("_", hit.collider.name.Split ('_'), 2, hit.collider.name.Split ('_').Length - 3);
                    NumberofPlayers = hit.collider.name.Split ('_')[1];
                    Order = hit.collider.name.Split ('_')[hit.collider.name.Split ('_').Length - 1];
                    foreach (GameObject Halos in ActiveHalos)
                    {
                        // Halo names are "Halo" followed by the order.
                        Debug.Log(Halos.name.Substring(4));
                        // Only the tapped entry's halo is shown and its room is remembered. A
                        // later tap on JoinButton joins the remembered room.
                        if(Order == Halos.name.Substring(4))
                        {
                            Halos.GetComponent<Image>().enabled = true;
                            RoomToJoin = RoomNameString;
                        }
                        else
                        {
                            Halos.GetComponent<Image>().enabled = false;
                        }	
                    }
                }
            
                //trying to join the room with the room name
                else if (hit.collider != null && hit.collider.name == "JoinButton")
                {
                    Debug.Log (RoomToJoin);
                    // Empty until a room entry has been tapped. Joining is also only tried from
                    // inside the lobby.
                    if (!string.IsNullOrEmpty (RoomToJoin)) 
                    {
                        if (PhotonNetwork.insideLobby)
                        {
                            PhotonNetwork.JoinRoom (RoomToJoin);
                        }
                    }
                    else
                    {
                        JoinErrorMessage.text = "Please Select A Room";
                    }
                }
            }
        }
        
        //waiting a while
        public IEnumerator Wait(float delayInSecs)
        {
            yield return new WaitForSeconds(delayInSecs);
            
        }
        
        //enables to reconnect if the user got disconnected from the server
        public void OnDisconnectedFromMasterServer(NetworkDisconnection info)
        {
            
            PhotonNetwork.Reconnect ();
        }
        
        public void OnDisconnectedFromServer(NetworkDisconnection info)
        {
            
            PhotonNetwork.Reconnect ();	
        }
        
        //Refreshing the list of rooms and checking conditions to prevent null exception erros and accesing unwanted rooms to spawn
        void RefreshList()
        {
            //clears all the existing rooms
            RemoveRooms();
        
            // Orders start at 1 to match the 1-based mapping in the scroll scaling.
            int i = 1;
            //the room list is only available inside a lobby
            if (PhotonNetwork.insideLobby) 
            {
                //foreach open room that is not full spawn a copy of the room in the menu, get its attributes and set its order in the scroll view
                foreach (RoomInfo room in PhotonNetwork.GetRoomList()) 
                {
                    // Only rooms that are open and not full are listed. i counts listed rooms
                    // only, so the orders have no gaps.
                    if(room.IsOpen && room.PlayerCount != room.MaxPlayers) 
                    {
                        SpawnRoomsPlayers (room.MaxPlayers - 2, new Vector3 (20, -.5f, 0), i, room.Name);
                        // The lookup name is built the same way SpawnRoomsPlayers builds it, so
                        // the entry just spawned is the one meant.
                        Room = GameObject.Find ("Room_" + room.MaxPlayers + "P_" + RoomName + "_" + i.ToString ());
                        // The new entry's child is still called RoomNames at this point. It is
                        // renamed with the order straight away so that the next Find in the loop
                        // cannot hit it again and picks up the next spawned copy instead.
                        RoomName = GameObject.Find ("RoomNames").gameObject;
                        RoomName.name = "RoomNames" + i.ToString ();
                        // Same find-then-rename order as the room name, so each Player Count label
                        // belongs to exactly one entry.
                        PlayerCount = GameObject.Find ("Player Count").gameObject;
                        PlayerCount.name = "Player Count" + i.ToString ();
                        // Same find-then-rename order as the room name. The new name "Halo" plus
                        // the order is what the Room tap handler reads back.
                        Halo = GameObject.Find ("Halo").gameObject;
                        Halo.name = "Halo" + i.ToString ();
                        // Kept so the Room tap handler can switch the halos, and so RemoveRooms
                        // can destroy them on the next refresh.
                        ActiveHalos.Add (Halo);
                        RoomName.GetComponent<Text> ().text = room.Name;
                        PlayerCount.GetComponent<Text> ().text = room.PlayerCount + "/" + room.MaxPlayers;
                        i++;
                    }
                }
            }
        }
        
        //now a short fnction that needed much more logic
        //allow the room entries to follow their mover in the scroll view as it scrolls
        //according to which order they are at
        public void RoomScrolled()
        {
            float i = 1;
            foreach (RoomInfo room in PhotonNetwork.GetRoomList()) {
                // Only the rooms RefreshList lists are numbered.
                if (!room.IsOpen || room.PlayerCount == room.MaxPlayers) continue;
                // Must match the naming in SpawnRoomsPlayers or Find returns null and the entry is
                // left unscaled.
                string find = "Room_" + room.MaxPlayers + "P_" + room.Name + "_" + i.ToString ();
                Debug.Log (find);
                Room = GameObject.Find (find);
                // A single room is skipped because RoomScaleScrollView would divide by
                // NumberOfElements - 1, which is zero.
                if (Room != null && ActiveHalos.Count != 1) 
                {
                    Room.transform.localScale = RoomScaleScrollView (Room, 4, 4, ActiveHalos.Count, i);
                }
                i++;
            }
        }
        
        //used to update the refresh list as the rooms come in and check if its open and has enough space to take another player
        public void OnReceivedRoomListUpdate()
        {
            if (!PhotonNetwork.connected) 
            {
                // With no connection, a reconnect and lobby join are requested before the list is
                // rebuilt.
                PhotonNetwork.Reconnect ();
                PhotonNetwork.JoinLobby ();
            }
            RefreshList ();
        }
        
        //On joining the room we save the number of players and our order for the game scene
        //and show the board of the room in the waiting screen
        public void OnJoinedRoom()
        {
            // Saved so the game scene can read the board size after the scene load.
            PlayerPrefs.SetInt ("NumberofPlayers", PhotonNetwork.room.MaxPlayers);
            // The master client takes order 0. Anyone else takes the order that matches their
            // arrival, so the second player in gets 1.
            if (PhotonNetwork.isMasterClient) {
                Myorder = 0;
            } else {
                Myorder = PhotonNetwork.room.PlayerCount - 1;
            }
            PlayerPrefs.SetInt ("Myorder", Myorder);
            enable = true;
            WaitingRoomName.text = PhotonNetwork.room.Name;
            WaitingNumberOfPlayers.text = PhotonNetwork.room.PlayerCount + "/" + PhotonNetwork.room.MaxPlayers;
            // Only the board for this room size is shown, together with the first seat's halo.
            // That halo is blue for 4 players and red for the others, the same colours
            // UpdateWaitingScreen uses.
            switch (PhotonNetwork.room.MaxPlayers) {
            case 2:
                TwoPlayerBoard.GetComponent<SpriteRenderer> ().enabled = true;
                ThreePlayerBoard.GetComponent<SpriteRenderer> ().enabled = false;
                FourPlayerBoard.GetComponent<SpriteRenderer> ().enabled = false;
                SixPlayerBoard.GetComponent<SpriteRenderer> ().enabled = false;
                RedHalo.GetComponent<SpriteRenderer> ().enabled = true;
                break;
            case 3:
                TwoPlayerBoard.GetComponent<SpriteRenderer> ().enabled = false;
                ThreePlayerBoard.GetComponent<SpriteRenderer> ().enabled = true;
                FourPlayerBoard.GetComponent<SpriteRenderer> ().enabled = false;
                SixPlayerBoard.GetComponent<SpriteRenderer> ().enabled = false;
                RedHalo.GetComponent<SpriteRenderer> ().enabled = true;
                break;
            case 4:
                TwoPlayerBoard.GetComponent<SpriteRenderer> ().enabled = false;
                ThreePlayerBoard.GetComponent<SpriteRenderer> ().enabled = false;
                FourPlayerBoard.GetComponent<SpriteRenderer> ().enabled = true;
                SixPlayerBoard.GetComponent<SpriteRenderer> ().enabled = false;
                BlueHalo.GetComponent<SpriteRenderer> ().enabled = true;
                break;
            case 6:
                TwoPlayerBoard.GetComponent<SpriteRenderer> ().enabled = false;
                ThreePlayerBoard.GetComponent<SpriteRenderer> ().enabled = false;
                FourPlayerBoard.GetComponent<SpriteRenderer> ().enabled = false;
                SixPlayerBoard.GetComponent<SpriteRenderer> ().enabled = true;
                RedHalo.GetComponent<SpriteRenderer> ().enabled = true;
                break;
            }
            
            // Moves the view to the waiting screen at x 10. The main menu is at 0 and the room
            // list at 20.
            Camera.main.transform.position = new Vector3 (10, 0, -14.07f);
        }
        
        //just in case we need spawning buttons, would have saved us some time should i thought about it before cuz of this reason
        void SpawnRoomButtons(string RoomName, Vector3 position)
        {
            GameObject ButtonGO = Instantiate (ButtonPrefab, position, Quaternion.identity);
            ButtonGO.transform.SetParent (transform);
            ButtonGO.gameObject.name = "Button_" + RoomName;
            ButtonGO.transform.parent = RoomNames.transform;
            ButtonsList.Add (ButtonGO);
        }
        
        /// <summary>
        /// Destroys every spawned room button and empties the list, so a following SpawnRoomButtons
        /// starts a fresh list.
        /// </summary>
        void RemoveButtons()
        {
            foreach (GameObject Buttons in ButtonsList) 
            {
                Destroy (Buttons);
            }
            ButtonsList.Clear ();
        }
        
        //used to spawn the rooms, chosing the index of the game object in our array, chosing order, and assigning it into the content gameobject
        //the content game ojbect is responsible for the scroll view scrolling a lot of elements
        void SpawnRoomsPlayers(int index, Vector3 position, int Order, string RoomName)
        {
            //so 4 refers to the object that says 4/4, but in fact there only are 2 "4th players", but we want 6P to say
            //6/6 thats just how my logic worked
            if (index == 4)
            {
                index = 3;
            }
            GameObject RoomGO = Instantiate (RoomsPlayersPrefabs[index], position, Quaternion.identity);
            //resetting the index for the next function call
            if (index == 3)
            {
                index = 4;
            }
            // Names come out as Room_6P_MyRoom_3 for a 6-player room listed third. mainfunc splits
            // this on '_' to read the fields back.
            RoomGO.gameObject.name = "Room_" + (index + 2).ToString () + "P_" + RoomName + "_" + Order.ToString ();
            // Parenting under Content1 is what lets the scroll view move the entries. Scale is set
            // after parenting so it is the local scale inside the content.
            RoomGO.transform.SetParent (GameObject.Find ("Content1").transform);
            RoomGO.transform.localScale = new Vector3 (4, 4, 1);
            ActiveRoomsPlayers.Add (RoomGO);
        }
        
        //another method to spawn rooms
        void SpawnGO(string Name)
        {
            GameObject GO = new GameObject ();
            GO.gameObject.name = Name;
            tmpRoomsGO.Add (GO);
        }
        
        //removing the shown rooms in the lobby
        void RemoveRooms()
        {
            // Entries and halos are destroyed before a refresh, so the old RoomNames, Player Count
            // and Halo children cannot be found by name again.
            foreach (GameObject GO in ActiveRoomsPlayers) 
            {
                Destroy (GO);
            }
            ActiveRoomsPlayers.Clear ();
            foreach (GameObject Halos in ActiveHalos)
            {
                Destroy (Halos);
            }
            ActiveHalos.Clear ();
        }
        
        //removing the list of game objects
        void RemoveGOs()
        {
            foreach (GameObject tmpGO in tmpRoomsGO) 
            {
                // Destroyed at once rather than at the end of the frame, so the names are gone
                // before the list is cleared.
                DestroyImmediate (tmpGO);
            }
            tmpRoomsGO.Clear ();
        }
    }
}
