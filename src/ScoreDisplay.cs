/*
 * Shows GameData's score: jumps to it on start, and animates to it when UpdateScore is called.
 */
using UnityEngine;

public class ScoreDisplay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.Find("Value").GetComponent<ValueAnimator>().SetValueImmediate(GameData.GetScore());
	}
	
	public void UpdateScore () {     
		transform.Find("Value").GetComponent<ValueAnimator>().SetValue(GameData.GetScore());
	}
}
