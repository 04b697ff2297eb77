/*
 * Lets a player cycle the colours, exterior shape and logo of a badge, and keeps those choices in
 * the shared gameControllerScript.theMaster store. Start collects the tagged sprite objects and
 * the colour buttons, loads the saved counters and applies them through StartWithLogo. Each
 * ChangeStyles call then steps one counter, re-applies the tint or visibility, and saves at once;
 * OnDisable saves again. The two colour counters index a fixed ten-entry palette in colorChooser.
 * The shape and logo counters index the tagged sprite arrays, and only the matching sprite in each
 * array stays enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoChangerScript : MonoBehaviour
{
    /// <summary>
    /// MainColor tints every exterior shape sprite and the main colour button, and ScndColor does
    /// the same for the logo sprites and the second button. whatColor holds the last result of
    /// colorChooser.
    /// </summary>
    private Color MainColor, ScndColor, whatColor;
    /// <summary>
    /// Start replaces these initial values with the loaded ones.
    /// </summary>
    private int LogoCounter = 2;
    private int ShapeExteriorCounter = 2;
    private int MainColorCounter, ScndColorCounter = 0;
    /// <summary>
    /// Counters index these arrays by position, in the order the tag lookup returned them.
    /// </summary>
    private GameObject[] ShapeInteriorStyles, ShapeExteriorStyles, LogoStyles;
    private GameObject ChosenInteriorShape, ChosenExteriorShape, ChosenLogo, btnColorMain, btnColorScnd;

    void Start()
    {
        // The arrays must be filled before StartWithLogo runs, because it iterates them. Tag
        // lookups only find active objects.
        ShapeExteriorStyles = GameObject.FindGameObjectsWithTag("ExteriorStyles");
        LogoStyles = GameObject.FindGameObjectsWithTag("LogoStyles");
        btnColorMain = GameObject.Find("btnMainColor");
        btnColorScnd = GameObject.Find("btn2ndColor");

        // Load must run before the counters are read, or the saved selection would not be applied.
        gameControllerScript.theMaster.Load();
        LogoCounter = gameControllerScript.theMaster.LogoCounter;
        MainColorCounter = gameControllerScript.theMaster.MainColorCounter;
        ScndColorCounter = gameControllerScript.theMaster.ScndColorCounter;
        ShapeExteriorCounter = gameControllerScript.theMaster.ShapeExteriorCounter;

        StartWithLogo(LogoCounter, ShapeExteriorCounter, MainColorCounter, ScndColorCounter);


    }

    void OnDisable()
    {
        // Writes the counters back and saves, like mySave, so the selection persists when the
        // component is disabled.
        gameControllerScript.theMaster.LogoCounter = LogoCounter;
        gameControllerScript.theMaster.MainColorCounter = MainColorCounter;
        gameControllerScript.theMaster.ScndColorCounter = ScndColorCounter;
        gameControllerScript.theMaster.ShapeExteriorCounter = ShapeExteriorCounter;
        gameControllerScript.theMaster.Save();
    }

    /// <summary>
    /// Maps palette index 0–9 to a Unity colour. Any other index leaves whatColor unchanged, so the
    /// previous result is returned. On the first call that is the default transparent black.
    /// </summary>
    Color colorChooser(int numberColor)
    {
        switch (numberColor)
        {
            case 0: whatColor = Color.white;
                    break;
            case 1: whatColor = Color.green;
                    break;
            case 2: whatColor = Color.yellow;
                    break;
            case 3: whatColor = Color.cyan;
                    break;
            case 4: whatColor = Color.blue;
                    break;
            case 5: whatColor = Color.grey;
                    break;
            case 6: whatColor = Color.red;
                    break;
            case 7: whatColor = Color.magenta;
                    break;
            case 8: whatColor = Color.cyan;
                    break;
            case 9: whatColor = Color.gray;
                    break;
        }

        return whatColor;
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Applies a full saved state in one pass: both tints first, then shape and logo visibility.
    /// Every sprite in each array gets the colour, hidden ones included, so a later shape or logo
    /// switch needs no re-tint. An index outside an array's range enables none of its sprites.
    /// </summary>
    void StartWithLogo(int LogoIndex, int ShapeExteriorIndex, int MainColorIndex, int ScndColorIndex)
    {
        MainColor = colorChooser(MainColorIndex);
        foreach (GameObject Style in ShapeExteriorStyles)
        {
            Style.GetComponent<SpriteRenderer>().color = MainColor;
        }

        ScndColor = colorChooser(ScndColorIndex);
        foreach (GameObject Style in LogoStyles)
        {
            
            Style.GetComponent<SpriteRenderer>().color = ScndColor;

        }

        ShapeExteriorCounter = ShapeExteriorIndex;
        int i = 0;
        foreach (GameObject Style in ShapeExteriorStyles)
        {
            // Example: with three exterior styles and index 1, only the second sprite stays
            // enabled and the other two are hidden.
            if (ShapeExteriorCounter == i)
            {
                Style.GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                Style.GetComponent<SpriteRenderer>().enabled = false;
            }            
            i++;
        }

        LogoCounter = LogoIndex;
        int j = 0;
        foreach (GameObject Style in LogoStyles)
        {
            if (LogoCounter == j)
            {
                Style.GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                Style.GetComponent<SpriteRenderer>().enabled = false;
            }
            j++;
        }
        // The buttons mirror the chosen colours, so the UI shows the current palette entries.
        btnColorMain.GetComponent<Image>().color = MainColor;
        btnColorScnd.GetComponent<Image>().color = ScndColor;
    }

    /// <summary>
    /// Entry point for UI buttons: the string selects one of eight actions, and an unknown string
    /// only logs. Every call ends in mySave, including the invalid case.
    /// </summary>
    public void ChangeStyles(string Selection)
    {
        Debug.Log("I entered ChangeStyles");
        switch (Selection)
        {
            case "NextMainColor":
                {
                    MainColorCounter++;
                    // Wraps forward through the ten palette entries: 9 steps to 10 and becomes 0,
                    // which is white.
                    if (MainColorCounter == 10) { MainColorCounter = 0; }
                    MainColor = colorChooser(MainColorCounter);
                    foreach (GameObject Style in ShapeExteriorStyles)
                    {
                        Style.GetComponent<SpriteRenderer>().color = MainColor;
                    }
                    btnColorMain.GetComponent<Image>().color = MainColor;
                    break;
                }

            case "NextScndColor":
                {
                    ScndColorCounter++;
                    // Same forward wrap for the second colour, which tints the logo sprites.
                    if (ScndColorCounter == 10) { ScndColorCounter = 0; }
                    ScndColor = colorChooser(ScndColorCounter);
                    foreach (GameObject Style in LogoStyles)
                    {
                        Style.GetComponent<SpriteRenderer>().color = ScndColor;
                    }
                    btnColorScnd.GetComponent<Image>().color = ScndColor;
                    break;
                }

            case "PreviousMainColor":
                {
                    MainColorCounter--;
                    // Wraps backward: 0 steps to -1 and becomes 9, which is grey.
                    if (MainColorCounter == -1) { MainColorCounter = 9; }
                    MainColor = colorChooser(MainColorCounter);
                    foreach (GameObject Style in ShapeExteriorStyles)
                    {
                        Style.GetComponent<SpriteRenderer>().color = MainColor;
                    }
                    btnColorMain.GetComponent<Image>().color = MainColor;
                    break;
                }

            case "PreviousScndColor":
                {
                    ScndColorCounter--;
                    // Same backward wrap for the second colour.
                    if (ScndColorCounter == -1) { ScndColorCounter = 9; }
                    ScndColor = colorChooser(ScndColorCounter);
                    foreach (GameObject Style in LogoStyles)
                    {
                        Style.GetComponent<SpriteRenderer>().color = ScndColor;
                    }
                    btnColorScnd.GetComponent<Image>().color = ScndColor;
                    break;
                }

            case "NextShape":
                {
                    ShapeExteriorCounter++;
                    // The shape counter stays in 0..Length-1: with four styles, 3 steps to 4 and
                    // wraps to 0.
                    if (ShapeExteriorCounter == ShapeExteriorStyles.Length) { ShapeExteriorCounter = 0; }
                    int i = 0;
                    foreach (GameObject Style in ShapeExteriorStyles)
                    {
                        if (ShapeExteriorCounter == i)
                        {
                            Style.GetComponent<SpriteRenderer>().enabled = true;
                        }
                        else
                        {
                            Style.GetComponent<SpriteRenderer>().enabled = false;
                        }
                        i++;
                    }
                    break;
                }

            case "NextLogo":
                {
                    LogoCounter++;
                    // The logo counter runs 0..Length inclusive: with three logos it goes 0, 1, 2,
                    // 3 and then wraps to 0. At value Length no index matches, so every logo
                    // sprite is hidden.
                    if (LogoCounter == LogoStyles.Length + 1) { LogoCounter = 0; }
                    int i = 0;
                    foreach (GameObject Style in LogoStyles)
                    {
                        if (LogoCounter == i)
                        {
                            Style.GetComponent<SpriteRenderer>().enabled = true;
                        }
                        else
                        {
                            Style.GetComponent<SpriteRenderer>().enabled = false;
                        }
                        i++;
                    }
                    break;
                }

            case "PreviousShape":
                {
                    ShapeExteriorCounter--;
                    // Going below 0 wraps to the last shape in the array.
                    if (ShapeExteriorCounter < 0) { ShapeExteriorCounter = ShapeExteriorStyles.Length-1; }
                    int i = 0;
                    foreach (GameObject Style in ShapeExteriorStyles)
                    {
                        if (ShapeExteriorCounter == i)
                        {
                            Style.GetComponent<SpriteRenderer>().enabled = true;
                        }
                        else
                        {
                            Style.GetComponent<SpriteRenderer>().enabled = false;
                        }
                        i++;
                    }
                    break;
                }


            case "PreviousLogo":
                {
                    LogoCounter--;
                    // The backward wrap lands on Length, the state with no logo shown, which
                    // matches the forward range.
                    if (LogoCounter <= -1) { LogoCounter = LogoStyles.Length; }
                    int i = 0;
                    foreach (GameObject Style in LogoStyles)
                    {
                        if (LogoCounter == i)
                        {
                            Style.GetComponent<SpriteRenderer>().enabled = true;
                        }
                        else
                        {
                            Style.GetComponent<SpriteRenderer>().enabled = false;
                        }
                        i++;
                    }
                    break;
                }

            default:
                {
                    Debug.Log("Invalid selection");
                    break;
                }    

        }
        // Saving after every selection keeps the stored state equal to the last change.
        mySave();
    }

    /// <summary>
    /// Copies all four counters into the shared store and persists them.
    /// </summary>
    void mySave()
    {
        gameControllerScript.theMaster.LogoCounter = LogoCounter;
        gameControllerScript.theMaster.MainColorCounter = MainColorCounter;
        gameControllerScript.theMaster.ScndColorCounter = ScndColorCounter;
        gameControllerScript.theMaster.ShapeExteriorCounter = ShapeExteriorCounter;
        gameControllerScript.theMaster.Save();
    }
}
