/*
 * Runs a level in one of two modes, chosen by the Story preference. Story levels are timed and
 * have kill and head-shot targets. Endless mode counts time up and ends when the health bar
 * empties. Awake resets the static flags and counters that other scripts also write, sets the
 * level's targets through TimeLeftFunc and shows the player, and LetGo then starts play. Each
 * frame Update moves enemy waves on through LevelsEnemyFunc and EndlessNext, refreshes the HUD,
 * and turns the win and fail flags into delayed WinLevel or FailedLevel calls that pay out cash,
 * show an end panel and stop time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;




public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the newest instance, so after a scene load it points at the current level's
    /// manager.
    /// </summary>
    public static GameManager Instance;

    private bool ispause;


    [SerializeField]
    private GameObject[] hideobject;

    [SerializeField]
    private GameObject[] panel;

    /// <summary>
    /// Static, so both flags outlive scene loads until Awake clears them; CivillianHit also sets
    /// islevelfailed when a civilian dies.
    /// </summary>
    public static bool islevelfailed,islevelWin = false;

	[SerializeField]
	private GameObject controlfreak;

    [SerializeField]
    private GameObject[] player;
    /// <summary>
    /// True while play runs. Init, LetGo and Resume set it, while Awake and Pause clear it, and it
    /// gates the timers and wave checks in Update.
    /// </summary>
    public static bool isgamestart;

    [SerializeField]
    private Slider HealthBar;

    [SerializeField]
    private GameObject[] Levels;
    

    /// <summary>
    /// TimeLeftFunc fills this with a number of seconds, and Update shows TimeLeft divided by 60 as
    /// minutes.
    /// </summary>
    [SerializeField]
    private float m_startingMinutes;   

    [SerializeField]
    private Text m_timerLabel;

    [SerializeField]
    private Text ScoreText;


    [SerializeField]
    private Text KillText;

    [SerializeField]
    private Text HeadKillText;

    [SerializeField]
    private Text healthText;

    [SerializeField]
    private Text LevelCompleteText;

    private float m_miliseconds;
    private float m_seconds;
    private float m_mins;
    /// <summary>
    /// In story mode this counts down the seconds left; in endless mode it counts up the seconds
    /// played, starting from 0.
    /// </summary>
    private float TimeLeft;

    /// <summary>
    /// Head-shot count, raised by HeadShotFunc and reset in Awake; each head shot pays 500 in
    /// WinLevel.
    /// </summary>
    public static int HeadShot;
    /// <summary>
    /// Kill count that Update compares with WinInt; Awake resets it to 0.
    /// </summary>
    public static int GameWinInt;  
    
    /// <summary>
    /// Fixed story payout, set to 2000 in Awake.
    /// </summary>
    private int Levelamount;

    [SerializeField]
    private Text[] paneltext;

    [SerializeField]
    private AudioClip click;

    [SerializeField]
    private AudioClip HeadShotAudio;
    public GameObject HeadShotImage;
    private AudioSource audioSource;
    private GameObject[] guns;

    /// <summary>
    /// Nextlevel sets this before it leaves the scene, and being static it can still be read after
    /// the load; Awake resets it.
    /// </summary>
    public static bool isnext;
    /// <summary>
    /// Indexed by the level's position within its block of ten, just as player is.
    /// </summary>
    public string[] objectivemessage;
	[SerializeField]
	private Text objective;

	[SerializeField]
	private GameObject alltext;

    /// <summary>
    /// Set before HeadShotFunc is called, which counts it once and then clears it.
    /// </summary>
    public static bool IsHeadShot;

    public GameObject EnemyPrefabEndless;

    /// <summary>
    /// The enemy waves, gathered by tag once play starts; at most one is meant to be active at a
    /// time.
    /// </summary>
    [SerializeField]
    private GameObject[] LevelsEnemy;

    /// <summary>
    /// The current wave's enemies, whose movement Update enables once whenever isHomoveCheck is
    /// set.
    /// </summary>
    [SerializeField]
    private GameObject[] Enemies;

    /// <summary>
    /// Stays true until Update has gathered and arranged the waves once.
    /// </summary>
    private bool IsEnemiesLoaded;

    /// <summary>
    /// Update sets this just before calling LevelsEnemyFunc, and that method clears it at its end.
    /// </summary>
    private bool IsEnemyLevel;
    /// <summary>
    /// Asks the next Update to enable movement on Enemies.
    /// </summary>
    private bool isHomoveCheck;
    /// <summary>
    /// Story kill target, set by TimeLeftFunc; HeadShotKillInt below is the matching head-shot
    /// target.
    /// </summary>
    private int WinInt;
    private int HeadShotKillInt;

    void Awake()
    {
        isHomoveCheck = false;
        IsEnemiesLoaded = true;
        IsEnemyLevel = false;
        Instance = this;
		// Must run before Init, so that m_startingMinutes already holds this level's value when it
		// is passed on.
		TimeLeftFunc ();
        GameWinInt = 0;

        IsHeadShot = false;

        // Init sets isgamestart, but it is cleared a few lines down, so play still waits for
        // LetGo.
        if (MainMenuManager.LevelSelected>=1)
        {
            Init(m_startingMinutes);
        }
        
        // Panel 2 (win) and panel 4 (in-play HUD) stay hidden until the game reaches them.
        panel[2].SetActive(false);
        panel[4].SetActive(false);
		alltext.SetActive (false);
        isgamestart = false;
        isnext = false;
        Levelamount = 2000;
        HeadShot = 0;
        islevelWin = false;
        islevelfailed = false;
        audioSource = GetComponent<AudioSource>();


        // Story mode picks the player and the objective for the level; endless mode always uses
        // the first player.
        if (PlayerPrefs.GetInt("Story") == 1)
        {
            ShowPlayerOnStart();
        }
        else
        {
            player[0].SetActive(true);
        }

        // Runs after a player is activated, because FindGameObjectsWithTag returns only active
        // objects; this way that player's gun is included.
        guns = GameObject.FindGameObjectsWithTag("Gun");

        // A Sound preference of 1 turns on the AudioSource of every found gun and of this object,
        // and 0 turns them all off. Any other value leaves them as they are.
        if (PlayerPrefs.GetInt("Sound", 0) == 1)
        {
            foreach (GameObject a in guns)
            {
                a.GetComponent<AudioSource>().enabled = true;
            }

            audioSource.enabled = true;
        }
        else if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            foreach (GameObject a in guns)
            {                
                a.GetComponent<AudioSource>().enabled = false;
                
            }

            audioSource.enabled = false;
        }

    }

    /// <summary>
    /// Maps the level number onto an index that repeats every ten levels: levels 1–10 use L−1,
    /// 11–20 use L−11 and 21–30 use L−21, so level 14 uses index 3. A level above 30 matches no
    /// branch and activates nothing.
    /// </summary>
    void ShowPlayerOnStart()
    {
        if (PlayerPrefs.GetInt("Story") == 1)
        {
            if (MainMenuManager.LevelSelected <= 10)
            {
                objective.text = objectivemessage[MainMenuManager.LevelSelected - 1];
                player[MainMenuManager.LevelSelected - 1].SetActive(true);
            }
            else if (MainMenuManager.LevelSelected > 10 && MainMenuManager.LevelSelected < 21)
            {
                objective.text = objectivemessage[MainMenuManager.LevelSelected - 11];
                player[MainMenuManager.LevelSelected - 11].SetActive(true);
            }
            else if (MainMenuManager.LevelSelected >= 21 && MainMenuManager.LevelSelected <= 30)
            {
                objective.text = objectivemessage[MainMenuManager.LevelSelected - 21];
                player[MainMenuManager.LevelSelected - 21].SetActive(true);
            }
        }
        else
        {

            objective.text = objectivemessage[10];
            player[0].SetActive(true);
        }        
    }

    /// <summary>
    /// Uses the same ten-level mapping on Levels, so level 23 shows Levels[2].
    /// </summary>
    void ShowLevelsOnStart()
    {
        if (MainMenuManager.LevelSelected <= 10)
        {
            Levels[MainMenuManager.LevelSelected - 1].SetActive(true);
        }
        else if (MainMenuManager.LevelSelected > 10 && MainMenuManager.LevelSelected < 21)
        {
            Levels[MainMenuManager.LevelSelected - 11].SetActive(true);
        }
        else if (MainMenuManager.LevelSelected >= 21 && MainMenuManager.LevelSelected <= 30)
        {
            Levels[MainMenuManager.LevelSelected - 21].SetActive(true);
        }
    }

    /// <summary>
    /// Endless mode always plays in Levels[0], and EndlessNext parents each new wave under it.
    /// </summary>
    void ShowLevelEndlessOnStart()
    {
        if (!Levels[0].activeSelf)
        {
            Levels[0].SetActive(true);
        }
            
    }
	
    /// <summary>
    /// Loads the countdown and marks play as started; Awake calls this only when LevelSelected is
    /// at least 1.
    /// </summary>
    public void Init(float p_startingTime)
    {
		TimeLeft = p_startingTime;
        isgamestart = true;
    }

    /// <summary>
    /// Starts play from the start screen: panel 3 is swapped for the HUD panel 4 and the level for
    /// the current mode is shown. Wave setup in Update waits for isgamestart, so it happens on the
    /// next frame.
    /// </summary>
    public void LetGo()
    {
        isgamestart = true;
        panel[3].SetActive(false);
        panel[4].SetActive(true);

        if (PlayerPrefs.GetInt("Story") == 1)
        {
            ShowLevelsOnStart();
        }
        else
        {
            ShowLevelEndlessOnStart();
        }
    }



	// Update is called once per frame
	void Update () 
    {
        // The story branch handles waves, the HUD, the countdown and the win and fail checks. The
        // endless branch below repeats the wave steps, with a timer that counts up and an empty
        // health bar as its only ending.
        if (PlayerPrefs.GetInt("Story") == 1)
        {

            // Runs once after the start. Only waves that are active at this moment are found; the
            // first one found stays active and the rest are hidden.
            if (isgamestart && IsEnemiesLoaded)
            {
                LevelsEnemy = GameObject.FindGameObjectsWithTag("LevelsEnemy");
                for (int i = 0; i < LevelsEnemy.Length; i++)
                {
                    if (i == 0)
                        LevelsEnemy[i].SetActive(true);
                    else
                        LevelsEnemy[i].SetActive(false);
                }

                IsEnemiesLoaded = false;

            }

            // Shows the stored count of health refills that HealthFunc spends.
            healthText.text = "X " + PlayerPrefs.GetInt("Health");

            // When no object tagged enemy remains, the current wave is cleared and LevelsEnemyFunc
            // moves the next one up. Because the check runs every frame, it fires again on each
            // frame in which none are found.
            if (isgamestart && !GameObject.FindWithTag("enemy"))
            {
                IsEnemyLevel = true;
                LevelsEnemyFunc();
            }

            // Runs once per wave change, after LevelsEnemyFunc or EndlessNext has collected the
            // new enemies.
            if (Enemies != null && isHomoveCheck)
            {
                foreach (GameObject a in Enemies)
                {
                    a.GetComponent<hoMove>().enabled = true;
                }
                isHomoveCheck = false;
            }


            if (MainMenuManager.LevelSelected >= 1)
            {
                if (isgamestart && TimeLeft > 0)
                {
                    TimeLeft -= Time.deltaTime;

                    // With TimeLeft at 75.4 this gives 1 minute and 15 seconds, which the label
                    // shows as 01:15.
                    m_mins = Mathf.Floor(TimeLeft / 60);
                    m_seconds = Mathf.Floor(TimeLeft % 60);



                    KillText.text = GameWinInt + "/" + WinInt;
                    HeadKillText.text = HeadShot + "/" + HeadShotKillInt;

                    // Below one second the label would already read 00:00, so the clock is pinned
                    // at zero and the level fails.
                    if (TimeLeft < 1)
                    {
                        TimeLeft = 0;
                        m_mins = 0;
                        m_seconds = 0;
                        islevelfailed = true;
                    }
                }

                if (isgamestart && HealthBar.value <= 0)
                {
                    islevelfailed = true;
                }

                // Reaching the kill target without enough head shots fails the level; on level 7,
                // for example, 6 kills with 1 head shot against a target of 2 fail.
                if (isgamestart && GameWinInt >= WinInt && HeadShot<HeadShotKillInt)
                {
                    islevelfailed = true;
                }

                m_timerLabel.text = m_mins.ToString("00") + ":" + m_seconds.ToString("00");
            }



            // Pause clears isgamestart, so the paused game is let in too, for Escape to resume it.
            if (isgamestart || ispause)
            {
                // Escape toggles pause only while no result has been decided. CFInput's Escape can
                // pause the game but has no branch to resume it.
                if (!islevelWin && !islevelfailed)
                {

                    if (Input.GetKeyDown(KeyCode.Escape) && !ispause)
                    {
                        Pause();

                    }
                    else if (Input.GetKeyDown(KeyCode.Escape) && ispause)
                    {
                        Resume();
                    }
                    else if (CFInput.GetKeyDown(KeyCode.Escape) && !ispause)
                    {
                        Pause();

                    }
                }

                // Meeting both targets wins; levels 1 to 5 have a head-shot target of 0, so kills
                // alone decide them.
                if (GameWinInt >= WinInt && HeadShot >= HeadShotKillInt)
                {
                    islevelWin = true;
                }

                // Update queues WinLevel again on every frame while the flag holds, and the panel
                // check in WinLevel keeps the payout to one; FailedLevel below works the same way.
                if (islevelWin)
                {

                    Invoke("WinLevel", 2f);
                }


                if (islevelfailed)
                {
                    Invoke("FailedLevel", 1f);
                }

            }
        }
        else if (PlayerPrefs.GetInt("Story") == 0)
        {

            if (isgamestart && IsEnemiesLoaded)
            {
                LevelsEnemy = GameObject.FindGameObjectsWithTag("LevelsEnemy");
                for (int i = 0; i < LevelsEnemy.Length; i++)
                {
                    if (i == 0)
                        LevelsEnemy[i].SetActive(true);
                    else
                        LevelsEnemy[i].SetActive(false);
                }

                IsEnemiesLoaded = false;

            }

            healthText.text = "X " + PlayerPrefs.GetInt("Health");

            if (isgamestart && !GameObject.FindWithTag("enemy"))
            {
                IsEnemyLevel = true;
                LevelsEnemyFunc();
            }

            // Endless enemies are also handed this manager's HealthBar through their EnemyAI
            // component.
            if (Enemies != null && isHomoveCheck)
            {
                foreach (GameObject a in Enemies)
                {
                    a.GetComponent<hoMove>().enabled = true;
                    a.GetComponent<EnemyAI>().HealthBar = HealthBar;
                }
                isHomoveCheck = false;
            }


            if (isgamestart)
            {
                // Counts up from 0, so after 130 seconds of play the label reads 02:10.
                TimeLeft += Time.deltaTime;

                m_mins = Mathf.Floor(TimeLeft / 60);
                m_seconds = Mathf.Floor(TimeLeft % 60);



                KillText.text = GameWinInt.ToString();
                HeadKillText.text = HeadShot.ToString();
            }

            // Endless mode ends only when health runs out, and it reports this through the win
            // path, which shows BUSTED.
            if (isgamestart && HealthBar.value <= 0)
            {
                islevelWin = true;
            }

            m_timerLabel.text = m_mins.ToString("00") + ":" + m_seconds.ToString("00");


            if (isgamestart || ispause)
            {
                // Only islevelWin blocks the Escape keys here, and this branch queues WinLevel but
                // never FailedLevel.
                if (!islevelWin)
                {

                    if (Input.GetKeyDown(KeyCode.Escape) && !ispause)
                    {
                        Pause();

                    }
                    else if (Input.GetKeyDown(KeyCode.Escape) && ispause)
                    {
                        Resume();
                    }
                    else if (CFInput.GetKeyDown(KeyCode.Escape) && !ispause)
                    {
                        Pause();

                    }
                }

                if (islevelWin)
                {

                    Invoke("WinLevel", 2f);

                }

            }

        }
     

	}

    /// <summary>
    /// Pays out, shows the win panel (panel 2), hides the HUD, the control object and the
    /// hideobject items, then stops time. Once panel 2 is up, further calls from Update do nothing.
    /// </summary>
    void WinLevel()
    {

        if (PlayerPrefs.GetInt("Story") == 1)
        {
            if (!panel[2].activeSelf)
            {
                // Ads are shown only while the removeads preference is 0.
                if (PlayerPrefs.GetInt("removeads") == 0)
                {
                    AdsManager.Instance.Show_Admob_Unity();
                }

                LevelCompleteText.text = "LEVEL COMPLETED";

                // Unlocks the next level only when the level just won is the highest one unlocked,
                // so replaying an earlier level unlocks nothing. With LevelsUnlocked at 4 and
                // level 4 won, it becomes 5.
                if (MainMenuManager.LevelSelected == PlayerPrefs.GetInt("LevelsUnlocked", 0))
                {
                    PlayerPrefs.SetInt("LevelsUnlocked", PlayerPrefs.GetInt("LevelsUnlocked", 0) + 1);
                }

                // Story pay is 500 per head shot plus Levelamount, so 3 head shots add 1500 + 2000
                // = 3500 to Score.
                PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) + (HeadShot * 500));

                PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) + Levelamount);

                paneltext[2].text = "TOTAL CASH : " + PlayerPrefs.GetInt("Score", 0).ToString();
                paneltext[1].text = "HEAD SHOTS : " + (HeadShot * 500).ToString();
                paneltext[0].text = "MISSION CASH : " + Levelamount.ToString();

                panel[2].SetActive(true);
                controlfreak.SetActive(false);
                panel[4].SetActive(false);
                foreach (GameObject a in hideobject)
                {
                    a.SetActive(false);
                }
                // Time stays stopped until something sets the scale back to 1: Restart, Resume and
                // the Start method of Loading all do.
                Time.timeScale = 0;
            }
        }
        else
        {
            if (!panel[2].activeSelf)
            {
                //Watch Adds Function Call.
                if (PlayerPrefs.GetInt("removeads") == 0)
                {
                    AdsManager.Instance.Show_Admob_Unity();
                }

                LevelCompleteText.text = "BUSTED";

                // Endless pay is 500 per head shot plus 100 per kill, so 12 kills and 2 head shots
                // add 1000 + 1200 = 2200.
                PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) + (HeadShot * 500));

                PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) + (GameWinInt*100));

                paneltext[2].text = "TOTAL CASH : " + PlayerPrefs.GetInt("Score", 0).ToString();
                paneltext[1].text = "HEAD SHOTS : " + (HeadShot * 500).ToString();
                paneltext[0].text = "BODY KILLS : " +(GameWinInt*100).ToString();

                panel[2].SetActive(true);
                controlfreak.SetActive(false);
                panel[4].SetActive(false);
                foreach (GameObject a in hideobject)
                {
                    a.SetActive(false);
                }
                Time.timeScale = 0;
            }
        }
    }

    /// <summary>
    /// Shows the fail panel (panel 1) once, hides the play controls and stops time. The panel check
    /// absorbs the Invokes that Update keeps queuing.
    /// </summary>
    void FailedLevel()
    {
        if (!panel[1].activeSelf)
        {
            //Watch Adds Function Call.
            if (PlayerPrefs.GetInt("removeads") == 0)
            {
                AdsManager.Instance.Show_Admob_Unity();
            }

            panel[1].SetActive(true);
            panel[4].SetActive(false);
            controlfreak.SetActive(false);
            foreach (GameObject a in hideobject)
            {
                a.SetActive(false);
            }
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Clearing isgamestart freezes the timers and the wave checks in Update. The pause panel
    /// appears only when no fail, win or start panel is up, but time is stopped in every case.
    /// </summary>
    public void Pause()
    {
        if (PlayerPrefs.GetInt("removeads") == 0)
        {
            AdsManager.Instance.Show_Admob_Unity();
        }
        

        audioSource.PlayOneShot(click);

        isgamestart = false;

        foreach (GameObject a in hideobject)
        {
            a.SetActive(false);
        }

        ispause = true;
		if (!panel[1].activeSelf && !panel[2].activeSelf && !panel[3].activeSelf) 
        {
            panel[0].SetActive(true);
            panel[4].SetActive(false);
        }
        Time.timeScale = 0;

       
    }

    /// <summary>
    /// Undoes Pause: the time scale goes back to 1, the hideobject items and the HUD are shown, and
    /// the pause panel is hidden. It also blanks the first two paneltext lines.
    /// </summary>
    public void Resume()
    {
		alltext.SetActive (false);

        audioSource.PlayOneShot(click);
        Time.timeScale = 1;

        isgamestart = true;

        foreach (GameObject a in hideobject)
        {
            a.SetActive(true);
        }

        ispause = false;
        panel[0].SetActive(false);
        panel[4].SetActive(true);
        paneltext[0].text = string.Empty;
        paneltext[1].text = string.Empty;
    }

    public void Restart()
    {
        audioSource.PlayOneShot(click);
        // Pause and the end panels leave time stopped, and the time scale outlives the reload.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Leaves through build index 1, the same scene MainMenu loads; only this method sets the
    /// static isnext first.
    /// </summary>
    public void Nextlevel()
    {
        ShowIntersAd();
        isnext = true;        
        audioSource.PlayOneShot(click);
        SceneManager.LoadScene(1);

    }

    public void MainMenu()
    {

        ShowIntersAd();
        audioSource.PlayOneShot(click);
        SceneManager.LoadScene(1);

    }

	/// <summary>
	/// Zooms the Gun under the first active entry of player; inactive players are skipped.
	/// </summary>
	public void RasZoom()
	{
        for (int i = 0; i < player.Length; i++)
        {
            if (player[i].activeSelf)
            {
                player[i].GetComponentInChildren<Gun>().Zoom();
                break;
            }
        }
	}

    /// <summary>
    /// Counts a head shot only when IsHeadShot was set, and clears the flag either way. The sound
    /// and image play only while the image is hidden, so a second head shot during the one-second
    /// display still counts but makes no sound.
    /// </summary>
    public void HeadShotFunc()
    {
        print("Hi head shot called;");

        if (IsHeadShot)
        {
            HeadShot++;

            if (!HeadShotImage.activeSelf)
            {
                audioSource.PlayOneShot(HeadShotAudio);
                HeadShotImage.SetActive(true);
                Invoke("HSToggle", 1f);
            }
        }
        IsHeadShot = false;
    }

    /// <summary>
    /// Invoked one second after HeadShotFunc shows the image.
    /// </summary>
    public void HSToggle()
    {
        if (HeadShotImage.activeSelf)
        {
            HeadShotImage.SetActive(false);
        }

    }

	/// <summary>
	/// Per-level time in seconds, kill target and head-shot target. Levels above 20 take the
	/// values of level 20. Endless starts at 0.
	/// </summary>
	public void TimeLeftFunc()
    {
        if (PlayerPrefs.GetInt("Story") == 1)
        {
            // Level 6 is the first level with a head-shot target. Level 12, for example, gets 170
            // seconds, 10 kills and 7 head shots.
            if (MainMenuManager.LevelSelected == 1)
            {
                m_startingMinutes = 60;
                WinInt = 2;
                HeadShotKillInt = 0;
            }
            else if (MainMenuManager.LevelSelected == 2)
            {
                m_startingMinutes = 70;
                WinInt = 4;
                HeadShotKillInt = 0;
            }
            else if (MainMenuManager.LevelSelected == 3)
            {
                m_startingMinutes = 80;
                WinInt = 6;
                HeadShotKillInt = 0;
            }
            else if (MainMenuManager.LevelSelected == 4)
            {
                m_startingMinutes = 90;
                WinInt = 8;
                HeadShotKillInt = 0;
            }
            else if (MainMenuManager.LevelSelected == 5)
            {
                m_startingMinutes = 100;
                WinInt = 10;
                HeadShotKillInt = 0;
            }
            else if (MainMenuManager.LevelSelected == 6)
            {
                m_startingMinutes = 110;
                WinInt = 5;
                HeadShotKillInt = 1;
            }
            else if (MainMenuManager.LevelSelected == 7)
            {
                m_startingMinutes = 120;
                WinInt = 6;
                HeadShotKillInt = 2;
            }
            else if (MainMenuManager.LevelSelected == 8)
            {
                m_startingMinutes = 130;
                WinInt = 7;
                HeadShotKillInt = 3;
            }
            else if (MainMenuManager.LevelSelected == 9)
            {
                m_startingMinutes = 140;
                WinInt = 8;
                HeadShotKillInt = 4;
            }
            else if (MainMenuManager.LevelSelected == 10)
            {
                m_startingMinutes = 150;
                WinInt = 9;
                HeadShotKillInt = 5;
            }
            else if (MainMenuManager.LevelSelected == 11)
            {
                m_startingMinutes = 160;
                WinInt = 10;
                HeadShotKillInt = 6;
            }
            else if (MainMenuManager.LevelSelected == 12)
            {
                m_startingMinutes = 170;
                WinInt = 10;
                HeadShotKillInt = 7;
            }
            else if (MainMenuManager.LevelSelected == 13)
            {
                m_startingMinutes = 180;
                WinInt = 10;
                HeadShotKillInt = 8;
            }
            else if (MainMenuManager.LevelSelected == 14)
            {
                m_startingMinutes = 190;
                WinInt = 10;
                HeadShotKillInt = 9;
            }
            else if (MainMenuManager.LevelSelected == 15)
            {
                m_startingMinutes = 200;
                WinInt = 10;
                HeadShotKillInt = 10;
            }
            else if (MainMenuManager.LevelSelected == 16)
            {
                m_startingMinutes = 210;
                WinInt = 10;
                HeadShotKillInt = 10;
            }
            else if (MainMenuManager.LevelSelected == 17)
            {
                m_startingMinutes = 220;
                WinInt = 10;
                HeadShotKillInt = 10;
            }
            else if (MainMenuManager.LevelSelected == 18)
            {
                m_startingMinutes = 230;
                WinInt = 10;
                HeadShotKillInt = 10;
            }
            else if (MainMenuManager.LevelSelected == 19)
            {
                m_startingMinutes = 240;
                WinInt = 10;
                HeadShotKillInt = 10;
            }
            else if (MainMenuManager.LevelSelected >= 20)
            {
                m_startingMinutes = 250;
                WinInt = 10;
                HeadShotKillInt = 10;
            }
        }
        else
        {
            // Endless mode gets 0, so Init starts its clock at zero and Update counts up from
            // there.
            m_startingMinutes = 0;
        }
    }

    /// <summary>
    /// Moves the waves on once one has been cleared. In story mode it activates the wave after the
    /// first active one, and the last wave simply stays active. In endless mode, clearing the last
    /// wave, or having no wave active at all, calls EndlessNext to spawn another. Each wave change
    /// refreshes Enemies and sets isHomoveCheck, so the next Update enables their movement.
    /// </summary>
    public void LevelsEnemyFunc()
    {
        // The else branch takes every call that fails this test; Update always sets IsEnemyLevel
        // first, so in practice that branch serves endless mode.
        if (PlayerPrefs.GetInt("Story") == 1 && IsEnemyLevel)
        {
            if (!islevelWin)
            {
                for (int i = 0; i < LevelsEnemy.Length; i++)
                {
                    if (LevelsEnemy[i].activeSelf && i < LevelsEnemy.Length)
                    {
                        if (i <= LevelsEnemy.Length - 2)
                        {
                            // SetActive takes effect at once, so the tag search just below already
                            // finds the new wave's enemies.
                            LevelsEnemy[i + 1].SetActive(true);
                            LevelsEnemy[i].SetActive(false);

                        }
                        Enemies = GameObject.FindGameObjectsWithTag("enemy");
                        isHomoveCheck = true;
                        break;
                    }

                }
            }
        }
        else
        {

            if (!islevelWin)
            {
                for (int i = 0; i < LevelsEnemy.Length; i++)
                {
                    if (LevelsEnemy[i].activeSelf)
                    {
                        for (int j = 0; j < LevelsEnemy.Length; j++)
                        {
                            if (LevelsEnemy[j].activeSelf && j < LevelsEnemy.Length)
                            {
                                if (j <= LevelsEnemy.Length - 2)
                                {
                                    LevelsEnemy[j + 1].SetActive(true);
                                    LevelsEnemy[j].SetActive(false);

                                }
                                else
                                {
                                    LevelsEnemy[j].SetActive(false);

                                    EndlessNext();


                                }

                                Enemies = GameObject.FindGameObjectsWithTag("enemy");
                                isHomoveCheck = true;
                                break;
                            }

                        }
                        // One wave moves on per cleared wave.
                        break;
                    }
                    else if (i == LevelsEnemy.Length - 1)
                    {
                        // No wave is left active, so a fresh one is spawned.
                        EndlessNext();
                    }
                }
            }
        }
        // Cleared so that the next call again depends on Update setting the flag.
        IsEnemyLevel = false;
    }

    /// <summary>
    /// Destroys one object still tagged LevelsEnemy and spawns a fresh wave from EnemyPrefabEndless
    /// at the position of the first recorded wave, parented under Levels[0]. Destroy takes effect
    /// at the end of the frame while Instantiate is immediate, so the tag search already finds the
    /// new enemies.
    /// </summary>
    void EndlessNext()
    {
        Destroy(GameObject.FindWithTag("LevelsEnemy"));
        GameObject tempenemies = Instantiate(EnemyPrefabEndless, LevelsEnemy[0].transform.position, Quaternion.identity);
        Enemies = GameObject.FindGameObjectsWithTag("enemy");
        isHomoveCheck = true;
        tempenemies.transform.SetParent(Levels[0].transform);
    }

    /// <summary>
    /// Spends one stored refill to add 0.33 to the bar, but only while the bar is at 0.8 or below.
    /// A bar at 0.5 becomes 0.83; at 0.9 nothing happens and the count is kept.
    /// </summary>
    public void HealthFunc()
    {
        if (PlayerPrefs.GetInt("Health") >= 1 && HealthBar.value <= .8f)
        {
            HealthBar.value += .33f;
            PlayerPrefs.SetInt("Health", PlayerPrefs.GetInt("Health") - 1);
        }
            
    }

    /// <summary>
    /// Called by Nextlevel and MainMenu before they load the next scene.
    /// </summary>
    public void ShowIntersAd()
    {
        AdsManager.Instance.ShowInterstitial();
    }

    public void ShowRewardedAd()
    {
        AdsManager.Instance.ShowUnityRewardedAdd();
    }

}
