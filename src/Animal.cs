/*
 * Holds an animal's stats in getter and setter pairs and drives its Animator from a single string
 * command. PlayAnimation first clears every trigger. It then either sets the Walk and Sneak blend
 * floats for movement states or fires the trigger whose name matches the command.
 */
using UnityEngine;

public class Animal : MonoBehaviour {



	private float health;
	private int healthPack;
	private int Speed;
	public bool isFemale;
	private float damageAmount;
	
	public Animator CharactorAnimator;// animator is public because it need to be access to get the velocity value from the naviagtion in mecanim animation
	public bool AnimationIsPlaying;

	public void PlayAnimation(string value)
	{


		// This will reset all the trigger animation, stop the trigger animation from playing before you change to other animation. prevent animation stacking when it comes to actiate trigger animation including attack and death.
		CharactorAnimator.ResetTrigger("Attack");
		CharactorAnimator.ResetTrigger("Attack Left");
		CharactorAnimator.ResetTrigger("AttackLeftStill");
		CharactorAnimator.ResetTrigger("AttackRightStill");
		CharactorAnimator.ResetTrigger("JumpAttack");
		CharactorAnimator.ResetTrigger("PounceAttack");
		CharactorAnimator.ResetTrigger("Roar");
		CharactorAnimator.ResetTrigger("Sleep");
		CharactorAnimator.ResetTrigger("Wakeup");
		CharactorAnimator.ResetTrigger("Pee");
		CharactorAnimator.ResetTrigger("Mate");
		CharactorAnimator.ResetTrigger("Rest");
		CharactorAnimator.ResetTrigger("Eat");
		CharactorAnimator.ResetTrigger("Hit");
		CharactorAnimator.ResetTrigger("Death");
		CharactorAnimator.ResetTrigger("Jump");

		// Movement states only set floats, given as Walk/Sneak: Idle 0/0, Walk 0.3/0, Run 1/0,
		// Sneak 1/0.5 and Swim 1/1. Every other case fires one trigger and leaves the floats
		// alone, so the blend keeps its last speed. A string that matches no case only clears the
		// triggers.
		switch (value)
		{
		case ("Idle"):
			CharactorAnimator.SetFloat("Walk", 0);
			CharactorAnimator.SetFloat("Sneak", 0);
			// Idle
			break;
		case ("Walk"):
			CharactorAnimator.SetFloat("Walk", 0.3f);
			CharactorAnimator.SetFloat("Sneak", 0);
			// Walking
			break;
		case ("Run"):
			CharactorAnimator.SetFloat("Walk", 1);
			CharactorAnimator.SetFloat("Sneak", 0);
			// Running
			break;
		case ("Sneak"):
			CharactorAnimator.SetFloat("Walk", 1);
			CharactorAnimator.SetFloat("Sneak", 0.5f);
			// Sneaking
			break;
		case ("Swim"):
			CharactorAnimator.SetFloat("Walk", 1);
			CharactorAnimator.SetFloat("Sneak", 1);
			break;

		// Death is a trigger like the others, so if it has not fired yet, the next PlayAnimation
		// call resets it.
		case("Death"):
			CharactorAnimator.SetTrigger("Death");
			break;
		case ("Eat"):
			CharactorAnimator.SetTrigger("Eat");
			break;
		case ("Attack"):
			CharactorAnimator.SetTrigger("Attack");
			break;
		case ("Attack Left"):
			CharactorAnimator.SetTrigger("Attack Left");
			break;
		case ("AttackLeftStill"):
			CharactorAnimator.SetTrigger("AttackLeftStill");
			break;
		case ("AttackRightStill"):
			CharactorAnimator.SetTrigger("AttackRightStill");
			break;
		case ("JumpAttack"):
			CharactorAnimator.SetTrigger("JumpAttack");
			break;
		case ("PounceAttack"):
			CharactorAnimator.SetTrigger("PounceAttack");
			break;
		case ("Roar"):
			CharactorAnimator.SetTrigger("Roar");
			break;
		case ("Sleep"):
			CharactorAnimator.SetTrigger("Sleep");
			break;
		case ("Wakeup"):
			CharactorAnimator.SetTrigger("Wakeup");
			break;
		case ("Pee"):
			CharactorAnimator.SetTrigger("Pee");
			break;
		case ("Mate"):
			CharactorAnimator.SetTrigger("Mate");
			break;
		case ("Rest"):
			CharactorAnimator.SetTrigger("Rest");
			break;
		case ("Hit"):
			CharactorAnimator.SetTrigger("Hit");
			break;
		case ("Jump"):
			CharactorAnimator.SetTrigger("Jump");
			break;
		}

	}

	/// <summary>
	/// Stores the value as given, with no bounds, unlike setHealthPack.
	/// </summary>
	public void setHealth(float Value)
	{
		health = Value;
	}
	public float getHealth()
	{
		return health;
	}

	/// <summary>
	/// Values above 3 are capped, so 5 is stored as 3. Zero and negative values pass through
	/// unchanged.
	/// </summary>
	public void setHealthPack (int Value)
	{
		if (Value > 3) {
				Value = 3;
		}

		healthPack = Value;
	}
	public int getHealthPack()
	{
		return healthPack;
	}
	
	public void setSpeed(int Value)
	{
		Speed = Value;
	}
	public int getSpeed()
	{
		return Speed;
	}
	
	public void setDamageAmount (float Value)
	{
		damageAmount = Value;
	}
	public float getDamageAmount()
	{
		return damageAmount;
	}


}
