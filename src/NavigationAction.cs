/*
 * Button handlers for the main navigation: open the leaderboard, the shop dialog or an external
 * page, and switch scenes, skipping a reload when the target scene is already active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NavigationAction : MonoBehaviour {
	public BaseDialog ShopDialog;

	public void ShowLeaderboard () {
		LeaderboardHelper.ShowLeaderboard();
	}

	public void ShowCountryProgress () {
		var activeScene = SceneManager.GetActiveScene();
		if (activeScene.name != "country_list") {
			// Resets the saved scroll offset so the country list opens at its top.
			SceneParams.CountryListScene.ScrollPosition = 0f;
			SceneManager.LoadScene("country_list");
		}
	}

	public void ShowCashDispenserDialog () {
		if (ShopDialog != null) {
			ShopDialog.Show();
		}
	}

	public void ShowMoreGames () {
		var url = "https://admin.appnext.com/ClickUrlm.html?tid=APICT&vid=APICT_150823&ida=YOUR_APPNEXT_PLACEMENT_ID";
		Application.OpenURL(url);
	}

	public void ShowSpinScene () {
		var activeScene = SceneManager.GetActiveScene();
		if (activeScene.name != "spin") {
			SceneParams.CountryListScene.ScrollPosition = 0f;
			SceneManager.LoadScene("spin");
		} else {
			var spinner = GameObject.Find("/Canvas/Spinner").GetComponent<SpinnerController>();
			// On the spin scene itself, a revealed card is cleared by reloading the scene;
			// otherwise the button starts a new spin.
			if (spinner.HasRevealedCard()) {
				SceneManager.LoadScene("spin");
			} else {
				spinner.Spin();
			}
		}
	}
}
