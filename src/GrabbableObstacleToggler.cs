using UnityEngine;
using UnityEngine.AI;
public class GrabbableObstacleToggler : MonoBehaviour
{


    public bool setObstacleEnabledTo;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Any grabbable entering the trigger gets its NavMeshObstacle set to the configured state;
    /// those without one are ignored.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.GetComponent<Grabbable>() != null)
        {
            NavMeshObstacle n = other.gameObject.GetComponent<NavMeshObstacle>();
            if (n != null)
            {
                n.enabled=setObstacleEnabledTo;
            }
        }
    }
}
