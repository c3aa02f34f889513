using UnityEngine;

public class PushPull : MonoBehaviour
{


    /// <summary>
    /// Positive pushes away, negative pulls; its magnitude scales the force.
    /// </summary>
    public int pushOrPull;
    public Rigidbody rb;
    public bool pushableBySmall;
    public bool pushableByBig;

    public void Push()
    {
        Debug.Log("GlobalState.instance: " + (GlobalState.instance == null));
        Debug.Log("GlobalState.instance.playerSmallTransform: " + (GlobalState.instance.playerSmallTransform == null));
        Debug.Log("rb: " + (rb == null));

        if ((pushableBySmall && GlobalState.instance.playerSize == "small" )||( pushableByBig && GlobalState.instance.playerSize == "big"))
        {

            float power = GlobalState.instance.playerPower;
            // Measured from the acting body; 4 units away with pushOrPull 1 and power .5 gives
            // impulse 2.
            Vector3 force = pushOrPull * (transform.position - (GlobalState.instance.playerSize == "big" ? GlobalState.instance.playerBigTransform : GlobalState.instance.playerSmallTransform).position);
            force *= power;
            rb.AddForce(force, ForceMode.Impulse);
            Debug.Log("pushed");
            Debug.Log(force);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
