// Stands in for the fighting-engine asset's enums, written for this project from the members its
// scripts use: game modes, fighter sub-states and the AI settings' choices.
public enum GameMode
{
	VersusMode,
	StoryMode,
	MapMode,
	KnockoutMode,
	DailyChallenge,
	MultiEnimies
}

public enum SubStates
{
	Resting,
	Blocking,
	Stunned
}

public enum AIDesirability
{
	TheWorstOption,
	VeryUndesirable,
	Undesirable,
	NotBad,
	Desirable,
	VeryDesirable,
	TheBestOption
}

public enum AIAttackDesirabilityCalculation
{
	Average,
	Max,
	Min
}
