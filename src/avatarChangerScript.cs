/*
 * Lets the player build an avatar face from groups of tagged sprites. Hair, brows, eyes (with
 * matching external eye sprites), nose and mouth each show the sprite whose position in its group
 * equals a stored counter. Hair, eyes and brows are tinted from a ten-entry color list. Start
 * loads the saved indices from gameControllerScript.theMaster and applies them through
 * StartWithStyle. ChangeStyles, called with a command string, steps one counter forward or back
 * with wraparound and redraws that group. Each ChangeStyles call and OnDisable write all counters
 * back to theMaster and call Save.
 */
using UnityEngine;

public class avatarChangerScript : MonoBehaviour {

    /// <summary>
    /// Groups are filled once in Start by tag, and their order decides which counter value shows
    /// which sprite.
    /// </summary>
    private GameObject[] HairStyles, BrowStyles, EyeStyles, EyeExternalStyles, NoseStyles, MouthStyles;
    private GameObject ChosenHair, ChosenBrow, ChosenEye, ChosenNose, ChosenMouth;

    /// <summary>
    /// Hair, brow, nose and mouth count from 0, and a value equal to the group's length shows none
    /// of them. Eyes count from 1 to the group's length, so within range some eye is always
    /// selected.
    /// </summary>
    private int HairCounter = 2, BrowCounter = 2, NoseCounter = 2, MouthCounter = 2, EyeCounter = 2;
    private GameObject btnColorBrow, btnColorEye, btnColorHair;

    Color HairColor, EyeColor, BrowsColor;
    /// <summary>
    /// Color indices in 0 to 9, passed to colorChooser.
    /// </summary>
    private int HairColorCounter, EyeColorCounter, BrowsColorCounter;

    /// <summary>
    /// Holds the last color chosen. colorChooser returns it unchanged for an index outside 0 to 9,
    /// and before any valid index it is the default Color.
    /// </summary>
    Color whatColor;

