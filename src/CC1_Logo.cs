/*
 * Attaches a new VideoPlayer to this object at start, loaded with the CC clip but not playing
 * until something calls Play.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class CC1_Logo : MonoBehaviour {
	public bool DHdone;
	public UnityEngine.Video.VideoClip CC;
	UnityEngine.Video.VideoPlayer videoPlayer;
	private void Start() {
        
        videoPlayer = this.gameObject.AddComponent<UnityEngine.Video.VideoPlayer>();

        videoPlayer.clip = CC;

        videoPlayer.playOnAwake = false;
        
	}


	void Update(){
		if (DHdone) {
            
		}
	}
}
