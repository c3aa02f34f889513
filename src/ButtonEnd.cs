using UnityEngine;

public class ButtonEnd : MonoBehaviour {

    public GameObject endDoor;

    public GameObject bunny;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void PushEnd()
    {
        // Each press adds another 90 degrees; four presses bring the door back around.
        endDoor.transform.Rotate(0, 90, 0);
        bunny.transform.position = new Vector3(-30, 0, 0);

    }
}
