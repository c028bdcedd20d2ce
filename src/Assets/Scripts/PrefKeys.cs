/*
 * Shared PlayerPrefs key strings; PlayerData and NewCardsList read and write integer arrays of
 * player ids under these keys.
 */
namespace Assets.Scripts {
	public class PrefKeys {
		public static string CurrencyValue = "currency_value";
		public static string CollectedPlayersIds = "collected_player_ids";
		public static string LastPacketIds = "last_packet_ids";
		public static string LastNewPacketIds = "last_new_packet_ids";
		public static string LastCurrencyGiftTime = "last_currency_gift_time";
	}
}
