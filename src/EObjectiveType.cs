// The objective categories: the game mode an objective counts in; Endless is the survival mode's other name and Special the shop (All) objectives the badges point at.
public enum EObjectiveType {
	Arcade,
	Survival,
	All,
	Completed,
	Endless = Survival,
	Special = All
}
