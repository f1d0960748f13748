using UnityEngine;
using BehaviorDesigner.Runtime;
using System.Collections.Generic;

/// <summary>
/// Builds the leader's trees by group, picks the secondary leader's non-zero-group tree, and
/// gathers the other agents.
/// </summary>
public class Behaviour : MonoBehaviour {


	public GameObject leader;
	public GameObject secondaryLeader;	
	public GameObject agentGroup;
	private List<BehaviorTree> agents = new List<BehaviorTree>();
	private Dictionary<int, BehaviorTree> agentBehaviorTreeGroup = new Dictionary<int, BehaviorTree>();
	private BehaviorTree secondaryLeaderBehaviorTree;

	// This is for agents and leader to join in the group.
	// In the game hierachy, put them as child of one single group. GameObject (agentGroup) as the parent to child agents. 
	// Make sure all behavior tree of both agents and leader are assign with correct group in their properties in the inspactor
	// The leader in the group will be identify by group value 0
	// The agents will identify by detecting the group (0) on the leader, then follow the leader
	// The secondary leader will detect the leader in the group with group (0) first. Then doesnt follow the leader, but it has the power to identify the leader in group (1). Once the secondary leader identify the group(1) leader, the group (0) leader will recognised this and also follow the secondary leader
	// Now both leader are following each other. secondary leader can be change in the game by using button

	public void Start(){
	
		BehaviorTree[] behaviors = leader.GetComponents<BehaviorTree>();

		for (int i = 0; i < behaviors.Length; ++i)
		{
			// Dictionary.Add throws if the leader has two trees with the same Group value.
			agentBehaviorTreeGroup.Add(behaviors[i].Group,behaviors[i]);
		}

		behaviors = secondaryLeader.GetComponents<BehaviorTree>();
		// altered secondary leader which will be enable later in some script during runtime
		for (int i = 0; i < behaviors.Length; ++i)
		{
			// A group 0 tree is skipped; the last tree with any other group wins.
			if(behaviors[i].Group == 0)
			{
				//Do Nothing
			}
			else
			{
				secondaryLeaderBehaviorTree = behaviors[i];
			}
		}

		behaviors = agentGroup.GetComponentsInChildren<BehaviorTree>();
				

		for (int i = 0; i < behaviors.Length; ++i)
		{
			// Agents leave out every tree on the leader object but only the one chosen secondary
			// tree, so its group 0 tree is still counted as an agent.
			if (behaviors[i].gameObject != leader && !behaviors[i].Equals(secondaryLeaderBehaviorTree))
				agents.Add(behaviors[i]);
		}
	}

}
