/*
 * Keeps one timed special offer alive across game sessions through PlayerPrefs. Start either
 * restores the saved offer from OFFER_AVAIL, OFFER_START and OFFER_DUR, or creates and saves a new
 * one. Update then counts it down every frame into UIManager.Instance.SpacialOfferText as
 * hh:mm:ss. Expiry or the T key clears the offer through DestroyLastOffer, and within this class
 * only Start creates a new one.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class RealTimeCounts : MonoBehaviour
{

    public string RealTime;

    private bool anyOffersCurrently;

    [Tooltip("The UI to be shown when there is an offer available")]
    public GameObject OfferButton;

    public GameObject specialOfferWindow;

    public string specialOfferBike = "BIG SAVINGS!! GET 40% OFF";

    public string offerTimeLeftText;

    private DateTime offerStartTime;

    public int offerDurationHours;

    [SerializeField]
    bool debugOn;


    // Use this for initialization
    void Start()
    {

        // GetInt returns 0 for a missing key, so on a first run this falls through to CreateOffer.
        if (PlayerPrefs.GetInt("OFFER_AVAIL") == 1)
        {
            anyOffersCurrently = true;
            // The flag is set first because CheckForLastOffer may clear it again if the saved
            // offer has already run out.
            CheckForLastOffer();

        }

        else
        {
            CreateOffer();
        }

        SetOfferWindowOn(false);
        if (debugOn)
            Debug.Log("OFFER ACTIVE = " + PlayerPrefs.GetInt("OFFER_AVAIL"));


    }
    void FixedUpdate()
    {
        RealTime = Time.realtimeSinceStartup.ToString();

    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            if (anyOffersCurrently)
            {
                DestroyLastOffer();
            }
            else
            {
                if (debugOn)
                    Debug.Log("NO OFFERS TO DESTROY!");
            }

        }

        if (anyOffersCurrently)
        {
            DateTime presentTime = System.DateTime.Now;
            TimeSpan timeElapsed = presentTime.Subtract(offerStartTime);
            // The cast truncates, so 2 h 59 min counts as 2 elapsed hours.
            int elapsedHours = (int)timeElapsed.TotalHours;

            if (elapsedHours >= offerDurationHours)
            {
                DestroyLastOffer();

            }
            else
            {
                // Example: offerDurationHours 24 and 2 h 15 min 30 s elapsed give d = 21, m = 44
                // and s = 29, shown as 21:44:29. The minus one is needed because the minutes and
                // seconds below count down within the current hour.
                int d = (offerDurationHours - elapsedHours) - 1;

                string h = string.Empty;

                if (d >= 10) h = d.ToString();
                else h = "0" + d.ToString();

                int m = 59 - (timeElapsed.Minutes);

                string mm = string.Empty;

                if (m >= 10) mm = m.ToString();
                else mm = "0" + m.ToString();
                

                int s = 59 - (timeElapsed.Seconds);

                string ss = string.Empty;

                if (s >= 10) ss = s.ToString();
                else ss = "0" + s.ToString();

                offerTimeLeftText = h + ":" + mm + ":" + ss;


            }


            UIManager.Instance.SpacialOfferText.text = offerTimeLeftText;
        }






    }//end updateMethod


    void CreateOffer()
    {
        if (!anyOffersCurrently)
        {
            anyOffersCurrently = true;

            offerStartTime = System.DateTime.Now;

            PlayerPrefs.SetString("OFFER_START", offerStartTime.ToString());

            if (debugOn)
                Debug.Log("Created a new offer at : " + offerStartTime);

            PlayerPrefs.SetInt("OFFER_AVAIL", 1);

            // The int overload excludes its upper bound, so this yields 1 to 6 and the offer lasts
            // 12 to 72 hours.
            int durationOffer = UnityEngine.Random.Range(1, 7);

            if (debugOn)
                Debug.Log("The offer was created for duration of " + (durationOffer * 12) + " hours");


            offerDurationHours = 12 * durationOffer;

            PlayerPrefs.SetInt("OFFER_DUR", 12 * durationOffer);





        }
    }

    void CheckForLastOffer()
    {
        if (debugOn)
            Debug.Log("Found an old offer!");

        offerDurationHours = PlayerPrefs.GetInt("OFFER_DUR");

        string result = PlayerPrefs.GetString("OFFER_START");

        // The start time was saved with DateTime.ToString and is parsed back here using the
        // current culture.
        offerStartTime = System.Convert.ToDateTime(result);

        DateTime presentTime = System.DateTime.Now;
        TimeSpan timeElapsed = presentTime.Subtract(offerStartTime);

        int elapsedHours = (int)timeElapsed.TotalHours;

        if (elapsedHours >= offerDurationHours)
        {
            DestroyLastOffer();

        }



    }//end checkLast

    /// <summary>
    /// Only the flag and OFFER_AVAIL are cleared; OFFER_START and OFFER_DUR stay saved but are
    /// ignored until a new offer overwrites them.
    /// </summary>
    public void DestroyLastOffer()
    {
        anyOffersCurrently = false;
        PlayerPrefs.SetInt("OFFER_AVAIL", 0);

    }

    //Spacial offer Set off
    public void SetOfferWindowOn(bool flag)
    {
        specialOfferWindow.SetActive(flag);
    }

    public void SpacialOfferPrompt(bool Active)
    {
        specialOfferWindow.SetActive(Active);
    }




}
