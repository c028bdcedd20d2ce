/*
 * Shows the currency at start without animation, then animates to each new amount that GameData
 * reports.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyDisplay : MonoBehaviour {
  
	void Start () 
    {
        transform.Find("Value").GetComponent<ValueAnimator>().SetValueImmediate(GameData.GetCurrencyValue());

        GameData.CurrencyValueChanged += GameData_CurrencyValueChanged;
	}	

    void OnDestroy()
    {
        // The event is static, so the handler must be removed here or it outlives this object.
        GameData.CurrencyValueChanged -= GameData_CurrencyValueChanged;
    }

    void GameData_CurrencyValueChanged(int value)
    {
        transform.Find("Value").GetComponent<ValueAnimator>().SetValue(value);
    }
}
