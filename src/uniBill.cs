/*
 * Runs an in-app donation store through Unibiller and keeps the donation menus in step with what
 * was bought. If the inventory resource loads, Awake reads the four donation flags from
 * PlayerPrefs, hooks Unibiller's events and initialises it. onBillerReady then restores
 * transactions, and onTransactionsRestored rewrites the flags from the store's purchase counts.
 * Taps are dispatched by object name to open pages, request purchases or show thanks menus.
 * Purchase callbacks record the tier, turn off ads and reposition the owning menu's buttons.
 * donationGiven and updatePending are static, so they are shared by every instance, and the object
 * survives scene loads.
 */
using UnityScript;
using UnityScript.Lang;
using System;
using Boo.Lang;
using UnityEngine;
using Object = UnityEngine.Object;
using Math = System.Math;
using Array = System.Array;
using String = System.String;
using Random = System.Random;

[Serializable]
[RequireComponent(typeof(ScreenRaycaster))]
[RequireComponent(typeof(TapRecognizer))]
public class uniBill : MonoBehaviour
{
    /// <summary>
    /// Store items cached in onBillerReady; PurchaseRequest indexes it by tier, so it is null until
    /// the biller is ready.
    /// </summary>
    private PurchasableItem[] items;

    /// <summary>
    /// One entry per tier, index 0 to 3, stored under the PlayerPrefs keys donation1, donation3,
    /// donation10 and donation20; a value above zero means that tier was bought. It stays null
    /// unless Awake finds the inventory resource.
    /// </summary>
    [NonSerialized]
    public static int[] donationGiven;

    /// <summary>
    /// True from Awake or RestoreDonation until onTransactionsRestored finishes.
    /// </summary>
    [NonSerialized]
    public static bool updatePending;

    /// <summary>
    /// Set only after a successful onBillerReady; until then OnTap shows the store-contact failure
    /// message instead of the donation page.
    /// </summary>
    private bool uniBillReady;

    private mainMenu mainMenuScript;

    private levelSelectionMenuGS levelSelectScript;

    private gc gameControllerScript;

    /// <summary>
    /// Names the menu that FindParentObject found; TurnOffAds and CompletePurchase choose the
    /// script to call from it, and if no menu was found it stays null and they call nothing.
    /// </summary>
    private string availableScript;

    /// <summary>
    /// Set once any tier is recorded, whether from PlayerPrefs, a restore or a purchase.
    /// </summary>
    public bool donationsFull;

    public GameObject storeContactFailedMessage;

    public GameObject donationFailedMessage;

    public GameObject processingMessage;

    public GameObject donation01Menu;

    public GameObject donation03Menu;

    public GameObject donation10Menu;

    public GameObject donation20Menu;

    public GameObject superThanksMenu;

    public ads adsScript;

    public GameObject donationPage;

    public GameObject donate_01button;

    public GameObject donate_01ThanksButton;

    public GameObject donate_03button;

    public GameObject donate_03ThanksButton;

    public GameObject donate_10button;

    public GameObject donate_10ThanksButton;

    public GameObject donate_20button;

    public GameObject donate_20ThanksButton;

    /// <summary>
    /// When true, a failed initialisation is not retried.
    /// </summary>
    public bool dormant;

    public AudioClip menuMove;

    public AudioClip menuSelect;

    public ScreenRaycaster ScreenRaycasterScript;

    public SpriteText deletemeText;

    static uniBill()
    {
        donationGiven = null;
        updatePending = false;
    }

    public virtual void OnEnable()
    {
    }

    public virtual void OnDisable()
    {
        // Unhooks the handlers added in Awake; a new delegate to the same method equals the stored
        // one, so the removal matches.
        Unibiller.onBillerReady -= new System.Action<UnibillState>(onBillerReady);
        Unibiller.onTransactionsRestored -= new System.Action<bool>(onTransactionsRestored);
        Unibiller.onPurchaseCompleteEvent -= new System.Action<PurchaseEvent>(onPurchased);
        Unibiller.onPurchaseCancelled -= new System.Action<PurchasableItem>(onCancelled);
        Unibiller.onPurchaseFailed -= new System.Action<PurchasableItem>(onFailed);
    }

