/*
 * Loads the "menu" scene when GlobalState's player size is one this object's flags allow.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClickToWin : MonoBehaviour
{
    public bool bigCanWin;
    public bool smallCanWin;

    public void win()
    {
        if ((bigCanWin && GlobalState.instance.playerSize == "big") || (smallCanWin&&GlobalState.instance.playerSize == "small"))
        {
            SceneManager.LoadScene("menu");
        }

    }
}
