/*
 * Builds the player's face and each enemy's face, plus shirts, locator markers and team logos,
 * from sprite sets found by tag, using the choices held in gameControllerScript.theMaster. Update
 * looks up five scene objects by name each frame until all are found, then runs StartEverything
 * once. That method loads the saved indices and either draws a new roster of 16 enemy looks and
 * writes it back to theMaster, or copies the stored roster. It then shows the player's face.
 * Within each part set only the sprite at the chosen index stays enabled, and changeEnemyFace
 * later reuses the same StartWithStyle routine for one roster entry.
 */
using UnityEngine;


public class faceController : MonoBehaviour
{

    /// <summary>
    /// Player face part sets, each filled by a tag search in StartEverything. A style is chosen by
    /// its position in the array the search returned.
    /// </summary>
    private GameObject[] PlayerHairStyles;
    private GameObject[] PlayerBrowStyles;
    private GameObject[] PlayerEyeStyles;
    private GameObject[] PlayerEyeExternalStyles;
    private GameObject[] PlayerNoseStyles;
    private GameObject[] PlayerMouthStyles;

    /// <summary>
    /// Enemy versions of the sets above, from tags starting with Enemy. changeEnemyFace draws from
    /// these.
    /// </summary>
    private GameObject[] EnemyHairStyles;
    private GameObject[] EnemyBrowStyles;
    private GameObject[] EnemyEyeStyles;
    private GameObject[] EnemyEyeExternalStyles;
    private GameObject[] EnemyNoseStyles;
    private GameObject[] EnemyMouthStyles;

    /// <summary>
    /// Shirt sprites and locator renderers. Every StartWithStyle call recolors them to each side's
    /// team color.
    /// </summary>
    private GameObject[] OwnShirts;
    private GameObject[] EnemyShirts;
    private GameObject[] OwnLocators;
    private GameObject[] EnemyLocators;

    /// <summary>
    /// Text objects whose TextMesh text changeYells replaces. Update also looks them up by name
    /// while either is null.
    /// </summary>
    public GameObject commentsPlayer;
    public GameObject commentsOther;

    /// <summary>
    /// These starting values are overwritten from theMaster in StartEverything. StartWithStyle
    /// overwrites them again with the face it last drew, whether player or enemy.
    /// </summary>
    private int HairCounter = 2;
    private int BrowCounter = 2;
    private int NoseCounter = 2;
    private int MouthCounter = 2;
    private int EyeCounter = 2;

    private int EnemyHairCounter = 2;
    private int EnemyBrowCounter = 2;
    private int EnemyNoseCounter = 2;
    private int EnemyMouthCounter = 2;
    private int EnemyEyeCounter = 2;

    /// <summary>
    /// The last colors StartWithStyle resolved through colorChooser.
    /// </summary>
    private Color HairColor;
    private Color EyeColor;
    private Color BrowsColor;

    /// <summary>
    /// Palette indices for colorChooser. The player's come from theMaster, and the enemy roster
    /// keeps its own in the arrays below.
    /// </summary>
    private int HairColorCounter;
    private int EyeColorCounter;
    private int BrowsColorCounter;
    private int EnemyHairColorCounter;
    private int EnemyEyeColorCounter;
    private int EnemyBrowsColorCounter;

    /// <summary>
    /// Roster of 16 style indices per part, one per enemy player. changeEnemyFace indexes it by
    /// player number minus one, and StartEverything either generates it or copies it.
    /// </summary>
    private int[] randomEnemyHair;
    private int[] randomEnemyBrow;
    private int[] randomEnemyNose;
    private int[] randomEnemyMouth;
    private int[] randomEnemyEye;

    /// <summary>
    /// Palette indices per enemy. Hair draws 0 to 8 and brows and eyes draw 1 to 8, because int
    /// Random.Range excludes its upper bound.
    /// </summary>
    private int[] randomEnemyHairColor;
    private int[] randomEnemyBrowColor;
    private int[] randomEnemyEyeColor; 



    /// <summary>
    /// Face containers that Update finds by name. StartEverything waits until all of them are
    /// non-null.
    /// </summary>
    private GameObject uiFaces;
    private GameObject myFace;
    private GameObject enemyFace; 

