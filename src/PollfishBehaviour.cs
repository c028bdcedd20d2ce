/*
 * Keeps one persistent object that, on Android only, registers itself by name for survey events
 * and initialises the survey library. The callback methods track in a static flag whether a survey
 * is available, and grant GameData.SurveyReward when a survey is completed.
 */
using UnityEngine;

public class PollfishBehaviour : MonoBehaviour {

	static GameObject _instance = null;

	private static bool _isSurveyAvailable;

	void Awake() {
		if (_instance == null) {
			_instance = gameObject;
			DontDestroyOnLoad(gameObject);
		} else {
			DestroyImmediate(gameObject);
		}
	}

	void Start() {		
		if (Application.platform == RuntimePlatform.Android) {
			Pollfish.SetEventObjectPollfish(gameObject.name);
			Pollfish.PollfishInitFunction(0, 20, "YOUR_POLLFISH_API_KEY", false, true);
		}
	}
	
	public void surveyReceived(string playfulSurveyAndSurveyPrice) {
		Pollfish.HidePollfish();

		_isSurveyAvailable = true;
	}

	public void surveyNotAvailable() {
		_isSurveyAvailable = false;
	}

	public void surveyCompleted(string playfulSurveyAndSurveyPrice) {
		_isSurveyAvailable = false;

		GameData.RechargeCurrencyValue(GameData.SurveyReward);
	}

	public static bool IsSurveyAvailable() {
		return _isSurveyAvailable;
	}
}
