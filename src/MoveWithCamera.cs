using UnityEngine;

public class MoveWithCamera : MonoBehaviour {


	public Transform FollowObject;


	
	// Update is called once per frame
	void Update ()
	{
		// Holds this object 18 units below the followed object on y, tracking x and z exactly.
		transform.position = new Vector3 (FollowObject.position.x, FollowObject.position.y -18, FollowObject.position.z);
	}
}
