using UnityEngine;

public class GlobalState : MonoBehaviour
{
    public static GlobalState instance;
    public string playerSize;

    public Transform playerSmallTransform;
    public Transform playerBigTransform;
    public float playerHeight;
    public float powerBig = 1;
    public float powerSmall = .5f;

    /// <summary>
    /// Any size other than "small", including unset, yields the big power.
    /// </summary>
    public float playerPower
    {
        get
        {
            if (playerSize == "small")
            {
                return powerSmall;
            }
            return powerBig;
        }
    }
    /// <summary>
    /// Set in Awake so other scripts can already read instance in their Start.
    /// </summary>
    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
