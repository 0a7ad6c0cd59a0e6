/*
 * Reloads the active scene by name when isClick runs, resetting everything in it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class restartGame : MonoBehaviour
{
    public void isClick()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
