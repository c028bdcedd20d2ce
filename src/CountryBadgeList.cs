using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts;
using UnityEngine.SceneManagement;
/// <summary>
/// Fills a scroll list with one CountryBadge per nation, ordered by how complete each nation's
/// collection is. Each badge gets its NationId right after instantiation, before its own Start
/// reads it. The content is then moved to the scroll position saved by
/// CountryBadge.ShowCountryLevel, so returning from a country page keeps the list where it was.
/// </summary>
public class CountryBadgeList : MonoBehaviour {
    public GameObject CountryBadgePrefab;

    private class NationDataCompletionComparer : IComparer<PlayerData.NationStruct>
    {
        public int Compare(PlayerData.NationStruct x, PlayerData.NationStruct y)
        {
            int xCollectedCount = PlayerData.GetPlayerCollectionCountForNation(x.id);
            int yCollectedCount = PlayerData.GetPlayerCollectionCountForNation(y.id);

            // Each rate is collected players over total players for the nation, recomputed from
            // PlayerData on every comparison.
            var xCollectionRate = (float)xCollectedCount / PlayerData.GetPlayerCountForNation(x.id);
            var yCollectionRate = (float)yCollectedCount / PlayerData.GetPlayerCountForNation(y.id);

            // Equal rates, such as 1 of 2 and 2 of 4, fall back to alphabetical order by name;
            // otherwise the higher rate sorts first.
            if (xCollectionRate == yCollectionRate)
            {
                return x.name.CompareTo(y.name);
            }

            return yCollectionRate.CompareTo(xCollectionRate);
        }
    }
	
    private List<GameObject> countryBadgeObjectList = new List<GameObject>();

    void Start()
    {
        var nationData = new List<PlayerData.NationStruct>();

        foreach (var item in PlayerData.GetNationData())
        {
            nationData.Add(item.Value);
        }

        nationData.Sort(new NationDataCompletionComparer());

        Transform content = transform.Find("Viewport").Find("Content");
        foreach (var nationStruct in nationData)
        {
            GameObject nationBadgeObject = Instantiate(CountryBadgePrefab);
            nationBadgeObject.transform.SetParent(content);
            nationBadgeObject.transform.localPosition = Vector3.zero;
            nationBadgeObject.transform.localScale = Vector3.one;

            CountryBadge nationBadge = nationBadgeObject.transform.GetComponent<CountryBadge>();
            nationBadge.NationId = nationStruct.id;

            countryBadgeObjectList.Add(nationBadgeObject);
        }

        var localPosition = content.localPosition;
        content.localPosition = new Vector3(localPosition.x, SceneParams.CountryListScene.ScrollPosition, localPosition.z);
    }
}
