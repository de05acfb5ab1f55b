using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen's only job: load the mission chosen in the menu.
/// </summary>
public class LoadSceneController : MonoBehaviour
{
	void Start()
	{
		SceneManager.LoadScene(Constants.missionScenes[Constants.currentScene]);
	}
}
