/*
 * Pause menu controller: Escape toggles a paused flag, and each frame Update applies the matching
 * state. It sets the time scale, shows or hides the pause canvas, pauses or resumes the audio
 * sources and switches the animators off or on. The audio sources and animators are collected once
 * in Awake, so objects created later are not affected. The buttons resume play, open and close an
 * options panel, set the global listener volume, or leave for the previous scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameCanvas : MonoBehaviour
{
    public GameObject gameCanvas, optionsMenu;
    public Slider volSlider;
    bool gamePaused;
    AudioSource[] audioSources;
    Animator[] animators;

    private void Awake()
    {
        audioSources = FindObjectsOfType<AudioSource>();
        animators = FindObjectsOfType<Animator>();
    }
    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            gamePaused = true;
        }

        // This runs after the check above in the same frame: if the canvas was already showing,
        // the pause just set is undone, so Escape works as a toggle.
        if (Input.GetKeyDown(KeyCode.Escape) && gameCanvas.gameObject.activeSelf)
        {
            gamePaused = false;
        }

        if (gamePaused == true)
        {
            Time.timeScale = 0;
            gameCanvas.SetActive(true);
            foreach (AudioSource audioSource in audioSources)
            { 
                    if (audioSource.isPlaying)
                    {
                        audioSource.Pause();
                    }
            }

            foreach (Animator animator in animators)
            {
                animator.enabled = false;
            }
        }

        if (gamePaused == false)
        {
            gameCanvas.SetActive(false);
            Time.timeScale = 1;

            foreach (AudioSource audioSource in audioSources)
            {
                    if (!audioSource.isPlaying)
                    {
                        audioSource.UnPause();
                    }
            }

            foreach (Animator animator in animators)
            {
                animator.enabled = true;
            }
        }
    }
    public void ButtonResume()
    {
        if (gameCanvas.gameObject.activeSelf)
        {
            gamePaused = false;
        }
    }

    public void ButtonMainMenu()
    {
        // Time scale is global and would stay at 0 after the scene load unless it is reset here.
        Time.timeScale = 1;
        // Switch to the previous scene in the build settings
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void OptionButton()
    {
        optionsMenu.SetActive(true);
    }

    public void ChangeVol()
    {
        AudioListener.volume = volSlider.value;
    }

    public void GoBack()
    {
        optionsMenu.SetActive(false);
    }


}
