/*
 * Rotates sponsor boards. For timeShow seconds a randomly picked Sponsors-tagged object sits at
 * the display point, then for timeDissapear it is moved aside, and then the cycle restarts with a
 * new pick.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class RollRandomAdd : MonoBehaviour
{
    private GameObject[] Adds;
    private float actualTime, previousTimeChange;
    public float timeShow = 3, timeDissapear = 1;
    private int actualAdd;
    private bool instantiated = true;
    GameObject Add;
    // Start is called before the first frame update
    void Start()
    {
        previousTimeChange = Time.fixedTime;
        Adds = GameObject.FindGameObjectsWithTag("Sponsors");
    }

    // Update is called once per frame
    void Update()
    {
        actualTime = Time.fixedTime;

        if (previousTimeChange + timeShow > actualTime)
        {
            if (instantiated)
            {
                // Needs at least one tagged object: with none, Range(0, 0) returns 0 and the
                // indexing fails.
                actualAdd = UnityEngine.Random.Range(0, Adds.Length);
                Add = Adds[actualAdd];
                Add.transform.position = new Vector3(4.5f,4.5f,13);
                // Cleared so that only one pick is made per cycle. The final else branch sets it
                // again.
                instantiated = false;
            }
        }
        else if (previousTimeChange + timeShow + timeDissapear > actualTime)
        {
            if (Add != null){               
                Add.transform.position = new Vector3(0f,3f,-13);
            }
        }
        else
        {
            previousTimeChange = Time.fixedTime;
            instantiated = true;
        }
    }
}
