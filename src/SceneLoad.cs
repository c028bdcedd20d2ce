/*
 * On scene start, reports the scene change and sets the canvas scaler's width/height match to suit
 * the screen shape. It also reports when the app quits.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneLoad: MonoBehaviour {

	private void Start() {
		Analytics.TrackSceneChange();

		FixAspectRatio();
	}

	public void FixAspectRatio() {
		var minAspectRatio = 1.0f / 2.0f;
		var maxAspectRatio = 2.0f;

		var canvas = GameObject.Find("/Canvas");
		if (canvas != null) {
			var aspectRatio = (float)Screen.width / Screen.height;
			float matchWidthOrHeight;
			if (aspectRatio <= minAspectRatio) {
				matchWidthOrHeight = 0f;
			} else if (aspectRatio >= maxAspectRatio) {
				matchWidthOrHeight = 0.9f;
			} else {
				// Lerp clamps t to 1. So 1080x1920 (0.5625) gives 0.056, a square screen gives
				// 0.45, and ratios of 1.5 and above give 0.9.
				matchWidthOrHeight = Mathf.Lerp(0f, 0.9f, (aspectRatio - minAspectRatio));
			}

			canvas.GetComponent<CanvasScaler>().matchWidthOrHeight = matchWidthOrHeight;
		}
	}

	private void OnApplicationQuit() {
		Analytics.TrackQuit();
	}
}
