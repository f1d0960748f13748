/*
 * Drives the shop screens by clicking their buttons as a player would: evolving stats, switching
 * the leader's gender and colour, buying locked attacks, and the sound and volume settings. Gems
 * and levels are written straight into UserPrefs before the clicks, and most tests end with
 * Play.Restart to show that the spend or setting was saved. The helpers look objects up through
 * Play.Find, which prefers an active object of a given name over an inactive one.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	static string Text(string name) { return Play.Find(name).GetComponent<Text>().text; }
	static AudioSource Audio(string name) { return Play.Find(name).GetComponent<AudioSource>(); }
	/// <summary>
	/// Reads the material of the child named "Shark", the mesh whose material carries both the
	/// colour and the male or female look.
	/// </summary>
	static Material SharkMaterial(GameObject shark) { return shark.transform.Find("Shark").GetComponent<SkinnedMeshRenderer>().material; }

	[Fact]
	public void EvolveSpendsGemsOnAStatAndSavesIt()
	{
		Play.NewGame();
		// Gems and level are written straight into the prefs before the evolve panel is opened, so
		// the panel shows these values.
		UserPrefs.Gems = 3;
		UserPrefs.CurrentLevel = 2;
		Play.Click("EvolveButton");
		Play.Click("VitalityPlus");
		// One press raises vitality to 5 for one gem. The next cost then reads 1, and the bar is
		// filled to one fifteenth, compared to four decimal places.
		Assert.Equal(5, UserPrefs.vitality);
		Assert.Equal(2, UserPrefs.Gems);
		Assert.Equal(1f / 15, Play.Find("VitalityBar").GetComponent<Image>().fillAmount, 4);
		Assert.Equal("1", Text("VitalityCost"));
		// The Values text holds seven numbers on separate lines and is compared as a single
		// string.
		Assert.Equal("2\n3\n0\n14\n30\n30\n61", Text("Values"));

		Play.Restart();
		Assert.Equal(5, UserPrefs.vitality);
		Assert.Equal(2, UserPrefs.Gems);
	}

	[Fact]
	public void ColourScreenSwitchesTheLeadersGenderAndBuysAColour()
	{
		Play.NewGame();
		// Five gems are set here, and by the restart at the end all five are gone, which shows
		// that the spend was saved.
		UserPrefs.Gems = 5;
		Play.Click("ColorButton");
		Assert.Equal("SharkMale", SharkMaterial(Play.Leader).name);
		Assert.Equal("SharkFemale", SharkMaterial(Play.Find("FemaleShark")).name);
		Assert.True(Play.Find("MaleSelected").activeSelf);
		// Choosing Female changes the leader in place: Controller.isFemale turns on, the scale
		// becomes 0.8 on every axis, and the female material, the selected marker and the pressed
		// sprite all appear.
		Play.Click("Female");
		Assert.True(Play.Shark.isFemale);
		Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), Play.Leader.transform.localScale);
		Assert.Equal("SharkFemale", SharkMaterial(Play.Leader).name);
		Assert.True(Play.Find("FemaleSelected").activeSelf);
		Assert.Equal("female-p", Play.Find("Female").GetComponent<Image>().sprite.name);

		Play.Click("Red");
		// Apply buys the selected red, tints the leader FF0000 and opens the purchase popup;
		// ResetColor then puts white back.
		Play.Click("Apply");
		Assert.Equal("FF0000", SharkMaterial(Play.Leader).color.ToHexStringRGB());
		Assert.NotNull(Play.Find("Purchase Successfully(Clone)"));
		Play.Click("ResetColor");
		Assert.Equal("FFFFFF", SharkMaterial(Play.Leader).color.ToHexStringRGB());

		Play.Restart();
		Assert.Equal(0, UserPrefs.Gems);
	}

	[Fact]
	public void LockButtonOpensBuyAfterOtherPopupsAndBuyingShowsTheAttack()
	{
		Play.NewGame();
		UserPrefs.Gems = 6;
		// Six gems cover two attacks at three gems each: the count goes from 6 to 3 after this buy
		// and from 3 to 0 after the next.
		Play.Click("PowerAttackLock");
		Play.Click("Buy");
		Assert.Equal(3, UserPrefs.PowerAttack);
		Assert.Equal(3, UserPrefs.Gems);
		Assert.False(Play.Find("PowerAttackLock").activeSelf);
		Assert.Equal("3", Play.Find("PowerAttack").GetComponentInChildren<Text>().text);

		Play.Click("ElectricAttackLock");
		// The popup from the first purchase is still open, so this lock click brings up no Buy
		// popup. After Close and a one-second wait, Buy is there to click.
		Assert.Null(GameObject.Find("Buy(Clone)"));
		Play.Click("Close");
		Play.Wait(1f);
		Play.Click("Buy");
		Assert.Equal(3, UserPrefs.ElectricAttack);
		Assert.True(Play.Find("ElectricAttack").activeSelf);

		Play.Restart();
		Assert.Equal(0, UserPrefs.Gems);
		// After the restart, the electric attack button shows its saved count of 3.
		Assert.Equal("3", Play.Find("ElectricAttack").GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void ShortOfGemsOrAtTheTopNothingChanges()
	{
		// No gems are set here, so every purchase below is expected to be refused.
		Play.NewGame();
		Play.Click("PowerAttackLock");
		Play.Click("Buy");
		Play.Click("EvolveButton");
		Play.Click("AgilityPlus");
		Play.Click("ColorButton");
		Play.Click("Apply");
		// The refused actions leave three popups open and no Buy popup, while agility stays at 4
		// and the power attack stays at 0.
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("PopUp").Length);
		Assert.Null(GameObject.Find("Buy(Clone)"));
		Assert.Equal(4, UserPrefs.Agility);
		Assert.Equal(0, UserPrefs.PowerAttack);

		UserPrefs.Agility = 19;
		UserPrefs.Gems = 50;
		// setEvolve is called so that the panel reads the agility and gems just written by hand.
		// At agility 19 the plus press spends nothing and the cost reads MAX.
		Play.Find("EvolvePanel").GetComponent<Evolve>().setEvolve();
		Play.Click("AgilityPlus");
		Assert.Equal(50, UserPrefs.Gems);
		Assert.Equal("MAX", Text("AgilityCost"));
	}

	[Fact]
	public void SoundSettingsAreSavedAndReachEverySourceAtStart()
	{
		Play.NewGame();
		Assert.Equal("menuBGSound", Audio("BackgroundSound").clip.name);
		// SoundOff and MusicOff set isSound and isMusic to true, so in these prefs true stands for
		// muted.
		Play.Click("SoundOff");
		Play.Click("MusicOff");
		Assert.True(UserPrefs.isSound && UserPrefs.isMusic);

		Play.Restart();
		// After the restart the mute also reaches sources the clicks never touched: the rain, the
		// female shark preview and the background music.
		Assert.True(Audio("RainSound").mute);
		Assert.True(Play.Find("FemaleShark").GetComponent<AudioSource>().mute);
		Assert.True(Audio("BackgroundSound").mute);
		Play.Click("SoundOn");
		Play.Click("MusicOn");
		Assert.False(Audio("RainSound").mute || Audio("BackgroundSound").mute);
		Assert.False(UserPrefs.isSound || UserPrefs.isMusic);

		// With only sound switched off, stopping and then starting again brings the music back but
		// keeps the rain muted.
		Play.Click("SoundOff");
		SoundManager.Instance.StopMusicAndSound();
		SoundManager.Instance.PlayMusicAndSound();
		Assert.True(Audio("RainSound").mute);
		Assert.False(Audio("BackgroundSound").mute);
	}

	[Fact]
	public void VolumeSparesSilentWindAndRainAndSoundsPlayByName()
	{
		Play.NewGame();
		SoundManager sounds = SoundManager.Instance;
		Audio("RainSound").volume = 0.6f;
		// Trace of setAllVolume: the rain at 0.6 becomes 0.4 with 0.2, then 0.1 with 0.1. The
		// wind-and-rain source reads 0, and Effects takes the value as given.
		sounds.setAllVolume(0.2f);
		Assert.Equal(0.4f, Audio("RainSound").volume);
		Assert.Equal(0f, Audio("WindRainSound").volume);
		Assert.Equal(0.2f, Audio("Effects").volume);
		sounds.setAllVolume(0.1f);
		Assert.Equal(0.1f, Audio("RainSound").volume);

		sounds.playAnimalSound("Fox");
		// Asking for a second animal sound while the first is playing leaves the source on the Fox
		// clip.
		sounds.playAnimalSound("Zebra");
		Assert.Equal("Fox", Audio("GamePlayEffects").clip.name);
		Assert.True(Audio("GamePlayEffects").isPlaying);
		// Game effects are played as one-shots on the Effects source, so the test checks its last
		// one-shot rather than its clip.
		sounds.playGameEffectSound("QuestComplete");
		Assert.Equal("QuestComplete", Audio("Effects").lastOneShot.name);

		sounds.StopMusicAndSound();
		Assert.True(Audio("BackgroundSound").mute && Audio("RainSound").mute);
		sounds.PlayMusicAndSound();
		Assert.False(Audio("BackgroundSound").mute || Audio("RainSound").mute);
	}
}
