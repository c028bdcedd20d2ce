/*
 * One leaderboard row: UpdateData writes the name and score into child texts, then downloads the
 * thumbnail and shows it as the profile image.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardListItem : MonoBehaviour {

	public string ThumbnailUrl;
	public string Name;
	public int Score;

	public void UpdateData() {
		var nameText = transform.Find("NameText").GetComponent<Text>();
		var scoreText = transform.Find("ScoreText").GetComponent<Text>();

		nameText.text = Name;
		// N0 adds group separators and no decimals, so 1234 becomes "1,234" under an English
		// culture.
		scoreText.text = Score.ToString("N0", CultureInfo.CurrentCulture);

		StartCoroutine(LoadImage(ThumbnailUrl));
	}

	private IEnumerator LoadImage(string url) {
		var www = new WWW(url);
		yield return www;

		// Builds a sprite from the whole downloaded texture, with its pivot at the bottom-left
		// corner.
		var thumbnailSprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.zero);

		var profileImage = transform.Find("ThumbnailMask").Find("ProfileImage").GetComponent<Image>();
		profileImage.sprite = thumbnailSprite;
	}
}
