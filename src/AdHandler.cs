/*
 * Keeps one ad controller alive across scene loads and drives interstitial, video, banner and 360
 * ads through Heyzap and MopubAirpush calls. Start registers the static instance and, in scene 0,
 * starts Heyzap, shows a video and begins a repeating interstitial loop; in other scenes it
 * removes the 360 ad. Public string handlers log each ad event and recreate the 360 ad after an
 * interstitial is dismissed, fails or is clicked.
 */
using UnityEngine;
using System.Collections;
using AudienceNetwork;
public class AdHandler : MonoBehaviour
{
    public string arid;
    AdView adView;
    private bool cikcakmi; 
    public string exitad = "YOUR_EXIT_AD_UNIT_ID";
    public string startad = "YOUR_START_AD_UNIT_ID";
    public string ad360 = "YOUR_360_AD_UNIT_ID";
    float time = 45f; 
    public static AdHandler ins = null;
    void Start()
    {
        // A duplicate is destroyed only in scene 0; elsewhere a second instance continues and
        // replaces ins.
        if (ins != null && ins != this && Application.loadedLevel == 0)
        {
            Destroy(this.gameObject);
            return;
        }
		// int.Parse throws on a non-numeric arid, ending Start before DontDestroyOnLoad runs.
		MopubAirpush.init(int.Parse(arid), this.gameObject.name);
        DontDestroyOnLoad(this.gameObject);
        ins = this;
		Heyzap.HZInterstitialAd.Fetch();
		if(Application.loadedLevel == 0)
		{
			Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID" , 0);
			StartCoroutine(reklam());
			MopubAirpush.loadinterstitial(startad); 
			Heyzap.HZVideoAd.Fetch();
			Heyzap.HZVideoAd.Show();
		}
		else
		{
			MopubAirpush.remove360ad(); 
		}
       
       
    } 
    IEnumerator reklam()
    {
        yield return new WaitForSeconds(time);
        if (Heyzap.HZInterstitialAd.IsAvailable())
        {
            Heyzap.HZInterstitialAd.Show();
        }
        yield return new WaitForSeconds(4f);
        Heyzap.HZInterstitialAd.Fetch();
		// Later cycles wait 61 s plus the 4 s refetch delay, so shows occur at 45 s, 110 s, 175 s.
		time = 61f;
		StartCoroutine(reklam());
    } 
    void Update()
    {
		
    }
    [System.Reflection.Obfuscation(Exclude = true)]
    public void onInterstitialDismissed(string d)
    {
        Debug.LogError("Interstitial onInterstitialDismissed " + d); 
		// A dismissal recreates the 360 ad at once; failure and click wait two seconds first.
		MopubAirpush.create360ad(ad360);
    }
    [System.Reflection.Obfuscation(Exclude = true)]
    public void onInterstitialFailed(string d)
    {
        Debug.LogError("Interstitial onInterstitialFailed " + d); StartCoroutine(bekleac());
    }
    [System.Reflection.Obfuscation(Exclude = true)]
    public void onInterstitialClicked(string d)
    {
        Debug.LogError("Interstitial onInterstitialClicked " + d); 
		StartCoroutine(bekleac());
    }
    [System.Reflection.Obfuscation(Exclude = true)]
    IEnumerator bekleac()
    {
        yield return new WaitForSeconds(2f);
		MopubAirpush.create360ad(ad360);
    }
    //---------------------------------banner
    public void onBannerFailed(string d)
    {
		 Debug.LogError("banner onBannerFailed " + d);
    }   
    public void onBannerCollapsed(string d)
    {
		 Debug.LogError("banner onBannerCollapsed " + d);
    }
    public void onBannerLoaded(string d)
    {
		  Debug.LogError("banner onBannerLoaded " + d);
    }
}