    /// <summary>
    /// Sets the active state of the container and of each face separately. It needs Update to have
    /// found the three objects first.
    /// </summary>
    public void toggleFacesOnOff(bool show, bool showMe, bool showEnemy)
    {
        uiFaces.SetActive(show);
        myFace.SetActive(showMe);
        enemyFace.SetActive(showEnemy);
    }

    /// <summary>
    /// One-time setup that Update runs once the scene objects exist. The tag searches must come
    /// first: the enemy array lengths bound the random draws, and both StartWithStyle and
    /// StartWithLogos walk these arrays.
    /// </summary>
    private void StartEverything()
    {

     
        // Each search returns every active object with that tag. The array's length and order
        // decide which index selects which sprite.
        PlayerHairStyles = GameObject.FindGameObjectsWithTag("HairStyles");
        PlayerBrowStyles = GameObject.FindGameObjectsWithTag("BrowStyles");
        PlayerEyeStyles = GameObject.FindGameObjectsWithTag("EyeStyles");
        PlayerEyeExternalStyles = GameObject.FindGameObjectsWithTag("EyesExternalStyles");
        PlayerNoseStyles = GameObject.FindGameObjectsWithTag("NoseStyles");
        PlayerMouthStyles = GameObject.FindGameObjectsWithTag("MouthStyles");
        EnemyHairStyles = GameObject.FindGameObjectsWithTag("EnemyHairStyles");
        EnemyBrowStyles = GameObject.FindGameObjectsWithTag("EnemyBrowStyles");
        EnemyEyeStyles = GameObject.FindGameObjectsWithTag("EnemyEyeStyles");
        EnemyEyeExternalStyles = GameObject.FindGameObjectsWithTag("EnemyEyesExternalStyles");
        EnemyNoseStyles = GameObject.FindGameObjectsWithTag("EnemyNoseStyles");
        EnemyMouthStyles = GameObject.FindGameObjectsWithTag("EnemyMouthStyles");
        OwnShirts = GameObject.FindGameObjectsWithTag("OwnShirts");
        EnemyShirts = GameObject.FindGameObjectsWithTag("EnemyShirts");
        OwnLocators = GameObject.FindGameObjectsWithTag("OwnLocators");
        EnemyLocators = GameObject.FindGameObjectsWithTag("EnemyLocators");
        PlayerExteriorStyles = GameObject.FindGameObjectsWithTag("ExteriorStyles");
        PlayerLogoStyles = GameObject.FindGameObjectsWithTag("LogoStyles");
        EnemyExteriorStyles = GameObject.FindGameObjectsWithTag("EnemyExteriorStyles");
        EnemyLogoStyles = GameObject.FindGameObjectsWithTag("EnemyLogoStyles");

        // Load runs before any theMaster field is read, so the indices below come from the loaded
        // data.
        gameControllerScript.theMaster.Load();

        HairColorCounter = gameControllerScript.theMaster.colorHairIndex;
        EyeColorCounter = gameControllerScript.theMaster.colorEyeIndex;
        BrowsColorCounter = gameControllerScript.theMaster.colorBrowIndex;

        HairCounter = gameControllerScript.theMaster.hairIndex;
        BrowCounter = gameControllerScript.theMaster.browIndex;
        NoseCounter = gameControllerScript.theMaster.noseIndex;
        MouthCounter = gameControllerScript.theMaster.MouthIndex;
        EyeCounter = gameControllerScript.theMaster.eyeIndex;

      
        // The main color index goes through colorChooser. Values 0 to 9 map to colors, and any
        // other value returns whatever color that method produced last.
        OwnTeamColor = colorChooser(gameControllerScript.theMaster.MainColorCounter);


        //exterior
        PlayerExteriorCounter = gameControllerScript.theMaster.ShapeExteriorCounter;
        PlayerLogoCounter = gameControllerScript.theMaster.LogoCounter;
        ScndColorPlayer = colorChooser(gameControllerScript.theMaster.ScndColorCounter);

        //enemy exterior

        EnemyTeamColor = gameControllerScript.theMaster.EnemyTeamColor;
        EnemyExteriorCounter = gameControllerScript.theMaster.EnemyExteriorCounter;
        EnemyLogoCounter = gameControllerScript.theMaster.EnemyLogoCounter;
        scndColorEnemy = gameControllerScript.theMaster.scndColorEnemy;

        // A roster is drawn only when theMaster flags a new enemy team. The result is written back
        // and the flag is cleared, so later runs take the else branch and rebuild the same team.
        if (gameControllerScript.theMaster.newEnemyTeam)
        {
            // Int Random.Range excludes the maximum. With 4 exterior sprites this picks 0 to 3,
            // which covers every sprite.
            EnemyExteriorCounter = Random.Range(0, EnemyExteriorStyles.Length);
            EnemyLogoCounter = Random.Range(0, EnemyLogoStyles.Length);
            // Draws palette 0 to 8. colorChooser never receives 9 from these draws.
            scndColorEnemy = colorChooser(Random.Range(0, 9));

            gameControllerScript.theMaster.EnemyExteriorCounter = EnemyExteriorCounter;
            gameControllerScript.theMaster.EnemyLogoCounter = EnemyLogoCounter;
            gameControllerScript.theMaster.scndColorEnemy = scndColorEnemy;


            // Redrawn until it differs by value from the player's color. Because palette entries 3
            // and 8 are both cyan, a cyan player also rules out both indices.
            EnemyTeamColor = colorChooser(Random.Range(0, 9));

            while (OwnTeamColor == EnemyTeamColor)
            {
                EnemyTeamColor = colorChooser(Random.Range(0, 9));


            }



            gameControllerScript.theMaster.EnemyTeamColor = EnemyTeamColor;


            // Sixteen looks, matching the PlayerNumber - 1 indexing in changeEnemyFace. The
            // theMaster arrays written below need at least this many entries.
            int n = 16;

            randomEnemyHair = new int[n];

            for (int i = 0; i < n; i++)
            {
                randomEnemyHair[i] = Random.Range(0, EnemyHairStyles.Length);
                // Each draw is stored in theMaster at once, so the else branch can later copy the
                // same roster.
                gameControllerScript.theMaster.randomEnemyHair[i] = randomEnemyHair[i];

            }

            randomEnemyBrow = new int[n];

            for (int i = 0; i < n; i++)
            {
                randomEnemyBrow[i] = Random.Range(0, EnemyBrowStyles.Length);
                gameControllerScript.theMaster.randomEnemyBrow[i] = randomEnemyBrow[i];

            }

            randomEnemyNose = new int[n];

            for (int i = 0; i < n; i++)
            {
                // The bound Length - 1 leaves out the last nose. With 5 noses this draws 0 to 3.
                randomEnemyNose[i] = Random.Range(0, EnemyNoseStyles.Length - 1);
                gameControllerScript.theMaster.randomEnemyNose[i] = randomEnemyNose[i];

            }



            randomEnemyMouth = new int[n];

            for (int i = 0; i < n; i++)
            {
                // Starts at 1 and stops at Length - 2. With 6 mouths this draws 1 to 4, so neither
                // the first nor the last mouth sprite is picked for an enemy.
                randomEnemyMouth[i] = Random.Range(1, EnemyMouthStyles.Length - 1);
                gameControllerScript.theMaster.randomEnemyMouth[i] = randomEnemyMouth[i];

            }



            randomEnemyEye = new int[n];

            for (int i = 0; i < n; i++)
            {
                // Same 1 to Length - 2 range. StartWithStyle counts eyes from 1, so index 1
                // enables the first eye sprite, and with 6 eyes the last two are never shown for
                // an enemy.
                randomEnemyEye[i] = Random.Range(1, EnemyEyeStyles.Length - 1);
                gameControllerScript.theMaster.randomEnemyEye[i] = randomEnemyEye[i];

            }


            randomEnemyHairColor = new int[n];

            for (int i = 0; i < n; i++)
            {
                randomEnemyHairColor[i] = Random.Range(0, 9);
                gameControllerScript.theMaster.randomEnemyHairColor[i] = randomEnemyHairColor[i];

            }

            randomEnemyBrowColor = new int[n];

            for (int i = 0; i < n; i++)
            {
                // Starts at 1, so palette index 0 is not drawn for enemy brows or eyes.
                randomEnemyBrowColor[i] = Random.Range(1, 9);
                gameControllerScript.theMaster.randomEnemyBrowColor[i] = randomEnemyBrowColor[i];

            }


            randomEnemyEyeColor = new int[n];

            for (int i = 0; i < n; i++)
            {
                randomEnemyEyeColor[i] = Random.Range(1, 9);
                gameControllerScript.theMaster.randomEnemyEyeColor[i] = randomEnemyEyeColor[i];

            }

            // Cleared only after every roster array is written.
            gameControllerScript.theMaster.newEnemyTeam = false;
        }
        else

        {

            // Reuses the enemy team saved by an earlier run and copies each roster array entry by
            // entry into new local arrays.
            EnemyTeamColor = gameControllerScript.theMaster.EnemyTeamColor ;
            EnemyExteriorCounter = gameControllerScript.theMaster.EnemyExteriorCounter ;
            EnemyLogoCounter = gameControllerScript.theMaster.EnemyLogoCounter ;
            scndColorEnemy = gameControllerScript.theMaster.scndColorEnemy ;

            int n = 16;

            randomEnemyHair = new int[n];

            for (int i = 0; i < n; i++)
            {
                randomEnemyHair[i] = gameControllerScript.theMaster.randomEnemyHair[i];

            }

            randomEnemyBrow = new int[n];

            for (int i = 0; i < n; i++)
            {
                randomEnemyBrow[i] = gameControllerScript.theMaster.randomEnemyBrow[i];

            }

            randomEnemyNose = new int[n];

            for (int i = 0; i < n; i++)
            {
                randomEnemyNose[i] = gameControllerScript.theMaster.randomEnemyNose[i];

            }



            randomEnemyMouth = new int[n];

            for (int i = 0; i < n; i++)
            {
                randomEnemyMouth[i] = gameControllerScript.theMaster.randomEnemyMouth[i];

            }



            randomEnemyEye = new int[n];

            for (int i = 0; i < n; i++)
            {
                randomEnemyEye[i] = gameControllerScript.theMaster.randomEnemyEye[i];

            }


            randomEnemyHairColor = new int[n];

            for (int i = 0; i < n; i++)
            {
                randomEnemyHairColor[i] = gameControllerScript.theMaster.randomEnemyHairColor[i];

            }

            randomEnemyBrowColor = new int[n];

            for (int i = 0; i < n; i++)
            {
                randomEnemyBrowColor[i] = gameControllerScript.theMaster.randomEnemyBrowColor[i];

            }


            randomEnemyEyeColor = new int[n];

            for (int i = 0; i < n; i++)
            {
                randomEnemyEyeColor[i] = gameControllerScript.theMaster.randomEnemyEyeColor[i];

            }





        }


        // Draws the player's own face. Enemy faces are drawn later through changeEnemyFace, which
        // overwrites the same shared counter fields.
        StartWithStyle(HairCounter, BrowCounter, EyeCounter, NoseCounter, MouthCounter, HairColorCounter, BrowsColorCounter, EyeColorCounter,
           PlayerHairStyles, PlayerEyeStyles, PlayerBrowStyles, PlayerEyeExternalStyles, PlayerNoseStyles, PlayerMouthStyles, OwnTeamColor, EnemyTeamColor);

        // The enemy counters come first, matching the parameter order of StartWithLogos.
        StartWithLogos(EnemyExteriorCounter, EnemyLogoCounter, PlayerExteriorCounter, PlayerLogoCounter, scndColorEnemy, ScndColorPlayer);

       

        // Everything starts hidden. Callers show the faces later with toggleFacesOnOff.
        toggleFacesOnOff(false, false, false);

    }

