/*
 * Base for tutorial controllers. Hide disables this component, cancels its pending Invoke calls
 * and hides the tutorial panel in the fight UI.
 */
using UnityEngine;

public abstract class ITutorialContoller : MonoBehaviour
{
    public abstract void Init();

    public void Hide()
    {
        enabled = false;
        CancelInvoke();

        WorldManager.instance.fightUI.GetTutorial().Hide();
    }
}
