using UnityEngine;

public class myBillboardScript : MonoBehaviour {

    GameObject myCardboardMainCamera;
    
        
    // Use this for initialization
    void Start () {
        myCardboardMainCamera = GameObject.FindGameObjectWithTag("Head");
    }
	
	// Update is called once per frame
	void Update () {
        transform.rotation = Quaternion.Euler(new Vector3(0, myCardboardMainCamera.transform.rotation.eulerAngles.y, 0));
	}
}
