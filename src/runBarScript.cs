/*
 * Each frame, reads the attack and run percentages from the VrHeadMove component on CardboardMain
 * and shows them on the SliderShot and SliderRun sliders. The shot bar is shrunk out of sight
 * while attack is under 2. The code also rescans every TeamPlayer object and lights the pass
 * button when a teammate holds the ball or reports possession while the player does not. The
 * sliders and the pass button are touched only when VR is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class runBarScript : MonoBehaviour {
	private GameObject myGameController;

	private GameObject thePlayer;
	private float percentageAttack;
	private Slider myBarAttack;
	private Slider myBarRun;
	private RectTransform myBarBackground;
	private int percentageRun=100;
	public Image buttonPass;
	private GameObject[] myPlayers;
	private bool TeamInPossession;

	void Start () 
	{
		myGameController = GameObject.Find ("GameController");
		thePlayer = GameObject.Find("CardboardMain");
		myPlayers=GameObject.FindGameObjectsWithTag("TeamPlayer");
	}
	
	void Update () 
	{
		if (!gameControllerScript.theMaster.vrEnabled) {
			// Lookups are cached, so each GameObject.Find runs only until it returns a slider.
			if (myBarAttack == null) {
				myBarAttack = GameObject.Find ("SliderShot").GetComponent<Slider> ();
			}
			if (myBarBackground == null) {
				myBarBackground = GameObject.Find ("SliderShot").GetComponent<RectTransform> ();
			}
			if (myBarRun == null) {
				myBarRun = GameObject.Find ("SliderRun").GetComponent<Slider> ();
			}
		}
		percentageAttack = thePlayer.GetComponent<VrHeadMove> ().percentageAttack;
		percentageRun = thePlayer.GetComponent<VrHeadMove> ().percentageRun;

		// Example: attack 1.5 shrinks the bar to 0.1 by 0.1, which hides it; attack 2 or more
		// restores it to 100 by 30.
		if (!gameControllerScript.theMaster.vrEnabled) {
			if (percentageAttack < 2f) {
				myBarBackground.sizeDelta = new Vector2 (0.1f, 0.1f);
			} else {
				myBarBackground.sizeDelta = new Vector2 (100, 30);
			}
			myBarAttack.value=percentageAttack;
			myBarRun.value = percentageRun;
		}
		// The list is fetched again every frame, so teammates added after Start are counted too.
		myPlayers=GameObject.FindGameObjectsWithTag("TeamPlayer");
		// Cleared every frame so that possession from an earlier frame does not linger.
		TeamInPossession = false;
		foreach (GameObject teammate in myPlayers)
		{
			if(teammate.GetComponent<OwnTeamMovController>().isBallAttached || teammate.GetComponent<OwnTeamMovController>().TeamInPossession)
			{
				if (!thePlayer.GetComponent<VrHeadMove> ().isBallAttached) 
				{
					TeamInPossession=true;
				}
			}
		}
		if (!gameControllerScript.theMaster.vrEnabled) {
			if (TeamInPossession) {
				buttonPass.GetComponent<CanvasRenderer> ().SetAlpha (1f);
			} else {
				buttonPass.GetComponent<CanvasRenderer> ().SetAlpha (0.2f);
			}
		}
	}
}
