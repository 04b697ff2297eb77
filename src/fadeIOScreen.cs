using UnityEngine;
using UnityEngine.UI;

public class fadeIOScreen : MonoBehaviour
{

    public static fadeIOScreen theFadeScreen = null; //static instance which allows it to be accessed by any other script.

    GameObject FadeScreen;

    public float fadeSpeed = 0.015f;

    float percentageFade;

    bool starting; 

    void Awake()
    {
        // if the instance hasn't been set
        if (theFadeScreen == null)
            //set myself
            theFadeScreen = this;
        else if (theFadeScreen != this)
            Destroy(gameObject); // if there's one instance already then kill the gameobject.

        FadeScreen = GameObject.Find("FadeIOImage");

    }

    public void fadeToBlack()
    {
        if(starting == false )
        { 
        FadeScreen.GetComponent<Image>().color = new Color(0, 0, 0, percentageFade);

        percentageFade = percentageFade + fadeSpeed;

        if (percentageFade < 0.9f)
        {
            InvokeRealTime("fadeToBlack", fadeSpeed);

        }
    }
    }

    public void fadeToCamera()
    {

        starting = true;
        FadeScreen.GetComponent<Image>().color = new Color(0, 0, 0, percentageFade);

        percentageFade = percentageFade - fadeSpeed;

        if (percentageFade > 0.1f)
        {
            InvokeRealTime("fadeToCamera", fadeSpeed);

        } else
        {
            FadeScreen.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            starting = false; 
        }
    }


    public void InvokeRealTime(string name, float duration)
    {
        Invoke(name, duration * Time.timeScale);
    }
}
