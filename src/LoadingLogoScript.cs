using UnityEngine;

/// <summary>
/// On its first Update, it starts the "DissolveCube" dissolve, loads saved team choices from
/// gameControllerScript.theMaster, and applies the saved colors to every exterior and logo sprite.
/// It shows only the chosen index in each tagged group. It places scaled copies of the chosen
/// sprites at a fixed HUD position. updateKiller makes this run only once.
/// </summary>
public class LoadingLogoScript : MonoBehaviour
{
    private GameObject[] OwnShirts;
    private GameObject[] EnemyShirts;
    private GameObject[] OwnLocators;
    private GameObject[] EnemyLocators;
    private GameObject OwnExt;
    private GameObject OwnLogo;
    private Color whatColor;
    private bool updateKiller = false;
    public Color OwnTeamColor;
    GameObject[] PlayerExteriorStyles;
    GameObject[] PlayerLogoStyles;
    GameObject[] EnemyExteriorStyles;
    GameObject[] EnemyLogoStyles;
    Color ScndColorPlayer;
    Color scndColorEnemy;
    int PlayerExteriorCounter;
    int PlayerLogoCounter;

    private void StartEverything()
    {
        OwnShirts = GameObject.FindGameObjectsWithTag("OwnShirts");
        OwnLocators = GameObject.FindGameObjectsWithTag("OwnLocators");
        PlayerExteriorStyles = GameObject.FindGameObjectsWithTag("ExteriorStyles");
        PlayerLogoStyles = GameObject.FindGameObjectsWithTag("LogoStyles");
        // Loads the saved data before the counters below are read from it.
        gameControllerScript.theMaster.Load();
        OwnTeamColor = colorChooser(gameControllerScript.theMaster.MainColorCounter);
        PlayerExteriorCounter = gameControllerScript.theMaster.ShapeExteriorCounter;
        PlayerLogoCounter = gameControllerScript.theMaster.LogoCounter;
        ScndColorPlayer = colorChooser(gameControllerScript.theMaster.ScndColorCounter);
        StartWithLogos(PlayerExteriorCounter, PlayerLogoCounter, scndColorEnemy, ScndColorPlayer);
    }

    private Color colorChooser(int numberColor)
    {
        // Maps indices 0 to 9 to fixed colors; any other index returns the previous whatColor,
        // which is the default color on the first call.
        switch (numberColor)
        {
            case 0:
                whatColor = Color.white; break;
            case 1:
                whatColor = Color.green; break;
            case 2:
                whatColor = Color.yellow; break;
            case 3:
                whatColor = Color.cyan; break;
            case 4:
                whatColor = Color.blue; break;
            case 5:
                whatColor = Color.grey; break;
            case 6:
                whatColor = Color.red; break;
            case 7:
                whatColor = Color.magenta; break;
            case 8:
                whatColor = Color.cyan; break;
            case 9:
                whatColor = Color.gray; break;
        }
        return whatColor;
    }

    private void StartWithLogos(int PlayerExtCounter, int PlayerLogCounter, Color scndColrEnemy, Color ScndColrPlayer)
    {
        foreach (GameObject exStyl in PlayerExteriorStyles)
        {
            exStyl.GetComponent<SpriteRenderer>().color = OwnTeamColor;
        }
        foreach (GameObject logStyl in PlayerLogoStyles)
        {
            logStyl.GetComponent<SpriteRenderer>().color = ScndColorPlayer;
        }


        int i = 0;
        // The index counts positions in the array that FindGameObjectsWithTag returned; the match
        // is remembered as OwnExt.
        foreach (GameObject exStyl in PlayerExteriorStyles)
        {
            if(i == PlayerExtCounter)
            {
                exStyl.GetComponent<SpriteRenderer>().enabled = true;
                OwnExt = exStyl;
            }
            else
            {
                exStyl.GetComponent<SpriteRenderer>().enabled = false;
            }
            i++;
        }

        i = 0;
        foreach (GameObject logStyl in PlayerLogoStyles)
        {
            if (i == PlayerLogCounter)
            {
                logStyl.GetComponent<SpriteRenderer>().enabled = true;
                OwnLogo = logStyl;
            }
            else
            {
                logStyl.GetComponent<SpriteRenderer>().enabled = false;
            }
            i++;
        }

        // HUD copies are shrunk to a tenth of their size.
        float scalingHUD = 0.1f;
        GameObject objectScr;
        // The logo copy is made only if a logo matched the counter.
        if (OwnLogo != null)
        {
            objectScr = Instantiate(OwnLogo, new Vector3(-1.4f, 1.5f, 2f), Quaternion.identity) as GameObject;
            objectScr.transform.localScale = new Vector3(scalingHUD, scalingHUD, scalingHUD);
        }

        // The exterior copy is made without a check, so PlayerExtCounter must match an element or
        // Instantiate gets a null original.
        objectScr = Instantiate(OwnExt, new Vector3(-1.4f, 1.5f, 2f), Quaternion.identity) as GameObject;
        objectScr.transform.localScale = new Vector3(scalingHUD, scalingHUD, scalingHUD);
    }

    void Update()
    {
        // Doing the setup in the first Update rather than Start means it runs after every object's
        // Start.
        if (!updateKiller)
        {
            GameObject.Find("DissolveCube").GetComponent<CustomDissolve>().Dissolve();
            StartEverything();
            updateKiller = true;
        }
    }
}
