using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Animated modal dialog that lives as a child of /Canvas/HUD/DialogCanvas; its own Image is the
/// dimming backdrop, and a child named "Dialog" holds the panel. Showing one dialog first hides
/// every other active one.
/// </summary>
public class BaseDialog : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}

    public static void CloseAll()
    {
        Transform dialogCanvas = GameObject.Find("/Canvas/HUD/DialogCanvas").transform;
        foreach (Transform dialog in dialogCanvas) 
        {
            if(dialog.gameObject.activeSelf)
                dialog.GetComponent<BaseDialog>().Hide();
        }
    }

    public void Show()
    {
        CloseAll();

        gameObject.SetActive(true);

        Image facadeImage = GetComponent<Image>();
        facadeImage.DOFade(0.8f, 0.2f);

        Transform dialogTransform = transform.FindChild("Dialog");
        dialogTransform.localScale = Vector3.zero;
        dialogTransform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutElastic, 1.1f, 0.4f);
    }

    public void Hide()
    {
        Image facadeImage = GetComponent<Image>();
        facadeImage.DOFade(0, 0.2f);

        Transform dialogTransform = transform.FindChild("Dialog");
        // The object is deactivated only when the shrink tween completes, so the 0.2 second
        // closing animation stays visible.
        dialogTransform.DOScale(Vector3.zero, 0.2f).OnComplete(() => {
            gameObject.SetActive(false);
        });
    }
}
