/// <summary>
/// Static settings kept across scene loads, such as the country list scroll offset and country
/// code.
/// </summary>
public class SceneParams {

	public static CountryProgress CountryProgressScene = new CountryProgress();
	public static CountryList CountryListScene = new CountryList();

	public class CountryList {
		public float ScrollPosition { get; set; }
	}

	public class CountryProgress {
		public int CountryCode { get; set; }
	}
}
