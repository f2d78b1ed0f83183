using UnityEngine;
/// <summary>
/// The glow under the picked marble. While EnableGlow is set, its texture scrolls a little each
/// frame; otherwise it stands still.
/// </summary>
public class UV : MonoBehaviour {
	public static bool EnableGlow;
	Renderer rend;

	void Start() {
		rend = GetComponent<Renderer>();
	}

	void Update() {
		if (EnableGlow) {
			Vector2 offset = rend.material.mainTextureOffset;
			rend.material.mainTextureOffset = new Vector2(offset.x + 0.5f * Time.deltaTime, offset.y);
		}
	}
}