    /// <summary>
    /// Shows enemy number PlayerNumber, valid from 1 to 16, by passing that roster entry and the
    /// enemy sprite sets to StartWithStyle. Any other number falls outside the arrays. The call
    /// also reapplies shirt and locator colors and overwrites the shared counter and color fields.
    /// </summary>
    public void changeEnemyFace(int PlayerNumber)
    {
        StartWithStyle(randomEnemyHair[PlayerNumber - 1], randomEnemyBrow[PlayerNumber - 1], randomEnemyEye[PlayerNumber - 1], randomEnemyNose[PlayerNumber - 1],
            randomEnemyMouth[PlayerNumber - 1], randomEnemyHairColor[PlayerNumber - 1], randomEnemyBrowColor[PlayerNumber - 1], randomEnemyEyeColor[PlayerNumber - 1],
       EnemyHairStyles, EnemyEyeStyles, EnemyBrowStyles, EnemyEyeExternalStyles, EnemyNoseStyles, EnemyMouthStyles, OwnTeamColor, EnemyTeamColor);
    }

    /// <summary>
    /// Replaces the text on both comment objects. Each must carry a TextMesh.
    /// </summary>
    public void changeYells(string me, string other)
    {
        commentsPlayer.GetComponent<TextMesh>().text = me;
        commentsOther.GetComponent<TextMesh>().text = other;
    }

