/*
 * Runs a room-creation menu over Photon. It connects at start and turns each finished touch into a
 * raycast, then acts on the name of the collider hit: picking a player count, creating a room, or
 * moving the camera. The chosen count is held in the static NumberofPlayers and becomes the room's
 * size limit. Once the joined room is full, Update loads the game scene a single time, guarded by
 * load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Connection : Photon.PunBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance and survives scene loads. Zero means no count has
    /// been picked, and Create refuses while it stays zero.
    /// </summary>
    public static byte NumberofPlayers = 0;
    public Toggle Visabilty;
    public string UserId;
    public Text ErrorMessage;
    public InputField RoomName;
    private Ray ray;
    private RaycastHit hit;
    private GameObject P2;
    private GameObject P3;
    private GameObject P4;
    private GameObject P6;    

    public Image TwoPlayersHalo;
    public Image ThreePlayersHalo;
    public Image FourPlayersHalo;
    public Image SixPlayersHalo;


    /// <summary>
    /// Cleared on the first load, so the full-room check in Update cannot reload the scene on later
    /// frames while the room stays full.
    /// </summary>
    public bool load = true;

    /// <summary>
    /// Assigned to RoomName as its whole change event in Start, so SubmitName is the only listener
    /// left on the field.
    /// </summary>
    InputField.OnChangeEvent nameChanged = new InputField.OnChangeEvent();
   
    // Use this for initialization
    void Start()
    {
        // Photon keeps clients with different game version strings apart, so only builds sending
        // this same string see each other's rooms.
        PhotonNetwork.ConnectUsingSettings("0.0.2");
        PhotonNetwork.autoJoinLobby = true;
        ErrorMessage.text = " ";

        nameChanged.AddListener(SubmitName);
        RoomName.onValueChanged = nameChanged;

        // Wipes every saved preference each time this menu starts.
        PlayerPrefs.DeleteAll();

        P2 = GameObject.FindWithTag("2P");
        P3 = GameObject.FindWithTag("3P");
        P4 = GameObject.FindWithTag("4P");
        P6 = GameObject.FindWithTag("6P");
    }

    private void SubmitName(string arg0)
    {
        RoomName.text = arg0;
    }


    /// <summary>
    /// Joining the lobby is what fills the room list that the duplicate-name check in mainfunc
    /// reads.
    /// </summary>
    public override void OnConnectedToPhoton()
    {
        PhotonNetwork.JoinLobby();
    }
    void mainfunc(Ray ray)
    {
        // Only the first collider along the ray is used; a ray that hits nothing does nothing.
        if (Physics.Raycast(ray, out hit))
        {


            // Branches compare exact object names, so renaming a scene object silently stops its
            // branch. Each count branch shows only its own halo: tapping "4P" enables
            // FourPlayersHalo, hides the other three and sets the count to 4.
            if (hit.collider != null && hit.collider.name == "2P")
            {
                NumberofPlayers = 2;
                TwoPlayersHalo.GetComponent<Image>().enabled = true;
                ThreePlayersHalo.GetComponent<Image>().enabled = false;
                FourPlayersHalo.GetComponent<Image>().enabled = false;
                SixPlayersHalo.GetComponent<Image>().enabled = false;
                Debug.Log("2P");
            }
            else if (hit.collider != null && hit.collider.name == "3P")
            {
                TwoPlayersHalo.GetComponent<Image>().enabled = false;
                ThreePlayersHalo.GetComponent<Image>().enabled = true;
                FourPlayersHalo.GetComponent<Image>().enabled = false;
                SixPlayersHalo.GetComponent<Image>().enabled = false;
                NumberofPlayers = 3;
            }
            else if (hit.collider != null && hit.collider.name == "4P")
            {
                TwoPlayersHalo.GetComponent<Image>().enabled = false;
                ThreePlayersHalo.GetComponent<Image>().enabled = false;
                FourPlayersHalo.GetComponent<Image>().enabled = true;
                SixPlayersHalo.GetComponent<Image>().enabled = false;
                NumberofPlayers = 4;
            }
            else if (hit.collider != null && hit.collider.name == "6P")
            {
                TwoPlayersHalo.GetComponent<Image>().enabled = false;
                ThreePlayersHalo.GetComponent<Image>().enabled = false;
                FourPlayersHalo.GetComponent<Image>().enabled = false;
                SixPlayersHalo.GetComponent<Image>().enabled = true;
                NumberofPlayers = 6;
            }
            else if (hit.collider != null && hit.collider.name == "Create" && PhotonNetwork.connected)
            {
                if (PhotonNetwork.insideLobby)
                {
                    // Checks run in order and the first failure sets the message: a 16-character
                    // name fails here while 15 passes, then empty text, then an unset count.
                    if (RoomName.text.Length > 15)
                    {
                        ErrorMessage.text = "name must be less than 15 character ";
                    }
                    else if (string.IsNullOrEmpty(RoomName.text))
                    {
                        ErrorMessage.text = "Please Enter a valid room name ";
                    }
                    else if (NumberofPlayers == 0)
                    {
                        ErrorMessage.text = "Please Choose The Number of players ";
                    }
                    else {
                        // The camera moves before the duplicate-name check, so it moves even when
                        // the name turns out to be taken.
                        Camera.main.transform.position = new Vector3(10F, 0F, -14.07F);
                        if (PhotonNetwork.insideLobby)
                        {
                            Debug.Log("Room Name: " + RoomName.text);
                            Debug.Log("Visabilty: " + Visabilty.isOn);
                            // The match is exact and case-sensitive against the lobby's current
                            // listing, so "Room" and "room" count as different names.
                            foreach (var i in PhotonNetwork.GetRoomList())
                            {
                                if (i.Name == RoomName.text)
                                {
                                    ErrorMessage.text = "This name is already taken!";
                                    return;
                                }
                            }

                            // PlayerTtl is in milliseconds, so a dropped player's slot is held for
                            // ten seconds.
                            PhotonNetwork.CreateRoom(RoomName.text,
                                                new RoomOptions()
                                                {
                                                    MaxPlayers = NumberofPlayers,
                                                    IsVisible = Visabilty.isOn,
                                                    PlayerTtl = 10000
                                                },
                                                TypedLobby.Default);
                        }
                    }
                }
                else
                {
                    // Connected but not yet inside the lobby, so nothing is created.
                    ErrorMessage.text = "Waiting";
                }

            }
            else if (hit.collider != null && hit.collider.name == "BackButton (1)")
            {
                Camera.main.transform.position = new Vector3(0F, 0F, -14.07F);
            }
            else if (hit.collider != null && hit.collider.tag == "Create_Room")
            {
                // Reached only when no earlier branch matched, for example tapping Create while
                // not connected if that object carries this tag.
                ErrorMessage.text = "Make Sure you are connected";
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Acts only when the first touch is released, so one tap fires once instead of on
            // every frame it is held.
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
                mainfunc(ray);
            }
        }
		// Each client checks this for itself: with MaxPlayers 4, every client in the room loads
		// the game when the fourth player joins.
		if (PhotonNetwork.connected && PhotonNetwork.inRoom && PhotonNetwork.room.PlayerCount == PhotonNetwork.room.MaxPlayers && load)
        {
            load = false;
            SceneManager.LoadScene("Chinese Checkers");
        }
    }
}
