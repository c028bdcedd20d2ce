/*
 * Shows one nation's badge: its flag, a collected/total label and up to three stars, each star
 * replacing an empty slot. NationId must be set before Start runs, because that is when the badge
 * reads PlayerData; clicking it saves the list's scroll position and opens the country_progress
 * scene for that nation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CountryBadge : MonoBehaviour {
	public int NationId = 1;

	void Start () 
    {
        UpdateData();
	}

    private void UpdateData()
    {
        var nationData = PlayerData.GetNationData()[NationId];

        int playerCountForNation = PlayerData.GetPlayerCountForNation(NationId);
        int playerCollectionCountForNation = PlayerData.GetPlayerCollectionCountForNation(NationId);

        bool collectedOneStar = playerCollectionCountForNation > 0;
        // The second star needs more than 66% collected and the third needs all: 2 of 3 (about
        // 0.67) earns two stars, while 6 of 10 earns only one; a nation with no players divides 0
        // by 0 into NaN, which fails every test.
        bool collectedStartFrom2Stars = (float)playerCollectionCountForNation / playerCountForNation > 0.66f;
        bool collectedStartFrom3Stars = (float)playerCollectionCountForNation / playerCountForNation >= 1.0f;

        Transform content = transform.Find("Content");
        Image flagIconImage = content.Find("FlagImage").GetComponent<Image>();
        Text collectionStatusText = content.Find("CompletionLabel").GetComponent<Text>();

        Transform starHolder = content.Find("StarHolder");

        starHolder.Find("Star1").gameObject.SetActive(collectedOneStar);
        starHolder.Find("Slot1").gameObject.SetActive(!collectedOneStar);

        starHolder.Find("Star2").gameObject.SetActive(collectedStartFrom2Stars);
        starHolder.Find("Slot2").gameObject.SetActive(!collectedStartFrom2Stars);

        starHolder.Find("Star3").gameObject.SetActive(collectedStartFrom3Stars);
        starHolder.Find("Slot3").gameObject.SetActive(!collectedStartFrom3Stars);

        flagIconImage.sprite = Resources.Load<Sprite>(string.Format("Flags/{0}", nationData.id));
        collectionStatusText.text = string.Format("{0}/{1}", playerCollectionCountForNation, playerCountForNation);   
    }

    public void ShowCountryLevel()
    {
        SceneParams.CountryListScene.ScrollPosition = transform.parent.localPosition.y;
        SceneParams.CountryProgressScene.CountryCode = NationId;

        SceneManager.LoadScene("country_progress");
    }
}
