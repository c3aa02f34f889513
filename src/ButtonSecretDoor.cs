using UnityEngine;

public class ButtonSecretDoor : MonoBehaviour {

    public GameObject secretDoor;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Push()
    {
        // Removes the door permanently; nothing here restores it.
        Destroy(secretDoor);
    }
}
