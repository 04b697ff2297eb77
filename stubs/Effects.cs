/*
 * Stand-ins for the two visual effects: the highlighting effect (HighlightingSystem.Highlighter)
 * keeps whether it flashes and how often, and the dissolve effect (CustomDissolve) hides its object's
 * renderer, as the object has dissolved away. Nothing is drawn.
 */
using UnityEngine;

namespace HighlightingSystem
{
    public class Highlighter : MonoBehaviour
    {
        public bool flashing;
        public float flashingFrequency;

        public void FlashingOn(float frequency)
        {
            flashing = true;
            flashingFrequency = frequency;
        }
    }
}

public class CustomDissolve : MonoBehaviour
{
    public void Dissolve()
    {
        GetComponent<Renderer>().enabled = false;
    }
}
