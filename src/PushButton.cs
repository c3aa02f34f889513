using UnityEngine;

public class PushButton : MonoBehaviour
{

    public GameObject secretDoor;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Removes the door object; no size check applies here.
    /// </summary>
    public void Push()
    {
        Destroy(secretDoor);
    }
}
