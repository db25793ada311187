/*
 * Draws a full-screen texture in OnGUI, tinted white with an alpha taken from _progress. Awake
 * sets that alpha to 1, so the texture covers the screen opaquely.
 */
using UnityEngine;

public class KCameraBlink : MonoBehaviour {
	enum _state {
		start,
		continued,
		end
	}

	public Texture blinkTexture;

	public float startDuration = 0.3f;
	public float continueDuration = 3f;
	public float endDuration = 1f;

	// 纹理的放缩系数，经验值：每多一个毛刺就加 0.3
	public float textureScale = 2f;

	_state currentState;
	float _progress;
	float _TS;

	// Use this for initialization
	void Awake () {
		currentState = _state.start;
		// _progress is both the alpha and the draw switch: OnGUI skips drawing only when it is
		// exactly 0.
		_progress = 1;

		// 根据毛刺个数调整生成的纹理
		_TS = 1 + textureScale * 10;
	}

	void OnGUI () {
		// draw the texture if the alpha value is above 0
		if(_progress != 0) {
			GUI.color = new Color(1,1,1,_progress);
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), blinkTexture);
		}
	}
}