    // Use this for initialization
    void Start () {

        // FindGameObjectsWithTag returns only active objects, so the style sprites must be active
        // when Start runs.
        HairStyles = GameObject.FindGameObjectsWithTag("HairStyles");
        BrowStyles = GameObject.FindGameObjectsWithTag("BrowStyles");
        EyeStyles = GameObject.FindGameObjectsWithTag("EyeStyles");
        EyeExternalStyles = GameObject.FindGameObjectsWithTag("EyesExternalStyles");
        NoseStyles = GameObject.FindGameObjectsWithTag("NoseStyles");
        MouthStyles = GameObject.FindGameObjectsWithTag("MouthStyles");

        // The three color buttons are found by name; their images preview the chosen colors.
        btnColorBrow = GameObject.Find("btnBrowsColor");
        btnColorEye = GameObject.Find("btnEyesColor");
        btnColorHair = GameObject.Find("btnHairColor");
    // Load runs before the counters are read so that they reflect the saved avatar.
    gameControllerScript.theMaster.Load();
    HairColorCounter = gameControllerScript.theMaster.colorHairIndex;
    EyeColorCounter = gameControllerScript.theMaster.colorEyeIndex;
    BrowsColorCounter = gameControllerScript.theMaster.colorBrowIndex;

    // Indices are taken as stored. An index outside a group's range simply matches no sprite
    // there, so that group is hidden.
    HairCounter = gameControllerScript.theMaster.hairIndex;
        BrowCounter = gameControllerScript.theMaster.browIndex;
        NoseCounter = gameControllerScript.theMaster.noseIndex;
        MouthCounter = gameControllerScript.theMaster.MouthIndex;
        EyeCounter = gameControllerScript.theMaster.eyeIndex;
        
        // Applies the loaded values; StartWithStyle also copies the style indices back into the
        // counters.
        StartWithStyle(HairCounter, BrowCounter, EyeCounter, NoseCounter, MouthCounter, HairColorCounter, BrowsColorCounter, EyeColorCounter);
    }
    /// <summary>
    /// When the object is disabled, writes the current selection to theMaster and saves, the same
    /// work mySave does after each change.
    /// </summary>
    void OnDisable()
    {
        gameControllerScript.theMaster.hairIndex = HairCounter;
        gameControllerScript.theMaster.browIndex = BrowCounter;
        gameControllerScript.theMaster.eyeIndex = EyeCounter;
        gameControllerScript.theMaster.noseIndex = NoseCounter;
        gameControllerScript.theMaster.MouthIndex = MouthCounter;
        gameControllerScript.theMaster.colorHairIndex = HairColorCounter;
        gameControllerScript.theMaster.colorBrowIndex = BrowsColorCounter;
        gameControllerScript.theMaster.colorEyeIndex = EyeColorCounter;
        
        gameControllerScript.theMaster.Save();
    }
    /// <summary>
    /// Maps 0 to 9 to a fixed list. 3 and 8 both give cyan, and 5 and 9 both give gray, so stepping
    /// through all ten indices shows eight distinct colors.
    /// </summary>
    Color colorChooser(int numberColor)
    {
        switch (numberColor)
        {
            case 0:
                whatColor = Color.white;
                break;
            case 1:
                whatColor = Color.green;
                break;
            case 2:
                whatColor = Color.yellow;
                break;
            case 3:
                whatColor = Color.cyan;
                break;
            case 4:
                whatColor = Color.blue;
                break;
            case 5:
                whatColor = Color.grey;
                break;
            case 6:
                whatColor = Color.red;
                break;
            case 7:
                whatColor = Color.magenta;
                break;
            case 8:
                whatColor = Color.cyan;
                break;
            case 9:
                whatColor = Color.gray;
                break;
        }
        return whatColor;
    }
    /// <summary>
    /// Recolors and shows the stored selection in one pass at Start; its show loops match the ones
    /// ChangeStyles runs per group.
    /// </summary>
    void StartWithStyle(int Hair, int Brows, int Eyes, int Nose, int Mouth, int colorHair, int colorBrow, int colorEye)
    {
        HairColor = colorChooser(colorHair);

        foreach (GameObject style in HairStyles)
        {
            style.GetComponent<SpriteRenderer>().color = HairColor;
        }
        
        EyeColor = colorChooser(colorEye);
        foreach (GameObject style in EyeStyles)
        {
            // Only eye sprites tagged EyeStyles or with Total in their name take the eye color.
            if (style.tag.Equals("EyeStyles") || style.name.Contains("Total"))
            {
                style.GetComponent<SpriteRenderer>().color = EyeColor;
            }
        }

        BrowsColor = colorChooser(colorBrow);
        foreach (GameObject style in BrowStyles)
        {
            style.GetComponent<SpriteRenderer>().color = BrowsColor;
        }

        

        // Enables exactly the sprite at position Hair. Hair 1 in a group of three shows the second
        // sprite and hides the others; Hair 3 hides all three.
        HairCounter = Hair;
        int i = 0;
        foreach (GameObject style in HairStyles)
        {

            if (HairCounter == i)
                style.GetComponent<SpriteRenderer>().enabled = true;
            else
                style.GetComponent<SpriteRenderer>().enabled = false;

            i++;

        }

        BrowCounter = Brows;
        int j = 0;
        foreach (GameObject style in BrowStyles)
        {

            if (BrowCounter == j)
                style.GetComponent<SpriteRenderer>().enabled = true;
            else
                style.GetComponent<SpriteRenderer>().enabled = false;

            j++;

        }

        EyeCounter = Eyes;
        // Eye positions start at 1, unlike the other groups.
        int k = 1;
        foreach (GameObject style in EyeStyles)
        {

            if (EyeCounter == k)
            {
                style.GetComponent<SpriteRenderer>().enabled = true;
                // Hides every external eye sprite, then shows the first one whose name contains
                // the chosen eye's name. If none matches, no external eye is shown.
                foreach (GameObject externalEye in EyeExternalStyles)
                    externalEye.GetComponent<SpriteRenderer>().enabled = false;
                foreach (GameObject externalEye in EyeExternalStyles)
                    if (externalEye.name.Contains(style.name))
                    {
                        externalEye.GetComponent<SpriteRenderer>().enabled = true;
                        break;
                    }
            }
            else
                style.GetComponent<SpriteRenderer>().enabled = false;

            k++;

        }

        NoseCounter = Nose;
        int l = 0;
        foreach (GameObject style in NoseStyles)
        {

            if (NoseCounter == l)
                style.GetComponent<SpriteRenderer>().enabled = true;
            else
                style.GetComponent<SpriteRenderer>().enabled = false;

            l++;

        }

        MouthCounter = Mouth;
        int m = 0;
        foreach (GameObject style in MouthStyles)
        {

            if (MouthCounter == m)
                style.GetComponent<SpriteRenderer>().enabled = true;
            else
                style.GetComponent<SpriteRenderer>().enabled = false;

            m++;

        }



        // Button images take the same colors, so each color button previews its current choice.
        btnColorHair.GetComponent<UnityEngine.UI.Image>().color = HairColor;
        btnColorEye.GetComponent<UnityEngine.UI.Image>().color = EyeColor;
        btnColorBrow.GetComponent<UnityEngine.UI.Image>().color = BrowsColor;
    }

