/*
 * Plain serializable containers of named float levels (damage, distance, desirability, health,
 * speed), plus AI tuning options and reaction flags. Because each class is marked Serializable,
 * Unity can store and edit instances as fields of components. Most levels are fractions between 0
 * and 1; the speed values are larger.
 */
using UnityEngine;
using System;

[Serializable]
public class AIDefinitions{
	public DamageDefinitions damage;
	public DistanceDefinitions distance;
	public DesirabilityDefinitions desirability;
	public HealthDefinitions health;
	public SpeedDefinitions speed;
}

[Serializable]
public class DamageDefinitions{
	/// <summary>
	/// The damage levels rise in even 0.05 steps, from 0.05 for veryWeak to 0.25 for veryStrong.
	/// </summary>
	public float veryWeak = 0.05f;
	public float weak = 0.1f;
	public float medium = 0.15f;
	public float strong = 0.2f;
	public float veryStrong = 0.25f;
}

[Serializable]
public class DistanceDefinitions{
	/// <summary>
	/// The distance levels rise unevenly, from 0.05 to 0.95, and all stay inside 0..1.
	/// </summary>
	public float veryClose = 0.05f;
	public float close = 0.25f;
	public float mid = 0.5f;
	public float far = 0.75f;
	public float veryFar = 0.95f;
}

[Serializable]
public class DesirabilityDefinitions{
	/// <summary>
	/// Desirability runs from 0 for the worst option to 1 for the best. It steps by 0.15 up to
	/// notBad at 0.45, then jumps to 0.6 and 0.8.
	/// </summary>
	public float theWorstOption = 0;
	public float veryUndesirable = 0.15f;
	public float undesirable = 0.3f;
	public float notBad = 0.45f;
	public float desirable = 0.6f;
	public float veryDesirable = 0.8f;
	public float theBestOption = 1f;
}

[Serializable]
public class HealthDefinitions{
	/// <summary>
	/// The fields are not declared in value order. Ranked by value, health runs healthy 1,
	/// scratched 0.9, down to almostDead 0.1 and dead 0.
	/// </summary>
	public float dead = 0;
	public float healthy = 1f;
	public float scratched = 0.9f;
	public float lightlyWounded = 0.8f;
	public float moderatelyWounded = 0.6f;
	public float seriouslyWounded = 0.4f;
	public float criticallyWounded = 0.2f;
	public float almostDead = 0.1f;
}

[Serializable]
public class AIAdvancedOptions {
	public float timeBetweenActions = 0.05f;
	public float timeBetweenDecisions = 0;
	public float aggressiveness = 0.5f;
	public float ruleCompliance = 0.9f;
	public float comboEfficiency = 1;
	public float movementDuration = 0.1f;
	public int buttonSequenceInterval = 1;
	public AIDesirability defaultDesirability;
	/// <summary>
	/// The attack desirability calculation defaults to the Max option of
	/// AIAttackDesirabilityCalculation.
	/// </summary>
	public AIAttackDesirabilityCalculation attackDesirabilityCalculation = AIAttackDesirabilityCalculation.Max;
	/// <summary>
	/// Created inline, so a freshly constructed options object always has reaction parameters.
	/// </summary>
	public AIReactionParameters reactionParameters = new AIReactionParameters();
	public bool playRandomMoves = false;
}

[Serializable]
public class AIReactionParameters{
	public bool attackWhenEnemyIsBlocking = true;
	public bool attackWhenEnemyIsDown = false;
	public bool stopBlockingWhenEnemyIsStunned = true;
	public bool inputWhenBlocking = true;
	public bool inputWhenDown = false;
	public bool inputWhenStunned = true;
	public bool enableAttackTypeFilter = true;
	public bool enableGaugeFilter = true;
	public bool enableDistanceFilter = true;
	public bool enableDamageFilter = true;
	public bool enableHitConfirmTypeFilter = true;
	public bool enableHitTypeFilter = true;
	/// <summary>
	/// Of the seven filter switches, the attack-speed filter is the only one off by default.
	/// </summary>
	public bool enableAttackSpeedFilter = false;
}

[Serializable]
public class SpeedDefinitions{
	/// <summary>
	/// Unlike the other level sets, speeds are not fractions. They run from 0.5 up to 7.
	/// </summary>
	public float verySlow = 0.5f;
	public float slow = 1f;
	public float normal = 3f;
	public float fast = 5f;
	public float veryFast = 7f;
}
