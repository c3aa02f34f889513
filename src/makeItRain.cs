/*
 * Spawns a copy of thingToRain at the cloud once a second and parents it to this object. Once
 * rainLimit children exist, it sends StartMelt to the first child instead, which keeps the count
 * capped.
 */
using UnityEngine;

public class makeItRain : MonoBehaviour
{
    public GameObject thingToRain;
    public GameObject rainCloud;
    Vector3 visibleV3 = new Vector3(0.1f, 0.1f, 0.1f);
    Vector3 subtractV3 = new Vector3(0.1f, 0.1f, 0.1f);

    float shrinkSpeed = 10f;

    public int rainRadius;

    public int rainLimit;

    void Start()
    {
        // These assignments override any values set in the inspector.
        rainLimit = 5;
        rainRadius = 0;
        InvokeRepeating("Rain", 0f, 1f);
    }

    void Rain()
    {

        if (transform.childCount < rainLimit)
        {
            GameObject g = Instantiate(thingToRain, rainCloud.transform.position, rainCloud.transform.rotation);
            g.transform.parent = gameObject.transform;

        }
        else
        {
            transform.GetChild(0).gameObject.SendMessage("StartMelt");
        }

    }
}
