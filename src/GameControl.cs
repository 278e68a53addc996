/*
 * Central controller for the game scene: it holds inspector-tuned settings and references for
 * gameplay, menus, ads, audio and effect pools, and links itself to the scene's manager objects.
 * Awake exports the bundled level text, switches input from mouse to touch on Android and iPhone,
 * sets a 60 fps target and looks up each manager by its GameObject name, so later methods that use
 * lc, pt or messageBox depend on Awake having run. Chartboost callback strings arrive through
 * SetCBMessage, which hands them to ProcessCurrentMessage to update the interstitial and more-apps
 * cached flags. ShowInterstitial reads those flags after its own gating checks and either shows
 * the cached ad or asks for one to be cached. Language buttons start a coroutine on the language
 * controller, ChangedLanguage swaps which of the two buttons can be pressed, and PopulateFXArray
 * builds one pool of instantiated effect objects per SFX value.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class GameControl : MonoBehaviour
{
    //this used to control movement of mouse instead of touch
    public bool canProcessTouch = false;
    
    /// <summary>
    /// Assigned in Awake from the scene object named PlaytomicManager; DisplayOCInterstitial reads
    /// its percentage setting through it, so that object must exist when the scene wakes.
    /// </summary>
    private PlaytomicManager pt;
    
    //ads
    public bool bannerAdVisible = false;
    public bool showingOpenClik = false;
    
    //http://code.google.com/p/android-market-api/wiki/MarketIntents // 
    //http://www.androidpolice.com/2010/09/06/valtech-demo-vid-shows-off-android-59s-snazzy-new-market-ui/
    public string ratingsURL="itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_STORE_ID";
	public string ratingURLAndroid="market://details?id=com.example.mf";
	
    /// <summary>
    /// Starts true, so mouse input is handled in the editor and on desktop; Awake clears it and
    /// sets canProcessTouch on Android and iPhone, so on those platforms only touch handling is
    /// switched on.
    /// </summary>
    public bool processMouse=true;
    
    
    /// <summary>
    /// touch stuff
    /// </summary>
    public Touch touch;   
    public Vector3 touchPos;
	
	
	public bool CanMoveFrogOneTongue=false;
	public float FrogOneMoveTimer=0.0f;
	public float FrogOneMaxMovetime=0.5f;
	
	public bool CanStartShooting=true;
	public FrogControl frogControl;
    public float maxRandomSpawnRate=0.01f;
	
	//tongue control
	public TongueControl tongueControl;
	
	public bool StartRemovingVertices=false;
	//vertex removal
	public float vertRemoveTimeStart=0.2f;
	public float vertRemoveTimeMod=0.95f;
	public float vertRemoveTimer=0.0f;
	public float vertRemoveTime=0.0f;

	//ai
	public AIDirector ai;
	
    public bool IsFrogMouthClosed = false;
    
	//game states
	public EGameState gameState=EGameState.MainMenu;
	public EGameState gamePlayState=EGameState.INVALID;
	
	public Vector3 cameraPosMainMenu;
    public Vector3 cameraPosHighScores;
	
	public Vector3 camGamePosition;
	
    public Vector3 cameraPosGameOver;
	
    //smoothing
    public float yVelocity=0.0f;
    public float smoothTime=1.0f;
    
    public bool bCanDragWithMouse=false;
    
    
    //touch state
    public int touchState=0;
    
    //frozen timer
    public bool bIsFrozen=false;
    public float frozenTimer=0.0f;
    public float frozenDuration=2.0f;
    public float freezeDamage=10.0f;
    public bool tongueDisabled=false;
    
    
    public Texture aTexture;
	
	//level editor
	public LevelEditor levelEditor;	
	public GameObject levelEditButton;	
		
	public GameSaveLoad gameSaveLoad;
	
	public GUIStyle gui; //test
	
	public TextAsset levelFile;
	
	public bool allowDrag=false;
	public bool randomFormations=false;
	
	public GUITimeControl levelTimer;
	
	public GameObject coin;
	public GameObject coin2;
	
	public GameObject backgroundCurtain;
	
    public FrogAnimation frogAnim;
	
	public SpeedClock speedClock;
	
    public FreezeImage freezeImage;
    
    
    
    
	/// <summary>
	/// ShowInterstitial asks it whether the build is paid and skips every interstitial when it is.
	/// </summary>
	private ProfileManager pm;//frog's image and name
	//STATISTICS
	public float timePlayed=0.0f;
	
	//gui button padding height
	public float guiButtonHeight=60.0f;
	
    //SPIDER
    public GameObject spider;
    //bonus bug
    public GameObject bonusBug;
    public bool bonusBugCreated=false;
    
    
    //music
    public AudioSource titleMusic; //play from start
	
    public bool doFreezeEffect=false;
    public float freezeDuration=2.0f;
    public float freezeTimer=0.0f;
    public float freezeSpeed=0.2f;
    
    //spawn in
    public float initialSpawnSpiderInterval=11.0f;
    public float spawnSpiderIntervalDecreaseRate=1.0f;
    public float minSpawnSpiderInterval=5.0f;
    public float spawnSpiderInterval=5.0f;
    public float spawnSpiderTimer=0.0f;
    public float spawnSpiderChance=0.01f;
    
    public Vector3 prevMousePos=new Vector3(0,0,0);
    public Vector3 currMousePos=new Vector3(0,0,0);
    
    public int maxComboSpiders=6;
    int currentComboSpiders=0;
    
    public GameObject freezeMessage;
    
    public float minTongueDrawHeight=-15.0f; 
    
    public   float currentTimeScale=0.0f;
    public   float targetTimeScale=0.0f;
    public float oldTimeScale=1.0f;

	public float happyEndingTimer=0.0f;
	public float happyEndingDuration=3.0f;
    public bool doHappyEnding=false;
	
	//manager for stats
    StatsManager sm;
	AchievementManager am;
	ObjectivesManager om;
	GCManager gc;
	
	
	
	public bool doMiniLevel=false;
	
	public int fxArraySize=10; //size of fx pool
    
	/// <summary>
	/// Indexed by the SFX enum value cast to int in PopulateFXArray, so the prefab order has to
	/// follow the enum order.
	/// </summary>
	public GameObject[] SFXPrefabs; //array of prefabs for sfx
	
	public float diamondPoolSize=15;
	
	//pool for diamonds
	public GameObject diamondEffect;
	public GameObject[] diamondArray;
	
	/// <summary>
	/// Holds one FXPool per SFX value at the same index as its prefab; PopulateFXArray writes the
	/// entry directly, so the array must already be longer than the largest enum value passed in,
	/// or the write throws IndexOutOfRangeException.
	/// </summary>
	public FXPool[] SFXArray; //array of sfx pools
	
	public WhiteFlash flash;
	
	//
	//menu buttons and menus
	//
	
	public GameObject playButton;
	public GameObject soundOnButton;
	public GameObject soundOffButton;
	public GameObject musicOnButton;
	public GameObject musicOffButton;
	
	public GameObject mainMenuButton;
	
	public GameObject gameOverMenu;
	
	public Vector3 gameOverMenuPos=new Vector3(0,0,2.0f);
	public Vector3 gameOverMenuHiddenPos=new Vector3(0,58,2.0f);
	
	public GuiNewScore thisGameScore;
	public HighScoreDisplay bestGameScore;
	
    //display objectives in main menu
    public bool objectivesVisibleOnMainMenu=false;
	public GameObject objectives;//objectives menu
	public Vector3 objectivesMainMenuPosVisible;
	public Vector3 objectivesMainMenuPosHidden;
	public Vector3 objectivesEndGamePosVisible;
	public Vector3 objectivesEndGamePosHidden;
	
    public GameObject objectivesPauseMenu;
    public Vector3 objectivesPauseMenuPosVisible;
    public Vector3 objectivesPauseMenuPosHidden;

	public GameObject pauseButton;
	public Vector3 pauseButtonHiddenPos;
	public Vector3 pauseButtonVisiblePos;
    
	public GameObject pauseMenuFrame;
	public Vector3 pauseMenuFrameHiddenPos;
	public Vector3 pauseMenuFrameVisiblePos;
	
	public GameObject statusBar;
	public Vector3 statusBarHiddenPos;
	public Vector3 statusBarVisiblePos;
    
    
    public GameObject resumeButton;
	
    //audio
    AudioManager audioMan;
    
    //tutorial
    public bool playTutorial=false;
	
    //random flies after 15 seconds
    public int levelOneSameFlyChance=15;
    public int levelTwoSameFlyChance=30;
    public int levelThreeSameFlyChance=40;
    public int levelFourSameFlyChance=50;
    
    public ParticleEmitter fingerTrail;
    
    //orientation 
    public bool didPlayGameUpsideDown=true;
    public float checkOrientationTimer=0.0f;
    public float checkOrientationInterval=1.0f;  
    
    public bool doConfirmReset=false;
	
    //limit click for pauseing
    public bool pauseOnResume=false;
    
    public Vector3  initialTouchPos;
    public float moveThreshold=1.0f;
    public bool passedThreshold;
    
    public float tongueSoundSpeedThreshold=1.0f;
    public AudioSource tongueSound;
    
    public Vector3 creditsVisiblePos;
	public Vector3 creditsHiddenPos;
	public GameObject credits;
	
    public NewBest newBestText;
    public bool newBest=false;
    public int oldHighScore=0;
    
    public GameObject tutorialButton;
    public GameObject creditsButton;
    public GameObject gapFillerOne;
    public GameObject gapFillerTwo;
    
    //mrfrogtests
    public bool enableFingerTrail=false;
    public bool disableExplosions=false;//off by default
    public bool disableDiamondFlash=false;
    
    
    //objectives
    public GameObject objectivesBackButton;
    public GameObject objectivesGameOverBackButton;
    
    //quit button
    public GameObject quitButton;
    public Vector3 quitButtonVisiblePos;
	public Vector3 quitButtonHiddenPos;
    
    public bool quitButtonActive=false;
    public bool disableUI=false;
    public float disableUITimer=0.0f;
    public float disableUIDuration=0.0f;
    public int numBugsMissed=0;  
    
    public Vector3 accel;
    
    public bool backButtonEnabled=true;
    
    public Animation curtains;
    public exSprite introScreen;
    public exSprite introScreenBG;
    public float introFadeSpeed=0.33f;
    
    
    public UIPanel spotLight;
    public UIPanel backBoard;
    public UIPanel frogText;
    public UIPanel misterText;
    public UIPanel frog;
    public UIPanel flowers;
    
    public UIPanel flowerOne;
    public UIPanel flowerTwo;
    public UIPanel flowerThree;
    public UIPanel flowerFour;
    
    public UIPanel playButtonNew;
    public UIPanel objectivesButton;
    public UIPanel leaderboardButton;
    public UIPanel tutorialButtonNew;
    public UIPanel creditsButtonNew;
    public UIPanel gameCenterButton;
    public UIPanel soundOptions;
    public UIPanel moreGames;
    public UIPanel bigCircle;
	public UIPanel optionsMenu;
    
    public UIPanel shopButton;
    public UIPanel encoreButton;
    public UIPanel encoreButtonPaid;
    
    public UIPanel gameBackButton;
    public UIPanel utilitiesStatusBar;
    public UIPanel guiCoinsEarned;
    //new menu
    public UIPanel clothingButton;
    public UIPanel utilitiesButton;
    public UIPanel coinsButton;
    public UIPanel shopMainMenuBackButton;
    public UIPanel utilitiesMenu;
    public UIPanel coinMenu;
    public UIPanel clothingMenu;
    public UIPanel firstPurchasePanel;
    public UIPanel creditsBackButton;
    public UIPanel creditsPanel;
    public UIPanel noAdsPanel;
    public UIPanel needMoreCoinsPanel;
    public UIPanel skipObjectivePanel;
    
    //panel above 10k bugs
    public UIPanel arcadeModeButton;
    public UIPanel survivalModeButton;
    
    public bool showOptions=false;
    public UIPanel optionsButton;
    public UIPanel musicOptions;
    public UIPanel languageOptions;
    
    public UIPanel graphicsOptions;
    
    private MenuManager mm;
    
    
    public float titleLerp;
    
    public CreditsScroller creditsScroll;
    
    
    public MrFrogAdMob adBanner;
	
	
	
	public string appStoreURL="http://play.google.com/store/apps/details?id=com.example.mrfrog"; 
    
    
    
    public bool endlessMode=true;
    public bool makeEndlessModeCrazy=true;
    
    public PlayerManager playMan;
    
    public float showEncoreTimer=0.0f;
    public float showEncoreDuration=2.0f;
    public bool coinTest=false;
    
    public int dropGoldCoinAmount=250;
    public int dropSilverCoinAmount=100;
    
    public int nextSilverDrop=0;
    public int silverBugCount=0;
    public int minSilverDrop=100; //drop a silver coin after this many kills
    public int maxSilverDrop=500;
    
    public int nextGoldDrop=0;
    public int goldBugCount=0;
    public int minGoldDrop=500; //drop a gold coin after this many kills
    public int maxGoldDrop=1000;
    
    
    public bool useSFX=false;
    
    
    public GameObject creditsObject;
    public GameObject creditsInstance;
    public GameObject coinParticles;
    public Vector3 frogClothingPos;
    
    
    //admob
    public GameObject admobBanner;
    public bool admobEnabled=false;
    public bool testAdMob=true;
    
    //NO ADS IAP
    public GameObject noAdsButton;
    
  //newbug explosion effect  
    public GameObject newBugCatchExplosion;
    PlayerLevelManager playLevelMan;
    
    
	//coin bugs
    public GameObject smallCoinText;
    public GameObject bigCoinText;
    
    public GuiNewScore coinsEarnedDisplay;
    public LivesDisplay livesDisplay;
    public ShieldDisplay shieldsDisplay;
    
    public GameObject coinAwardEffect;
    public GameObject coinParticlesAward;
    public Vector3 coinParticlesAwardPos;
    
    public bool disableBackgroundButtons=false;
    
    //Chartboost and mrfrog cached
    public string cbCurrentMessage="NoMessage";
    
    /// <summary>
    /// Within this class these flags change only in ProcessCurrentMessage; ShowInterstitial reads
    /// isInterstitialCached to choose between showing an ad and requesting one to be cached.
    /// </summary>
    public  bool isInterstitialCached=false;
    public  bool isMoreAppsCached=false;
    
    
    public UtilitiesStatus us;
    
    public AudioSource coinAwardSound;
    
    public GuiNewScore guiCoinsEarnedDisplay;
    
    /// <summary>
    /// test for touch drag of tongue
    /// </summary>
    public float fingerTrailZPos=-1.0f;
    public ObjectivesMenuControl objectivesMenuControl;
    
    ItemManager im;
    
    public bool curtainsOpen=false;
    
    
    UIManager uiMan;
    
    UtilitiesMenuControl utilBar;
    
    public int numShieldsToShow=0;
    
    public BattleList battleList;
    
    GameObject mainMenuBase;
    
    public exSprite bannerArcadeMode;
    public exSprite bannerSurvivalMode;
    
    public bool appSuspended=false;
    
    public bool canShowCredits=true;
    
    public BadgeManager bm;
    
    public GameObject statusBarMoreCoinsButton;
    
    public float shakeAmount=1.0f;
    public float shakeTime=1.0f;
    public float shakeDelay=1.0f;
    public iTween.EaseType shakeEaseTypeUp;
    public iTween.EaseType shakeEaseTypeDown;
    public iTween.EaseType bounceEaseType;
    public float bounceTime=0.33f;
    public float bounceAmount=0.2f;
    
    
    public bool encorePaid=false;
    public float timeAwardAmount=2.0f;
    
    public float freeCoinsScrollListPos=0.5f;//scroll item with mr frog dialog on it
    
    public MenuMaskBlack menuMaskBlack;
    public FreeCoinsNotice freeCoinsNotice;
    public GameObject menuMaskTop;
    public GameObject menuMaskBottom;
    
    
    public int skipTalentNumber=0;
    
    public bool quitTutorial=false;
    
    public UIPanel tutorialBackButton;
	
	//new gui stuff
	public MessageBox messageBox;
	public UIScrollList coinsList;
	
	public Vector3 openClikXButtonPos;
	public Vector3 adMobXButtonPos;
	
	/// <summary>
	/// Set by SetCBLocation; ProcessCurrentMessage re-caches an interstitial at this location after
	/// one is dismissed, so it should be set before a dismissal callback arrives.
	/// </summary>
	public string CBLocation; //defines location for chartboost request
	
    LanguageControl lc;
    
    RateMeControl rateMe;
    
    public exSpriteFont skipObjectivePanelPrice;
    public exSpriteFont encorePaidPrice;
    
    /// <summary>
    /// ChangedLanguage enables exactly one of these two buttons, the one for the language not
    /// currently applied.
    /// </summary>
    public UIButton selectChineseLanguageButton;
    public UIButton selectEnglishLanguageButton;
    
    //coin drops
    public int minCoinDropRateArcade=4;
    public int maxCoinDropRateArcade=6;
    public int singleCoinDropRateArcade=5;
    public int minCoinDropRateEndless=2;
    public int maxCoinDropRateEndless=4;
    public int singleCoinDropRateEndless=3;
    public int coinDropCount=0;
    public float chanceToActuallyDropCoin=0.5f;
    
    //dialogs
    public bool skipTalentDialogDisplayed=false;
    public bool needMoreCoinsDialogDisplayed=false;
    public bool showFirstPurchaseDialogDisplay=false;
    public bool noAdsPanelDisplayed=false;
    
    private TapjoyControl tapJoyControl;
	/// <summary>
	/// The language has changed. update stuff manually
	/// </summary>
    public virtual void ChangedLanguage(LanguageCode _code)
    {
        if(DebugMode.DEBUG) Debug.Log(this.gameObject.name+" -> The language has changed to: "+_code);
        // Here we toggle the language buttons so that only
        // the button of the other language can be pressed
        if(_code == LanguageCode.CN)
        {
            selectChineseLanguageButton.controlIsEnabled = false;
            selectChineseLanguageButton.renderer.enabled=false;
            //Move selected button to center
            Vector3 chinesePos = selectChineseLanguageButton.transform.localPosition;
            chinesePos.z = 0;
            selectChineseLanguageButton.transform.localPosition = chinesePos;
            selectEnglishLanguageButton.controlIsEnabled = true;
            selectEnglishLanguageButton.renderer.enabled=true;
            //Move other button to back
            Vector3 englishPos = selectEnglishLanguageButton.transform.localPosition;
            englishPos.z = -1;
            selectEnglishLanguageButton.transform.localPosition = englishPos;
        }
        else
        {
            //Otherwise the language is not Chinese
            selectChineseLanguageButton.controlIsEnabled = true;
            selectChineseLanguageButton.renderer.enabled=true;
            //Move selected button to center
            Vector3 chinesePos = selectChineseLanguageButton.transform.localPosition;
            chinesePos.z = -1;
            selectChineseLanguageButton.transform.localPosition = chinesePos;
            selectEnglishLanguageButton.controlIsEnabled = false;
            selectEnglishLanguageButton.renderer.enabled=false;
            //Move other button to back
            Vector3 englishPos = selectEnglishLanguageButton.transform.localPosition;
            englishPos.z = 0;
            selectEnglishLanguageButton.transform.localPosition = englishPos;
        }
    }
	
    /// <summary>
    /// Starts lc.ApplyLanguage as a coroutine owned by this component, so it stops if this
    /// GameObject is deactivated or destroyed before it finishes; lc is set in Awake, so calling
    /// this earlier throws NullReferenceException.
    /// </summary>
    public virtual void SelectEnglishLanguage()
    {
		  StartCoroutine(lc.ApplyLanguage(LanguageCode.EN));
    }
	
	/// <summary>
	/// Same as SelectEnglishLanguage but with CN; each press starts a new coroutine, so quick
	/// repeated presses can run ApplyLanguage more than once at the same time.
	/// </summary>
	public virtual void SelectChineseLanguage()
    {
       		
		  StartCoroutine(lc.ApplyLanguage(LanguageCode.CN));
    }

	
    /// <summary>
    /// Only stores the location; no request is made with it until ProcessCurrentMessage handles
    /// "DidDismissInterstitial".
    /// </summary>
    public virtual void SetCBLocation(string _location)
    {
        CBLocation=_location;
    }
    /// <summary>
    /// Sets the CB message, which is checked in the process CurrentMessage method
    /// Also set flags for interstitial and moreapps cached
    /// Can be used for other stuff ie store
    /// </summary>
    /// <param name='_cbMessage'>
    /// _cb message.
    /// </param>
    public virtual void SetCBMessage(string _cbMessage)
    {
        // Stored before processing, so the field holds the last callback even when the string
        // matches no case.
        cbCurrentMessage=_cbMessage;
        
        if(DebugMode.DEBUG) Debug.Log("GameControl()::SetCBMessage : "+_cbMessage);
        //if there is a message, process it - used for later
            ProcessCurrentMessage(cbCurrentMessage);
    }
    
    /// <summary>
    /// Opens Chartboost's more-apps page directly and logs it as a success; unlike ShowInterstitial
    /// it applies no paid-version, game-state or cached-flag checks.
    /// </summary>
    public virtual void ShowMoreApps()
    {
        if(DebugMode.DEBUG) Debug.Log("Chartboost - Show More Apps");
			this.LogFlurryEvent("MenuMain:ShowMoreAppsSuccess");
            ChartBoostAndroid.showMoreApps();	
    }
    
    /// <summary>
    /// Coroutine, so it must be started with StartCoroutine for the dismissal after the wait to
    /// run.
    /// </summary>
    public virtual IEnumerator ShowMoreAppsNotAvailableMessage()
    {
	    if(DebugMode.DEBUG) Debug.LogWarning("AUTO LANGUAGE NOT ENABLED HERE-English Only");
		
		// The text is fixed English and does not go through the language controller, as the
		// warning above logs.
		messageBox.ShowDialog("More Apps not available,\n try again later",true,true);
		
        // WaitForSeconds counts scaled time, so if Time.timeScale is 0 the dialog stays up until
        // time runs again.
        yield return new WaitForSeconds(1.5f);
			
        //dismiss after 1.5 seconds
		messageBox.Dismiss();
    }
	 
	 /// <summary>
    /// Called from Chartboost MrFrogNews button on title screen.
    /// </summary>
    public virtual void ShowInfoInterstitial()
    {
        // Uses the fixed location "MrFrogNews" and skips every check ShowInterstitial applies, so
        // it requests the ad even in the paid version, during play, and whether or not an
        // interstitial is cached.
        ChartBoostAndroid.showInterstitial("MrFrogNews");
        this.LogFlurryEvent("ShowInterstitial:ChartBoost-MrFrogNews");
    }
    
    /// <summary>
    /// Returns early, showing nothing, when sm is null, when the build is paid, when the state is
    /// PlayGame or Encore, or when no arcade or endless game has been played yet. Past those checks
    /// it takes the OpenClik path when ShowOpenClickInterstitial says so, otherwise Chartboost: a
    /// cached interstitial is shown, while an uncached one is only requested. A call made before
    /// the "DidCacheInterstitial" callback therefore shows nothing and only starts caching; a later
    /// call shows the ad once that callback has set the flag.
    /// </summary>
    public virtual void ShowInterstitial(string _location)
    {
        bool _didLoadOCInterstitial=true;
        
	        if(DebugMode.DEBUG) Debug.Log("Interstitial location: "+_location);
        
        //if is paid version dont show an interstitial
		
		
		
        if(sm==null)
        {
				if(DebugMode.DEBUG) Debug.Log("SI: No SM - returning!");
            return;
        }
        else
        {
            if(pm.IsPaidVersion()==true)//dont show if is paid
	        {
	             if(DebugMode.DEBUG) Debug.Log("SI: IS PAID VERSION! - returning!");
	             return;
	        }
            else//isnt paid version
            {
                if(getState()==EGameState.PlayGame || getState()==EGameState.Encore)//dont show if playing a game
                {
                    if(DebugMode.DEBUG) Debug.Log("SI: Is playing game! - returning!");
                    return;
                }
                else//isnt playing a game
                {                
                	// Sums the lifetime counts of both modes, so one game of either is enough: 0
                	// arcade plus 1 endless gives 1, which passes the >= 1 test.
                	bool hasPlayedAGame=(sm.GetLifeTimeStat(EStat.ArcadeModeGamesPlayed)+sm.GetLifeTimeStat(EStat.EndlessModeGamesPlayed))>=1;
					
                    if(hasPlayedAGame==false)
                    {
						if(DebugMode.DEBUG) Debug.Log("SI: Not played any games yet! - returning!");
						return;
                    }
                    
                    //ok to show interstitial, display OpenClik
					if (ShowOpenClickInterstitial())
                    {
                         // Receives the result of DisplayOCInterstitial's random roll against the
                         // remote percentage; the ad banner is hidden only when that roll comes
                         // back true.
                         _didLoadOCInterstitial=DisplayOCInterstitial();
                        
                        //only hide ad banner if actually DID load interstitial through Open Click
                        if(_didLoadOCInterstitial==true)
                        {
                            HideAdBanner();
                        }
                    }
                    else//display chartboost instead
                    {
                      if(isInterstitialCached==true)
                        {
                            // The flag is not cleared here; ProcessCurrentMessage clears it on the
                            // dismiss, close, click or load-failure callbacks.
                            ChartBoostAndroid.showInterstitial(_location);
                            this.LogFlurryEvent("ShowInterstitial:ChartBoost");
                        }
                        else
                        {
                             if(DebugMode.DEBUG) Debug.Log("Chartboost - Interstitial NOT CACHED YET");
                            // Requests caching at the given location; the later
                            // "DidCacheInterstitial" callback sets isInterstitialCached, so the
                            // next call through here can show it.
                            ChartBoostAndroid.cacheInterstitial(_location);
                        }
                        
                        
                        
                        
                    }
                }
            }
        }
    }
    /// <summary>
    /// Shows the interstitial delayed. used in pause for encore.
    /// </summary>
    /// <returns>
    /// The interstitial delayed.
    /// </returns>
    /// <param name='_location'>
    /// _location.
    /// </param>
    /// <param name='_delay'>
    /// _delay.
    /// </param>
    public virtual IEnumerator ShowInterstitial(string _location, float _delay)
    {
        // Must be started with StartCoroutine; because WaitForSeconds uses scaled time, a
        // Time.timeScale of 0 holds the call back until time runs again, and all gating in
        // ShowInterstitial is checked after the wait, against the state at that moment.
        yield return new WaitForSeconds(_delay);
        ShowInterstitial(_location);
    }

    /// <summary>
    /// Determines whether this instance should show the open clik interstitial from game over or pause
    /// </summary>
    /// <returns>
    /// <c>true</c> if this instance show open clik interstitial; otherwise, <c>false</c>.
    /// </returns>
    public virtual bool ShowOpenClickInterstitial()
    {      
		// Returns false on every call, so ShowInterstitial always takes the Chartboost branch and
		// never reaches DisplayOCInterstitial.
		return false;
    }
    
    /// <summary>
    /// Decides by chance whether an Open Clik interstitial is displayed
    /// </summary>
    public virtual bool DisplayOCInterstitial()
    {
#pragma warning disable
        // Reads the remote value as text and parses it with the invariant culture, so a decimal
        // point is accepted whatever the device locale; a non-numeric value makes float.Parse
        // throw FormatException, and a null value throws ArgumentNullException.
        float playtomicOCInterstitialChancePercent = System.Single.Parse(pt.GetValue("MrFrogOCInterstitialDisplayPercent"), System.Globalization.CultureInfo.InvariantCulture);
#pragma warning restore

        // Converts a percentage to a 0–1 probability: a setting of 25 becomes 0.25, and since
        // Random.value lies in [0, 1], about one call in four returns true; 0 never returns true,
        // and any value above 100 always does.
        float playtomicOCInterstitialChance=playtomicOCInterstitialChancePercent*0.01f;
         if(DebugMode.DEBUG) Debug.Log("OpenClickDisplayChance : "+playtomicOCInterstitialChance);
        return Random.value<playtomicOCInterstitialChance;
    }
    /// <summary>
    /// Processes the current message.
    /// </summary>
    /// <param name='_cbMessage'>
    /// _cb message.
    /// </param>
    public virtual void ProcessCurrentMessage(string _cbMessage)
    {
        // Each known string is tested in turn; the strings are all different, so at most one
        // branch runs, and unknown strings, like "NoMessage", change nothing.
        if(_cbMessage=="NoMessage")
        {
        }
        
        if(_cbMessage=="DidCacheMoreApps") 
        {
            isMoreAppsCached=true;
        }
        
        if(_cbMessage=="DidCacheInterstitial") 
        {
            isInterstitialCached=true;
        }
        
        if(_cbMessage=="DidFailToLoadInterstitial") 
        {
            isInterstitialCached=false;
        }
        
        if(_cbMessage=="DidDismissInterstitial") 
        {
            isInterstitialCached=false;
            // After a dismissal the flag is cleared and a new interstitial is requested right away
            // at CBLocation, so a later ShowInterstitial can find one cached; close and click only
            // clear the flag.
            ChartBoostAndroid.cacheInterstitial(CBLocation);
            
            
        }
        
        if(_cbMessage=="DidCloseInterstitial") 
        {
            isInterstitialCached=false;
        }
        
        if(_cbMessage=="DidClickInterstitial") 
        {
            isInterstitialCached=false;
        }
        
        if(_cbMessage=="DidFailToLoadMoreApps") 
        {
            isMoreAppsCached=false;
        }
        
        if(_cbMessage=="DidFinishMoreApps") 
        {
            isMoreAppsCached=false;
            
            // Same pattern for more apps: finishing clears the flag and immediately requests a
            // fresh cache, while a load failure only clears it.
            ChartBoostAndroid.cacheMoreApps();
        }
        
    }
//--------------------------------------------------
	
	public virtual void Awake()
	{
        if(DebugMode.DEBUG) Debug.Log("GameCOntrol:AWAKE");
        
		// Runs first, so gameSaveLoad and levelFile must be assigned in the inspector, or Awake
		// stops with a NullReferenceException before any lookup below.
		ExportLevelFile();

		// Only these two platforms switch to touch; the editor and desktop builds keep the field
		// defaults, mouse on and touch off.
		if(Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.IPhonePlayer)
        {
          processMouse=false; //turn off mouse processing
          canProcessTouch=true; //turn on touche processing  
        }
        
        
        
        	// HighEndDevice returns true, and both branches set 60 anyway, so the frame-rate
        	// target is 60 on every device.
        	if(HighEndDevice()==true) {
				// Change player quality settings for mobile high performance device
						Application.targetFrameRate = 60; 
             
            }
			else 
			{
				if(DebugMode.DEBUG) Debug.LogWarning("Device is low end, but trying for 60 frames per second");
				Application. targetFrameRate = 60; 
			}
        
        // Activates the GameObjects of both intro sprites each time the component wakes.
        introScreen.gameObject.active=true;
        introScreenBG.gameObject.active=true;
        
        // Each lookup below uses GameObject.Find with an exact name, which finds only active
        // objects; if a name is absent or its object is inactive, Find returns null and the
        // following GetComponent call throws NullReferenceException, stopping the rest of Awake.
        // The `as` cast also yields null when the component type is not on the object.
        GameObject lcOBJ=GameObject.Find("LanguageControl");
        lc=lcOBJ.GetComponent(typeof(LanguageControl)) as LanguageControl;
        
        GameObject _pt=GameObject.Find("PlaytomicManager");
        pt=_pt.GetComponent(typeof(PlaytomicManager)) as PlaytomicManager;

        GameObject coinsOBJ=GameObject.Find("_CoinsList");
        coinsList=coinsOBJ.GetComponent(typeof(UIScrollList)) as UIScrollList;
		
		GameObject messageboxOBJ=GameObject.Find("MessageBox");
        messageBox=messageboxOBJ.GetComponent(typeof(MessageBox)) as MessageBox;
        //level man
            GameObject playLevelManOBJ=GameObject.Find("_PlayerLevelManager");
            playLevelMan=playLevelManOBJ.GetComponent(typeof(PlayerLevelManager)) as PlayerLevelManager;
        //player man
            GameObject playManOBJ=GameObject.Find("_I_PlayerManager");
        playMan=playManOBJ.GetComponent(typeof(PlayerManager)) as PlayerManager;
         //gc manager
            GameObject gcOBJ=GameObject.Find("_GCManager");
        gc=gcOBJ.GetComponent(typeof(GCManager)) as GCManager;
        //UIManager
            GameObject uiManOBJ=GameObject.Find("UIManager"); 
            uiMan=uiManOBJ.GetComponent(typeof(UIManager))as UIManager;
            
         //utility Control
            GameObject utilBarOBJ=GameObject.Find("_16_UtilitiesMenuBase");
            utilBar=utilBarOBJ.GetComponent(typeof(UtilitiesMenuControl)) as UtilitiesMenuControl;
        //badge manager
            GameObject bmOBJ=GameObject.Find("BadgeManager"); 
        bm=bmOBJ.GetComponent(typeof(BadgeManager))as BadgeManager;
        
        //audio man
            GameObject audioManOBJ=GameObject.Find("__AudioManager");//hardcoded in editor-persistant across scenes
            audioMan=audioManOBJ.GetComponent(typeof(AudioManager)) as AudioManager; 
        //Get mainMenuBase
            mainMenuBase=GameObject.Find("_00_MainMenuBase");
        //MenuManager
            GameObject mmOBJ=GameObject.Find("_MenuManager");
            mm=mmOBJ.GetComponent(typeof(MenuManager)) as MenuManager;
       	//item manager
            GameObject imOBJ=GameObject.Find("_ItemManager");
            im=imOBJ.GetComponent(typeof(ItemManager)) as ItemManager;
        //freecoin notice
        GameObject fcnOBJ=GameObject.Find("FreeCoinsNotice");
        freeCoinsNotice=fcnOBJ.GetComponent(typeof(FreeCoinsNotice)) as FreeCoinsNotice;
        
		// Reset on every wake, so after a scene reload the no-ads panel counts as not yet
		// displayed.
		noAdsPanelDisplayed=false;
        //RateMeControl
        GameObject rateMeOBJ=GameObject.Find("RateMeControl");
        rateMe=rateMeOBJ.GetComponent(typeof(RateMeControl)) as RateMeControl;
        
        GameObject admobAdOBJ=GameObject.Find("MrFrogAdMob");
        adBanner=admobAdOBJ.GetComponent(typeof(MrFrogAdMob)) as MrFrogAdMob;        
        
        GameObject pTapJoyControlOBJ=GameObject.Find("TapjoyControl");
        tapJoyControl=pTapJoyControlOBJ.GetComponent(typeof(TapjoyControl)) as TapjoyControl;        
	}
	
    /// <summary>
    /// Only writes the system language to the log in debug mode; it changes no state.
    /// </summary>
    public virtual void LocalizationCheck()
    {
        if(DebugMode.DEBUG) Debug.Log("LOCALIZATION CHECK"); 
        
        if(DebugMode.DEBUG) Debug.Log("locale : "+Application.systemLanguage);
    } 
	
	

    public virtual void ExportLevelFile()
    {
       // Writes the bundled level text through gameSaveLoad, passing 0 as the second argument.
       gameSaveLoad.SaveString (levelFile.text, 0);
    }
    //-----------------------------------------------------------------
	public virtual void PopulateFXArray(SFX _sfxType, int _count)
    {
        // Replaces whatever pool was at this slot with a fresh FXPool; instances created by an
        // earlier call for the same SFX stay in the scene, since nothing here destroys them.
        SFXArray[(int)_sfxType] =new FXPool();
        SFXArray[(int)_sfxType].fxArray=new GameObject[_count];
            
            for(int a=0; a<_count; a++) 
            {
                // Each copy is created at (-50,-50,0) with no rotation; a _count of 0 leaves an
                // empty pool, and a negative count makes the array allocation above throw
                // OverflowException.
                GameObject fx = (GameObject)Instantiate(SFXPrefabs[(int)_sfxType], new Vector3(-50,-50,0), Quaternion.identity);
				
                SFXArray[(int)_sfxType].fxArray[a]=fx;
        }
     
        
    }//------------------------------------------------------------------------------------------------
	/// <summary>
	/// Returns true unconditionally, so Awake always takes its high-end branch.
	/// </summary>
	public virtual bool HighEndDevice() 
    {
        return true;
    }//------------------------------------------------------------------------------------------------
	

	


}
