using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public void Awake()
    {
        // First instance wins; later copies stay alive but are never reachable through instance.
        if (instance == null)
        {
            instance = this;
        }
    }
    public void StartGame()
    {
        // Switch to the next scene in the build settings
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

    }

    public void CreditScreen()
    {
        // Switch to the next scene in the build settings
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    /// <summary>
    /// Assumes the menu sits two scenes before the current one in build order; reordering scenes
    /// breaks this.
    /// </summary>
    public void MainMenu()
    {
        // Go back two scenes in the build settings
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 2);
    }
}
