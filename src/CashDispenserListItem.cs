/*
 * One offer row: the owner sets its value, description, button label and click callback, and Start
 * looks up the text fields and copies those values into them once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashDispenserListItem : MonoBehaviour {
    public delegate void CtaClickedDelegate();

    public int CurrencyValue { get; set; }
    public string Description { get; set; }
    public string ButtonCta { get; set; }
    public CtaClickedDelegate ButtonCtaClicked;

    private Text currencyValueText;
    private Text descriptionText;
    private Text buttonText;

    void Start()
    {
        currencyValueText = transform.Find("IconHolder").Find("ValueText").GetComponent<Text>();
        descriptionText = transform.Find("DescriptionText").GetComponent<Text>();
        buttonText = transform.Find("CTAButton").Find("Content").Find("Text").GetComponent<Text>();

        UpdateData();
    }

    /// <summary>
    /// The callback is optional; whether or not one is set, every active dialog is closed
    /// afterwards.
    /// </summary>
    public void ExecuteCTA()
    {
        if (ButtonCtaClicked != null)
        {
            ButtonCtaClicked();
        }

        BaseDialog.CloseAll();
    }

    private void UpdateData()
    {
        currencyValueText.text = CurrencyValue.ToString();
        descriptionText.text = Description;
        buttonText.text = ButtonCta;
    }
}
