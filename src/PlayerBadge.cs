/*
 * Card badge for one player. UpdateData looks the player up in PlayerData and writes the rating,
 * position, name, stats, headshot and flag into named child objects. It picks the badge sprite by
 * card type and dims the badge when IsAnonymous is set. Assigning PlayerId directly takes effect
 * through Update on the next frame, while SetPlayerId redraws at once.
 */
using Assets.Scripts;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PlayerBadge : MonoBehaviour {

	public int PlayerId;
	public Sprite GoldBadgeSprite;
	public Sprite GoldNonRareBadgeSprite;
	public Sprite GoldBadgeSelectionSprite;
	public Sprite GoldNonRareBadgeSelectionSprite;

	/// <summary>
	/// Last id drawn by Update. It starts at 0, so a PlayerId of 0 is drawn only by Start or
	/// SetPlayerId.
	/// </summary>
	private int currentPlayerId;
	private bool isSelected;

	public bool IsAnonymous = true;

	public bool HasShine {
		set { transform.Find("ShineParent").gameObject.SetActive(value); }
	}

	public void SetPlayerId(int id) {
		PlayerId = id;
		UpdateData(PlayerId);
	}

	private void Start() {
		UpdateData(PlayerId);

		var playerHeadShotImage = transform.FindChild("HeadShotImage").GetComponent<Image>();
		// The headshot starts tilted and at half size, then tweens to no rotation and full size
		// over one second.
		playerHeadShotImage.transform.localRotation = new Quaternion(65f, 30f, 0f, 180f);
		playerHeadShotImage.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

		var duration = 1f;
		playerHeadShotImage.transform.DOLocalRotate(Vector3.zero, duration);
		playerHeadShotImage.transform.DOScale(Vector3.one, duration);
	}

	private void Update() {
		// Polling lets callers such as Roulette simply assign PlayerId; the badge redraws on the
		// frame after the value changes.
		if (PlayerId != currentPlayerId) {
			UpdateData(PlayerId);
			currentPlayerId = PlayerId;
		}
	}

	public void SetSelected(bool value) {        
		var playerDataHelper = new PlayerData();
		var playerData = playerDataHelper.GetPlayer(PlayerId);
		var selectionTransform = transform.FindChild("Selection");
		// The selection sprite is set again on every selected call, matching the card type.
		if (value) {
			selectionTransform.GetComponent<Image>().sprite = playerData.cardType == PlayerData.PlayerStruct.CardType.Gold ? GoldBadgeSelectionSprite : GoldNonRareBadgeSelectionSprite;
		}

		// Sound and visibility change only on a transition, so Roulette's per-frame calls while
		// spinning play the sound once for each newly highlighted badge.
		if (value != isSelected) {
			if (value) {
				GetComponent<AudioSource>().Play();
			}

			isSelected = value;
			selectionTransform.gameObject.SetActive(value);
		}
	}

	public void SetNew(bool value) {
		var playerDataHelper = new PlayerData();
		var playerData = playerDataHelper.GetPlayer(PlayerId);
		var newLabelTransform = transform.FindChild("NewLabelImage").GetComponent<RectTransform>();
		// The label is moved to its fixed corner only when shown; hiding it just deactivates it.
		if (value) {
			newLabelTransform.anchoredPosition = new Vector3(-50.3f, -49.3f);
		}
		
		newLabelTransform.gameObject.SetActive(value);
	}

	private void UpdateData(int playerId) {
		// Creating PlayerData makes sure the static data is loaded. GetPlayer indexes the
		// dictionary directly, so an unknown id throws before the null check is reached.
		var playerDataHelper = new PlayerData();
		var playerData = playerDataHelper.GetPlayer(playerId);
		if (playerData != null) {
			var ratingText = transform.FindChild("RatingValue").GetComponent<Text>();
			var playingPositionText = transform.FindChild("PlayingPositionValue").GetComponent<Text>();
			var badgeImage = GetComponent<Image>();
			var shineImage = transform.Find("ShineParent").GetComponent<Image>();
			var nameText = transform.FindChild("NameValue").GetComponent<Text>();
			var headShotImage = transform.FindChild("HeadShotImage").GetComponent<Image>();
			var flagImage = transform.FindChild("FlagImage").GetComponent<Image>();
			var paceValueText = transform.FindChild("PaceLabel").FindChild("PaceValue").GetComponent<Text>();
			var shootingValueText = transform.FindChild("ShootingLabel").FindChild("ShootingValue").GetComponent<Text>();
			var passingValueText = transform.FindChild("PassingLabel").FindChild("PassingValue").GetComponent<Text>();
			var dribblingValueText = transform.FindChild("DribblingLabel").FindChild("DribblingValue").GetComponent<Text>();
			var defendingValueText = transform.FindChild("DefendingLabel").FindChild("DefendingValue").GetComponent<Text>();
			var physicalValueText = transform.FindChild("PhysicalLabel").FindChild("PhysicalValue").GetComponent<Text>();

			// Any card type other than Gold uses the non-rare sprite, and the shine copies the
			// same sprite.
			var badgeSprite = playerData.cardType == PlayerData.PlayerStruct.CardType.Gold ? GoldBadgeSprite : GoldNonRareBadgeSprite;
			badgeImage.sprite = badgeSprite;
			badgeImage.color = IsAnonymous ? new Color(1f, 1f, 1f, 0.5f) : Color.white;
			shineImage.sprite = badgeSprite;

			ratingText.text = playerData.rating.ToString();
			playingPositionText.text = playerData.playingPosition;
			nameText.text = playerData.name;            
			// Sprites load from Resources by player id and by nation id, for example Players/42
			// and Flags/7.
			headShotImage.sprite = Resources.Load<Sprite>(string.Format("Players/{0}", playerData.id));
			// The headshot stays black-tinted; only its alpha changes, 0.5 when anonymous and 1
			// otherwise.
			headShotImage.color = new Color(0, 0, 0, IsAnonymous ? 0.5f : 1f);
			flagImage.sprite = Resources.Load<Sprite>(string.Format("Flags/{0}", playerData.nation.id));

			paceValueText.text = playerData.pace.ToString();
			shootingValueText.text = playerData.shooting.ToString();
			passingValueText.text = playerData.passing.ToString();
			dribblingValueText.text = playerData.dribbling.ToString();
			defendingValueText.text = playerData.defending.ToString();
			physicalValueText.text = playerData.physical.ToString();
		}
	}
}