    /// <summary>
    /// Maps a palette index to a color: 0 white, 1 green, 2 yellow, 3 cyan, 4 blue, 5 grey, 6 red,
    /// 7 magenta, 8 cyan, 9 gray. The result passes through the whatColor field, so an index
    /// outside 0 to 9 returns the color of the previous call.
    /// </summary>
    private Color colorChooser(int numberColor)
    {
        switch (numberColor)
        {
            case (0):
                whatColor = Color.white;
                break;

            case (1):
                whatColor = Color.green;
                break;
            case (2):
                whatColor = Color.yellow;
                break;

            case (3):
                whatColor = Color.cyan;
                break;
            case (4):
                whatColor = Color.blue;
                break;

            case (5):
                whatColor = Color.grey;
                break;
            case (6):
                whatColor = Color.red;
                break;
            case (7):
                whatColor = Color.magenta;
                break;
            case (8):
                whatColor = Color.cyan;
                break;
            case (9):
                whatColor = Color.gray;
                break;
            default:
	
                break;
        }

        return (whatColor);
    }

    //==============================new exterior=============================
    private GameObject[] PlayerExteriorStyles;
    /// <summary>
    /// Exterior and logo sprite sets for both sides, filled in StartEverything. StartWithLogos
    /// shows one of each and clones it.
    /// </summary>
    private GameObject[] PlayerLogoStyles;

