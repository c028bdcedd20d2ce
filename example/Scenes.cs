// The host's part that Unity's scene and prefab files would do: builds each scene's objects with
// the names, children, components and fields that the scripts look up.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes {
	public const string PrefabRoot = "Prefabs";
	private static GameObject playerBadge, countryBadge, shopItem, leaderboardRow;
	private static GoogleAnalyticsV4 analytics;

	public static void Register() {
		Engine.Register("intro", () => Common("", "Intro").AddComponent<Intro>());
		Engine.Register("spin", Spin);
		Engine.Register("pack_contents", () => Common("spin", "NewCardsList").AddComponent<NewCardsList>().PlayerBadgePrefab = playerBadge);
		Engine.Register("country_list", () => {
			var list = Common("spin", "CountryBadgeList").AddComponent<CountryBadgeList>();
			list.CountryBadgePrefab = countryBadge;
			Node(Node(list, "Viewport"), "Content");
		});
		Engine.Register("country_progress", () => {
			var banner = Common("country_list", "CountryBanner").AddComponent<CountryBanner>();
			Node(banner, "FlagImage", typeof(Image));
			Node(banner, "CountryName", typeof(Text));
			Node(banner.transform.parent, "CountryPlayersBadgeList").AddComponent<CountryPlayersBadgeList>().PlayerBadgePrefab = playerBadge;
		});
	}

	/// <summary>Makes a child of the parent (an object or a component; a root when null) with components of the given types.</summary>
	private static GameObject Node(UnityEngine.Object parent, string name, params Type[] types) {
		var node = new GameObject(name);
		node.transform.SetParent(parent is GameObject ? ((GameObject)parent).transform : ((Component)parent)?.transform);
		foreach (var type in types) node.AddComponent(type);
		return node;
	}

	private static GameObject Hidden(GameObject node) {
		node.SetActive(false);
		return node;
	}

	private static Sprite Blank(string name) { return new Sprite { name = name }; }

	/// <summary>The prefabs, made once and kept, inactive, as assets are.</summary>
	private static void Prefabs() {
		if (playerBadge != null) return;
		var root = Hidden(new GameObject(PrefabRoot));
		UnityEngine.Object.DontDestroyOnLoad(root);

		playerBadge = Node(root, "PlayerBadge", typeof(Image), typeof(AudioSource), typeof(GameObjectAppear));
		var badge = playerBadge.AddComponent<PlayerBadge>();
		badge.IsAnonymous = false;
		badge.GoldBadgeSprite = Blank("GoldBadge");
		badge.GoldNonRareBadgeSprite = Blank("GoldNonRareBadge");
		badge.GoldBadgeSelectionSprite = Blank("GoldBadgeSelection");
		badge.GoldNonRareBadgeSelectionSprite = Blank("GoldNonRareBadgeSelection");
		Node(Hidden(Node(playerBadge, "ShineParent", typeof(Image), typeof(PlayerBadgeShine))), "Light", typeof(Image));
		Hidden(Node(playerBadge, "Selection", typeof(Image)));
		Hidden(Node(playerBadge, "NewLabelImage", typeof(Image)));
		foreach (var name in new[] { "RatingValue", "PlayingPositionValue", "NameValue" }) Node(playerBadge, name, typeof(Text));
		foreach (var name in new[] { "HeadShotImage", "FlagImage" }) Node(playerBadge, name, typeof(Image));
		foreach (var stat in new[] { "Pace", "Shooting", "Passing", "Dribbling", "Defending", "Physical" }) {
			var label = Node(playerBadge, stat + "Label", typeof(Text));
			label.GetComponent<Text>().text = stat.Substring(0, 3).ToUpper();
			Node(label, stat + "Value", typeof(Text));
		}

		countryBadge = Node(root, "CountryBadge", typeof(CountryBadge));
		var content = Node(countryBadge, "Content");
		Node(content, "FlagImage", typeof(Image));
		Node(content, "CompletionLabel", typeof(Text));
		var stars = Node(content, "StarHolder");
		for (int i = 1; i <= 3; i++) {
			Node(stars, "Star" + i, typeof(Image));
			Node(stars, "Slot" + i, typeof(Image));
		}

		shopItem = Node(root, "ShopItem", typeof(LayoutElement), typeof(CashDispenserListItem));
		Node(Node(shopItem, "IconHolder"), "ValueText", typeof(Text));
		Node(shopItem, "DescriptionText", typeof(Text));
		Node(Node(Node(shopItem, "CTAButton"), "Content"), "Text", typeof(Text));

		leaderboardRow = Node(root, "LeaderboardRow", typeof(LeaderboardListItem));
		Node(leaderboardRow, "NameText", typeof(Text));
		Node(leaderboardRow, "ScoreText", typeof(Text));
		Node(Node(leaderboardRow, "ThumbnailMask"), "ProfileImage", typeof(Image));

		analytics = Node(root, "GoogleAnalytics").AddComponent<GoogleAnalyticsV4>();
	}

	/// <summary>What every scene has; returns its main object under the canvas.</summary>
	private static GameObject Common(string backScene, string main) {
		Prefabs();
		Node(null, "InitOnce").AddComponent<InitOnce>().GoogleAnalyticsPrefab = analytics;
		Node(null, "NotificationsController", typeof(NotificationsController));
		Node(null, "PollfishBehaviour", typeof(PollfishBehaviour));
		Node(null, "EventSystem", typeof(EventSystem), typeof(EventSystemThreshold));
		Node(null, "SceneLoad", typeof(SceneLoad));
		Node(null, "BackHandler").AddComponent<BackHandler>().SceneName = backScene;
		var canvas = Node(null, "Canvas", typeof(CanvasScaler));
		var hud = Node(canvas, "HUD");
		Node(Node(hud, "CurrencyDisplay", typeof(CurrencyDisplay)), "Value", typeof(Text), typeof(ValueAnimator));
		var dialogs = Node(hud, "DialogCanvas");
		Dialog(dialogs, "QuitDialog", typeof(QuitDialog));
		var shop = Node(Dialog(dialogs, "ShopDialog"), "CashDispenserList").AddComponent<CashDispenserList>();
		shop.ItemPrefab = shopItem;
		Node(Node(shop, "Viewport"), "Content");
		var leaderboard = Node(Dialog(dialogs, "LeaderboardDialog", typeof(LeaderboardDialog)), "LeaderboardList").AddComponent<LeaderboardList>();
		leaderboard.LeaderboardListItem = leaderboardRow;
		Node(Node(leaderboard, "Viewport"), "Content");
		Node(hud, "Navigation").AddComponent<NavigationAction>().ShopDialog = dialogs.transform.Find("ShopDialog").GetComponent<BaseDialog>();
		return Node(canvas, main);
	}

	/// <summary>An inactive dialog under the dialog canvas; returns its Dialog child.</summary>
	private static GameObject Dialog(GameObject dialogs, string name, params Type[] types) {
		var dialog = Hidden(Node(dialogs, name, typeof(Image), typeof(BaseDialog)));
		foreach (var type in types) dialog.AddComponent(type);
		return Node(dialog, "Dialog");
	}

	private static void Spin() {
		var spinner = Common("", "Spinner").AddComponent<SpinnerController>();
		var rotator = Node(spinner, "Rotator", typeof(AudioSource)).AddComponent<Roulette>();
		rotator.BadgePrefab = playerBadge;
		rotator.SpinButtonParent = Node(spinner, "SpinButtonParent");
		Node(rotator.SpinButtonParent, "SpinButton", typeof(AudioSource));
		Hidden(Node(rotator.SpinButtonParent, "SpinParticles"));
		spinner.CardHolder = Node(spinner, "CardHolder");
		Hidden(Node(spinner.CardHolder, "OpenPackButtonParent", typeof(AudioSource)));
		Node(spinner.CardHolder, "Holder");
		Hidden(Node(spinner.CardHolder, "SunburstParticle"));
		Hidden(Node(spinner.CardHolder, "CoinParticles"));
		spinner.ParticleHolder = Node(spinner, "ParticleHolder");
		Hidden(Node(spinner.ParticleHolder, "ParticleBoom"));
		spinner.ScoreDisplay = Node(spinner, "ScoreDisplay").AddComponent<ScoreDisplay>();
		Node(spinner.ScoreDisplay, "Value", typeof(Text), typeof(ValueAnimator));
		var dialogs = spinner.transform.parent.Find("HUD/DialogCanvas").gameObject;
		spinner.InsufficientCurrencyDialog = Dialog(dialogs, "InsufficientCurrencyDialog").transform.parent.GetComponent<BaseDialog>();
	}
}
