/*
 * Shrinks the object on every frame once it receives the StartMelt message, and destroys it when
 * its x scale drops below 0.1.
 */
using UnityEngine;

public class Melt : MonoBehaviour {

    bool melting;
    Vector3 visibleV3 = new Vector3(0.1f, 0.1f, 0.1f);

    float shrinkSpeed = 1f; // how fast they shrink

    void Start () {

	}

    void Update()
    {
        if (melting)
        {
            transform.localScale -= Vector3.one * Time.deltaTime * shrinkSpeed;

            // Only the x axis is compared.
            if (transform.localScale.x < visibleV3.x)
            {
                Destroy(this.gameObject);
            }
        }
    }

    void StartMelt()
    {
        melting = true;
    } 

}
