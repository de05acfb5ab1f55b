/*
 * Scene helpers for derived managers. GoToScene records the target window and stage in the shared
 * Constants fields and loads the "UI" scene unless the window is Game. RestartScene unloads the
 * active scene and loads "LoadScene".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseManager : MonoBehaviour
{
    protected BaseManager()
    {
    }

    public void GoToScene(Constants.Window window, Constants.Stage stage)
    {
        Constants.defaultWindow = window;
        Constants.defaultStage = stage;
        // For the Game window only the Constants fields change, so the caller must do any scene
        // load itself.
        if (window != Constants.Window.Game)
        {
            SceneManager.LoadScene("UI");
        }
    }

    public void GoFight(string level)
    {
        SceneManager.LoadScene(level);
    }

	public void RestartScene(){
		SceneManager.UnloadScene (SceneManager.GetActiveScene ().name);
		SceneManager.LoadScene ("LoadScene");
	}
}
