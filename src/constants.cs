using UnityEngine;



// Screen dimensions for reference
// iPhone4
// iPhone 3GS
// 480,320 -->Screen Pixel Dimensions
// 960,640 -->Retina Pixel Dimensions

//iPad
// 1024, 768 -->Screen dimensions in pixels
// 2048, 1536 -->Retina dimensions in pixels


 
//Eating Fly Sound Effects
//TUNGHit      1
//SINHit     2
//BIGHit     3
//TungFail     4
//ObjectiveMet     5
//NewPower     6
//BonusMulti     7
//DoubleScore     8
//dingdong       9
//FreezeTime     10
//FastFly      11




//Music

public enum Music
{
	/// <summary>
	/// Invalid holds 0, so a default-initialised value never names a real track.
	/// </summary>
	Invalid = 0,
	Title,
	InGame,
	MAX
}

//Sound Effects
public enum SFX
{
	Pink =0,
	Green,
	Red,
	Fast,
	Strong,
	Freeze,
	Bad,
	Multiplier,
	/// <summary>
	/// MAX_SFX is the count of effects and must stay last.
	/// </summary>
	MAX_SFX
}


public enum AudioFX {

	Great=0,
	Awesome,
	BugSplat1,
	BugSplat2,
	BugSplat3,
	BonusTimeFlying,
	BonusTimeAwarded,
	CannonFuse,
	CannonFire,
	ClockFlying,
	ClockCaptured,
	Combo,
	EatTimeBug,
	EatNormalFly,
	EatNormalFlyTwo,
	EatNormalFlyThree,
	EatFastFly,
	EatStrongFly,
	ClockTick,
	ObjectiveFly,
	SpiderOut,
	SpiderBack,
	TimeBugChangeToBad,
	StartGameClapping,
	EndGameClapping,
	CrowdTalking,
	SpiderCombo,
	SameColorCombo,
	LevelDown,
	EatBadTimeBug,
	PurchaseItem,
	CoinJump,
	CoinAwardCounting,
	Error,
	FlowerAwarded,
	RankUp,
	EquipClothing,
	ShieldHit

}

/// <summary>
/// INVALID holds 0 so an unset state is not mistaken for a real one.
/// </summary>
public enum EGameState {

	INVALID = 0,
	MainMenu,
	HighScores,
	StartGame,
	PlayGame,
	GameOver,
	ExtrasMenu,
	SocialMenu,
	StatsMenu,
	HelpMenu,
	LevelEditor,
	MakeBet,
	ShowWinnings,
	ShopMainMenu,
	Paused,
	Credits,
	ShowObjectives,
	QuitPrompt,
	Intro,
	ChooseGameMode,
	Encore,
	InitEncore,
	EncorePrompt,
	ClothingMenu,
	UtilitiesMenu,
	CoinMenu,
	StageMenu,
	QuitTutorial


}

public enum EItemCategory { // Each category maps to a parent button inside the shopScript enity
	Hat,
	Item,
	Bowtie,
	Face,
	Body,
	Coins
}

public enum EditMode {
	Quick,
	Normal

}

public enum EItemSubType {
	Single,
	Pack

}


public enum ESubCategory {
	
	NONE,
	HasUpgradeBar
	
}

/// <summary>
/// MAX must stay last; new items go before NoType and MAX.
/// </summary>
public enum EItem {
	IncreaseTongueLength,
	Encore,
	Exploder,
	Shield,
	IncreaseMultiplier,
	HatOne,
	HatTwo,
	HatThree,
	DoubleCoins,
	PlatinumPack,
	HatFour,
	HatFive,
	BowtieOne,
	BowtieTwo,
	BowtieThree,
	FaceOne,
	FaceTwo,
	FaceThree,
	FaceFour,
	FaceFive,
	BodyOne,
	BodyTwo,
	BodyThree,
	BodyFour,
	BodyFive,
	BodySix,
	EncoreThreePack,
	ShieldThreePack,
	MultiplierThreePack,
	ExploderThreePack,
	EncoreSixPack,
	ShieldSixPack,
	MultiplierSixPack,
	ExploderSixPack,
	EncoreNinePack,
	ShieldNinePack,
	MultiplierNinePack,
	ExploderNinePack,
	NoHat,
	SkipTalentOne,
	SkipTalentTwo,
	SkipTalentThree,
	UpgradeCoinPack,
	UpgradeFreezeBug,
	UpgradeTimeBug,
	UpgradeDoubleScore,
	BuyCoinPackOne,
	BuyCoinPackTwo,
	BuyCoinPackThree,
	BuyCoinPackFour,
	VIP,
	NoType,
	MAX

}

public enum EFlyType {
	INVALID = 0,
	NormalFly,
	NormalFlyTwo,
	NormalFlyThree,
	FastFly,
	ShieldFly,
	BadFly,
	MultiplierFly,
	ExploderFly,
	FreezeFly,
	MAX
}

public enum ECBMessage {

	NoMessage = 0, // keep index position 0 = no message
	DidCacheMoreApps,
	DidCacheInterstitial,
	DidFailToLoadInterstitial,
	DidDismissInterstitial,
	DidCloseInterstitial,
	DidClickInterstitial,
	DidFailToLoadMoreApps,
	DidFinishMoreApps

}

/// <summary>
/// Values are indices into StatsManager.statistics; reordering or inserting entries here remaps
/// saved and displayed stats.
/// </summary>
public enum EStat {
	NormalFly = 0, // Tracked
	NormalFlyTwo, // Tracked
	NormalFlyThree, // Tracked
	StrongFly, // Tracked
	FastFly, // Tracked
	TimeBugGood, // Tracked
	TimeBugBad, // Tracked
	FreezeClock, // Tracked
	Spider, // Tracked
	SpiderCombo, // Tracked
	Combos, // Tracked
	SameFlyCombos, // Tracked
	PointsArcade, // Tracked
	TotalBugsEaten, // Tracked
	MultiplierBug,
	ExploderBug,
	ArcadeModeGamesPlayed, // Tracked
	EndlessModeGamesPlayed,
	CoinsEarned, // Tracked
	PointsEndless, // Tracked
	/// <summary>
	/// Points must stay the last value, because StatsManager always redirects it to PointsArcade or
	/// PointsEndless before indexing.
	/// </summary>
	Points // TRACKED (points is just a wrapper for the arcade and endless points)
}

/// <summary>
/// Chooses which value of each statistic is shown: the current game, the best game or the lifetime
/// total.
/// </summary>
public enum StatType {
	Game,
	BestGame,
	LifeTime
}

public enum ENoAdsState{
	CoinsList,
	GameOverInfo,
	XButton

}

public enum EAnimType {
	Normal,
	Special
}
public enum EMessageColour {
	Bad,
	Neutral,
	Good
}

/// <summary>
/// Values run in the order the tutorial steps are shown, with MAX kept last.
/// </summary>
public enum TutorialState {
	CatchOneFly = 0,
	CatchNormalCombo,
	CatchNormalComboBoard,
	CatchColourComboBoard,
	CatchSpiderComboBoard,
	ShowObjectivesBoard,
	CatchTimeBugBoard,
	CatchFreezeClock,
	EndTransition,
	TutorialFinished,
	ShowInstructions,
	MAX
}
