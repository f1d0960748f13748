/*
 * Turns screen touches into SmoothFollow camera changes while active. One finger dragging inside
 * TouchBox orbits and raises the camera, and two fingers pinch to zoom. oldTouchPositions holds
 * the previous frame's one or two touches. A frame whose finger count differs from the last one
 * only records the new positions, so the camera does not jump when fingers are added or lifted.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class TouchCamera : MonoBehaviour {
	
	private Vector2?[] oldTouchPositions = {
		null,
		null
	};
	private Vector2 oldTouchVector;
	private float oldTouchDistance;
	private float lastDampingValue = 3; // only for mobile
	private bool isActive = true; // touch camera function, standard value true
	public RectTransform TouchBox;


	private Vector2 insidePoints;
	private bool isRotating;
	
	public void TouchActive ()
	{
		isActive = true;
	}

	public void TouchDeactive ()
	{
		isActive = false;
	}
	
	void Update ()
	{

		if(!isActive)
		{
			// No Touching
		}
		else
		{
			// With no touches, the stored positions are cleared and damping goes back to 3 from
			// the 10 used while dragging.
			if(Input.touchCount == 0)
			{
				oldTouchPositions[0] = null;
				oldTouchPositions[1] = null;
				GetComponent<SmoothFollow>().rotationDamping = lastDampingValue;
			}
			else if(Input.touchCount == 1)
			{
				// Resets when a drag starts fresh or comes down from two fingers; a filled second
				// slot marks the previous frame as a pinch.
				if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
				{
					oldTouchPositions[0] = Input.GetTouch(0).position;
					oldTouchPositions[1] = null;
				}
				else
				{
					Vector2 newTouch = Input.GetTouch(0).position;
					
					if(RectTransformUtility.ScreenPointToLocalPointInRectangle(TouchBox, newTouch, null, out insidePoints))
					{
						if(TouchBox.rect.Contains(insidePoints))
						{
							// Horizontal travel turns the camera by one unit per 60 pixels, so a
							// 120-pixel drag to the right adds 2 to RotationY.
							GetComponent<SmoothFollow>().rotationDamping = 10;
							// Rotate cam
							GetComponent<SmoothFollow>().RotationY += (newTouch.x - oldTouchPositions[0].Value.x)/60f;
						}
					}

					if(RectTransformUtility.ScreenPointToLocalPointInRectangle(TouchBox, newTouch, null, out insidePoints))
					{
						if(TouchBox.rect.Contains(insidePoints))
						{
							// Height only changes while it is within 1 to 12 and is then clamped.
							// Dragging down 60 pixels raises it by 1, up to 12.
							if(GetComponent<SmoothFollow>().height >= 1f &&  GetComponent<SmoothFollow>().height <= 12f)
							{
								GetComponent<SmoothFollow>().height += (oldTouchPositions[0].Value.y - newTouch.y)/60f;
							}

							if(GetComponent<SmoothFollow>().height <= 1)
							{
								GetComponent<SmoothFollow>().height = 1;
							}
							else if (GetComponent<SmoothFollow>().height>= 12)
							{
								GetComponent<SmoothFollow>().height = 12;
							}
						}
					}
					// The next frame measures from here, so a finger held still stops turning.
					oldTouchPositions[0] = newTouch;
				}
			}
			else if(Input.touchCount > 1)
			{
				if(oldTouchPositions[1] == null)
				{
					oldTouchPositions[0] = Input.GetTouch(0).position;
					oldTouchPositions[1] = Input.GetTouch(1).position;
					oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
					oldTouchDistance = oldTouchVector.magnitude;
				}
				else
				{
					
					Vector2[] newTouchPositions = {
						Input.GetTouch(0).position,
						Input.GetTouch(1).position
					};
					Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
					float newTouchDistance = newTouchVector.magnitude;
					
					if(RectTransformUtility.ScreenPointToLocalPointInRectangle(TouchBox, newTouchPositions[0], null, out insidePoints))
					{
						if(TouchBox.rect.Contains(insidePoints))
						{
							// Spreading the fingers shrinks the distance: fingers 200 pixels wider
							// move the camera 2 units closer. The value is then clamped to 1.5 to
							// 15.
							if(GetComponent<SmoothFollow>().distance >= 1.5f && GetComponent<SmoothFollow>().distance <= 15)
							{
								GetComponent<SmoothFollow>().distance -= (newTouchDistance - oldTouchDistance)/100f;
							}
							
							if(GetComponent<SmoothFollow>().distance > 15)
							{
								GetComponent<SmoothFollow>().distance = 15;
							}
							
							if(GetComponent<SmoothFollow>().distance < 1.5f)
							{
								GetComponent<SmoothFollow>().distance = 1.5f;
							}
							
							// The baseline is updated only when the first finger is inside
							// TouchBox. Outside it, the earlier distance stays the reference.
							oldTouchPositions[0] = newTouchPositions[0];
							oldTouchPositions[1] = newTouchPositions[1];
							oldTouchVector = newTouchVector;
							oldTouchDistance = newTouchDistance;
						}
					}
				}
			}
		}
	}
}
