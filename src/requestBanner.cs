using UnityEngine;
using GoogleMobileAds.Api;

public class requestBanner : MonoBehaviour {

    public string ANDROID_BANNER_AD_UNIT_ID;
    public string IOS_BANNER_AD_UNIT_ID;
    public BannerView bannerView;
    // Use this for initialization
    void Start () {
        RequestBanner();

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy()
    {
    }

    private void RequestBanner()
        {
            #if UNITY_EDITOR
            string adUnitId = "unused";
            #elif UNITY_ANDROID
                string adUnitId = ANDROID_BANNER_AD_UNIT_ID;
            #elif UNITY_IPHONE
                string adUnitId = IOS_BANNER_AD_UNIT_ID;
            #else
                string adUnitId = "unexpected_platform";
            #endif

        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
        }
    }
