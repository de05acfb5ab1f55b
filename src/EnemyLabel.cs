/*
 * Keeps a UI marker over a world target. Once a target is assigned, it caches the target's
 * controllers and a height offset. Each frame it then moves the label to the target's screen
 * position, scales it by distance to the drone, updates the health bar and tints the pointer for
 * disabled vehicles. The label hides when the mission completes and destroys itself once its
 * target is gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyLabel : MonoBehaviour {

    private bool isInited = false;
    private RectTransform label;
    [SerializeField] public Transform target;
    public Image health;
    public Image pointer;

    private VechicleController targetVechicle = null;
    private BuildingController targetBuilding = null;

    private Vector3 offset = Vector3.zero;
    private Vector2 screenPosition = Vector2.zero;
    
    public Vector2 GetScreenPosition()
    {
        return screenPosition;
    }
    
    void Update () {
        if (Time.timeScale == 0) return;

        if( WorldManager.instance.isMissionComplete )
        {
            gameObject.SetActive(false);
            return;
        }

        if (!isInited)
        {
            if( target != null)
            {
                isInited = true;
                label = GetComponent<RectTransform>();

                targetVechicle = target.GetComponent<VechicleController>();
                targetBuilding = target.GetComponent<BuildingController>();

                if ( health != null )
                {
                    if (targetVechicle != null || targetBuilding != null)
                    {
                        health.gameObject.SetActive(true);
                    } else
                    {
                        health.gameObject.SetActive(false);
                    }
                }
                
                // Raises the anchor by the box collider's height above the target's pivot.
                if (target.GetComponent<BoxCollider>() != null) offset = new Vector3(0, target.GetComponent<BoxCollider>().bounds.size.y, 0);
            }
        } else
        {
            if (label != null && target != null)
            {
                screenPosition = WorldManager.instance.fightUI.GetScreenPosition(target.position + offset);
                label.anchoredPosition = screenPosition;

                if( WorldManager.instance.GetDrone() != null )
                {
                    float distance = (WorldManager.instance.GetDrone().GetPosition() - target.position).magnitude;
                    if (distance > 250f) distance = 250f;
                    // The scale falls linearly from 6 at the drone to 1 at 250 units or more; at
                    // 125 units it is 3.5.
                    label.transform.localScale = Vector3.one * ((1f - distance / 250f) * 5f + 1f);
                } else
                {
                    label.transform.localScale = Vector3.one;
                }

                if( health != null )
                {
                    if( targetVechicle != null)
                    {
                        // The fill is the remaining fraction of starting health; for example, 1
                        // left out of 4 gives a quarter bar.
                        health.fillAmount = targetVechicle.health / targetVechicle.startHealth;
                    } else if( targetBuilding != null)
                    {
                        health.fillAmount = targetBuilding.health / targetBuilding.startHealth;
                    }
                }

                if( targetVechicle != null)
                {
                    if (targetVechicle.isDisabled)
                    {
                        pointer.color = Constants.DISABLED_COLOR;
                    } else
                    {
                        pointer.color = Color.white;
                    }
                }
            } else
            {
                // A destroyed Unity object compares equal to null, so the label removes itself
                // when its target dies.
                Destroy(gameObject);
            }
        }
	}
}
