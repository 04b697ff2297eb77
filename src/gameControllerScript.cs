/*
 * Keeps one persistent instance that holds the player's face customization, formation, stat
 * points, enemy stats, team design counters and match results across scene loads. Awake keeps the
 * first instance, loads saved data into it and destroys later copies. It also creates a banner
 * object in scene 0 and hides or shows that banner in other scenes. Scene changes record the
 * target index and the current scene, then load scene 2. Save and Load copy a subset of the fields
 * through PlayerData, stored as JSON in playerInfo.dat under the persistent data path.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;

public class gameControllerScript : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake; other scripts reach the shared state through this field or
    /// GetGameMaster.
    /// </summary>
    public static gameControllerScript theMaster = null;
    public int towardsWhatLevel = 0;
    //CUSTOMIZATION OPTIONS#####################################################################
    public int hairIndex = 2;
    public int browIndex = 2;
    public int eyeIndex = 2;
    public int noseIndex = 2;
    public int MouthIndex = 2;
    public int colorHairIndex = 2;
    public int colorBrowIndex = 2;
    public int colorEyeIndex = 2;
    public bool vrEnabled = false;
    public bool twinStickEnabled = false;

    //FORMATION#################################################################################
    public int numDefenders = 4;
    public int numMidFielders = 4;
    public int numStrikers = 2;

    //STATS#####################################################################################
    public int Attack = 5;
    public int Defense = 5;
    public int Speed = 5;
    /// <summary>
    /// Unspent stat points; the formation screen moves points one at a time between this and
    /// Attack, Defense and Speed.
    /// </summary>
    public int pool = 22;

    //ENEMY STATS###############################################################################
    public Color EnemyTeamColor;
    public Color scndColorEnemy;
    public int enemyAttack = 4;
    public int enemyDefense = 4;
    public int enemySpeed = 4;
    public int[] randomEnemyHair;
    public int[] randomEnemyBrow;
    public int[] randomEnemyNose;
    public int[] randomEnemyMouth;
    public int[] randomEnemyEye;
    public int[] randomEnemyHairColor;
    public int[] randomEnemyBrowColor;
    public int[] randomEnemyEyeColor;
    /// <summary>
    /// Length of each randomEnemy array allocated in Start.
    /// </summary>
    public int maxNumber = 30;
    public int EnemyExteriorCounter;
    public int EnemyLogoCounter;

    //TEAM Selection############################################################################
    public int MainColorCounter;
    public int ScndColorCounter;
    public int ShapeInteriorCounter;
    public int ShapeExteriorCounter;
    public int LogoCounter;

    //Who Won 
    public int OwnGoal, EnemyGoal;
    public int minsPlayed = 0;
    /// <summary>
    /// Scene active when goToScene or goToSceneNextMatch last ran; goToPreviousScene returns to it,
    /// and the formation screen blocks stat edits when it is 8.
    /// </summary>
    public int LastSceneIndex;
    public bool newEnemyTeam = false;
    private Cardboard myCardboard;
    public void setVrEnabled(bool selection)
    {
        theMaster.vrEnabled = selection;
        
    }

    /// <summary>
    /// Load runs here for the kept instance and again in OnEnable. A later copy is destroyed, so
    /// values set on the kept instance are not replaced by a new scene's inspector values.
    /// </summary>
    void Awake()
    {
        if (theMaster == null)
        {
            DontDestroyOnLoad(gameObject);
            theMaster = this;
            Load();
        }
        else if (theMaster != this)
        {
            Destroy(gameObject);
        }
        // Only the kept instance in scene 0 creates the banner and marks it to survive loads.
        // Scene 7 hides the banner and every other scene shows it. Both branches find it by name
        // and expect it to exist already.
        if (SceneManager.GetActiveScene().buildIndex == 0 && theMaster == this)
        {
            GameObject myBannerAd = new GameObject("myAddGameObject");
            myBannerAd.AddComponent<requestBanner>();
            myBannerAd.GetComponent<requestBanner>().ANDROID_BANNER_AD_UNIT_ID = "ca-app-pub-0000000000000000/0000000000";
            DontDestroyOnLoad(myBannerAd);
        }
        else if (SceneManager.GetActiveScene().buildIndex == 7)
        {
            GameObject myBannerAd = GameObject.Find("myAddGameObject");
            requestBanner myAdRequest = myBannerAd.GetComponent<requestBanner>();
            myAdRequest.bannerView.Hide();
        }
        else
        {
            GameObject myBannerAd = GameObject.Find("myAddGameObject");
            requestBanner myAdRequest = myBannerAd.GetComponent<requestBanner>();
            myAdRequest.bannerView.Show();
        }
    }
    // Use this for initialization
    void Start () {
        randomEnemyHair = new int[maxNumber];
        randomEnemyBrow = new int[maxNumber];
        randomEnemyNose = new int[maxNumber];
        randomEnemyMouth = new int[maxNumber];
        randomEnemyEye = new int[maxNumber];
        randomEnemyHairColor = new int[maxNumber];
        randomEnemyBrowColor = new int[maxNumber];
        randomEnemyEyeColor = new int[maxNumber];
    }


    void Update()
    {
        // Looked up every frame, so any scene with a Cardboard object has its VR mode follow
        // vrEnabled.
        myCardboard = FindObjectOfType<Cardboard>();
        if(myCardboard != null)
        {
            myCardboard.VRModeEnabled = vrEnabled;
        }
        
    }

    /// <summary>
    /// Loads build index 2 instead of the requested scene; the request is left in towardsWhatLevel
    /// for code running there.
    /// </summary>
    public void goToScene(int scene)
    {
        theMaster.towardsWhatLevel = scene;
        theMaster.LastSceneIndex = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(2);
    }

    /// <summary>
    /// Same as goToScene, and it also raises each enemy stat by one, so the defaults of 4 become 5
    /// for the next match.
    /// </summary>
    public void goToSceneNextMatch(int scene)
    {
        theMaster.towardsWhatLevel = scene;
        theMaster.LastSceneIndex = SceneManager.GetActiveScene().buildIndex;
        theMaster.enemyAttack += 1;
        theMaster.enemyDefense += 1;
        theMaster.enemySpeed += 1;

        SceneManager.LoadScene(2);
    }

    public void goToPreviousScene()
    {
        SceneManager.LoadScene(theMaster.LastSceneIndex);
    }

    public static gameControllerScript GetGameMaster()
    {
        return theMaster;
    }

    public void twinStickEnabler(bool enabled)
    {
        theMaster.twinStickEnabled = enabled;
    }

    void OnEnable()
    {
        Load();
    }

    void OnDisable()
    {
        Save();
    }

    /// <summary>
    /// Overwrites the file with only the PlayerData fields; enemy stats, goals, VR and twin-stick
    /// flags are not stored.
    /// </summary>
    public void Save()
    {
        PlayerData data = new PlayerData();
        data.hairIndex = hairIndex;
        data.browIndex = browIndex;
        data.eyeIndex = eyeIndex;
        data.noseIndex = noseIndex;
        data.MouthIndex = MouthIndex;
        data.colorHairIndex = colorHairIndex;
        data.colorBrowIndex = colorBrowIndex;
        data.colorEyeIndex = colorEyeIndex;
        data.DefNumberIndex = numDefenders;
        data.MidNumberIndex = numMidFielders;
        data.StrikerNumIndex = numStrikers;
        data.AttackIndex = Attack;
        data.DefIndex = Defense;
        data.speedIndex = Speed;
        data.poolIndex = pool;
        data.LogoCounter = LogoCounter;
        data.ShapeExteriorCounter = ShapeExteriorCounter;
        data.ScndColorCounter = ScndColorCounter;
        data.MainColorCounter = MainColorCounter;

        File.WriteAllText(Application.persistentDataPath + "/playerInfo.dat", JsonUtility.ToJson(data));
    }

    /// <summary>
    /// A missing file, an ArgumentException while parsing, or a null result leaves the current
    /// values in place. Otherwise every stored field is copied in, and any field absent from the
    /// JSON arrives as 0.
    /// </summary>
    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
        {
            PlayerData data;
            try
            {
                data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/playerInfo.dat"));
            }
            catch (System.ArgumentException)
            {
                return;
            }
            if (data == null)
            {
                return;
            }

            hairIndex = data.hairIndex;
            browIndex = data.browIndex;
            eyeIndex = data.eyeIndex;
            noseIndex = data.noseIndex;
            MouthIndex = data.MouthIndex;
            colorHairIndex = data.colorHairIndex;
            colorBrowIndex = data.colorBrowIndex;
            colorEyeIndex = data.colorEyeIndex;
            numDefenders = data.DefNumberIndex;
            numMidFielders = data.MidNumberIndex;
            numStrikers = data.StrikerNumIndex;
            Attack = data.AttackIndex;
            Defense = data.DefIndex;
            Speed = data.speedIndex;
            pool = data.poolIndex;
            LogoCounter = data.LogoCounter;
            ShapeExteriorCounter = data.ShapeExteriorCounter;
            ScndColorCounter = data.ScndColorCounter;
            MainColorCounter = data.MainColorCounter;
        }
    }
}

/// <summary>
/// Field names differ from the controller's (DefNumberIndex holds numDefenders, DefIndex holds
/// Defense); Save and Load do the mapping.
/// </summary>
[System.Serializable]
class PlayerData
{
    public int hairIndex;
    public int browIndex;
    public int eyeIndex;
    public int noseIndex;
    public int MouthIndex;
    public int colorHairIndex;
    public int colorBrowIndex;
    public int colorEyeIndex;
    public int DefNumberIndex;
    public int MidNumberIndex;
    public int StrikerNumIndex;
    public int DefIndex;
    public int AttackIndex;
    public int speedIndex;
    public int poolIndex;
    public int MainColorCounter;
    public int ScndColorCounter;
    public int ShapeExteriorCounter;
    public int LogoCounter;
}
