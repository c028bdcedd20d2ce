using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;

/// <summary>
/// Header for the country_progress scene: it reads the nation chosen in SceneParams and shows that
/// nation's flag from Resources/Flags and its name. An unknown code leaves the banner unchanged.
/// </summary>
public class CountryBanner : MonoBehaviour {

	void Start ()
    {
        int countryCode = SceneParams.CountryProgressScene.CountryCode;

        if (PlayerData.GetNationData().ContainsKey(countryCode))
        {
            var nationStruct = PlayerData.GetNationData()[countryCode];

            Image flagIconImage = transform.FindChild("FlagImage").GetComponent<Image>();
            Text countryNameText = transform.FindChild("CountryName").GetComponent<Text>();

            flagIconImage.sprite = Resources.Load<Sprite>(string.Format("Flags/{0}", nationStruct.id));
            countryNameText.text = nationStruct.name;
        }
    }
}
