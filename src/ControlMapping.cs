/*
 * Shows the name of the gamepad button currently held on a 3D text, but only while hideMyText is
 * true.
 */
using UnityEngine;

public class ControlMapping : MonoBehaviour {

	public TextMesh myText;
	public bool hideMyText;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The text changes only while hideMyText is true and keeps its last value when no button
		// is held.
		if (hideMyText) {
			// The checks run in order and each one overwrites the text, so with several buttons
			// held the last one listed wins; for example, Square and R1 together show PS4 R1.
			// Every name must be defined in Unity's Input Manager, or Input.GetButton throws.
			if (Input.GetButton ("PS4 Square")) {
				myText.GetComponent<TextMesh> ().text = "PS4 Square";
			} 
			if (Input.GetButton ("PS4 X")) {
				myText.GetComponent<TextMesh> ().text = "PS4 X";
			} 
			if (Input.GetButton ("PS4 Triangle")) {
				myText.GetComponent<TextMesh> ().text = "PS4 Triangle";
			} 
			if (Input.GetButton ("PS4 L1")) {
				myText.GetComponent<TextMesh> ().text = "PS4 L1";
			} 
			if (Input.GetButton ("PS4 L2")) {
				myText.GetComponent<TextMesh> ().text = "PS4 L2";
			} 
			if (Input.GetButton ("PS4 R2")) {
				myText.GetComponent<TextMesh> ().text = "PS4 R2";
			} 
			if (Input.GetButton ("PS4 Share")) {
				myText.GetComponent<TextMesh> ().text = "PS4 Share";
			} 
			if (Input.GetButton ("PS4 Options")) {
				myText.GetComponent<TextMesh> ().text = "PS4 Options";
			} 
			if (Input.GetButton ("PS4 PressTouchPad")) {
				myText.GetComponent<TextMesh> ().text = "PS4 PressTouchPad";
			} 
			if (Input.GetButton ("Button9")) {
				myText.GetComponent<TextMesh> ().text = "Button9";
			} 
			if (Input.GetButton ("PS4 R3")) {
				myText.GetComponent<TextMesh> ().text = "PS4 R3";
			} 
			if (Input.GetButton ("PS4 L3")) {
				myText.GetComponent<TextMesh> ().text = "PS4 L3";
			} 
			if (Input.GetButton ("PS4 PSButton")) {
				myText.GetComponent<TextMesh> ().text = "PS4 PSButton";
			} 
			if (Input.GetButton ("PS4 Circle")) {
				myText.GetComponent<TextMesh> ().text = "PS4 Circle";
			} 
			if (Input.GetButton ("PS4 R1")) {
				myText.GetComponent<TextMesh> ().text = "PS4 R1";
			} 
		}
	}
}
