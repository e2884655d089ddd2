/*
 * Loads the next build-order scene two seconds after an object named Player enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Endcheckscript : MonoBehaviour
{
    private bool levelCompleted = false;
    void Start()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Player" && !levelCompleted)
        {
            // Set first so repeated entries during the delay queue just one load.
            levelCompleted = true;
            Invoke("CompleteLevel", 2f);
        }

    }
    void CompleteLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
