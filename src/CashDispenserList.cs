/*
 * Builds the two ways to earn currency, a survey and a rewarded video, as list items under
 * Viewport/Content, each wired with its reward, text and a click action that logs an analytics
 * intent and opens the offer. Items are created once in Awake and, each time the list is enabled,
 * shown only when their offer is available.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashDispenserList : MonoBehaviour
{
    public GameObject ItemPrefab;
    private GameObject rewardedSurvey;
    private GameObject rewardedVideo;

	void Awake ()
    {
        rewardedSurvey = CreateItem();
        rewardedSurvey.GetComponent<LayoutElement>().minHeight = 140;
        var surveyListItem = rewardedSurvey.GetComponent<CashDispenserListItem>();
        // Values are assigned here, before the item's Start runs, so its labels are filled from
        // them when it first appears.
        surveyListItem.CurrencyValue = GameData.SurveyReward;
        surveyListItem.Description = "ANSWER a FEW short questions.";
        surveyListItem.ButtonCta = "Answer";
        surveyListItem.ButtonCtaClicked = () =>
        {
            Analytics.TrackEvent("store", "intent", "fill_survey");
            Pollfish.ShowPollfish();
        };
        
        rewardedVideo = CreateItem();
        rewardedVideo.GetComponent<LayoutElement>().minHeight = 140;
        var videoListItem = rewardedVideo.GetComponent<CashDispenserListItem>();
        videoListItem.CurrencyValue = GameData.IncentivisedVideoReward;
        videoListItem.Description = "Watch a SHORT and COOL video.";
        videoListItem.ButtonCta = "Watch";
        videoListItem.ButtonCtaClicked = () =>
        {
            Analytics.TrackEvent("store", "intent", "watch_video");
            Heyzap.HZIncentivizedAd.Show();
        };
    }

    void OnEnable()
    {
        var content = transform.Find("Viewport").Find("Content");
        // Resets the content's y position to 0 so the list opens scrolled to the top.
        content.localPosition = new Vector3(content.localPosition.x, 0, content.localPosition.z);

        rewardedSurvey.SetActive(PollfishBehaviour.IsSurveyAvailable());
        rewardedVideo.SetActive(Heyzap.HZVideoAd.IsAvailable());
    }

    private GameObject CreateItem()
    {
        var content = transform.Find("Viewport").Find("Content");

        var item = Instantiate(ItemPrefab);
        item.transform.SetParent(content);
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;

        return item;
    }
}
