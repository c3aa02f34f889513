/*
 * Lets an allowed player size toggle an object between held and released. While it is held, Update
 * drives the Rigidbody's velocity toward a point in front of the main camera, at the distance
 * recorded on grab. Hovering tints it light blue unless it is held, holding tints it blue, and
 * release restores white. The holding size is stored, so switching size drops the object. Objects
 * tagged "agent" flip their NavMeshAgent on each grab or release.
 */
using UnityEngine;

public class Grabbable : MonoBehaviour
{
    public bool grabbableBySmall;
    public bool grabbableByBig;
    

    public bool grabbed;
    Rigidbody rb;
    string owner;
    Vector3 lockPos;

    public void Grab()
    {
        if ((grabbableBySmall && grabbableByBig) || (GlobalState.instance.playerSize == "small" && grabbableBySmall) || (GlobalState.instance.playerSize == "big" && grabbableByBig))
        {
            if (grabbed)
            {
                grabbed = false;
                setWhite();

            }
            else
            {
                grabbed = true;
                // Only this offset's length is used later; the direction comes from the camera's
                // forward each frame, so the object follows the view.
                lockPos = transform.position - Camera.main.transform.position;
                // Stored so Update can release the object once GlobalState's size no longer
                // matches.
                owner = GlobalState.instance.playerSize;
                setBlue();
            }
            if(gameObject.tag == "agent")
            {
                // Flipped rather than set: a grab turns an enabled agent off and the matching
                // release turns it back on.
                GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = !(GetComponent<UnityEngine.AI.NavMeshAgent>().enabled);
            }
        }
    }


    public void onPointerOver()
    {
        if (!grabbed)
        {
            setHover();

        }

    }


    public void onPointerExit()
    {
        if (!grabbed)
        {
            setWhite();

        }
    }

    // Start is called before the first frame update
    void Start()
    {
        grabbed = false;
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // An object that falls below -200 is put back at height 100 with the same x and z, and its
        // velocity is cleared.
        if (transform.position.y < -200)
        {
            transform.position = new Vector3(transform.position.x, 100, transform.position.z);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        if (GlobalState.instance.playerSize != owner && grabbed)
        {
            grabbed = false;
            setWhite();
            if(gameObject.tag == "agent")
            {
                GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = !(GetComponent<UnityEngine.AI.NavMeshAgent>().enabled);
            }
        }
        
        if (grabbed)
        {
            // The gap to the hold point is used directly as velocity, so 0.4 units away moves at
            // 0.4 units per second.
            Vector3 targetVelocity = (Camera.main.transform.position + lockPos.magnitude * Camera.main.transform.forward - transform.position);
            // Past one unit, speed jumps to a fixed 10 toward the target; 3 units away gives speed
            // 10.
            if (targetVelocity.magnitude > 1)
            {
                targetVelocity.Normalize();
                targetVelocity *= 10;
            }
            rb.velocity = targetVelocity;
        }
        
    }

    void setBlue() {
        Renderer r = GetComponent<Renderer>();

        if(r != null)
        {
            r.material.color = Color.blue;
        }
        Renderer[] allRends = GetComponentsInChildren<Renderer>();
        foreach (Renderer re in allRends)
        {
            re.material.color = Color.blue;
        }
    }
    void setWhite()
    {
        Renderer r = GetComponent<Renderer>();
        if (r != null)
        {
            r.material.color = Color.white;
        }
        Renderer[] allRends = GetComponentsInChildren<Renderer>();
        foreach (Renderer re in allRends)
        {
            re.material.color = Color.white;
        }
    }
    void setHover()
    {
        Renderer r = GetComponent<Renderer>();
        if (r != null)
        {
            // Half red, half green and full blue give the light blue hover tint.
            r.material.color = new Color(.5f, .5f, 1);
        }
        Renderer[] allRends = GetComponentsInChildren<Renderer>();
        foreach (Renderer re in allRends)
        {
            re.material.color = new Color(.5f, .5f, 1);
        }
    }

    /// <summary>
    /// Uses the same size check as Grab, then hands the body to physics and zeroes both friction
    /// values on its collider's physic material.
    /// </summary>
    public void removeLock()
    {
        if ((grabbableBySmall && grabbableByBig) || (GlobalState.instance.playerSize == "small" && grabbableBySmall) || (GlobalState.instance.playerSize == "big" && grabbableByBig))
        {
            rb.isKinematic = false;
            GetComponent<Collider>().material.staticFriction = 0;
            GetComponent<Collider>().material.dynamicFriction = 0;
        }
        
    }
}
