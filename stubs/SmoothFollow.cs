// Stand-in for the Standard Assets camera follow (UnityStandardAssets.Utility.SmoothFollow),
// with this game's RotationY turn: keeps the camera behind and above its target, looking at it.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : MonoBehaviour
	{
		public Transform target;
		public float distance = 10.0f;
		public float height = 5.0f;
		public float rotationDamping;
		public float heightDamping;
		public float RotationY;

		void LateUpdate()
		{
			if (!target)
			{
				return;
			}

			float wantedYaw = target.eulerAngles.y + RotationY;
			float wantedHeight = target.position.y + height;

			float yaw = Mathf.LerpAngle(transform.eulerAngles.y, wantedYaw, rotationDamping * Time.deltaTime);
			float y = Mathf.Lerp(transform.position.y, wantedHeight, heightDamping * Time.deltaTime);

			Vector3 position = target.position - (Quaternion.Euler(0, yaw, 0) * Vector3.forward) * distance;
			position.y = y;
			transform.position = position;
			transform.LookAt(target);
		}
	}
}
