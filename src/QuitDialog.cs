using UnityEngine;

/// <summary>
/// Its public Quit method ends the application through Application.Quit.
/// </summary>
public class QuitDialog : MonoBehaviour {
    public void Quit()
    {
        Application.Quit();
    }
}