    /// <summary>
    /// Dispatches on the command string from the UI. Each case changes one counter and redraws its
    /// group or color. Every call, even with an unknown command, ends in mySave.
    /// </summary>
    public void ChangeStyles(string Selection)
    {

        Debug.Log("I entered ChangeStyles");

        switch (Selection)
        {
            case "NextHairColor":
                // Color indices wrap over 0 to 9: Next from 9 goes to 0, and Previous from 0 goes
                // to 9.
                HairColorCounter++;
                if (HairColorCounter == 10)  //Set the max number of options to increase
                    HairColorCounter = 0; //Back to the first one
                // Retints every hair sprite and the hair button with the new color.
                HairColor = colorChooser(HairColorCounter);
                foreach (GameObject style in HairStyles)
                {
                    style.GetComponent<SpriteRenderer>().color = HairColor;
                }
                btnColorHair.GetComponent<UnityEngine.UI.Image>().color = HairColor;
                break;


            case "NextEyeColor":
                EyeColorCounter++;
                if (EyeColorCounter == 10)  //Set the max number of options to increase
                    EyeColorCounter = 0; //Back to the first one
                EyeColor = colorChooser(EyeColorCounter);
                // Eye color uses the same tag-or-Total filter as StartWithStyle.
                foreach (GameObject style in EyeStyles)
                {
                    if (style.tag.Equals("EyeStyles") || style.name.Contains("Total"))
                    {
                        style.GetComponent<SpriteRenderer>().color = EyeColor;
                    }
                }
                btnColorEye.GetComponent<UnityEngine.UI.Image>().color = EyeColor;
                break;


            case "NextBrowColor":
                BrowsColorCounter++;
                if (BrowsColorCounter == 10)  //Set the max number of options to increase
                    BrowsColorCounter = 0; //Back to the first one
                BrowsColor = colorChooser(BrowsColorCounter);
                foreach (GameObject style in BrowStyles)
                {
                    style.GetComponent<SpriteRenderer>().color = BrowsColor;
                }
                btnColorBrow.GetComponent<UnityEngine.UI.Image>().color = BrowsColor;
                break;

            case "PreviousHairColor":
                HairColorCounter--;
                if (HairColorCounter == -1)  //Below the first option
                    HairColorCounter = 9; //Back to the last one
                HairColor = colorChooser(HairColorCounter);
                foreach (GameObject style in HairStyles)
                {
                    style.GetComponent<SpriteRenderer>().color = HairColor;
                }
                btnColorHair.GetComponent<UnityEngine.UI.Image>().color = HairColor;
                break;

            case "PreviousEyeColor":
                EyeColorCounter--;
                if (EyeColorCounter == -1)  //Below the first option
                    EyeColorCounter = 9; //Back to the last one
                EyeColor = colorChooser(EyeColorCounter);
                foreach (GameObject style in EyeStyles)
                {
                    if (style.tag.Equals("EyeStyles") || style.name.Contains("Total"))
                    {
                        style.GetComponent<SpriteRenderer>().color = EyeColor;
                    }
                }
                btnColorEye.GetComponent<UnityEngine.UI.Image>().color = EyeColor;
                break;

            case "PreviousBrowColor":
                BrowsColorCounter--;
                if (BrowsColorCounter == -1)  //Below the first option
                    BrowsColorCounter = 9; //Back to the last one
                BrowsColor = colorChooser(BrowsColorCounter);
                foreach (GameObject style in BrowStyles)
                {
                    style.GetComponent<SpriteRenderer>().color = BrowsColor;
                }
                btnColorBrow.GetComponent<UnityEngine.UI.Image>().color = BrowsColor;
                break;
            case "NextHair":
                // Hair cycles through Length+1 values. With three styles it goes 0, 1, 2, 3, 0,
                // and at 3 no hair is shown.
                HairCounter++;
                if (HairCounter == HairStyles.Length + 1)  //Set the max number of options to increase
                    HairCounter = 0; //Back to the first one

                int j = 0;
                foreach (GameObject style in HairStyles)
                {
                    if (HairCounter == j)
                        style.GetComponent<SpriteRenderer>().enabled = true;
                    else
                        style.GetComponent<SpriteRenderer>().enabled = false;
                    j++;
                }
                break;
            // Brow, nose and mouth follow the same 0-to-Length cycle as hair, with Length as the
            // empty state.
            case "NextBrow":
                BrowCounter++;
                if (BrowCounter == BrowStyles.Length + 1)  //Set the max number of options to increase
                    BrowCounter = 0; //Back to the first one
                int k = 0;
                foreach (GameObject style in BrowStyles)
                {
                    if (BrowCounter == k)
                        style.GetComponent<SpriteRenderer>().enabled = true;
                    else
                        style.GetComponent<SpriteRenderer>().enabled = false;
                    k++;
                }
                break;

            case "NextEye":
                EyeCounter++;
                // Eyes cycle only from 1 to Length. With three eye styles, 3 wraps to 1, so there
                // is no empty state.
                if (EyeCounter == EyeStyles.Length + 1)  //Set the max number of options to increase
                    EyeCounter = 1; //Back to the first one
                // l starts at 1 to match the 1-based eye counter.
                int l = 1;
                foreach (GameObject style in EyeStyles)
                {
                    if (EyeCounter == l)
                    {
                        style.GetComponent<SpriteRenderer>().enabled = true;
                        foreach (GameObject externalEye in EyeExternalStyles)
                            externalEye.GetComponent<SpriteRenderer>().enabled = false;
                        foreach (GameObject externalEye in EyeExternalStyles)
                            if (externalEye.name.Contains(style.name))
                            {
                                externalEye.GetComponent<SpriteRenderer>().enabled = true;
                                break;
                            }
                    }
                        
                    else
                        style.GetComponent<SpriteRenderer>().enabled = false;
                    l++;
                }
                break;

            case "NextNose":
                NoseCounter++;
                if (NoseCounter == NoseStyles.Length + 1)  //Set the max number of options to increase
                    NoseCounter = 0; //Back to the first one
                int m = 0;
                foreach (GameObject style in NoseStyles)
                {
                    if (NoseCounter == m)
                        style.GetComponent<SpriteRenderer>().enabled = true;
                    else
                        style.GetComponent<SpriteRenderer>().enabled = false;
                    m++;
                }
                break;

            case "NextMouth":
                MouthCounter++;
                if (MouthCounter == MouthStyles.Length + 1)  //Set the max number of options to increase
                    MouthCounter = 0; //Back to the first one
                int n = 0;
                foreach (GameObject style in MouthStyles)
                {
                    if (MouthCounter == n)
                        style.GetComponent<SpriteRenderer>().enabled = true;
                    else
                        style.GetComponent<SpriteRenderer>().enabled = false;
                    n++;
                }
                break;

            case "PreviousHair":
                // Going below 0 wraps to Length, the empty state; with three styles, 0 steps to 3
                // and no hair is shown.
                HairCounter--;
                if (HairCounter <= -1)  //Create a condition, like a clamp
                    HairCounter = HairStyles.Length; // Back to the last one

                int o = 0;
                foreach (GameObject style in HairStyles)
                {
                    if (HairCounter == o)
                        style.GetComponent<SpriteRenderer>().enabled = true;
                    else
                        style.GetComponent<SpriteRenderer>().enabled = false;
                    o++;
                }

                break;

            // Brow, nose and mouth wrap backward the same way, landing on the empty state first.
            case "PreviousBrow":
                BrowCounter--;
                if (BrowCounter <= -1)  //Create a condition, like a clamp
                    BrowCounter = BrowStyles.Length; // Back to the last one
                int p = 0;
                foreach (GameObject style in BrowStyles)
                {
                    if (BrowCounter == p)
                        style.GetComponent<SpriteRenderer>().enabled = true;
                    else
                        style.GetComponent<SpriteRenderer>().enabled = false;
                    p++;
                }
                break;

            case "PreviousEye":
                EyeCounter--;
                // Eye Previous wraps at 0 instead of -1: from 1 it steps to Length, which keeps
                // the eye counter in 1 to Length.
                if (EyeCounter <= 0)  //Create a condition, like a clamp
                    EyeCounter = EyeStyles.Length; // Back to the last one
                int q = 1;
                foreach (GameObject style in EyeStyles)
                {
                    if (EyeCounter == q)
                    {
                        style.GetComponent<SpriteRenderer>().enabled = true;
                        foreach (GameObject externalEye in EyeExternalStyles)
                            externalEye.GetComponent<SpriteRenderer>().enabled = false;
                        foreach (GameObject externalEye in EyeExternalStyles)
                            if (externalEye.name.Contains(style.name))
                            {
                                externalEye.GetComponent<SpriteRenderer>().enabled = true;
                                break;
                            }
                    }
                    else
                        style.GetComponent<SpriteRenderer>().enabled = false;
                    q++;
                }
                break;

            case "PreviousNose":
                NoseCounter--;
                if (NoseCounter <= -1)  //Create a condition, like a clamp
                    NoseCounter = NoseStyles.Length; // Back to the last one
                int r = 0;
                foreach (GameObject style in NoseStyles)
                {
                    if (NoseCounter == r)
                        style.GetComponent<SpriteRenderer>().enabled = true;
                    else
                        style.GetComponent<SpriteRenderer>().enabled = false;
                    r++;
                }
                break;

            case "PreviousMouth":
                MouthCounter--;
                if (MouthCounter <= -1)  //Create a condition, like a clamp
                    MouthCounter = MouthStyles.Length; // Back to the last one
                int s = 0;
                foreach (GameObject style in MouthStyles)
                {
                    if (MouthCounter == s)
                        style.GetComponent<SpriteRenderer>().enabled = true;
                    else
                        style.GetComponent<SpriteRenderer>().enabled = false;
                    s++;
                }
                break;
            // Unknown commands change nothing, but the call still reaches mySave.
            default:
                Debug.Log("Invalid selection");
                break;
        }
        mySave();
    }

    /// <summary>
    /// Copies every counter into theMaster and saves, so each single change is persisted at once
    /// rather than only on disable.
    /// </summary>
    void mySave()
    {
        gameControllerScript.theMaster.hairIndex = HairCounter;
        gameControllerScript.theMaster.browIndex = BrowCounter;
        gameControllerScript.theMaster.eyeIndex = EyeCounter;
        gameControllerScript.theMaster.noseIndex = NoseCounter;
        gameControllerScript.theMaster.MouthIndex = MouthCounter;
        gameControllerScript.theMaster.colorHairIndex = HairColorCounter;
        gameControllerScript.theMaster.colorBrowIndex = BrowsColorCounter;
        gameControllerScript.theMaster.colorEyeIndex = EyeColorCounter;

        gameControllerScript.theMaster.Save();
    }
}
