using UnityEngine;

public class FollowCamera: MonoBehaviour
{
    public GameObject camera;
    private RectTransform r;
    private float lockX;
    private float lockY;
    private float lastYaw;

    // Start is called before the first frame update
    void Start()
    {
        r = GetComponent<RectTransform>();
        lastYaw = camera.transform.eulerAngles.y;
        r.localScale = new Vector3(r.localScale.x * 5, r.localScale.y * 5, r.localScale.z * 5);
    }

    // Update is called once per frame
    void Update()
    {
        
        // Rolls about z by how far the camera turned about y since last frame, counter-rotating
        // this element.
        r.eulerAngles = new Vector3(r.eulerAngles.x, r.eulerAngles.y, r.eulerAngles.z + (lastYaw - camera.transform.eulerAngles.y));
        lastYaw = camera.transform.eulerAngles.y;
    }
}
