/*
 * Plays two intro clips back to back, then loads the main menu. Start prepares both players and
 * plays the first. Once the first has ended, Update moves the camera, plays the second on the
 * CCLogo-tagged object's player, and switches scenes when that one ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class DH_Logo : MonoBehaviour {

    public UnityEngine.Video.VideoClip LORDELIX;
    public UnityEngine.Video.VideoClip CC;
    UnityEngine.Video.VideoPlayer videoPlayer;
    UnityEngine.Video.VideoPlayer videoPlayer2;
    private GameObject CC1;
    /// <summary>
    /// Stays true until the second clip is started, so the camera move and Play happen only once.
    /// </summary>
    bool DHdone = true;
    bool DHstarted = false;
    bool CCstarted = false;
    void Start()
    {
        CC1 = GameObject.FindWithTag("CCLogo");
        videoPlayer = this.gameObject.GetComponent<UnityEngine.Video.VideoPlayer>();
        videoPlayer2 = CC1.GetComponent<UnityEngine.Video.VideoPlayer>();


        videoPlayer.clip = LORDELIX;
        videoPlayer2.clip = CC;

        videoPlayer.Prepare();
        videoPlayer2.Prepare();
        videoPlayer.Play();
    }
    void Update()
    {
        // A clip starts some frames after it is prepared, so each counts as ended only once it
        // has played.
        DHstarted |= videoPlayer.isPlaying;
        if (DHstarted && !videoPlayer.isPlaying)
        {
            if (DHdone)
            {
                DHdone = false;
                Camera.main.transform.position = new Vector3(6.74F, 0.13F, -10F);
                videoPlayer2.Play();
            }
            // Same delay guard as above, applied to the second clip.
            CCstarted |= videoPlayer2.isPlaying;
            if (CCstarted && !videoPlayer2.isPlaying)
                SceneManager.LoadScene("Main Menu");
        }
    }
}
