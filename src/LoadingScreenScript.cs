/*
 * Starts loading the target scene asynchronously as soon as it starts. Once an object tagged
 * GameController exists, it writes the rounded load progress to the "percentageText" TextMesh
 * every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingScreenScript : MonoBehaviour
{
    public GameObject myText;
    public float loadedPercentage;
    private GameObject myGameController;
    private bool hasBeenCalled = true;
    private AsyncOperation async;
    int towardsLevel = 3;

    // Use this for initialization
    void Start()
    {
        // The build index to load comes from gameControllerScript.theMaster; 3 is used only until
        // that value is read.
        towardsLevel = gameControllerScript.theMaster.towardsWhatLevel;
        Debug.Log("towards " + towardsLevel);
        async = SceneManager.LoadSceneAsync(towardsLevel);
    }

    // Update is called once per frame
    void Update()
    {
        myGameController = GameObject.FindGameObjectWithTag("GameController");
        if (myGameController != null)
        {
            if (hasBeenCalled)
            {
                hasBeenCalled = false;
            }
        }


        
        if (myGameController != null)
        {
            Load();
            if (myText == null)
            {
                // The text is found once by name and then reused.
                myText = GameObject.Find("percentageText");
            }
            // Example: async.progress 0.45 shows as "45%".
            loadedPercentage = Mathf.RoundToInt((async.progress) * 100f);
            myText.gameObject.GetComponent<TextMesh>().text = loadedPercentage + "%";

        }
    }
    IEnumerator LoadALevel(string levelName)
    {
        yield return async;
    }

    IEnumerator Load()
    {
        yield return async;
    }
}
