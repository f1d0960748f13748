/*
 * At start, gathers every BehaviorTree under agentGroup into a private agents list, skipping any
 * on the leader object.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using BehaviorDesigner.Runtime;
using System.Collections.Generic;

public class GroupFormation : MonoBehaviour {
	public GameObject agentGroup;
	public GameObject leader;	
	private List<BehaviorTree> agents = new List<BehaviorTree>();
	
	void Start()
	{
		BehaviorTree[] behaviors = agentGroup.GetComponentsInChildren<BehaviorTree>();
		
		for (int i = 0; i < behaviors.Length; ++i)
		{
			if (behaviors[i].gameObject != leader)
				agents.Add(behaviors[i]);
		}
	}
}
