/*
 * Plays an expanding pulse. Launch at once disables every vehicle and building within 300 units
 * for 20 seconds. Update then only grows the visual sphere and hides it once its scale passes that
 * distance.
 */
using UnityEngine;

public class EMController : MonoBehaviour {

    private bool isLaunched = false;
    private Material material;
    private float maxDistance = 300f;
    private float disableTime = 20f;
    
    void Update () {
        if (Time.timeScale == 0) return;

        if (isLaunched)
        {
            // The scale grows 10% per rendered frame, so going from 1 to over 300 takes about 60
            // frames, however long each frame is.
            transform.localScale *= 1.1f;
            material.mainTextureScale = Vector2.one * transform.localScale.x / 4f;
            material.mainTextureOffset = Vector2.one * transform.localScale.x / 2f;
            if (transform.localScale.x > maxDistance)
            {
                isLaunched = false;
                gameObject.SetActive(false);
            }
        }
    }

    public void Launch( Vector3 from )
    {
        Dordevel.SoundManager.Play("emp", false, true);

        isLaunched = true;

        transform.position = from;
        transform.localScale = Vector3.one;
        // Renderer.material returns this renderer's own material instance, so the texture changes
        // below do not touch other objects that share the material.
        material = GetComponent<MeshRenderer>().material;

        gameObject.SetActive(true);

        var vechicles = WorldManager.instance.GetVechicles();
        foreach( VechicleController v in vechicles )
        {
            if (v != null)
            {
                float distance = (v.position - transform.position).magnitude;
                if (distance <= maxDistance)
                {
                    v.Disable(disableTime);
                }
            }
        }

        var buildings = WorldManager.instance.GetBuildings();
        foreach (BuildingController b in buildings)
        {
            if (b != null)
            {
                float distance = (b.position - transform.position).magnitude;
                if (distance <= maxDistance)
                {
                    b.Disable(disableTime);
                }
            }
        }
    }
}
