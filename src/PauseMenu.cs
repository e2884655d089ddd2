/*
 * Toggles a pause overlay with Escape, freezing time-scaled updates by setting the time scale to
 * zero and restoring it to one on resume; static helpers return to the main menu or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public GameObject Pausemenu;
    public bool isPaused = false;
    void Start()
    {
        Pausemenu.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isPaused)
            {
                ResumeGame();
            }
            else
            {
                PauseGame();
            }
        }
    }
    void PauseGame()
    {
        Pausemenu.SetActive(true);
        Time.timeScale = 0f;
        isPaused = true;
    }

    void ResumeGame()
    {
        Pausemenu.SetActive(false);
        Time.timeScale = 1f;
        isPaused = false;
    }

    internal static void LoadMainMenu()
    {
        // Reset first, since a scene loaded from the paused state would otherwise stay frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
    }

    internal static void Quit()
    {
        
        Application.Quit();
    }
}
