/*
 * Menu button handlers: the start and end-screen buttons hand off to the GameManager singleton's
 * scene loads, and quit closes the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CanvasScript : MonoBehaviour
{

    public void btnStart()
    {
        GameManager.instance.StartGame();
    }

    public void btnQuit()
    {
        Application.Quit();
    }

    public void btnEndStart()
    {
        GameManager.instance.MainMenu();
    }
}
