using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Unity's start: registers the prefabs and the scene builders, then loads the menu scene "UI".
/// </summary>
public static class Boot
{
    public static void Start()
    {
        Engine.Reset();
        Commands.Clear();
        Prefabs.Register();
        SceneManager.RegisterBuilder("UI", UiScene.Build);
        SceneManager.RegisterBuilder("LoadScene", LoadSceneBuild.Build);
        foreach (var name in Constants.missionScenes)
            SceneManager.RegisterBuilder(name, MissionScene.Build);
        SceneManager.LoadScene("UI");
    }
}