    public virtual void Awake()
    {
        dormant = false;
        // The store object persists across scene loads, so its event hooks and state stay alive
        // between scenes.
        DontDestroyOnLoad(transform.gameObject);
        uniBillReady = false;
        // Marks the state as stale until the first restore completes.
        updatePending = true;
        // Without this resource nothing is hooked or initialised, and donationGiven stays null.
        if (Resources.Load("unibillInventory.json") != null)
        {
            donationGiven = new int[4];
            donationGiven[0] = PlayerPrefs.GetInt("donation1", 0);
            donationGiven[1] = PlayerPrefs.GetInt("donation3", 0);
            donationGiven[2] = PlayerPrefs.GetInt("donation10", 0);
            donationGiven[3] = PlayerPrefs.GetInt("donation20", 0);
            // Any tier already recorded locally counts as a donation before the store answers.
            if (donationGiven[0] > 0 || donationGiven[1] > 0 || donationGiven[2] > 0 || donationGiven[3] > 0) donationsFull = true;
            Unibiller.onBillerReady += new System.Action<UnibillState>(onBillerReady);
            Unibiller.onTransactionsRestored += new System.Action<bool>(onTransactionsRestored);
            Unibiller.onPurchaseCompleteEvent += new System.Action<PurchaseEvent>(onPurchased);
            Unibiller.onPurchaseCancelled += new System.Action<PurchasableItem>(onCancelled);
            Unibiller.onPurchaseFailed += new System.Action<PurchasableItem>(onFailed);
            // Events are hooked first, so the handlers are in place before Initialise can report.
            StartUpUniBill();
        }
    }

    public virtual void Start()
    {
        // Start runs once per component, so with this object persisting, the owning menu is looked
        // up only in the scene where it first starts.
        FindParentObject();
    }

    public virtual void Update()
    {
    }

    public virtual void OnTap(TapGesture gesture)
    {
        {
            GameObject objectSelected = gesture.Selection;
            if (objectSelected)
            {
                string buttonName = objectSelected.name;
                // Dispatches on the tapped object's name; names not listed are ignored.
                if (buttonName == "donationButton")
                {
                    audio.PlayOneShot(menuSelect);
                    // The donation page opens only once the biller is ready; before that, the
                    // store-contact failure message is shown instead.
                    if (uniBillReady)
                    {
                        donationPage.SetActive(true);
                        UpdateDonationPage();
                    }
                    else storeContactFailedMessage.SetActive(true);
                }
                else if (buttonName == "cancelDonationPage")
                {
                    audio.PlayOneShot(menuMove);
                    donationPage.SetActive(false);
                }
                else if (buttonName == "donate_01")
                {
                    audio.PlayOneShot(menuSelect);
                    // Button tiers map to indexes 0 to 3 of donationGiven and of the store item
                    // lists.
                    PurchaseRequest(0);
                }
                else if (buttonName == "donate_03")
                {
                    audio.PlayOneShot(menuSelect);
                    PurchaseRequest(1);
                }
                else if (buttonName == "donate_10")
                {
                    audio.PlayOneShot(menuSelect);
                    PurchaseRequest(2);
                }
                else if (buttonName == "donate_20")
                {
                    audio.PlayOneShot(menuSelect);
                    PurchaseRequest(3);
                }
                else if (buttonName == "thanks_01")
                {
                    audio.PlayOneShot(menuSelect);
                    donation01Menu.SetActive(true);
                }
                else if (buttonName == "thanks_03")
                {
                    audio.PlayOneShot(menuSelect);
                    donation03Menu.SetActive(true);
                }
                else if (buttonName == "thanks_10")
                {
                    audio.PlayOneShot(menuSelect);
                    donation10Menu.SetActive(true);
                }
                else if (buttonName == "thanks_20")
                {
                    audio.PlayOneShot(menuSelect);
                    donation20Menu.SetActive(true);
                }
                else if (buttonName == "restoreDonation") RestoreDonation();
                else if (buttonName == "storeContactFailedButton")
                {
                    audio.PlayOneShot(menuMove);
                    storeContactFailedMessage.SetActive(false);
                }
                else if (buttonName == "donationFailedButton")
                {
                    audio.PlayOneShot(menuMove);
                    donationFailedMessage.SetActive(false);
                }
                else if (buttonName == "donation01Button")
                {
                    audio.PlayOneShot(menuMove);
                    donation01Menu.SetActive(false);
                    donationPage.SetActive(false);
                }
                else if (buttonName == "donation03Button")
                {
                    audio.PlayOneShot(menuMove);
                    donation03Menu.SetActive(false);
                    donationPage.SetActive(false);
                }
                else if (buttonName == "donation10Button")
                {
                    audio.PlayOneShot(menuMove);
                    donation10Menu.SetActive(false);
                    donationPage.SetActive(false);
                }
                else if (buttonName == "donation20Button")
                {
                    audio.PlayOneShot(menuMove);
                    donation20Menu.SetActive(false);
                    donationPage.SetActive(false);
                }
                else if (buttonName == "thanksButton")
                {
                    audio.PlayOneShot(menuSelect);
                    // Opens the thanks menu of the highest tier bought; if none is recorded, it
                    // only plays the sound.
                    if (donationGiven[3] > 0) donation20Menu.SetActive(true);
                    else if (donationGiven[2] > 0) donation10Menu.SetActive(true);
                    else if (donationGiven[1] > 0) donation03Menu.SetActive(true);
                    else if (donationGiven[0] > 0) donation01Menu.SetActive(true);
                }
                else if (buttonName == "donation01VideoButton")
                {
                    audio.PlayOneShot(menuSelect);
                    Application.OpenURL("https://vimeo.com/98466162");
                }
                else if (buttonName == "donation03VideoButton")
                {
                    audio.PlayOneShot(menuSelect);
                    Application.OpenURL("https://vimeo.com/98466929");
                }
                else if (buttonName == "donation10VideoButton")
                {
                    audio.PlayOneShot(menuSelect);
                    Application.OpenURL("https://vimeo.com/98467234");
                }
                else if (buttonName == "donation20VideoButton")
                {
                    audio.PlayOneShot(menuSelect);
                    Application.OpenURL("https://vimeo.com/98467293");
                }
                else if (buttonName == "superThanksVideoButton")
                {
                    audio.PlayOneShot(menuSelect);
                    Application.OpenURL("https://vimeo.com/98467367");
                }
            }
        }
    }

