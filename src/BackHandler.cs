/*
 * Handles the Escape key (the Android back button) by closing the topmost open thing first: an
 * open survey, then an active dialog, then leaving to SceneName or, when that is empty, asking to
 * quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackHandler : MonoBehaviour {
	public string SceneName;

	void Start () {
		
	}
	
	void Update () 
    {
		if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Application.platform == RuntimePlatform.Android && Pollfish.IsOpen())
            {
                Pollfish.HidePollfish();
                return;
            }

            var dialogCanvas = GameObject.Find("/Canvas/HUD/DialogCanvas");
            // Only the first active child that has a BaseDialog is hidden, so each press closes
            // one dialog.
            foreach (Transform dialog in dialogCanvas.transform)
            {
                var baseDialog = dialog.GetComponent<BaseDialog>();
                if (dialog.gameObject.activeSelf && baseDialog != null)
                {
                    baseDialog.Hide();
                    return;
                }
            }

            if (SceneName.Length > 0)
            {
                SceneManager.LoadScene(SceneName);
            }
            else if (SceneName.Length == 0)
            {
                var dialog = dialogCanvas.transform.Find("QuitDialog").GetComponent<BaseDialog>();
                dialog.Show();
            }
		}
	}
}
