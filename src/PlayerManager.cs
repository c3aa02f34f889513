/*
 * Switches control between a big and a small player body. Each switch reparents the shared camera
 * rig to the chosen body and enables that body's ClickToMove while disabling the other's. It also
 * shows the other body's model, hides its own, and writes the new size into GlobalState. Start
 * takes the size from GlobalState and treats any value but "small" as big.
 */
using UnityEngine;
using UnityEngine.AI;

public class PlayerManager : MonoBehaviour
{
    private static PlayerManager instance;
    public GameObject big;
    public GameObject small;

    public GameObject bigModel;
    public GameObject smallModel;

    public GameObject cameraStuff;
    float bigRadius;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        
            // Saved before makeSmall can zero it, so makeBig restores the starting radius.
            bigRadius = big.GetComponent<NavMeshAgent>().radius;
        
        
            if (GlobalState.instance.playerSize == "small")
            {
                makeSmall();
            }
            else
            {
                makeBig();
            }


            cameraStuff.transform.localPosition = new Vector3(0, 1, 0);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Depends on Start having set instance beforehand.
    /// </summary>
    public static void Change()
    {
        instance.privateChange();
    }

    public void privateChange()
    {
        //if camera is child of big, make small
        //else make big
       
        if (GlobalState.instance.playerSize == "small")
        {
            makeBig();
        }
        else if(GlobalState.instance.playerSize == "big")
        {
            makeSmall();
        }
        
        // Runs even when the size was neither value, lifting the camera one unit above its current
        // parent.
        cameraStuff.transform.localPosition = new Vector3(0, 1, 0);
    }

    private void makeSmall()
    {
        cameraStuff.transform.parent = small.transform;
        GlobalState.instance.playerSize = "small";
        big.GetComponent<ClickToMove>().enabled = false;
        small.GetComponent<ClickToMove>().enabled = true;
        smallModel.SetActive(false);
        bigModel.SetActive(true);
        // While small is in control, the big body acts as a NavMeshObstacle and its agent radius
        // is zero; makeBig reverses both.
        big.GetComponent<NavMeshObstacle>().enabled = true;


            big.GetComponent<NavMeshAgent>().radius = 0;
        
    }

    private void makeBig()
    {
        cameraStuff.transform.parent = big.transform;
        small.GetComponent<ClickToMove>().enabled = false;
        big.GetComponent<ClickToMove>().enabled = true;
        smallModel.SetActive(true);
        bigModel.SetActive(false);
        GlobalState.instance.playerSize= "big";
        big.GetComponent<NavMeshObstacle>().enabled = false;

        big.GetComponent<NavMeshAgent>().radius = bigRadius;
    }
}