    public virtual void RestoreDonation()
    {
        // Marks the state stale and shows the processing message; onTransactionsRestored clears
        // both.
        updatePending = true;
        processingMessage.SetActive(true);
        Unibiller.restoreTransactions();
    }

    public virtual void PurchaseRequest(int itemNumber)
    {
        // Does nothing if the tier is already owned, so a bought tier cannot be requested again.
        // Otherwise the processing message stays up until a purchase, cancel or failure callback
        // hides it.
        if (Unibiller.GetPurchaseCount(Unibiller.AllNonConsumablePurchasableItems[itemNumber]) == 0)
        {
            processingMessage.SetActive(true);
            Unibiller.initiatePurchase(items[itemNumber]);
        }
    }

    public virtual void StartUpUniBill()
    {
        // Also the retry target that onBillerReady schedules after a failure.
        Unibiller.Initialise();
    }

    public virtual void onBillerReady(UnibillState state)
    {
        // Compares the state's name, so both success states count as ready.
        if (state.ToString() == "SUCCESS" || state.ToString() == "SUCCESS_WITH_ERRORS")
        {
            items = Unibiller.AllPurchasableItems;
            // The restore's result arrives through onTransactionsRestored, which refreshes
            // donationGiven from the store.
            Unibiller.restoreTransactions();
            uniBillReady = true;
        }
        else
        {
            deletemeText.Text = "fail:" + state.ToString();
            // The tween runs from 0 to 1 over 5 seconds only as a timer, calling StartUpUniBill at
            // its end to retry; setting dormant turns retries off.
            if (!dormant) iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 5, "onUpdate", "", "oncomplete", "StartUpUniBill"));
        }
    }

    public virtual void onTransactionsRestored(bool success)
    {
        processingMessage.SetActive(false);
        int count = 0;
        // Purchase counts fill donationGiven in the order the store lists its non-consumable
        // items. That order must match the tier indexes, and more than four items would run past
        // the array.
        foreach (PurchasableItem item in Unibiller.AllNonConsumablePurchasableItems)
        {
            donationGiven[count] = Unibiller.GetPurchaseCount(item);
            count++;
        }
        // Store counts overwrite the local flags, so a tier the store does not report is written
        // back as 0.
        PlayerPrefs.SetInt("donation1", donationGiven[0]);
        PlayerPrefs.SetInt("donation3", donationGiven[1]);
        PlayerPrefs.SetInt("donation10", donationGiven[2]);
        PlayerPrefs.SetInt("donation20", donationGiven[3]);
        UpdateDonationPage();
        if (donationGiven[0] > 0 || donationGiven[1] > 0 || donationGiven[2] > 0 || donationGiven[3] > 0)
        {
            // Only the ads preference changes here; unlike ShutOffAds, adsScript.RemoveAd is not
            // called.
            if (PlayerPrefs.GetString("showAds", "true") == "true") PlayerPrefs.SetString("showAds", "false");
            donationsFull = true;
        }
        updatePending = false;
    }

    public virtual void onPurchased(PurchaseEvent e)
    {
        processingMessage.SetActive(false);
        {
            string itemName = e.PurchasedItem.name;
            // Matches on the store item's name. Each known name records its tier as 1 in both
            // PlayerPrefs and donationGiven, completes the purchase and opens that tier's thanks
            // menu. An unknown name only hides the processing message.
            if (itemName == "Donate $0.99")
            {
                PlayerPrefs.SetInt("donation1", 1);
                donationGiven[0] = 1;
                CompletePurchase();
                donation01Menu.SetActive(true);
            }
            else if (itemName == "Donate $2.99")
            {
                PlayerPrefs.SetInt("donation3", 1);
                donationGiven[1] = 1;
                CompletePurchase();
                donation03Menu.SetActive(true);
            }
            else if (itemName == "Donate $9.99")
            {
                PlayerPrefs.SetInt("donation10", 1);
                donationGiven[2] = 1;
                CompletePurchase();
                donation10Menu.SetActive(true);
            }
            else if (itemName == "Donate $19.99")
            {
                PlayerPrefs.SetInt("donation20", 1);
                donationGiven[3] = 1;
                CompletePurchase();
                donation20Menu.SetActive(true);
            }
        }
    }

    public virtual void onCancelled(PurchasableItem item)
    {
        // Cancel and failure are handled the same way: the processing message goes away and the
        // failure message is shown.
        processingMessage.SetActive(false);
        donationFailedMessage.SetActive(true);
    }

    public virtual void onFailed(PurchasableItem item)
    {
        processingMessage.SetActive(false);
        donationFailedMessage.SetActive(true);
    }

    public virtual void TurnOffAds()
    {
        {
            string menuName = availableScript;
            // Forwards ShutOffAds to whichever script availableScript names.
            if (menuName == "gameController") gameControllerScript.ShutOffAds();
            else if (menuName == "mainMenu") mainMenuScript.ShutOffAds();
            else if (menuName == "levelsMenu") levelSelectScript.ShutOffAds();
        }
    }

    public virtual void UpdateDonationPage()
    {
        // Each tier swaps its donate button for its thanks button once bought; donationGiven must
        // be non-null here.
        if (donationGiven[0] > 0)
        {
            donate_01button.SetActive(false);
            donate_01ThanksButton.SetActive(true);
        }
        else
        {
            donate_01button.SetActive(true);
            donate_01ThanksButton.SetActive(false);
        }
        if (donationGiven[1] > 0)
        {
            donate_03button.SetActive(false);
            donate_03ThanksButton.SetActive(true);
        }
        else
        {
            donate_03button.SetActive(true);
            donate_03ThanksButton.SetActive(false);
        }
        if (donationGiven[2] > 0)
        {
            donate_10button.SetActive(false);
            donate_10ThanksButton.SetActive(true);
        }
        else
        {
            donate_10button.SetActive(true);
            donate_10ThanksButton.SetActive(false);
        }
        if (donationGiven[3] > 0)
        {
            donate_20button.SetActive(false);
            donate_20ThanksButton.SetActive(true);
        }
        else
        {
            donate_20button.SetActive(true);
            donate_20ThanksButton.SetActive(false);
        }
    }

    public virtual void ShutOffAds()
    {
        // Only the first call while ads are on changes the preference and removes the ad; later
        // calls do nothing.
        if (PlayerPrefs.GetString("showAds", "true") == "true")
        {
            PlayerPrefs.SetString("showAds", "false");
            adsScript.RemoveAd();
        }
    }

    public virtual void FindParentObject()
    {
        GameObject FindResult = null;
        FindResult = GameObject.Find("mainMenu");
        // Checks mainMenu first, then levelsMenu, and moves this object to the position used with
        // that menu; with neither present, nothing is set.
        if (FindResult)
        {
            mainMenuScript = ((mainMenu)FindResult.GetComponent("mainMenu"));
            availableScript = "mainMenu";
            transform.position = new Vector3(0, 0, 0);
        }
        else
        {
            FindResult = GameObject.Find("levelsMenu");
            if (FindResult)
            {
                levelSelectScript = ((levelSelectionMenuGS)FindResult.GetComponent("levelSelectionMenuGS"));
                availableScript = "levelsMenu";
                transform.position = new Vector3(-0.3f, 100, -9);
            }
        }
    }

    public virtual void CompletePurchase()
    {
        UpdateDonationPage();
        // Refreshes the page before onPurchased opens the thanks menu, turns off ads and tells the
        // owning menu to reposition its buttons.
        TurnOffAds();
        donationsFull = true;
        {
            string menuName = availableScript;
            if (menuName == "mainMenu")
            {
                print("Tell main menu to switch buttons NOW!");
                mainMenuScript.RepositionButtons();
            }
            else if (menuName == "levelsMenu") levelSelectScript.RepositionButtons();
        }
    }

    public virtual void UpdateCamera(Camera newCamera)
    {
        // Later taps are raycast from the given camera; Cameras must hold at least one entry.
        ScreenRaycasterScript.Cameras[0] = newCamera;
    }
}
