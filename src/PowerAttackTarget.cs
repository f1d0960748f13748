/*
 * Pins a UI marker to a named child of the target. When pressed, the marker removes itself and
 * applies a power hit of 55 to the target's Charactor.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerAttackTarget : MonoBehaviour {

	public GameObject Target;
	public string inSidePlacement;

	private Vector3 Tposition;
	
	public Image TargetMarkImage;
	
	
	
	// Use this for initialization
	public void Start ()
	{
		TargetMarkImage = GetComponent<Image>();

		// Target and a child named by inSidePlacement must exist before Start, or this lookup
		// fails.
		Tposition = Camera.main.WorldToScreenPoint(Target.transform.FindChild(inSidePlacement).transform.position);
	}
	
	// Update is called once per frame
	public void Update () 
	{
		if(Target)
		{
			Tposition = Camera.main.WorldToScreenPoint(Target.transform.FindChild(inSidePlacement).transform.position);
			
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

	public void ButtonPress ()
	{
		Charactor character = Target.GetComponent<Charactor>();
		// Destroy takes effect at the end of the frame, so the hit below still runs.
		Destroy (gameObject);
		character.getPowerhit(55);
	}
}
