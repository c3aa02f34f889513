/*
 * When smashed by an allowed player size, this destroys an optional linked object, activates
 * another, then destroys its own GameObject.
 */
using UnityEngine;

public class Destroyable : MonoBehaviour
{
    public bool destroyableBySmall;
    public bool destroyableByBig;

    public GameObject thingToDestroy;
    public GameObject thingToToggleRender;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Smash()
    {
        // With both flags set, any player size qualifies, even one that is neither "small" nor
        // "big".
        if ((destroyableBySmall && destroyableByBig) || (GlobalState.instance.playerSize == "small" && destroyableBySmall) || (GlobalState.instance.playerSize == "big" && destroyableByBig))
        {
            if (thingToDestroy)
            {
                Destroy(thingToDestroy);
            }
            if (thingToToggleRender)
            {
                thingToToggleRender.SetActive(true);
            }
           
            Destroy(gameObject);
        }

    }
}
