/*
 * Chooses which ad network serves each banner and interstitial from ten-slot rotations kept in
 * PlayerPrefs. Awake keeps the component across scenes, hooks the AdMob, InMobi, Unity Ads and
 * Upsight callbacks, restores the saved rotations and weights, and starts UpdateAds. UpdateAds
 * fetches per-network weights from a server and has SortAds rebuild and save the rotations. It
 * then advances the stored interstitial slot, which releases RequestInterstitial to load from that
 * slot's network, and the loaded callback shows the ad once. Dismissals and failures fall back to
 * RequestAd, which advances the banner slot and creates an AdMob or InMobi banner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;


[Serializable]
public class ads : MonoBehaviour {
	public new bool testMode = false;
	
	/// <summary>
	/// While false, interstitial dismissals and failures no longer request a banner; RemoveAd
	/// clears it.
	/// </summary>
	public bool permitBanner = true;
	/// <summary>
	/// Gates showing: each loaded-interstitial callback shows only while this is true and then
	/// clears it, so at most one interstitial shows per request. The dismiss and fail callbacks and
	/// RemoveAd clear it too.
	/// </summary>
	public bool permitInterstitial = true;
	/// <summary>
	/// True from the moment RequestAd creates a banner until RemoveAd; while it is true RequestAd
	/// does nothing, so a second banner is not created on top of the first.
	/// </summary>
	public bool bannerActive = false;
	
	public SpriteText deletemeText;
	
	// 0: admob
	// 1: inmobi
	// 2: unityads
	// 3: upsight
	// The number next to the network is the rating given out of 10, with 10 being the top prefered network
	[NonSerialized] public static int[] admobInfo;
	/// <summary>
	/// This and admobInfo hold the banner weight at index 0 and the interstitial weight at index 1;
	/// SortAds reads them as weight codes.
	/// </summary>
	[NonSerialized] public static int[] inmobiInfo;
	/// <summary>
	/// Unity Ads and Upsight carry only an interstitial weight, and SortAds places them only in the
	/// interstitial rotation.
	/// </summary>
	[NonSerialized] public static int unityadsInfo;
	[NonSerialized] public static int upsightInfo;
	
	[NonSerialized] public static string admobTokenApple = "YOUR_ADMOB_PUBLISHER_ID";
	[NonSerialized] public static string admobTokenAndroid = "YOUR_ADMOB_PUBLISHER_ID";
	
	/// <summary>
	/// Set once the network has been initialized, so RequestAd skips a second init call.
	/// </summary>
	private bool admobInitialized = false;
	private bool inmobiInitialized = false;
	
	private string inmobiID = "YOUR_INMOBI_APP_ID";
	
	private string upsightAndroidAppToken = "YOUR_UPSIGHT_APP_TOKEN";
	private string upsightAndroidAppSecret = "YOUR_UPSIGHT_APP_SECRET";
	
	private GameObject unityAdsObject;
	public GameObject unityAdsPrefab;
	
	/// <summary>
	/// -1 until a slot is chosen, then an index 0 to 9 into bannerList or interstitialList.
	/// RequestInterstitial waits while currentInterstitial is still -1.
	/// </summary>
	private int currentBanner = -1;
	private int currentInterstitial = -1;
	
	private int totalAdCount;
	
	[NonSerialized] public static adFields[] adData;
	
	/// <summary>
	/// Ten network names each, one per slot; the slot index walks through them in turn, so a
	/// network's share of the list is its share of ads shown.
	/// </summary>
	private string[] bannerList;
	private string[] interstitialList;
	
	private int bannerListPosition = 0;
	private int interstitialListPosition = 0;
	
	/// <summary>
	/// Network of the banner made by the latest RequestAd; RemoveAd reads it to destroy the right
	/// one.
	/// </summary>
	public string bannerNetwork;
	public string interstitialNetwork;
	
	void  Awake (){
		// make sure it persists across all scenes
		DontDestroyOnLoad(transform.gameObject);

		// 0: admob
		// 1: inmobi
		// 2: unityads
		// 3: upsight
		// The number next to the network is the rating given out of 10, with 10 being the top prefered network
		admobInfo = new int[2];
		inmobiInfo = new int[2];
		
		bannerList = new string[10];
		interstitialList = new string[10];
		
		// Registered here, before Start or UpdateAds can send any request.
		UnityAds.setCampaignsAvailableDelegate(delegate { StartCoroutine(UnityAdsCampaignsAvailable()); });
		UnityAds.setHideDelegate(UnityAdsHide);
		UnityAds.setCampaignsFetchFailedDelegate(UnityAdsCampaignsFetchFailed);
		
		AdMob.interstitialReceivedAdEvent += interstitialReceivedAdEvent;
		AdMob.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
		
		InMobiAndroidManager.onDismissInterstitialScreenEvent += onDismissInterstitialScreenEvent;
		InMobiAndroidManager.onInterstitialFailedEvent += onInterstitialFailedEvent;
		InMobiAndroidManager.onInterstitialLoadedEvent += onInterstitialLoadedEvent;
		
		UpsightManager.contentPreloadSucceededEvent += delegate { contentPreloadSucceededEvent(); };
		UpsightManager.contentPreloadFailedEvent += contentPreloadFailedEvent;
		UpsightManager.contentDismissedEvent += delegate { contentDismissedEvent(); };
		UpsightManager.badgeCountRequestSucceededEvent += delegate { myShowNotificationBadgeCountMethod(); };
				
		
		// Until SortAds has saved a rotation, every slot reads as admob. AdMob's weights default
		// to 10 while the other networks' default to 0.
		for (int p = 0; p < 10; p++) {
			bannerList[p] = PlayerPrefs.GetString("bannerList" +p, "admob");
			interstitialList[p] = PlayerPrefs.GetString("interstitialList" + p, "admob");
		}
		
		admobInfo[0] = PlayerPrefs.GetInt("admobBanner", 10);
		inmobiInfo[0] = PlayerPrefs.GetInt("inmobiBanner");
		admobInfo[1] = PlayerPrefs.GetInt("admobInterstitial", 10);
		inmobiInfo[1] = PlayerPrefs.GetInt("inmobiInterstitial");
		
		unityadsInfo = PlayerPrefs.GetInt("unityadsInterstitial");
		upsightInfo = PlayerPrefs.GetInt("upsightInterstitial");

				
		// Picks up a Unity Ads object already in the scene; if there is none, TurnOnUnityAdObject
		// instantiates one from unityAdsPrefab when needed.
		unityAdsObject = GameObject.Find("UnityAds");
		
		// Runs in the background; Start does not wait for it, but RequestInterstitial does, by
		// polling currentInterstitial.
		StartCoroutine(UpdateAds());
	}
	
	void Start () {
		// Both prefs default to "true", so a first run requests an interstitial; any other stored
		// value skips it.
		if (PlayerPrefs.GetString("showAds", "true") == "true" && PlayerPrefs.GetString("atMainMenu", "true") == "true") {
			permitInterstitial = true;
			StartCoroutine(RequestInterstitial());
		}
	}
	
	/// <summary>
	/// Static, so the value is shared by every ads instance and survives scene loads.
	/// </summary>
	[NonSerialized] public static bool restoreBannerAfterInterstitial = false;
	/// <summary>
	/// Waits until UpdateAds has picked this session's slot, then initializes that slot's network
	/// and asks it for an interstitial. Showing happens later, in the network's loaded callback.
	/// For unityads it only makes sure the Unity Ads object exists; the ad is shown from
	/// UnityAdsCampaignsAvailable.
	/// </summary>
	IEnumerator RequestInterstitial () {
		while (currentInterstitial == -1) yield return null;
		string networkName = interstitialList[currentInterstitial];
		if (networkName == "unityads") {
			Debug.Log("turn on unity ads");
			if (unityAdsObject == null) TurnOnUnityAdObject();
			while (unityAdsObject == null) yield return null;
			Debug.Log("request unityAds Interstitial");
		}
		else if (networkName == "admob") {
			Debug.Log("request admob Interstitial");
			admobInitialized = true;
			AdMob.init(admobTokenAndroid, admobTokenApple);
			AdMob.requestInterstital("YOUR_ADMOB_ANDROID_INTERSTITIAL_ID", "YOUR_ADMOB_IOS_INTERSTITIAL_ID");
		}
		else if (networkName == "inmobi") {
			Debug.Log("request inmobi Interstitial");
			inmobiInitialized = true;
			InMobiAndroid.initialize(inmobiID);
			InMobiAndroid.loadInterstitial(inmobiID);
		}
		else if (networkName == "upsight") {
			Debug.Log("request upsight Interstitial");
			Upsight.init(upsightAndroidAppToken, upsightAndroidAppSecret, null);
			Upsight.requestAppOpen();
			Upsight.preloadContentRequest("interstitial", null);
		}
	}
	
	
	/// <summary>
	/// Destroys the current banner, if any, and clears all three flags. Later interstitial loads
	/// are then not shown, and their dismiss or fail callbacks no longer bring a banner back.
	/// </summary>
	public void RemoveAd() {
		if (bannerActive) {
			// bannerNetwork is set with bannerActive by RequestAd: the banner's own network, even
			// if the schedule has since changed its slot.
			string networkName = bannerNetwork;
			if (networkName == "admob") {
				AdMob.destroyBanner();
			}
			else if (networkName == "inmobi") {
				InMobiAndroid.destroyBanner();
			}
		}
		bannerActive = false;
		permitBanner = false;
		permitInterstitial = false;
	}
	
	/// <summary>
	/// Advances the stored banner slot, wrapping 9 to 0 (a first call reads -1 and uses slot 0),
	/// and creates a banner from that slot's network. It does nothing when ads are switched off in
	/// PlayerPrefs or a banner is already up. A slot naming any network other than admob or inmobi
	/// creates nothing but still uses up the slot.
	/// </summary>
	public void RequestAd () {
		if (PlayerPrefs.GetString("showAds", "true") == "true" && !bannerActive) {
			
			currentBanner = PlayerPrefs.GetInt("currentBanner", -1);
			currentBanner++;
			if (currentBanner == 10) currentBanner = 0;
			PlayerPrefs.SetInt("currentBanner", currentBanner);
			
			string networkName = bannerNetwork = bannerList[currentBanner];
			if (networkName == "admob") {
				Debug.Log("request admob banner");
				if (!admobInitialized) AdMob.init(admobTokenAndroid, admobTokenApple);
				admobInitialized = true;
				bannerActive = true;
				AdMob.createBanner("YOUR_ADMOB_ANDROID_BANNER_ID", "YOUR_ADMOB_IOS_BANNER_ID", AdMobBanner.SMART_BANNER, AdMobLocation.BOTTOM_CENTER);
				return;
			}
			else if (networkName == "inmobi") {
				Debug.Log("request inmobi banner");
				if (!inmobiInitialized) InMobiAndroid.initialize(inmobiID);
				inmobiInitialized = true;
				bannerActive = true;
				InMobiAndroid.createBanner(InMobiAdPosition.BottomCenter, inmobiID, InMobiAdSize.Banner_320x48, 30);
				return;
			}
		}
	}
	
	/// <summary>
	/// AdMob interstitial loaded: it is shown only if still permitted and the current slot still
	/// names AdMob. permitInterstitial is then cleared, so a second load cannot show another.
	/// </summary>
	public void interstitialReceivedAdEvent() {
		Debug.Log("admob received interstitial");
		if (permitInterstitial && interstitialList[currentInterstitial] == "admob") {
			Debug.Log("admob showing interstitial");
			AdMob.displayInterstital();
			permitInterstitial = false;
		}
	}
	
	
	/// <summary>
	/// Same show-once rule for InMobi.
	/// </summary>
	public void onInterstitialLoadedEvent() {
		Debug.Log("inmobi received interstitial");
		if (permitInterstitial && interstitialList[currentInterstitial] == "inmobi") {
			Debug.Log("inmobi showing interstitial");
			InMobiAndroid.showInterstitial();
			permitInterstitial = false;
		}
		// iTween: RequestAd after 5 seconds, in case interstitial doesn't come and go to that function
		if (!bannerActive) iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to" , 1, "time", 5, "onUpdate", "", "oncomplete", "RequestAd"));
	}
	
	/// <summary>
	/// Same show-once rule for Unity Ads. As a coroutine it can wait a frame at a time until the
	/// Unity Ads object exists before showing the named placement.
	/// </summary>
	public IEnumerator UnityAdsCampaignsAvailable()
	{
		Debug.Log("unityAds received interstitial");
		if (permitInterstitial && interstitialList[currentInterstitial] == "unityads") {
			Debug.Log("unityAds showing interstitial");
			if (unityAdsObject == null) TurnOnUnityAdObject();
			while (unityAdsObject == null) yield return null;
			UnityAds.show("16-default");
			permitInterstitial = false;
		}
	}
	
	/// <summary>
	/// Same show-once rule for Upsight, showing the preloaded interstitial placement.
	/// </summary>
	public void contentPreloadSucceededEvent() {
		Debug.Log("upsight received interstitial");
		if (permitInterstitial && interstitialList[currentInterstitial] == "upsight") {
			Debug.Log("upsight showing interstitial");
			Upsight.sendContentRequest("interstitial", true, true, null);
			permitInterstitial = false;
		}
	}
	
	
	/// <summary>
	/// This and the dismiss and fail handlers below end an interstitial the same way. A banner is
	/// requested if still permitted, and interstitials stay off until permitInterstitial is set
	/// again.
	/// </summary>
	public void onDismissInterstitialScreenEvent() {
		if (permitBanner) RequestAd();
		permitInterstitial = false;
	}
	
	public void UnityAdsHide() {
		if (permitBanner) RequestAd();
		permitInterstitial = false;
	}
	
	public void contentDismissedEvent() {
		Debug.Log("Upsight interstitial DISMISSED!!");
		if (permitBanner) RequestAd();
		permitInterstitial = false;
	}
	
	
	public void interstitialFailedToReceiveAdEvent(string loadError) {
		Debug.Log("admob interstitial failed:" + loadError);
		Debug.Log("interstitial error:" + loadError);
		if (permitBanner) RequestAd();
		permitInterstitial = false;
	}
	
	public void onInterstitialFailedEvent(IMErrorCode error) {
		Debug.Log("inmobi interstitial failed:" + error);
		Debug.Log("onInterstitialFailedEvent: " + error);
		if (permitBanner) RequestAd();
		permitInterstitial = false;
	}
	
	public void contentPreloadFailedEvent(string placement, string error) {
		Debug.Log("upsight interstitial failed:" + error);
		if (permitBanner) RequestAd();
		permitInterstitial = false;
	}
	
	public void UnityAdsCampaignsFetchFailed() {
		Debug.Log("unityAds interstitial failed");
		if (permitBanner) RequestAd();
		permitInterstitial = false;
	}
	
	/// <summary>
	/// Rebuilds both rotations from the weights. Networks are bubble-sorted by weight, highest
	/// first, one pass per frame; ties keep the order admob, inmobi, unityads, upsight because only
	/// a strictly higher weight swaps. Every slot is filled with the top network, then each
	/// lower-ranked network overwrites the slots its weight code (1 to 5) selects, later ones over
	/// earlier. Any other weight gives that network no slots.
	/// </summary>
	IEnumerator SortAds () {
		
		const int admobInt = 0;
		const int inmobiInt = 1;
		const int unityadsInt = 2;
		const int upsightInt = 3;
		int tempInt0 = 0;
		int tempInt1 = 0;

		string adName = "";
	
		// SORT BANNERS
		
		int bannerTotal = 2;
		// Rows are [network code, weight].
		int[,] bannerSort = new int[bannerTotal,2];
		bannerSort[0,0] = admobInt;
		bannerSort[0,1] = admobInfo[0];
		bannerSort[1,0] = inmobiInt;
		bannerSort[1,1] = inmobiInfo[0];
		
			bool redoLoop = true;
			while (redoLoop) {
				int x = 1;
				while (x < bannerTotal) {
					redoLoop = false;
					if (bannerSort[x,1] > bannerSort[x-1,1]) {
						tempInt0 = bannerSort[x-1,0];
						tempInt1 = bannerSort[x-1,1];
						bannerSort[x-1,0] = bannerSort[x,0];
						bannerSort[x-1,1] = bannerSort[x,1];
						bannerSort[x,0] = tempInt0;
						bannerSort[x,1] = tempInt1;
						
						redoLoop = true;
					}
					x++;
				}
				yield return null;
			}
		
		adName = "admob";
		
		switch (bannerSort[0,0]) {
			case admobInt: adName = "admob"; break;
			case inmobiInt: adName = "inmobi"; break;
		}
		
		// Example: admob 10 and inmobi 5 sort admob first. All ten slots become admob, then case 5
		// gives inmobi slots 9, 7, 5, 3 and 1, so the two alternate.
		int x1 = 0;
		for ( ; x1 < 10; x1++) bannerList[x1] = adName;

		int remainingItems = bannerTotal;
		x1 = 1;
		while (x1 < remainingItems) {
			switch (bannerSort[x1,0]) {
				case admobInt: adName = "admob"; break;
				case inmobiInt: adName = "inmobi"; break;
			}
			// With two banner networks only x1 = 1 reaches here: case 4 sets slots 9, 7, 5; cases
			// 3 and 2 each set 9, 7; case 1 sets 9.
			switch (bannerSort[x1,1]) {
				case 5: //1 out of 2
					for (int x = 9; x > 0; x -= 2) bannerList[x] = adName;
					break;
				case 4: //1 out of 2 with delay
					for (int x = 10-x1; x > 4-x1; x -= 2) bannerList[x] = adName;
					break;
				case 3: //1 out of 3
					for (int x = 10-x1; x > 6-x1; x -= 2) bannerList[x] = adName;
					break;
				case 2: //2 out of 3
					bannerList[10-x1] = adName;
					bannerList[8-x1] = adName;
					break;
				case 1: //1 out of 4
					bannerList[10-x1] = adName;
					break;
			}
			x1++;
		}
		
		// SORT INTERSTITIALS
		
		int interstitialTotal = 4;
		// Rows are [network code, weight] for all four networks.
		int[,] interstitialSort = new int[interstitialTotal,2];
		interstitialSort[0,0] = admobInt;
		interstitialSort[0,1] = admobInfo[1];
		interstitialSort[1,0] = inmobiInt;
		interstitialSort[1,1] = inmobiInfo[1];
		interstitialSort[2,0] = unityadsInt;
		interstitialSort[2,1] = unityadsInfo;
		interstitialSort[3,0] = upsightInt;
		interstitialSort[3,1] = upsightInfo;
		
		redoLoop = true;
		while (redoLoop) {
			redoLoop = false;
			int x = 1;
			for ( ; x < interstitialTotal; x++) {
				if (interstitialSort[x,1] > interstitialSort[x-1,1]) {
					tempInt0 = interstitialSort[x-1,0];
					tempInt1 = interstitialSort[x-1,1];
					interstitialSort[x-1,0] = interstitialSort[x,0];
					interstitialSort[x-1,1] = interstitialSort[x,1];
					interstitialSort[x,0] = tempInt0;
					interstitialSort[x,1] = tempInt1;
					
					redoLoop = true;
				}
			}
			yield return null;
		}
		
		adName = "admob";
		
		switch (interstitialSort[0,0]) {
			case admobInt: adName = "admob"; break;
			case inmobiInt: adName = "inmobi"; break;
			case unityadsInt: adName = "unityads"; break;
			case upsightInt: adName = "upsight"; break;
		}
		
		int i = 0;
		for ( ; i < 10; i++) interstitialList[i] = adName;

		remainingItems = interstitialTotal;
		i = 1;
		// Each i from 1 to 3 overwrites slots stepping back from 10 - i, so the second, third and
		// fourth networks start at slots 9, 8 and 7. Example: admob 10, unityads 4, others 0 sort
		// as admob, unityads, inmobi, upsight. Case 4 with i = 1 gives unityads slots 9, 6, 3 and
		// 0, and weight 0 gives the last two nothing.
		while (i < interstitialTotal) {
			switch (interstitialSort[i,0]) {
				case admobInt: adName = "admob"; break;
				case inmobiInt: adName = "inmobi"; break;
				case unityadsInt: adName = "unityads"; break;
				case upsightInt: adName = "upsight"; break;
			}
			switch (interstitialSort[i,1]) {
				case 5: //1 out of 2
					for (int x = 9; x > -1; x -= 2) interstitialList[x] = adName;
					break;
				case 4: //1 out of 3
					// i = 1 sets 9, 6, 3, 0; i = 2 sets 8, 5, 2; i = 3 sets 7, 4, 1.
					for (int x = 10-i; x > -1; x -= 3) interstitialList[x] = adName;
					break;
				case 3: //1 out of 4 with delay
					// Like case 4 but stops above 3 - i, so i = 1 sets only 9, 6, 3.
					for (int x = 10-i; x > 3-i; x -= 3) interstitialList[x] = adName;
					break;
				case 2: //2 out of 3
					if (i == 4) {
						interstitialList[2] = adName;
						interstitialList[3] = adName;
					}
					else {
						interstitialList[10-i] = adName;
						interstitialList[7-i] = adName;
					}
					break;
				case 1: //1 out of 4
					if (i == 4) interstitialList[3] = adName;
					else interstitialList[10-i] = adName;
					break;
			}
			i++;
		}
		
		// Saving lets Awake restore these rotations on the next launch even if the server then
		// does not answer.
		i = 0;
		for ( ; i < 10; i++) {
			PlayerPrefs.SetString("bannerList" + i, bannerList[i]);
			PlayerPrefs.SetString("interstitialList" + i, interstitialList[i]);
		}
		PlayerPrefs.SetString("adListLoaded", "true");
		
		bannerListPosition = -1;
		interstitialListPosition = -1;
	}
	
	/// <summary>
	/// Posts the API key to the config server and waits up to 10 seconds. The reply is a count
	/// followed by that many name|banner|interstitial triples; for example
	/// "2|admob|10|5|inmobi|5|0" sets admob to banner 10 and interstitial 5, and inmobi to 5 and 0.
	/// Known names overwrite their weights, unknown ones are only kept in adData. SortAds runs to
	/// completion before the finally block picks the slot.
	/// </summary>
	IEnumerator UpdateAds () {
		float timeOut = Time.time + 10;
		string ads_url = "http://www.adconfig.example/bbb/php/updateStbAndroidAds.php";
		
		WWWForm form = new WWWForm();
		form.AddField("input", "YOUR_ADS_API_KEY");
		
		WWW download = new WWW(ads_url, form);
		while (!download.isDone && timeOut > Time.time) yield return null;
		try {
			// After the wait, either the download finished or the deadline passed; an unfinished
			// download past the deadline is ignored.
			if (Time.time <= timeOut || download.isDone) {
				if (string.IsNullOrEmpty(download.error)) {
					string adUpdateText = download.text;
					string[] adDataArray = null;
					adDataArray = adUpdateText.Split("|"[0]);
					int declaredCount;
					// Example: 7 fields leave room for (7 - 1) / 3 = 2 triples, so a declared
					// count of 3 is refused before any index could run past the end of the array.
					if (!int.TryParse(adDataArray[0], out declaredCount) || declaredCount < 0 || declaredCount > (adDataArray.Length - 1) / 3) yield break;
					totalAdCount = declaredCount;
					adData = new adFields[totalAdCount];
				
					for (int x = 0; x < totalAdCount; x++) {
						// int.Parse throws on a weight that is not a number. The coroutine then
						// ends, with the weights of earlier entries applied but not sorted.
						adFields tempItem = new adFields(adDataArray[1+(x*3)], int.Parse(adDataArray[2+(x*3)]), int.Parse(adDataArray[3+(x*3)]));
						adData[x] = tempItem;
					
						switch(adData[x].network) {
							case "admob":
								admobInfo[0] = adData[x].banner;
								admobInfo[1] = adData[x].interstitial;
								break;
							case "inmobi":
								inmobiInfo[0] = adData[x].banner;
								inmobiInfo[1] = adData[x].interstitial;
								break;
							case "unityads":
								unityadsInfo = adData[x].interstitial;
								break;
							case "upsight":
								upsightInfo = adData[x].interstitial;
								break;
						}
					}
					yield return StartCoroutine(SortAds());
				}
			}
		}
		finally {
			// Once the served schedule is sorted, or the saved one kept (no answer in time, an error,
			// a bad count or weight), the next interstitial slot follows the stored one and wraps 9
			// to 0. It is stored, so the rotation continues across sessions. This assignment is what
			// releases RequestInterstitial.
			currentInterstitial = PlayerPrefs.GetInt("currentInterstitial", -1);
			currentInterstitial++;
			if (currentInterstitial == 10) currentInterstitial = 0;
			PlayerPrefs.SetInt("currentInterstitial", currentInterstitial);
		}
	}
	
	/// <summary>
	/// Instantiates the prefab at this object's position and rotation; coroutines polling
	/// unityAdsObject continue once this assignment has run.
	/// </summary>
	public void TurnOnUnityAdObject () {
		unityAdsObject = (GameObject) Instantiate(unityAdsPrefab, transform.position, transform.rotation);
	}

	public void myShowNotificationBadgeCountMethod() {
		Debug.Log("More Games button is ready!");
	}
}

/// <summary>
/// One network's entry in the ad schedule: its name and its banner and interstitial weights.
/// </summary>
public class adFields {
	public string network;
	/// <summary>
	/// SortAds reads these as weight codes: the highest weight takes the slots left over, and codes
	/// 1 to 5 select a share of slots for the others.
	/// </summary>
	public int banner;
	public int interstitial;

	public adFields (string network, int banner, int interstitial) {
		this.network = network;
		this.banner = banner;
		this.interstitial = interstitial;
	}
}
