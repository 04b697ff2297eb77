/*
 * Five seconds of fixed time after Start, it calls FlashingOn(5) on the "Sphere" Highlighter, and
 * keeps calling it every frame after that.
 */
using UnityEngine;
using HighlightingSystem;

public class HighLightController : MonoBehaviour
{
    private float firstTime;
    private float secondTime;

    void Start()
    {
        firstTime = Time.fixedTime;
    }
    // Update is called once per frame
    void Update()
    {
        secondTime = Time.fixedTime;
        if (secondTime - firstTime >= 5)
        {
            GameObject.Find("Sphere").GetComponent<Highlighter>().FlashingOn(5);
        }
    }
}
