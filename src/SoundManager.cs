/*
 * Plays the game's sounds through four AudioSources: gamePlayEffectsSource for button, level-up,
 * power-up, fight and animal sounds, EffectsSource for the quest-complete clip, RunAudioSource for
 * running, and BackgroundSoundSource for music. Mute choices persist in UserPrefs.isSound and
 * isMusic, where true means muted, as MuteSound and MuteMusic set them. Other scene sources react
 * to mute and volume changes only after GetAllOtherSoundEffect has collected them. Most requests
 * are dropped while gamePlayEffectsSource is already playing, so those sounds play one at a time.
 */
using UnityEngine;

public class SoundManager : SingletonForScripts<SoundManager>
{
    public AudioClip JungleBGMusic, Attack, Attack2, LionRoar, Elephant, Fox, Lioness, Stag, Rhino, WaterSplash, Zebra, Bee, Buffalo, Crocodile,
        Eat, Eat1, Hyena, Leopard, Rabbit, Run, Run_Grass, Run_Grass2, Tiger, trot, WaterSound, levelUp, QuestComplete, FightSound, Pee, PowerUp, menuBGSound, ButtonPress;
    public AudioSource gamePlayEffectsSource, EffectsSource, RunAudioSource;
    public AudioSource[] AllOtherSoundEffect;
    public AudioSource BackgroundSoundSource;
    public bool isDualSound;

    bool isGamePlaySound = false;
    /// <summary>
    /// Set to true when RunFast starts the Run clip and to false when Run switches to trot. While
    /// it is false, a Run request does nothing.
    /// </summary>
    public bool runSoundToggle;

    void Start()
    {

        // DontDestroyOnLoad keeps this object, its sources and its settings across scene loads.
        DontDestroyOnLoad(this);

        // Because isSound true means muted, this amounts to passing the stored value through: true
        // mutes the other sources.
        if (!UserPrefs.isSound)
        {
            AllOtherEffectOn_Off(false);


        }
        else
            AllOtherEffectOn_Off(true);

        // Music starts with the menu clip only when it is not muted; when muted, the source is
        // muted and not started.
        if (!UserPrefs.isMusic)
        {
            BackgroundSoundSource.mute = false;
            PlayMenuBGSound();
        }
        else
            BackgroundSoundSource.mute = true; //MuteBackGround Sound

    }

    /// <summary>
    /// Collects every active AudioSource and applies the stored sound setting to them. Calling it
    /// after a scene loads lets later mute and volume calls reach that scene's sources.
    /// </summary>
    public void GetAllOtherSoundEffect()
    {
        AllOtherSoundEffect = FindObjectsOfType<AudioSource>();
        AllOtherEffectOn_Off(UserPrefs.isSound);
    }

    /// <summary>
    /// true mutes and false unmutes every collected source except those whose GameObject name
    /// contains the music source's name, so the music keeps its own mute state. Example: with music
    /// on 'BGMusic', a source on 'BGMusic(Clone)' is skipped as well.
    /// </summary>
    void AllOtherEffectOn_Off(bool value)
    {
        if (value)
        {
            foreach (AudioSource source in AllOtherSoundEffect)
            {
                if (source.name.Contains(BackgroundSoundSource.name))
                    continue;

                source.mute = true;
            }
        }
        else
            if (!value)
        {
            foreach (AudioSource source in AllOtherSoundEffect)
            {
                if (source.name.Contains(BackgroundSoundSource.name))
                    continue;

                source.mute = false;
            }
        }



    }
    /// <summary>
    /// Skipped while another gameplay effect is playing, so rapid presses do not stack.
    /// </summary>
    public void ButtonPressSound()
    {
        if (!gamePlayEffectsSource.isPlaying)
            gamePlayEffectsSource.PlayOneShot(ButtonPress);
    }

