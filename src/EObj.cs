// The objective ids, one per entry of ObjectivesManager.Objectives and in the same order (the manager casts slot indices to EObj).
public enum EObj {
	PODropATimeBug,
	NoMissedDrags,
	BuyIncreaseTongueLength,
	ETBCollect,
	EncoreUsed,
	TimeBugsEaten,
	AchievementClothingPurchased,
	Score999,
	POGetBeeMore,
	DragToughness,
	ETBPupSaved,
	CaughtMinStrongFlies,
	POEat100Percent,
	BadgeTongueLevelMax,
	Score2222,
	AllObjectivesCompleted
}
