using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "LoadScene" scene: a loading text and the loader that goes on to the chosen mission.
/// </summary>
public static class LoadSceneBuild
{
    public static void Build(string name)
    {
        var canvas = new GameObject("Canvas", typeof(RectTransform));
        canvas.AddComponent<Canvas>();
        var text = new GameObject("LoadingText");
        text.transform.SetParent(canvas.transform, false);
        text.AddComponent<Text>().text = Localizator.s("loading");
        new GameObject("SceneLoader").AddComponent<LoadSceneController>();
    }
}
