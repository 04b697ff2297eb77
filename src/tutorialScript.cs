/*
 * Pages through the Tutorial-tagged objects by parking them all at the origin and moving the
 * current one to the first object's starting position. Next and previous wrap around, in whatever
 * order FindGameObjectsWithTag returns.
 */
using UnityEngine;

public class tutorialScript : MonoBehaviour {

	private GameObject[] tutorials;
	private int numTut;
	private Vector3 initPos;
	void Start () {
		tutorials = GameObject.FindGameObjectsWithTag ("Tutorial");
		// Needs at least one Tutorial object; its position becomes the display spot for every
		// page.
		initPos = tutorials [0].transform.position;
		foreach(GameObject thePage in tutorials)
		{
			thePage.transform.position=Vector3.zero;
		}		
		tutorials [0].transform.position = initPos;
	}
	
	void Update () {

	}
	public void nextTutorial(){		
		foreach(GameObject thePage in tutorials)
		{
			thePage.transform.position=Vector3.zero;
		}
		numTut = numTut + 1;
		// Example: with 3 pages, Next from index 2 wraps to 0.
		if (numTut >= tutorials.Length) {
			numTut = 0;
		}
		tutorials [numTut].transform.position = initPos;
	}
	public void previousTutorial(){		
		foreach(GameObject thePage in tutorials)
		{
			thePage.transform.position=Vector3.zero;
		}
		numTut = numTut - 1;
		if (numTut < 0) {
			numTut = tutorials.Length-1;
		}
		tutorials [numTut].transform.position = initPos;
	}
}
