/*
 * Runs an air strike. Launch places the object at flight height beside the drone, aims it at the
 * target and starts it moving. Update advances it a fixed step per frame until it comes within 10
 * units of the target, hides the marker and schedules MakeExplosionB one second later.
 * MakeExplosionB applies the blast and the damage, then hides the object.
 */
using UnityEngine;

public class AirStrikeController : MonoBehaviour {

    private Vector3 step;
    private bool isMoving = false;
    /// <summary>
    /// The target point raised to flight height; toH keeps the original point, which is used for
    /// the blast and for damage distances.
    /// </summary>
    private Vector3 to;
    private Vector3 toH;
    private bool isShoot = false;
    private GameObject marker;

    public float height = 150f;
    private float maxDamageAtRadius = 150f;
    private float maxDamage = 800f;

    void Update () {
        if (Time.timeScale == 0) return;

        if ( isMoving )
        {
            transform.position += step;
            if (!isShoot)
            {
                // A squared distance below 100 means within 10 units. Because the path aims
                // straight at the target and each step is 5 units, at least one frame lands inside
                // that sphere.
                if ((transform.position - to).sqrMagnitude < 100)
                {
                    isShoot = true;
                    CancelInvoke();
                    Invoke("MakeExplosionB", 1f);
                    marker.SetActive(false);
                }
            }
        }
	}

    public void Launch( Vector3 to, GameObject marker )
    {
        if( WorldManager.instance.GetDrone() != null)
        {
            toH = to;
            to = new Vector3(to.x, height, to.z);

            Vector3 from = WorldManager.instance.GetDrone().GetPosition();
            from = new Vector3(from.x, height, from.z);

            Vector3 elDir = from - to;

            // The start is height units back from the drone on the side away from the target,
            // shifted sideways by the whole drone-to-target vector. Example: with the drone at x
            // 0, the target at x 100 and height 150, elDir is (-100,0,0) and the start is
            // (-150,150,-100).
            Vector3 startPos = (elDir.normalized * height) + from + Quaternion.Euler(0, -90, 0) * (elDir);
            startPos = new Vector3(startPos.x, height, startPos.z);

            transform.eulerAngles = new Vector3(0, (Mathf.Atan2(to.x - startPos.x, to.z - startPos.z) * Mathf.Rad2Deg), 0);


            transform.position = startPos;
            step = (to - startPos).normalized * 5f;
            step = new Vector3(step.x, 0, step.z);
            this.to = to;
            this.marker = marker;
            isMoving = true;
            gameObject.SetActive(true);

            isShoot = false;
        }
    }

    public void MakeExplosionB()
    {
        WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Big, toH, Vector3.one * 5f);

        var vechicles = WorldManager.instance.GetVechicles();
        foreach (VechicleController v in vechicles)
        {
            if (v != null)
            {
                float distance = (v.position - toH).magnitude;
                if (distance <= maxDamageAtRadius)
                {
                    // Linear falloff from the ground point: 800 at the centre, 400 at 75 units, 0
                    // at 150.
                    v.Hit(maxDamage * (maxDamageAtRadius - distance) / maxDamageAtRadius, false, false);
                }
            }
        }

        var buildings = WorldManager.instance.GetBuildings();
        foreach (BuildingController b in buildings)
        {
            if (b != null)
            {
                float distance = (b.position - toH).magnitude;
                if (distance <= maxDamageAtRadius)
                {
                    b.Hit(maxDamage * (maxDamageAtRadius - distance) / maxDamageAtRadius);
                }
            }
        }

        gameObject.SetActive(false);
        isMoving = false;
    }

}
