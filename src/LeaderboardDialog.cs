/*
 * Component with empty Start and Update; it adds no behaviour of its own.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LeaderboardDialog : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
