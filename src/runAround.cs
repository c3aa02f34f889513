/*
 * Drives a NavMeshAgent through the children of NavList. Each time Player_Small enters the
 * trigger, the agent heads to the next child, wrapping back to the first after the last, and the
 * running animation starts. Reaching a NavPoint-tagged trigger stops the animation.
 */
using UnityEngine;
using UnityEngine.AI;

public class runAround : MonoBehaviour
{

    public Transform goal;

    public GameObject NavList;

    public GameObject bunny;

    private NavMeshAgent agent;
    private int currentNav;

    private Animator rabbitAnim;

    private void Start()
    {
        agent = this.GetComponent<UnityEngine.AI.NavMeshAgent>();

        agent.destination = goal.position;
        // The first target is the inspector's goal, so the first touch heads to child 1, not child
        // 0.
        currentNav = 0;

        rabbitAnim = bunny.GetComponent<Animator>();
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("Collision: " + other.name + " , " + other.tag);

        if (other.name == "Player_Small")
        {
            Debug.Log("working...");
            currentNav++;

            // With 3 children, an index of 2 becomes 3 here and is reset to 0.
            if (currentNav > NavList.transform.childCount - 1)
            {
                currentNav = 0;
            }

            goal = NavList.transform.GetChild(currentNav).transform;
            agent.destination = goal.position;

            rabbitAnim.SetBool("isRunning", true);
        }
        else if (other.tag == "NavPoint")
        {
            rabbitAnim.SetBool("isRunning", false);
        }

    }


}
