/*
 * Shows the splash screen on the first Start while the static startup flag is false. It then hides
 * the screen after a ten-second countdown, or as soon as the rewardedVideo placement reports
 * ready. Either path sets startup and stores Splashads as 1, and OnDestroy writes 0. Because
 * startup is static, later scene loads in the same session keep the splash hidden.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class SpleshPrompt : MonoBehaviour {

	public static bool startup;
	public GameObject splashScreen;

    float timer = 10;
	
	// Use this for initialization
	void Start () {

        Debug.Log ("Splash:"+ PlayerPrefs.GetInt("Splashads"));

		if(!startup){
            splashScreen.SetActive(true); }
        else
        { splashScreen.SetActive(false); }
	}


	void Update () {
        if (timer >= 0)
        {
        timer -= Time.deltaTime;
        }

        if (timer<=0 && !startup)
        {
            splashScreen.SetActive(false);
            timer = 0;
            startup = true;
            PlayerPrefs.SetInt("Splashads", 1);

        
        }


        if (Advertisement.IsReady("rewardedVideo") && !startup && splashScreen != null)
        {
            splashScreen.SetActive(false);
            startup = true;
            PlayerPrefs.SetInt("Splashads", 1);
        }

    }

    void OnDestroy()
    {
        PlayerPrefs.SetInt("Splashads", 0);
    }


    public void Nothanks()
    {
        startup = true;
    }

    public void Yes_sure()
    {
       
        startup = true;
    }

}
