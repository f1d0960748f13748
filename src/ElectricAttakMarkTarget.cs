/*
 * Keeps a UI marker over a world target and passes that target to the player's Controller when it
 * is selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElectricAttakMarkTarget : MonoBehaviour {

	public Transform Target;

	private Vector3 Tposition;

	public Image TargetMarkImage;



	// Use this for initialization
	void Start ()
	{
		TargetMarkImage = GetComponent<Image>();

	}
	
	// Update is called once per frame
	public void Update () 
	{
		if(Target)
		{

			Tposition = Camera.main.WorldToScreenPoint(Target.position);

			// Positive z means the target is in front of the camera. When it is behind, the marker
			// is hidden instead of being drawn at a mirrored point.
			if (Tposition.z > 0)
			{
				if(!TargetMarkImage.enabled)
				{
					TargetMarkImage.enabled=true;
				}
			
				TargetMarkImage.rectTransform.position = Tposition;
			}
			else
			{
				if(TargetMarkImage.enabled)
				{
					TargetMarkImage.enabled=false;
				}
			}


		}


	}

	public void setFinalTarget()
	{
		Controller player = GameObject.FindWithTag("Player").GetComponent<Controller>();
		player.ElectricAttackOnSelectedTarget(Target);
	}


}
