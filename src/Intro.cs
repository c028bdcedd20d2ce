using Assets.Scripts;
using UnityEngine;

public class Intro : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    #region Public API

    /// <summary>
    /// Starts the play.
    /// </summary>
    public void StartPlay()
    {
        // Loads the spin scene by name, so it must be included in the build.
        Application.LoadLevel("spin");
    }

    #endregion
}
