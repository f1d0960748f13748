// Stand-in for the BehaviorDesigner behaviour-tree asset (BehaviorDesigner.Runtime): the trees
// are editor data and are not rebuilt; a tree only keeps its group and the variables set on it.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	[System.Serializable]
	public class SharedVariable
	{
	}

	[System.Serializable]
	public class SharedGameObjectList : SharedVariable
	{
		public List<GameObject> Value = new List<GameObject>();
	}

	public class BehaviorTree : MonoBehaviour
	{
		public int Group;

		private Dictionary<string, object> variables = new Dictionary<string, object>();

		public void SetVariableValue(string name, object value)
		{
			variables[name] = value;
		}

		public void SetVariable(string name, SharedVariable value)
		{
			variables[name] = value;
		}

		/// <summary>The value last set under this name, or null.</summary>
		public object GetVariable(string name)
		{
			object value;
			if (variables.TryGetValue(name, out value))
			{
				return value;
			}
			return null;
		}
	}
}
