/*
 * Drives the main menu scene. Start restores sound, music and blood settings from PlayerPrefs,
 * seeds starting upgrade values for four guns, and can reopen a level panel when returning from a
 * game. Button presses come in by name through MainMenu(string), and each handler turns entries of
 * the Menupanel, GunSelection and LevelSelectedpanel arrays on or off. The Escape key and the
 * "Back" button both go through Back(), which tests those panels in a fixed order. The gun
 * handlers only set the preview sprite, the price and a per-gun check flag; Update consumes each
 * flag once to rewrite the equip or purchase label. The PlayerPrefs "Score" is the cash that
 * upgrades, guns and health packs spend, and LevelSelection loads scene 2 after one second while
 * the loading slider fills.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MainMenuManager : MonoBehaviour
{
    [SerializeField]
    GameObject[] Menupanel;
    [SerializeField]
    Sprite[] SoundOnOff;
    [SerializeField]
    Button Soundbtn;
    /// <summary>
    /// This field is static, so it outlives the scene load in LoadGameScene. Start reads it to pick
    /// which level panel to reopen.
    /// </summary>
    public static int LevelSelected = 0;

    [SerializeField]
    GameObject[] LevelSelectedpanel;
    [SerializeField]
    private Toggle Toggleaudio;
    bool Toggleaudiod;

    [SerializeField]
    private Toggle ToggleMusic;
    [SerializeField]
    private Toggle Toggleblood;
  

    [SerializeField]
    AudioClip click;
    /// <summary>
    /// Start fetches this from the same GameObject. Every click sound goes through PlayOneShot on
    /// it, so a button handler or Back() that runs before Start would have no source to play on.
    /// </summary>
    AudioSource audioSource;

    [SerializeField]
    AudioSource music;
    [SerializeField]
    GameObject [] GunSelection;
  
    [SerializeField]
    private Slider[] gunslider;
  
    /// <summary>
    /// This holds the last score written to Scoretext, so Update only rewrites the text when the
    /// stored "Score" differs from it.
    /// </summary>
    private int shownScore = -1;

    [SerializeField]
    private Text Scoretext;
   
    /// <summary>
    /// BuyGun parses this text as an integer price. Only the Gun2 to Gun4 handlers write it.
    /// </summary>
    [SerializeField]
    Text GunPrice;
    /// <summary>
    /// The text of this label also acts as state. BuyGun branches on whether it reads "EQUIP",
    /// "EQUIPED" or "PURCHASE", so these exact strings must not change in one place only.
    /// </summary>
    [SerializeField]
    Text GunTextHandle;
    [SerializeField]
    Text HealthPrice;
    [SerializeField]
    Text HealthTotal;
    public GameObject GunPriceShow;
   
    /// <summary>
    /// Every gun handler sets this to 1, whichever gun was pressed.
    /// </summary>
    public static int GunSelected;


    /// <summary>
    /// Holds the equipped gun as 1 to 4. It is static, so the choice survives scene loads for the
    /// rest of the session.
    /// </summary>
    public static int GunTextureSelected;
    [SerializeField]
    Sprite[] gunimage;
    [SerializeField]
    Image gunimg;
   
    [SerializeField]
    Slider loadingslider;
    /// <summary>
    /// LevelSelection sets this and LoadGameScene clears it. While it is set, Update fills
    /// loadingslider.
    /// </summary>
    bool isloading;
    /// <summary>
    /// Each flag asks Update to refresh the label and buttons for one gun on the next frame. Update
    /// clears each flag after it has been handled.
    /// </summary>
    bool Gun1Check, Gun2Check, Gun3Check, Gun4Check;
    [SerializeField]
    GameObject GunUpgradeBtn;

   public  GameObject MessageBox;
    public Text Message;
    public Text AdMessage;
    /// <summary>
    /// When false, the next Back() that reaches an ad branch skips the interstitial and sets this
    /// back to true.
    /// </summary>
    bool backAd = true;
    /// <summary>
    /// ShowIntersAd counts its calls here. The count is only printed.
    /// </summary>
    int intersAdCount;
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh install "Sound" reads as 0
        // and the menu starts with the listener paused until the Sound button is pressed.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            Soundbtn.GetComponent<Image>().sprite = SoundOnOff[1];
            AudioListener.pause = true;
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            Soundbtn.GetComponent<Image>().sprite = SoundOnOff[0];
            AudioListener.pause = false;
        }
        
        // Setting all four flags makes the first Update run every gun check in order 1 to 4, so
        // the label ends up showing gun 4's state. With gun 4 not bought, it reads "PURCHASE" and
        // the price is shown.
        Gun1Check = Gun2Check = Gun3Check = Gun4Check = true;
        // Time.deltaTime scales with timeScale. If the previous scene left timeScale at 0, the
        // loading slider in Update would never fill.
        Time.timeScale = 1f;
        // The equipped gun is static, so it stays from one menu visit to the next; gun 1 is the
        // first launch's.
        if (GunTextureSelected == 0)
        {
            GunTextureSelected = 1;
        }

        // On first launch no value is stored yet, so gun 1 gets its three upgrade values seeded at
        // .22. Later launches keep the saved values, upgrades included.
        if (!PlayerPrefs.HasKey("stabilityslider1"))
        {
            PlayerPrefs.SetFloat("stabilityslider1", .22f);
            PlayerPrefs.SetFloat("zoomslider1", .22f);
            PlayerPrefs.SetFloat("rangeslider1", .22f);
        }
        // The sliders start on gun 1's values whatever GunTextureSelected holds. The gun handlers
        // reload them when another gun is previewed.
        gunslider[0].value = PlayerPrefs.GetFloat("zoomslider1");
        gunslider[1].value = PlayerPrefs.GetFloat("rangeslider1");
        gunslider[2].value = PlayerPrefs.GetFloat("stabilityslider1");

        // Guns 2 to 4 get their starting values once, when none is stored yet, so bought upgrades
        // stay.
        if (!PlayerPrefs.HasKey("stabilityslider2"))
        {
            // Only "stabilityslider2" is tested, but all nine keys are written together, so one
            // check covers guns 2 to 4. Higher-numbered guns start with larger values.
            PlayerPrefs.SetFloat("zoomslider2", .22f);
            PlayerPrefs.SetFloat("rangeslider2", .23f);
            PlayerPrefs.SetFloat("stabilityslider2", .23f);


            PlayerPrefs.SetFloat("zoomslider3", .33f);
            PlayerPrefs.SetFloat("rangeslider3", .33f);
            PlayerPrefs.SetFloat("stabilityslider3", .33f);

            PlayerPrefs.SetFloat("zoomslider4", .44f);
            PlayerPrefs.SetFloat("rangeslider4", .44f);
            PlayerPrefs.SetFloat("stabilityslider4", .44f);
        }
        // Levels below 10 reopen the story panel on its default page, and levels 10 to 19 reopen
        // it with its second child page shown instead. Levels 20 to 30 reopen the endless panel.
        // For example, LevelSelected 14 shows Menupanel[3], hides its child 0 and shows child 1.
        if (GameManager.isnext)
        {

            if (LevelSelected<10)
            {
                Menupanel[3].SetActive(true);
                Menupanel[0].SetActive(false);
            }
            else if(LevelSelected >= 10 && LevelSelected < 20)
            {
                Menupanel[3].SetActive(true);
                Menupanel[3].transform.GetChild(0).gameObject.SetActive(false);
                Menupanel[3].transform.GetChild(1).gameObject.SetActive(true);
                Menupanel[0].SetActive(false);
            }
            else if(LevelSelected >=20 && LevelSelected <= 30)
            {
                Menupanel[4].SetActive(true);
                Menupanel[0].SetActive(false);
            }
        }
        
        // Clearing the flag keeps a later return to this scene from reopening a level panel unless
        // the game sets it again.
        GameManager.isnext = false;
        GunSelected = 1;
        Scoretext.text = PlayerPrefs.GetInt("Score").ToString();
        audioSource = GetComponent<AudioSource>();
        // This runs after the score and audio source are set up. It writes any missing defaults
        // before pushing the saved music and blood values into the toggles.
        DefaultSoundSetting();
    }

    // Update is called once per frame
    void Update()
    {
       
        // Gun 1 checks no purchase key, so it is always treated as owned and never shows a price.
        if (Gun1Check)
        {
            if (!GunUpgradeBtn.activeSelf)
            {
                GunUpgradeBtn.SetActive(true);
            }
            GunPriceShow.SetActive(false);
            if (GunTextureSelected == 1)
            {
                GunTextHandle.text = "EQUIPED";
                gunimg.sprite = gunimage[0];
            }
            else
            {
                GunTextHandle.text = "EQUIP";
            }
           
            Gun1Check = false;

        }
        if (Gun2Check)
        {
            // "Gun2" is set to 1 only by a successful purchase in BuyGun. Any other value,
            // including a missing key, shows the purchase state and hides the upgrade button.
            if (PlayerPrefs.GetInt("Gun2") == 1)
            {
                GunPriceShow.SetActive(false);
                if (!GunUpgradeBtn.activeSelf)
                {
                    GunUpgradeBtn.SetActive(true);
                }
                if (GunTextureSelected == 2)
                {
                    GunTextHandle.text = "EQUIPED";
                    gunimg.sprite = gunimage[1];
                }
                else
                {
                    GunTextHandle.text = "EQUIP";
                }
            }
            else
            {
                if(GunUpgradeBtn.activeSelf)
                {
                    GunUpgradeBtn.SetActive(false);
                }
                GunTextHandle.text = "PURCHASE";
                GunPriceShow.SetActive(true);
            }
            Gun2Check = false;
        }
        if (Gun3Check)
        {
            if (PlayerPrefs.GetInt("Gun3") == 1)
            {
                GunPriceShow.SetActive(false);
                if (!GunUpgradeBtn.activeSelf)
                {
                    GunUpgradeBtn.SetActive(true);
                }
                if (GunTextureSelected == 3)
                {
                    GunTextHandle.text = "EQUIPED";
                    gunimg.sprite = gunimage[2];
                }
                else
                {
                    GunTextHandle.text = "EQUIP";
                }
            }
            else
            {
                if (GunUpgradeBtn.activeSelf)
                {
                    GunUpgradeBtn.SetActive(false);
                }
                GunTextHandle.text = "PURCHASE";
                GunPriceShow.SetActive(true);
            }
            Gun3Check = false;

        }
        if (Gun4Check)
        {
            if (PlayerPrefs.GetInt("Gun4") == 1)
            {
                GunPriceShow.SetActive(false);
                if (!GunUpgradeBtn.activeSelf)
                {
                    GunUpgradeBtn.SetActive(true);
                }
                if (GunTextureSelected == 4)
                {
                    GunTextHandle.text = "EQUIPED";
                    gunimg.sprite = gunimage[3];
                }
                else
                {
                    GunTextHandle.text = "EQUIP";
                }
            }
            else
            {
                if (GunUpgradeBtn.activeSelf)
                {
                    GunUpgradeBtn.SetActive(false);
                }
                GunTextHandle.text = "PURCHASE";
                GunPriceShow.SetActive(true);
            }
            Gun4Check = false;

        }

        // This polls PlayerPrefs every frame, so score changes made anywhere show up without a
        // direct call.
        if (PlayerPrefs.GetInt("Score") != shownScore)
        {
            Scoretext.text = PlayerPrefs.GetInt("Score").ToString();
            shownScore = PlayerPrefs.GetInt("Score");
        }

        // Only a press made while backAd is true clears it afterwards, so the next Back that reaches
        // an ad branch skips the ad once and sets backAd back to true for the press after it.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            bool clearBackAd = backAd;
            Back();
            if (clearBackAd)
            {
                backAd = false;
            }
        }

        // This runs every frame, so the music and blood toggles are written back to PlayerPrefs
        // even when they have not changed.
        CheckToggleValue();

        if (isloading)
        {
            // The slider gains one unit per second of scaled time. That matches the one-second
            // Invoke in LevelSelection before the scene loads.
            loadingslider.value += Time.deltaTime* 1f;
        }
    }

    public void Back()
    {

        // The click plays on every call, even when none of the branches below matches the open
        // panels.
        audioSource.PlayOneShot(click);


        // If user is Mainmenu panel if qout panel is not open
        if (Menupanel[0].activeSelf && !Menupanel[5].activeSelf && !Menupanel[7].activeSelf  && !Menupanel[1].activeSelf)
        {
            // The branches are tested top to bottom and only the first match runs. An open store
            // (Menupanel[1]) keeps Back from opening the quit prompt even though the main menu is
            // active.
            Menupanel[5].SetActive(true);
        }
        // If user is in main menu panel and quit panel is open
        else if (Menupanel[0].activeSelf && Menupanel[5].activeSelf)
        {
            Menupanel[5].SetActive(false);
            
        }
        // If user is in main menu and setting panel is open
        else if (Menupanel[0].activeSelf && Menupanel[7].activeSelf)
        {
            // A press from the "Back" button leaves backAd true, so such a press always shows the
            // ad here. Only Escape presses take turns, because Update clears the flag after them.
            if (backAd)
            {
                ShowIntersAd();
            }
            else
            {
                backAd = true;
            }
            Menupanel[7].SetActive(false);
        }
        
        // If user is in Gun selection panel and if he is in purchase or Main menu
        else if(Menupanel[1].activeSelf)
        {
            // The store root is 0 with either 3 or 4 showing, and that case returns to the main
            // menu. Because 0 plus 4 is caught here first, the health-pack branch below runs only
            // when 4 is showing without 0.
            if (GunSelection[0].activeSelf && GunSelection[4].activeSelf|| GunSelection[0].activeSelf && GunSelection[3].activeSelf)
            {
                Menupanel[0].SetActive(true);
                Menupanel[1].SetActive(false);
            }
            else if(GunSelection[1].activeSelf)
            {
                // The upgrade view and the gun view both fall back to the store root.
                GunSelection[1].SetActive(false);
                GunSelection[3].SetActive(true);
                GunSelection[0].SetActive(true);
            }
            else if (GunSelection[2].activeSelf)
            {
                GunSelection[2].SetActive(false);
                GunSelection[3].SetActive(true);
                GunSelection[0].SetActive(true);
            }
            // for healthpack
            else if (GunSelection[4].activeSelf)
            {
                GunSelection[4].SetActive(false);
                GunSelection[3].SetActive(true);
                GunSelection[0].SetActive(true);
            }
        }
        // For Story mode levle Selection
        else if (Menupanel[3].activeSelf)
        {
            // This follows the same ad rule as the settings branch. The story selection then
            // closes back to the main menu.
            if (backAd)
                {
                ShowIntersAd();
            }
            else
            {
                backAd = true;
            }
            Menupanel[3].SetActive(false);
            Menupanel[0].SetActive(true);
        }
        // For Endless Level Selection
        else if (Menupanel[4].activeSelf)
        {
            // This follows the same ad rule for the endless selection panel.
            if (backAd)
            {
                ShowIntersAd();
            }
            else
            {
                backAd = true;
            }
            Menupanel[4].SetActive(false);
            Menupanel[0].SetActive(true);
        }
    }
    void CheckToggleValue()
    {
        // The music AudioSource is enabled or disabled to follow the toggle, and the choice is
        // saved as 1 or 0.
        if (ToggleMusic.isOn == true)
        {
            music.enabled = true;
            PlayerPrefs.SetInt("Music", 1);
        }
        else if (ToggleMusic.isOn == false)
        {
            music.enabled = false;
            PlayerPrefs.SetInt("Music", 0);
        }
        // Only the "Blood" preference is written here. Nothing in this class reads it back except
        // DefaultSoundSetting.
        if (Toggleblood.isOn == true)
        {
            PlayerPrefs.SetInt("Blood", 1);
        }
        else if (Toggleblood.isOn == false)
        {
            PlayerPrefs.SetInt("Blood", 0);
        }
    }

    void DefaultSoundSetting()
    {
        // Besides the sound defaults, this seeds one unlocked level, which LevelSelection compares
        // against.
        if (!PlayerPrefs.HasKey("LevelsUnlocked"))
        {
            PlayerPrefs.SetInt("LevelsUnlocked", 1);
        }
        if (!PlayerPrefs.HasKey("Music"))
        {
            PlayerPrefs.SetInt("Music", 1);
        }
        
        if (!PlayerPrefs.HasKey("Blood"))
        {
            PlayerPrefs.SetInt("Blood", 1);
        }
        // The defaults above are written first. Without them, the fallback of 0 would turn music
        // off and clear the toggles on first launch.
        if (PlayerPrefs.GetInt("Music", 0) == 1)
        {
            music.enabled = true;
            ToggleMusic.isOn = true;

        }
        else if (PlayerPrefs.GetInt("Music", 0) == 0)
        {
            music.enabled = false;
            ToggleMusic.isOn = false;
        }
        if (PlayerPrefs.GetInt("Blood", 0) == 1)
        {
            Toggleblood.isOn = true;

        }
        else if (PlayerPrefs.GetInt("Blood", 0) == 0)
        {
            Toggleblood.isOn = false;
        }
    }

    /// <summary>
    /// Opens an external web page through Application.OpenURL.
    /// </summary>
    public void PriacyPolicy()
    {
        Application.OpenURL("https://samplestudio.example/");
    }

    public void MainMenu(string btnname)
    {
        // Each block tests a different name, so one press runs at most one block. An unknown name
        // does nothing.
        if (btnname == "PlayStory")
        {
            // "Story" set to 1 later sends "MissionSelection" back to the story panel (3) instead
            // of the endless one (4).
            PlayerPrefs.SetInt("Story", 1);

            if (Menupanel[7].activeSelf)
            {
                Menupanel[7].SetActive(false);
            }
            Menupanel[0].SetActive(false);
            Menupanel[3].SetActive(true);
            audioSource.PlayOneShot(click);
        }
        if (btnname == "Store")
        {
            // An interstitial is requested before the store opens. The loop keeps panels 0 and 1
            // active and hides the rest, and it also makes sure the store opens on the health view
            // (4) with 3 hidden.
            ShowIntersAd();
            HealthTotal.text = PlayerPrefs.GetInt("Health").ToString();
            for (int i = 0; i < Menupanel.Length; i++)
            {
                if (i <= 1)
                {
                    Menupanel[i].SetActive(true);
                    if (!GunSelection[4].activeSelf)
                    {
                        GunSelection[4].SetActive(true);
                        GunSelection[3].SetActive(false);
                    }
                }
                else
                {
                    Menupanel[i].SetActive(false);
                }
            }

            audioSource.PlayOneShot(click);

        }

        if (btnname == "PlayEndless")
        {
            // "Story" set to 0 marks endless mode. "MissionSelection" reads it.
            PlayerPrefs.SetInt("Story", 0);
            if (Menupanel[7].activeSelf)
            {
                Menupanel[7].SetActive(false);
            }
            Menupanel[0].SetActive(false);
            Menupanel[4].SetActive(true);
            audioSource.PlayOneShot(click);
        }

        if (btnname == "Endless")
        {
            audioSource.PlayOneShot(click);
        }

        if (btnname == "HealthPack")
        {
            HealthTotal.text = PlayerPrefs.GetInt("Health").ToString();
            // Only sub-views 0 and 4 stay active, which matches the root case Back() treats as
            // leaving the store.
            for (int i = 0; i < GunSelection.Length; i++)
            {
                if (i == 0 || i == 4)
                {
                    GunSelection[i].SetActive(true);
                }
                else
                {
                    GunSelection[i].SetActive(false);
                }
            }
            audioSource.PlayOneShot(click);
        }

        if (btnname == "Sound")
        {
           

            audioSource.PlayOneShot(click);
            // This flips between the stored values 0 and 1. Any other stored value leaves sound,
            // sprite and key unchanged.
            if (PlayerPrefs.GetInt("Sound") == 0)
            {

                AudioListener.pause = false;
                Soundbtn.GetComponent<Image>().sprite = SoundOnOff[0];
                PlayerPrefs.SetInt("Sound", 1);
            }
            else if (PlayerPrefs.GetInt("Sound") == 1)
            {
                
                AudioListener.pause = true;
                Soundbtn.GetComponent<Image>().sprite = SoundOnOff[1];
                PlayerPrefs.SetInt("Sound", 0);
            }
        }


       


        if (btnname == "More")
        {
            audioSource.PlayOneShot(click);
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
        }

        if (btnname == "Exit")
        {
            audioSource.PlayOneShot(click);
        }
        if(btnname =="Rateus")
        {
            audioSource.PlayOneShot(click);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.sniper.city.shooting.hero.citysnipershooter");
        }
        if (btnname == "Yes")
        {
            audioSource.PlayOneShot(click);
            // Application.Quit closes a built player. The Unity editor ignores it.
            Application.Quit();
        }
        if (btnname == "No")
        {
            // The ad request comes before the quit prompt closes.
            AdsManager.Instance.Show_Admob_Unity();
            audioSource.PlayOneShot(click);
            Menupanel[5].SetActive(false);
        }
        if (btnname == "Next")
        {
            audioSource.PlayOneShot(click);
            // The first active page that is not the last one moves forward by one and the loop
            // stops. On the last page nothing changes, so "Next" never wraps. With three pages and
            // page 1 active, page 2 becomes active.
            for (int i = 0; i < LevelSelectedpanel.Length; i++)
            {
                if (LevelSelectedpanel[i].activeSelf && i != LevelSelectedpanel.Length - 1)
                {
                    LevelSelectedpanel[i + 1].SetActive(true);
                    LevelSelectedpanel[i].SetActive(false);
                    break;
                }
            }
        }
        if (btnname == "Previous")
        {
            audioSource.PlayOneShot(click);
            // The loop stops before index 0, so the first page never steps back. With page 2
            // active, page 1 becomes active.
            for (int i = LevelSelectedpanel.Length - 1; i > 0; i--)
            {
                if (LevelSelectedpanel[i].activeSelf && i >= 1)
                {
                    LevelSelectedpanel[i - 1].SetActive(true);
                    LevelSelectedpanel[i].SetActive(false);
                    break;
                }
            }
        }

        if (btnname == "Mission")
        {
            audioSource.PlayOneShot(click);
            // Entering missions also hides the score text. Nothing in this class shows it again.
            Menupanel[1].SetActive(false);
            Menupanel[2].SetActive(true);
            Scoretext.gameObject.SetActive(false);

        }

        if (btnname == "MissionSelection")
        {
            audioSource.PlayOneShot(click);
            // The saved "Story" mode chooses the panel. Every other panel is hidden, including the
            // main menu.
            if(PlayerPrefs.GetInt("Story") == 1)
            {
                for (int i = 0; i < Menupanel.Length; i++)
                {
                    if (i == 3)
                    {
                        Menupanel[i].SetActive(true);
                    }
                    else
                    {
                        Menupanel[i].SetActive(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < Menupanel.Length; i++)
                {
                    if (i == 4)
                    {
                        Menupanel[i].SetActive(true);
                    }
                    else
                    {
                        Menupanel[i].SetActive(false);
                    }
                }
            }

        }

        if (btnname == "Setting")
        {

            // This toggles the settings panel, and the click plays either way.
            if (!Menupanel[7].activeSelf)
            {
                audioSource.PlayOneShot(click);
                Menupanel[7].SetActive(true);
            }
            else
            {
                audioSource.PlayOneShot(click);
                Menupanel[7].SetActive(false);
            }
        }

        if (btnname == "Back")
        {
            Back();
        }
        if (btnname == "Upgrade")
        {
            // This opens the upgrade view (1) and hides the root and gun views.
            audioSource.PlayOneShot(click);
            GunSelection[0].SetActive(false);
            GunSelection[1].SetActive(true);
            GunSelection[2].SetActive(false);
            
        }
        if (btnname == "Zoom")
        {
            // Every upgrade follows one rule. The slider reloads from the gun's key, then at least
            // 2000 Score is required, and while the slider is below .99 both the slider and the
            // stored value rise by .33 and 2000 is taken. For example, gun 1 zoom goes .22, .55,
            // .88, then 1.21, which ends upgrades. Short cash always shows the message, but a
            // maxed slider with enough cash does nothing at all, not even a click.
            if (GunTextureSelected == 1)
            {
                gunslider[0].value = PlayerPrefs.GetFloat("zoomslider1");
                if (PlayerPrefs.GetInt("Score", 0) >= 2000)
                {
                    if (gunslider[0].value < 0.99f)
                    {
                        audioSource.PlayOneShot(click);
                        gunslider[0].value += .33f;
                        PlayerPrefs.SetFloat("zoomslider1", PlayerPrefs.GetFloat("zoomslider1", 0) + .33f);
                        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - 2000);
                    }
                }
                else
                {
                   
                        MessageBox.SetActive(true);
                        Message.text ="NOT ENOUGH CASH! \n Watch video to earn $500 cash";
                    
                    
                }
               
            }
          
            else if (GunTextureSelected == 2)
            {
                gunslider[0].value = PlayerPrefs.GetFloat("zoomslider2");
                if (PlayerPrefs.GetInt("Score", 0) >= 2000)
                {
                    if (gunslider[0].value < 0.99f)
                    {
                        audioSource.PlayOneShot(click);
                        gunslider[0].value += .33f;
                        PlayerPrefs.SetFloat("zoomslider2", PlayerPrefs.GetFloat("zoomslider2", 0) + .33f);
                        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - 2000);
                    }
                }
                else
                {


                    MessageBox.SetActive(true);
                    Message.text = "NOT ENOUGH CASH! \n Watch video to earn $500 cash";


                }
            
            }
            else if (GunTextureSelected == 3)
            {
                gunslider[0].value = PlayerPrefs.GetFloat("zoomslider3");
                if (PlayerPrefs.GetInt("Score", 0) >= 2000)
                {
                    if (gunslider[0].value < 0.99f)
                    {
                        audioSource.PlayOneShot(click);
                        gunslider[0].value += .33f;
                        PlayerPrefs.SetFloat("zoomslider3", PlayerPrefs.GetFloat("zoomslider3", 0) + .33f);
                        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - 2000);
                    }
                }
                else
                {


                    MessageBox.SetActive(true);
                    Message.text = "NOT ENOUGH CASH! \n Watch video to earn $500 cash";


                }
              
            }
            else if (GunTextureSelected == 4)
            {
                gunslider[0].value = PlayerPrefs.GetFloat("zoomslider4");
                if (PlayerPrefs.GetInt("Score", 0) >= 2000)
                {
                    if (gunslider[0].value < 0.99f)
                    {
                        audioSource.PlayOneShot(click);
                        gunslider[0].value += .33f;
                        PlayerPrefs.SetFloat("zoomslider4", PlayerPrefs.GetFloat("zoomslider4", 0) + .33f);
                        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - 2000);
                    }
                }
                else
                {


                    MessageBox.SetActive(true);
                    Message.text = "NOT ENOUGH CASH! \n Watch video to earn $500 cash";


                }
            }

        }
        if (btnname == "Range")
        {
            if (GunTextureSelected == 1)
            {
                // This is the zoom rule applied to the range slider (index 1) and the
                // "rangeslider" keys. Gun 2 range goes .23, .56, .89, 1.22.
                gunslider[1].value = PlayerPrefs.GetFloat("rangeslider1");
                if (PlayerPrefs.GetInt("Score", 0) >= 2000)
                {
                    if (gunslider[1].value < 0.99f)
                    {
                        audioSource.PlayOneShot(click);
                        gunslider[1].value += .33f;
                        PlayerPrefs.SetFloat("rangeslider1", PlayerPrefs.GetFloat("rangeslider1", 0) + .33f);
                        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - 2000);
                    }
                }
                else
                {


                    MessageBox.SetActive(true);
                    Message.text = "NOT ENOUGH CASH! \n Watch video to earn $500 cash";
                }
            }
            else if (GunTextureSelected == 2)
            {
                gunslider[1].value = PlayerPrefs.GetFloat("rangeslider2");

                if (PlayerPrefs.GetInt("Score", 0) >= 2000)
                {
                    if (gunslider[1].value < 0.99f)
                    {
                        audioSource.PlayOneShot(click);
                        gunslider[1].value += .33f;
                        PlayerPrefs.SetFloat("rangeslider2", PlayerPrefs.GetFloat("rangeslider2", 0) + .33f);
                        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - 2000);
                    }
                }
                else
                {


                    MessageBox.SetActive(true);
                    Message.text = "NOT ENOUGH CASH! \n Watch video to earn $500 cash";
                }
            }
            else if (GunTextureSelected == 3)
            {
                gunslider[1].value = PlayerPrefs.GetFloat("rangeslider3");

                if (PlayerPrefs.GetInt("Score", 0) >= 2000)
                {
                    if (gunslider[1].value < 0.99f)
                    {
                        audioSource.PlayOneShot(click);
                        gunslider[1].value += .33f;
                        PlayerPrefs.SetFloat("rangeslider3", PlayerPrefs.GetFloat("rangeslider3", 0) + .33f);
                        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - 2000);
                    }
                }
                else
                {


                    MessageBox.SetActive(true);
                    Message.text = "NOT ENOUGH CASH! \n Watch video to earn $500 cash";
                }
            }
            else if(GunTextureSelected == 4)
            {
                gunslider[1].value = PlayerPrefs.GetFloat("rangeslider4");

                if (PlayerPrefs.GetInt("Score", 0) >= 2000)
                {
                    if (gunslider[1].value < 0.99f)
                    {
                        audioSource.PlayOneShot(click);
                        gunslider[1].value += .33f;
                        PlayerPrefs.SetFloat("rangeslider4", PlayerPrefs.GetFloat("rangeslider4", 0) + .33f);
                        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - 2000);
                    }
                }
                else
                {


                    MessageBox.SetActive(true);
                    Message.text = "NOT ENOUGH CASH! \n Watch video to earn $500 cash";
                }
            }
        }

        if (btnname == "Stability")
        {

            if (GunTextureSelected == 1)
            {
                // This is the zoom rule applied to the stability slider (index 2) and the
                // "stabilityslider" keys.
                gunslider[2].value = PlayerPrefs.GetFloat("stabilityslider1");
                if (PlayerPrefs.GetInt("Score", 0) >= 2000)
                {
                    if (gunslider[2].value < 0.99f)
                    {
                        audioSource.PlayOneShot(click);
                        gunslider[2].value += .33f;
                        PlayerPrefs.SetFloat("stabilityslider1", PlayerPrefs.GetFloat("stabilityslider1", 0) + .33f);
                        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - 2000);
                    }
                }
                else
                {


                    MessageBox.SetActive(true);
                    Message.text = "NOT ENOUGH CASH! \n Watch video to earn $500 cash";


                }
            }
            else if (GunTextureSelected == 2)
            {
                gunslider[2].value = PlayerPrefs.GetFloat("stabilityslider2");
                if (PlayerPrefs.GetInt("Score", 0) >= 2000)
                {
                    if (gunslider[2].value < 0.99f)
                    {
                        audioSource.PlayOneShot(click);
                        gunslider[2].value += .33f;
                        PlayerPrefs.SetFloat("stabilityslider2", PlayerPrefs.GetFloat("stabilityslider2", 0) + .33f);
                        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - 2000);
                    }
                }
                else
                {


                    MessageBox.SetActive(true);
                    Message.text = "NOT ENOUGH CASH! \n Watch video to earn $500 cash";


                }
               
            }
            else if (GunTextureSelected == 3)
            {
                gunslider[2].value = PlayerPrefs.GetFloat("stabilityslider3");

                if (PlayerPrefs.GetInt("Score", 0) >= 2000)
                {
                    if (gunslider[2].value < 0.99f)
                    {
                        audioSource.PlayOneShot(click);
                        gunslider[2].value += .33f;
                        PlayerPrefs.SetFloat("stabilityslider3", PlayerPrefs.GetFloat("stabilityslider3", 0) + .33f);
                        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - 2000);
                    }
                }
                else
                {


                    MessageBox.SetActive(true);
                    Message.text = "NOT ENOUGH CASH! \n Watch video to earn $500 cash";


                }
             
            }
            else if (GunTextureSelected == 4)
            {
                gunslider[2].value = PlayerPrefs.GetFloat("stabilityslider4");

                if (PlayerPrefs.GetInt("Score", 0) >= 2000)
                {
                    if (gunslider[2].value < 0.99f)
                    {
                        audioSource.PlayOneShot(click);
                        gunslider[2].value += .33f;
                        PlayerPrefs.SetFloat("stabilityslider4", PlayerPrefs.GetFloat("stabilityslider4", 0) + .33f);
                        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - 2000);
                    }
                }
                else
                {


                    MessageBox.SetActive(true);
                    Message.text = "NOT ENOUGH CASH! \n Watch video to earn $500 cash";


                }
            }
        }

        if (btnname == "Gun")
        {
            
            audioSource.PlayOneShot(click);
            gunslider[0].value = PlayerPrefs.GetFloat("zoomslider1");
            gunslider[1].value = PlayerPrefs.GetFloat("rangeslider1");
            // Gun view shows GunSelection 2 and 3 and hides the rest. The text is forced to
            // "EQUIPED" because the preview starts on the equipped gun, and that gun's check then
            // refreshes the button next frame.
            for (int i = 0; i < GunSelection.Length; i++)
            {
                // The gun view and the root view 3 stay active. Views 0, 1 and 4 are hidden.
                if (i == 3 || i == 2)
                {
                    GunSelection[i].SetActive(true);
                }
                else
                {
                    GunSelection[i].SetActive(false);
                }
            }
            GunTextHandle.text = "EQUIPED";
            GunPriceShow.SetActive( false);
            // The preview shows the equipped gun's sprite. A value outside 1 to 4 leaves the
            // sprite unchanged.
            if (GunTextureSelected == 1)
            {
                gunimg.sprite = gunimage[0];
            }
            else if (GunTextureSelected == 2)
            {
                gunimg.sprite = gunimage[1];
            }
            else if (GunTextureSelected == 3)
            {
                gunimg.sprite = gunimage[2];
            }
            else if (GunTextureSelected == 4)
            {
                gunimg.sprite = gunimage[3];
            }
            // Only the equipped gun's flag is set, so the next Update refreshes the label for that
            // gun alone.
            Gun1Check = GunTextureSelected == 1;
            Gun2Check = GunTextureSelected == 2;
            Gun3Check = GunTextureSelected == 3;
            Gun4Check = GunTextureSelected == 4;
        }
        if (btnname == "BuyGun")
        {
           
            audioSource.PlayOneShot(click);
            // "EQUIP" equips the gun whose sprite is in view and changes the label at once. The
            // condition below is then true, so only the price display is hidden.
            if (GunTextHandle.text == "EQUIP")
            {
                GunTextHandle.text = "EQUIPED";
                if (gunimg.sprite == gunimage[0])
                {
                    GunTextureSelected = 1;
                }
                else if (gunimg.sprite == gunimage[1])
                {
                    GunTextureSelected = 2;
                }
                else if (gunimg.sprite == gunimage[2])
                {
                    GunTextureSelected = 3;
                }
                else if (gunimg.sprite == gunimage[3])
                {
                    GunTextureSelected = 4;
                }
            }
            // The price text is compared only for a purchase, so EQUIP never asks for cash.
            // int.Parse throws if GunPrice holds anything but an integer, and Gun1 never sets it,
            // so the last value written stays in place.
            if (GunTextHandle.text != "PURCHASE" || PlayerPrefs.GetInt("Score") >= int.Parse(GunPrice.text)) {
                if (GunPriceShow.activeSelf)
                {
                    GunPriceShow.SetActive( false);
                }
                if (GunTextHandle.text == "PURCHASE")
                {
                    // For example, with 25000 Score and gun 2 in view at 20000, Score drops to
                    // 5000, "Gun2" is stored as 1 and the label reads "EQUIP". A second press then
                    // equips the gun.
                    PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - int.Parse(GunPrice.text));
                    GunTextHandle.text = "EQUIP";
                    if (gunimg.sprite == gunimage[1])
                    {
                        PlayerPrefs.SetInt("Gun2", 1);
                        // The flag lets the next Update redraw the label and the upgrade button
                        // for the gun just bought.
                        Gun2Check = true;
                    }
                    else if (gunimg.sprite == gunimage[2])
                    {
                        PlayerPrefs.SetInt("Gun3", 1);
                        Gun3Check = true;
                    }
                    else if (gunimg.sprite == gunimage[3])
                    {
                        PlayerPrefs.SetInt("Gun4", 1);
                        Gun4Check = true;
                    }
                }
            }
            else
            {


                MessageBox.SetActive(true);
                Message.text = "NOT ENOUGH CASH! \n Watch video to earn $500 cash";

            }
        }
        if (btnname == "BuyHealth")
        {
           
            audioSource.PlayOneShot(click);
            // HealthPrice is parsed on every press, so a non-integer label throws before anything
            // changes. On success Health rises by one and Score falls by the price.
            if (PlayerPrefs.GetInt("Score") >= int.Parse(HealthPrice.text))
            {
            PlayerPrefs.SetInt("Health", (PlayerPrefs.GetInt("Health") + 1));
                HealthTotal.text = PlayerPrefs.GetInt("Health").ToString();
                PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - int.Parse(HealthPrice.text));
            }
            else
            {


                MessageBox.SetActive(true);
                Message.text = "NOT ENOUGH CASH! \n Watch video to earn $500 cash";


            }
        }
        if (btnname == "Gun1")
        {
          
            // The named clip plays on the Animation component of gunimg, which must hold a clip
            // with that name.
            gunimg.GetComponent<Animation>().Play("Gun1Anim");
            Gun1Check = true;
            audioSource.PlayOneShot(click);
            GunSelected = 1;
            gunimg.sprite = gunimage[0];
            gunslider[0].value = PlayerPrefs.GetFloat("zoomslider1");
            gunslider[1].value = PlayerPrefs.GetFloat("rangeslider1");
            gunslider[2].value = PlayerPrefs.GetFloat("stabilityslider1");

        }
        if (btnname == "Gun2")
        {
            
            gunimg.GetComponent<Animation>().Play("Gun2Anim");
            // Update reads the flag next frame and decides whether the label shows EQUIP, EQUIPED
            // or PURCHASE for gun 2.
            Gun2Check = true;
            audioSource.PlayOneShot(click);
            GunSelected = 1;
            gunimg.sprite = gunimage[1];
            // Gun prices are fixed here: 20000, 30000 and 40000 for guns 2 to 4.
            GunPrice.text = 20000.ToString();
            gunslider[0].value = PlayerPrefs.GetFloat("zoomslider2");
            gunslider[1].value = PlayerPrefs.GetFloat("rangeslider2");
            gunslider[2].value = PlayerPrefs.GetFloat("stabilityslider2");

        }
        if (btnname == "Gun3")
        {
            gunimg.GetComponent<Animation>().Play("Gun3Anim");
            Gun3Check = true;
            audioSource.PlayOneShot(click);
            GunSelected = 1;
            gunimg.sprite = gunimage[2];
            GunPrice.text = 30000.ToString();
            gunslider[0].value = PlayerPrefs.GetFloat("zoomslider3");
            gunslider[1].value = PlayerPrefs.GetFloat("rangeslider3");
            gunslider[2].value = PlayerPrefs.GetFloat("stabilityslider3");

        }
        if (btnname == "Gun4")
        {
            gunimg.GetComponent<Animation>().Play("Gun4Anim");
            Gun4Check = true;
            audioSource.PlayOneShot(click);
            GunSelected = 1;
            gunimg.sprite = gunimage[3];
            GunPrice.text = 40000.ToString();
            gunslider[0].value = PlayerPrefs.GetFloat("zoomslider4");
            gunslider[1].value = PlayerPrefs.GetFloat("rangeslider4");
            gunslider[2].value = PlayerPrefs.GetFloat("stabilityslider4");

        }
    }
    
    /// <summary>
    /// The argument is overwritten before use, so any value passed in has no effect. Each call just
    /// inverts Toggleaudio.isOn.
    /// </summary>
    public void Togglevalue(bool toggleon = true)
    {
        if (Toggleaudio.isOn == true)
        {
            toggleon = false;
            Toggleaudio.isOn = toggleon;
            
        }
        else if (Toggleaudio.isOn == false)
        {
            toggleon = true;
            Toggleaudio.isOn = toggleon;
           
        }
    }

    void LoadGameScene()
    {
        // Build index 2 is loaded, which replaces this scene.
        SceneManager.LoadScene(2);
       
        isloading = false;

    }

    public void LevelSelection(int levelnumber)
    {
        // The interstitial is requested even when the level turns out to be locked.
        ShowIntersAd();
        if (levelnumber == 0)
        {
            // Level 0 is treated as endless mode.
            PlayerPrefs.SetInt("Story", 0);
        }
        // A level loads only if it does not exceed "LevelsUnlocked". With the seeded value 1,
        // levels 0 and 1 load, and level 2 gets no click, no loading panel and no load.
        if (PlayerPrefs.GetInt("LevelsUnlocked") >= levelnumber)
        {
            audioSource.PlayOneShot(click);
            isloading = true;
            Menupanel[6].SetActive(true);
            LevelSelected = levelnumber;
            // The delay lets the loading panel and slider show for one second before the scene
            // switch.
            Invoke("LoadGameScene", 1f);
        }



    }
    public void ShowIntersAd()
    {
        // The post-increment prints the count before this call, so the first call logs 0.
        print(intersAdCount++);
        AdsManager.Instance.ShowInterstitial();
    }
    public void ShowRewardedAd()
    {
        // The wait message is set before the request, so it stays visible while the ad loads.
        AdMessage.text = "Video Ad loading, Please Wait";
        AdsManager.Instance.ShowAllRewardedAd();
    }
}
