using UnityEngine;

public class musicControllerScript : MonoBehaviour {

    AudioSource allsongs;
    public AudioClip firstTime;
    public AudioClip secondTime;
    
	// Use this for initialization
	void Start () {
        allsongs = FindObjectOfType<AudioSource>();

        if (gameControllerScript.theMaster.minsPlayed  <  46)
        {
            allsongs.PlayOneShot(firstTime);
        }else
        {
            allsongs.PlayOneShot(secondTime);
        }
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