    public void playGameEffectSound(string Value)
    {
        switch (Value)
        {

            case "LevelUp":
                gamePlayEffectsSource.PlayOneShot(levelUp);
                break;
            // Plays on EffectsSource with no busy check, so it sounds over any gameplay effect.
            case "QuestComplete":
                {
                    EffectsSource.PlayOneShot(QuestComplete);
                }

                break;
            case "Click":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.PlayOneShot(ButtonPress);
                }
                break;
            case "PowerUp":
                if (!gamePlayEffectsSource.isPlaying)
                    gamePlayEffectsSource.PlayOneShot(PowerUp);

                break;
            case "FightEffect":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.PlayOneShot(FightSound);
                }
                break;


        }
    }

    /// <summary>
    /// Most cases set gamePlayEffectsSource.clip and call Play, which replaces the source's clip;
    /// Eat1 uses PlayOneShot instead. Unknown names do nothing.
    /// </summary>
    public void playAnimalSound(string Value)
    {

        switch (Value)
        {



            #region Attack and Attack Voice
            case "Attack":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Attack;

                    gamePlayEffectsSource.Play();
                }
                break;



            case "Attack2":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Attack2;
                    gamePlayEffectsSource.Play();
                }
                break;
            #endregion


            #region Animal Sound

            case "Elephant":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Elephant;
                    gamePlayEffectsSource.Play();
                }
                break;


            case "Fox":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Fox;
                    gamePlayEffectsSource.Play();
                }
                break;
            case "Lioness":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Lioness;
                    gamePlayEffectsSource.Play();
                }
                break;
            case "Rhino":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Rhino;
                    gamePlayEffectsSource.Play();
                }
                break;

            case "Stag":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Stag;
                    gamePlayEffectsSource.Play();
                }
                break;
            case "Zebra":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Zebra;
                    gamePlayEffectsSource.Play();
                }
                break;

            case "Roar":
                if (!gamePlayEffectsSource.isPlaying)
                {
                }
                break;
            #endregion


            #region Water Sound
            case "Water":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = WaterSplash;
                    gamePlayEffectsSource.Play();

                }


                break;

            case "Drink":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = WaterSound;
                    gamePlayEffectsSource.Play();

                }


                break;
            #endregion



            #region Eat Sound
            case "Eat":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Eat;
                    gamePlayEffectsSource.Play();

                }

                break;
            case "Bee":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Bee;
                    gamePlayEffectsSource.Play();
                }

                break;

            case "Eat1":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.PlayOneShot(Eat1);

                }
                break;

            #endregion

            #region
            case "Hyena":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Hyena;
                    gamePlayEffectsSource.Play();

                }
                break;
            case "Leopard":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Leopard;
                    gamePlayEffectsSource.Play();
                }

                break;
            case "Rabbit":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Rabbit;
                    gamePlayEffectsSource.Play();
                }

                break;
            #endregion

            // RunFast and Run restart RunAudioSource only when the speed changes, so repeating the
            // same request leaves the current clip playing.
            case "RunFast":

                if (!runSoundToggle)
                {

                    runSoundToggle = true;
                    RunAudioSource.clip = Run;
                    RunAudioSource.Play();
                }
                break;
            case "Run":
                if (runSoundToggle)
                {

                    runSoundToggle = false;
                    RunAudioSource.clip = trot;
                    RunAudioSource.Play();
                }


                break;

            // Clears the clip but leaves runSoundToggle as it was. After RunFast then Stop,
            // another RunFast does nothing, while Run sets trot.
            case "Stop":
                RunAudioSource.clip = null;
                break;

            case "Pee":
                if (!gamePlayEffectsSource.isPlaying)
                {
                    gamePlayEffectsSource.clip = Pee;
                    gamePlayEffectsSource.Play();
                }

                break;
        }
    }

    /// <summary>
    /// Mutes the effects source and the collected sources, and stores isSound as true, the muted
    /// state Start reads.
    /// </summary>
    public void MuteSound()
    {
        gamePlayEffectsSource.mute = true;
        AllOtherEffectOn_Off(true);
        UserPrefs.isSound = true;
        UserPrefs.Save();


    }

    public void UnMuteSound()
    {
        gamePlayEffectsSource.mute = false;
        AllOtherEffectOn_Off(false);
        UserPrefs.isSound = false;
        UserPrefs.Save();

    }

    /// <summary>
    /// Only the music source changes; isMusic is stored as true, meaning muted.
    /// </summary>
    public void MuteMusic()
    {
        BackgroundSoundSource.mute = true;
        UserPrefs.isMusic = true;
        UserPrefs.Save();
    }

    public void UnMuteMusic()
    {
        BackgroundSoundSource.mute = false;
        UserPrefs.isMusic = false;
        UserPrefs.Save();
    }

    /// <summary>
    /// Silences everything without changing the saved settings. When music is already muted by
    /// preference, it does nothing, and the effects are left untouched too.
    /// </summary>
    public void StopMusicAndSound()
    {
        if (!UserPrefs.isMusic)
        {
            BackgroundSoundSource.mute = true; //MuteBackGround Sound
            AllOtherEffectOn_Off(true);
        }
    }

    /// <summary>
    /// Undoes StopMusicAndSound by unmuting the music and reapplying the stored effects setting,
    /// again only when music is not muted by preference.
    /// </summary>
    public void PlayMusicAndSound()
    {
        if (!UserPrefs.isMusic)
        {
            BackgroundSoundSource.mute = false;
            AllOtherEffectOn_Off(UserPrefs.isSound);
        }


    }

    public void PlayMenuBGSound()
    {
        BackgroundSoundSource.clip = menuBGSound;
        BackgroundSoundSource.Play();
    }

    /// <summary>
    /// Weather sources are matched by GameObject name. A silent one (volume 0) stays silent, one
    /// below 0.5 takes the new value, and one at 0.5 or above is set to 0.4. Example with value
    /// 0.8: rain at 0.3 becomes 0.8, and a later call sets it to 0.4. Every other collected source
    /// takes the value.
    /// </summary>
    public void setAllVolume(float value)
    {
        foreach (AudioSource source in AllOtherSoundEffect)
        {
            if (source.gameObject.name.Contains("WindSnowSound") || source.gameObject.name.Contains("WindRainSound") || source.gameObject.name.Contains("RainSound"))
            {
                if (source.volume > 0)
                {
                    if (source.volume < 0.5f)
                    {
                        source.volume = value;
                    }
                    else
                    {
                        source.volume = 0.4f;
                    }
                }
            }
            else
            {
                source.volume = value;
            }
        }
        // These two sources are set whether or not GetAllOtherSoundEffect collected them.
        gamePlayEffectsSource.volume = value;
        RunAudioSource.volume = value;


    }
}
