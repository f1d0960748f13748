/*
 * Switches enemies and effects on while they are inside this object's trigger and off once they
 * leave. At start it stops every particle system and disables every light that FindObjectsOfType
 * returns, so effects stay idle until a tagged collider enters. The enter and exit handlers mirror
 * each other, and both use one shared helper for effects.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class ActiveObjectInRange : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DisableAllParticlesAtStart ();
	}

	/// <summary>
	/// An enemy is woken only when it has a BehaviorTree that is currently off. The tree is
	/// re-enabled only if a NavMeshAgent is present, and the agent is switched on before it.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Enemy"){
			if((other.gameObject.GetComponent<BehaviorTree>())){
				if(!other.gameObject.GetComponent<BehaviorTree>().enabled){
					if (other.gameObject.GetComponent <NavMeshAgent>()) {
						other.gameObject.GetComponent <NavMeshAgent>().enabled = true;
						other.gameObject.GetComponent <BehaviorTree>().enabled = true;
					}

					other.gameObject.GetComponent<Animator>().enabled = true;
					other.gameObject.GetComponent<Charactor>().SetNavMeshOffsetOnTriggerEnter();
				}
			}

		}

		if (other.CompareTag ("ParticleSystem") || other.CompareTag ("ElectricAttack") || other.CompareTag ("PowerAttack")) {
						EnableParticleSystem (other, false);
			} 
	}

	/// <summary>
	/// Reverses the enter handler for an Enemy leaving the trigger: its tree, agent and animator
	/// are disabled.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Enemy"))
		{
			// Whole enemy inactive
			
			if((other.gameObject.GetComponent<BehaviorTree>())){
				other.gameObject.GetComponent<BehaviorTree>().enabled = false;
			}
			
			if (other.gameObject.GetComponent <NavMeshAgent>()) {
				other.gameObject.GetComponent <NavMeshAgent>().enabled = false;
			}

			if((other.gameObject.GetComponent<BehaviorTree>())){
				other.gameObject.GetComponent<Animator>().enabled = false;
			}

		}

		if(other.CompareTag("ParticleSystem")|| other.CompareTag("ElectricAttack" )|| other.CompareTag("PowerAttack" ))
		{
			EnableParticleSystem(other, true);
		}
		
		
	}





	private void DisableAllParticlesAtStart(){

		ParticleSystem[] particleSystems = FindObjectsOfType<ParticleSystem> ();
		Light[] lights = FindObjectsOfType<Light> ();

		foreach (Light light in lights) 
		{
			light.enabled = false;		
		}
		
		foreach (ParticleSystem particle in particleSystems) 
		{
			particle.Stop();
		}

	}

	/// <summary>
	/// With stop true, every particle system under the collider is stopped and the first child
	/// Light found is turned off. With false, the systems play and that light is turned on.
	/// </summary>
	private void EnableParticleSystem(Collider collide, bool stop){
		ParticleSystem[] particleSystems = collide.GetComponentsInChildren <ParticleSystem>();
		Light light = collide.GetComponentInChildren <Light>();
		if (light)
		{
			light.enabled = !stop;
		}
		foreach (ParticleSystem particle in particleSystems)
		{
			if(stop)
				
				particle.Stop();
			
			else
				
				particle.Play();
			
		}
		
	}

}
