/*
 * Fills a scroll view with leaderboard rows when created, and scrolls back to its top whenever it
 * is shown again.
 */
using UnityEngine;

public class LeaderboardList : MonoBehaviour {

	public GameObject LeaderboardListItem;

	// Use this for initialization
	void Awake () {
		var contentTransform = transform.Find("Viewport").Find("Content");

		// Creates ten rows that all have the same fixed name, score and thumbnail.
		for (int i = 0; i < 10; i++) {
			var listItemObject = Instantiate(LeaderboardListItem);
			listItemObject.transform.SetParent(contentTransform);
			// SetParent keeps the world position by default, so position and scale are reset to
			// sit correctly inside the content.
			listItemObject.transform.localPosition = Vector3.zero;
			listItemObject.transform.localScale = Vector3.one;

			var listItem = listItemObject.GetComponent<LeaderboardListItem>();
			listItem.ThumbnailUrl = "http://thumbnails.example/avatar.png";
			listItem.Name = "Joe";
			listItem.Score = 1234;

			listItem.UpdateData();
		}
	}

	void OnEnable() {
		var contentTransform = transform.Find("Viewport").Find("Content");
		contentTransform.localPosition = new Vector3(contentTransform.localPosition.x, 0f, contentTransform.localPosition.z);
	}
	

	// Update is called once per frame
	void Update () {
		
	}
}