    private GameObject[] EnemyExteriorStyles;
    private GameObject[] EnemyLogoStyles;

    /// <summary>
    /// Public, and followBallScript reads both each frame.
    /// </summary>
    public Color OwnTeamColor;
    public Color EnemyTeamColor;

    private Color ScndColorPlayer;
    private Color scndColorEnemy;

    private int PlayerExteriorCounter;
    private int PlayerLogoCounter;
    /// <summary>
    /// The enemy's chosen exterior and logo indices, copied to and from theMaster.
    /// </summary>
    public int EnemyExteriorCounter;
    public int EnemyLogoCounter; 

    /// <summary>
    /// Holds colorChooser's result between calls, which is why an out-of-range index repeats the
    /// previous color.
    /// </summary>
    private Color whatColor;

    //======================================================================

    //========================================================================
    //==============================enemy exterior e logos exterior=============================

    private void StartWithLogos(int EnemyExtCounter, int EnemyLogCounter, int PlayerExtCounter, int PlayerLogCounter, Color scndColrEnemy, Color ScndColrPlayer)
    {
        // Tints every exterior and logo sprite using the color fields, not the two Color
        // parameters. It then enables only the chosen index in each set and remembers that sprite
        // for cloning.
        foreach (GameObject e in EnemyExteriorStyles)
        {
            e.GetComponent<SpriteRenderer>().color = EnemyTeamColor;

        }

        foreach (GameObject l in EnemyLogoStyles)
        {
            l.GetComponent<SpriteRenderer>().color = scndColorEnemy;

        }

        foreach (GameObject e in PlayerExteriorStyles)
        {
            e.GetComponent<SpriteRenderer>().color = OwnTeamColor;

        }

        foreach (GameObject l in PlayerLogoStyles)
        {
			l.GetComponent<SpriteRenderer>().color = ScndColorPlayer;

        }
        // x tracks the array position, so a counter selects a sprite by the order the tag search
        // returned.
        int x = 0;


        foreach (GameObject part in EnemyExteriorStyles)
        {
            if (x == EnemyExtCounter)
            {
				part.GetComponent<SpriteRenderer>().enabled = true;
                enemyExt = part;

            }
            else
            {

				part.GetComponent<SpriteRenderer>().enabled = false;

            }
            x++;
        }

        x = 0;
        foreach (GameObject part in PlayerExteriorStyles)
        {
	
			if (x == PlayerExtCounter)
            {

				part.GetComponent<SpriteRenderer>().enabled = true;
                OwnExt = part;

            }
            else
            {

				part.GetComponent<SpriteRenderer>().enabled = false;

            }
            x++;
        }

        x = 0;

        foreach (GameObject part in EnemyLogoStyles)
        {
            if (x == EnemyLogCounter)
            {

				part.GetComponent<SpriteRenderer>().enabled = true;

                enemyLogo = part;

            }
            else
            {

				part.GetComponent<SpriteRenderer>().enabled = false;

            }
            x++;
        }

        x = 0;

        foreach (GameObject part in PlayerLogoStyles)
        {
            if (x == PlayerLogCounter)
            {

				part.GetComponent<SpriteRenderer>().enabled = true;

                OwnLogo = part;

            }
            else
            {

				part.GetComponent<SpriteRenderer>().enabled = false;

            }
            x++;
        }

        // The chosen sprites are cloned on opposite sides: the player's at z 51, turned 180
        // degrees about Y, and the enemy's at z -51, unrotated. The player's logo is cloned only
        // if one was chosen.
        if (OwnLogo != null)
            Instantiate(OwnLogo, new Vector3(0.0f, 9.0f, 51f), Quaternion.Euler(0, 180, 0));
        Instantiate(OwnExt, new Vector3(0.0f, 9.0f, 51f), Quaternion.Euler(0, 180, 0));
        Instantiate(enemyLogo, new Vector3(0.0f, 9.0f, -51f), Quaternion.Euler(0, 0, 0));
        Instantiate(enemyExt, new Vector3(0.0f, 9.0f, -51f), Quaternion.Euler(0, 0, 0));



    }

