using UnityEngine;

public class miniMapVRposScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
        if (gameControllerScript.theMaster.vrEnabled)
        {
        

        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
