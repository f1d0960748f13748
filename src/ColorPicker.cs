/*
 * Sets the player's gender look and body tint. Start reads the Controller's isFemale flag, and
 * Gender writes it. Both swap in material 0 and selection sprite 0 for male, or material 1 and
 * sprite 1 for female, and update the two gender button sprites. The color property shows a tint
 * on the player's Shark mesh right away, and Apply charges gems for it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorPicker : MonoBehaviour {

	public Image ColorImage;
	public Image SetColor;
	private Color finalColor;
	public Material[] player_materials;
	private SkinnedMeshRenderer player_renderer;
	public GameObject[] selection_sprites;

	public void Start(){
		
		// Needs a Player-tagged object with a child named Shark. Start and Gender use this cached
		// renderer, while the other members look the renderer up again on each call.
		player_renderer = GameObject.FindWithTag("Player").transform.FindChild("Shark").GetComponent<SkinnedMeshRenderer>();

		if(GameObject.FindWithTag("Player").GetComponent<Controller>().isFemale){
			SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("Female", "female-p");
			SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("Male", "male-up");
			player_renderer.material = player_materials[1];
			selection_sprites[0].SetActive(false);
			selection_sprites[1].SetActive(true);
		}

		if(!GameObject.FindWithTag("Player").GetComponent<Controller>().isFemale){
			SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("Male", "male-p");
			SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("Female", "female-up");
			player_renderer.material = player_materials[0];
			selection_sprites[1].SetActive(false);
			selection_sprites[0].SetActive(true);
		}

	}

	public void ResetColor()
	{
		GameObject.FindWithTag("Player").transform.FindChild("Shark").GetComponent<SkinnedMeshRenderer>().material.color = Color.white;
		SetColor.color = Color.white;
	}

	
	/// <summary>
	/// The getter reads the live material color. The setter stores the value for Apply, tints the
	/// preview Image and applies it to the mesh straight away.
	/// </summary>
	public Color color
	{
		get
		{
			return GameObject.FindWithTag("Player").transform.FindChild("Shark").GetComponent<SkinnedMeshRenderer>().material.color;
		}
		
		set
		{
			finalColor = value;
			
			SetColor.color = value;
			GameObject.FindWithTag("Player").transform.FindChild("Shark").GetComponent<SkinnedMeshRenderer>().material.color = finalColor;
			
		}
		
	}



	/// <summary>
	/// With 5 or more gems, the tint is applied again and 5 gems are taken and saved, so 7 leaves
	/// 2. With fewer, the gems are untouched and the shortage prefab is shown. The ColorCamera
	/// child is hidden in both cases.
	/// </summary>
	public void Apply ()
	{
		SoundManager.Instance.playGameEffectSound("Click");
		if(UserPrefs.Gems>=5){
			GameObject.FindWithTag("Player").transform.FindChild("Shark").GetComponent<SkinnedMeshRenderer>().material.color = finalColor;
			UserPrefs.Gems-=5;
			UserPrefs.Save();
			Instantiate(Resources.Load("UI/Purchase Successfully"));
		}
		else{
			Instantiate(Resources.Load("UI/ShortOfCoins"));
		}

		if(GameObject.FindWithTag("Player").transform.FindChild("ColorCamera")){
			GameObject.FindWithTag("Player").transform.FindChild("ColorCamera").gameObject.SetActive(false);
		}
	}

	public void Gender(bool male){
		if(male){
			GameObject.FindWithTag("Player").GetComponent<Controller>().isFemale = false;
			GameObject.FindWithTag("Player").transform.localScale = new Vector3(1f,1f,1f);
			SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("Male", "male-p");
			SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("Female", "female-up");
			player_renderer.material = player_materials[0];
			selection_sprites[1].SetActive(false);
			selection_sprites[0].SetActive(true);
		}
		else{
			GameObject.FindWithTag("Player").GetComponent<Controller>().isFemale = true;
			// Female is scaled to 0.8 on every axis; male is set back to 1.
			GameObject.FindWithTag("Player").transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("Female", "female-p");
			SingletonForScripts<UIReferenceManager>.Instance.ChnageSpriteTo("Male", "male-up");
			player_renderer.material = player_materials[1];
			selection_sprites[1].SetActive(true);
			selection_sprites[0].SetActive(false);
		}
	}


}