    /// <summary>
    /// Sprites picked by StartWithLogos. Each stays null when its counter matches no position.
    /// </summary>
    private GameObject OwnExt;
    private GameObject OwnLogo;
    private GameObject enemyExt;
    private GameObject enemyLogo;

    /// <summary>
    /// Applies one face in order: part colors, then one enabled sprite per part set, then shirt and
    /// locator colors. The player and every enemy use this same routine and differ only in the
    /// arrays and indices passed in.
    /// </summary>
    private void StartWithStyle(int Hair, int Brows, int Eyes, int Nose,int Mouth, int colorHair, int colorBrow, int colorEye,
        GameObject[] HairStyles, GameObject[] EyeStyles, GameObject[] BrowStyles, GameObject[] EyeExternalStyles, GameObject[] NoseStyles,
        GameObject[] MouthStyles, Color MyShirtColor, Color TheirShirtColor)
    {
        HairColor = colorChooser(colorHair);

        foreach (GameObject hairPart in HairStyles)
        {
            hairPart.GetComponent<SpriteRenderer>().color = HairColor;
        }

        EyeColor = colorChooser(colorEye);

        foreach (GameObject eyePart in EyeStyles)
        {
            // Only sprites tagged EyeStyles or with Total in their name take the eye color. In the
            // enemy set, tagged EnemyEyeStyles, only the Total sprites are tinted.
            if (eyePart.tag.Equals("EyeStyles") || eyePart.name.Contains("Total"))
            {
                eyePart.GetComponent<SpriteRenderer>().color = EyeColor;
            }
        }

        BrowsColor = colorChooser(colorBrow);

        foreach (GameObject browPart in BrowStyles)
        {
            browPart.GetComponent<SpriteRenderer>().color = BrowsColor;
        }

        // The shared counter fields take the drawn face's values.
        HairCounter = Hair;
        int x = 0;
        foreach (GameObject part in HairStyles)
        {
            if (HairCounter == x)
            {
                part.GetComponent<SpriteRenderer>().enabled = true;

            }
            else
            {
                part.GetComponent<SpriteRenderer>().enabled = false;
            }
            x++;
        }

        BrowCounter = Brows;
        x = 0;
        foreach (GameObject part in BrowStyles)
        {
            if (BrowCounter == x)
            {
                part.GetComponent<SpriteRenderer>().enabled = true;

            }
            else
            {
                part.GetComponent<SpriteRenderer>().enabled = false;
            }
            x++;
        }

        EyeCounter = Eyes;
        // Eyes are counted from 1, unlike the other parts: Eyes 1 selects the first sprite, and
        // Eyes 0 selects none.
        x = 1;
        foreach (GameObject part in EyeStyles)
        {
            if (EyeCounter == x)
            {
                part.GetComponent<SpriteRenderer>().enabled = true;
                // All external eye sprites are hidden, then the first one whose name contains the
                // chosen eye's name is shown. If nothing matches, none is visible. If no eye sits
                // at the index, the external sprites keep their previous state.
                foreach (GameObject externalEye in EyeExternalStyles)
                {
                    externalEye.GetComponent<SpriteRenderer>().enabled = false;
                }
                foreach (GameObject externalEye in EyeExternalStyles)
                {
                    if (externalEye.name.Contains(part.name))
                    {

                        externalEye.GetComponent<SpriteRenderer>().enabled = true;
                        break;
                    }
                }
            }
            else
            {
                part.GetComponent<SpriteRenderer>().enabled = false;
            }
            x++;
        }
        // Nose and mouth count from 0, like hair and brows.
        NoseCounter = Nose;
        x = 0;
        foreach (GameObject part in NoseStyles)
        {
            if (NoseCounter == x)
                part.GetComponent<SpriteRenderer>().enabled = true;
            else
                part.GetComponent<SpriteRenderer>().enabled = false;
            x++;
        }

        MouthCounter = Mouth;
        x = 0;
        foreach (GameObject part in MouthStyles)
        {
            if (MouthCounter == x)
                part.GetComponent<SpriteRenderer>().enabled = true;
            else
                part.GetComponent<SpriteRenderer>().enabled = false;
            x++;
        }

        //Color of Shirts of my Side

        foreach (GameObject o in OwnShirts)
        {
            // Shirts are sprites, so they are tinted through SpriteRenderer.color.
            o.GetComponent<SpriteRenderer>().color = MyShirtColor;

        }

        //Color of Shirts of enemy side

        foreach (GameObject o in EnemyShirts)
        {
            o.GetComponent<SpriteRenderer>().color = TheirShirtColor;

        }

        foreach (GameObject o in OwnLocators)
        {

            Renderer rend = o.GetComponent<Renderer>();
            // Locators use a general Renderer. Each material is switched to the Diffuse shader,
            // and its _Color is set to that side's shirt color.
            rend.material.shader = Shader.Find("Diffuse");
            rend.material.SetColor("_Color", MyShirtColor);

        }

        foreach (GameObject o in EnemyLocators)
        {

            Renderer rend = o.GetComponent<Renderer>();
            rend.material.shader = Shader.Find("Diffuse");
            rend.material.SetColor("_Color", TheirShirtColor);

        }


    }

    /// <summary>
    /// Set once StartEverything has run, so Update does nothing after that.
    /// </summary>
    private bool updateKiller;

    // Update is called once per frame
    void Update()
    {
        // Before setup, all five objects are looked up by name again each frame until none is
        // null, and only then does setup run. GameObject.Find returns only active objects, so a
        // missing or inactive one keeps setup waiting.
        if (updateKiller == false)
        {
            if (uiFaces == null || enemyFace == null || myFace == null || commentsPlayer == null || commentsOther == null)
            {

                uiFaces = GameObject.Find("UIFaces");
                enemyFace = GameObject.Find("EnemyFace");
                myFace = GameObject.Find("MyFace");
                commentsPlayer = GameObject.Find("commentsPlayer");
                commentsOther = GameObject.Find("commentsOther");

            }
            else
            {
                StartEverything();
                updateKiller = true;
            }
        }
    }


}
