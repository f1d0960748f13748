/*
 * Runs one AI creature's combat life on top of Animal: Start copies the inspector stats into the
 * Animal setters, wires the player, leader and walk-area points into the behavior tree, then
 * switches the tree, animator and nav agent off. Damage arrives through gethit (ignored for one
 * second after each accepted hit) or getPowerhit (never ignored); both show a short-lived health
 * bar, grant XP, spend spare health packs and finally mark the creature dead. A dead creature with
 * a Controller is tagged JoinClan for JoinClan to turn into a saved partner; any other becomes a
 * Dead-tagged corpse that EatObject consumes. Each death queues a replacement spawn four seconds
 * later, and FixedUpdate slowly regenerates health while alive.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using BehaviorDesigner.Runtime;

public class Charactor : Animal
{
    public int speed;
    public int damge;
    /// <summary>
    /// Full health: Start passes it to setHealth, pack refills restore it, and regeneration stops
    /// at it, while the current value is read through getHealth.
    /// </summary>
    public float Health;
    /// <summary>
    /// Extra full refills: with 2, health must reach zero three times before the creature dies.
    /// </summary>
    public int HealthPack;
    /// <summary>
    /// Number of EatObject calls a corpse takes before it is removed.
    /// </summary>
    public int DeadPack;
    public bool IsDeath= false;
    public bool IsAiActive= false;
    /// <summary>
    /// True for one second after gethit accepts a hit; gethit ignores all damage while it is set.
    /// </summary>
    public bool ishit = false;
    public bool isAttacked= false;
    public Vector3 HealthBarDisplayHeight;
    public GameObject Follower;
    public string WalkAreaName;
    public SharedGameObjectList AreaList;

    private Controller Player;
    private GameObject HealthSystem;
    private SharedGameObjectList PlayerList;
    public GameObject HitObject;
    private float HealthIncreaseby = 0.01f;
    private LevelManager levelManager;
    public BehaviorTree PartnerAI;
    public BehaviorTree EnemeyAI;

    private float HealthStartTime;
    private float Healthdelay;
    private float HealthcurrentTime;
    private float storeSpeed;

    /// <summary>
    /// Only a creature not already dead is set up; an object tagged Player must exist or the
    /// GetComponent call has nothing to act on.
    /// </summary>
    void Start()
    {
        if (!IsDeath)
        {
            setHealthPack(HealthPack);
            setSpeed(speed);
            setHealth(Health);
            setDamageAmount(damge);

            CharactorAnimator = GetComponent<Animator>();

            Player = GameObject.FindWithTag("Player").GetComponent<Controller>();
            if (GameObject.FindWithTag("LevelManager"))
            {
                levelManager = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
            }
            // A creature carrying a Controller gets its target set on the tree in EnemeyAI; any
            // other uses the tree on this object.
            if (GetComponent<Controller>())
            {
                EnemeyAI.SetVariableValue("PlayerTarget", Player.gameObject);
            }
            else
            {
                transform.GetComponent<BehaviorTree>().SetVariableValue("PlayerTarget", Player.gameObject);
            }

            // GetComponentsInChildren includes the named area object itself, so its own position
            // joins the walk points along with every child.
            if (WalkAreaName != string.Empty)
            {
                foreach (Transform Items in GameObject.Find(WalkAreaName).transform.GetComponentsInChildren<Transform>())
                {
                    AreaList.Value.Add(Items.gameObject);
                }
                transform.GetComponent<BehaviorTree>().SetVariable("WalkArea", AreaList);
            }
            
            if (Follower)
            {
                transform.GetComponent<BehaviorTree>().SetVariableValue("Leader", Follower);
            }
            // The creature starts inert; EnableNavMeshAgent turns the agent back on.
            GetComponent<BehaviorTree>().enabled = false;
            GetComponent<Animator>().enabled = false;
            GetComponent<NavMeshAgent>().enabled = false;
        }
    }

    public void SetNavMeshOffsetOnTriggerEnter()
    {
        StartCoroutine(SetRandomBaseOffset());
    }

    /// <summary>
    /// Kills at once with no XP award and no IsDeath check, so a second call queues another
    /// replacement spawn; unlike gethit it always ends as a Dead corpse and plays the death
    /// animation.
    /// </summary>
    public void QuickDeath()
    {
		SingletonForScripts<SoundManager>.Instance.playAnimalSound("Roar");
        setHealth(0);
        ishit = true;
        IsDeath = true;
        QuestKillDataSend();
        Invoke("initNewAndDestroyOld",4.0f);
        gameObject.tag = "Dead";
        PlayAnimation("Death");
        GetComponent<CapsuleCollider>().enabled = true;
        GetComponent<Rigidbody>().isKinematic = true;
        gameObject.GetComponent<NavMeshAgent>().enabled = false;

        if (SingletonForScripts<QualitySetting>.Instance.Blood)
        {
            GameObject bloods = Instantiate(Resources.Load("Effects/bloodSpread"), transform.position, Quaternion.identity) as GameObject;
            bloods.transform.parent = gameObject.transform;
        }

    }

    /// <summary>
    /// Damage path with a one-second cooldown: a second call within a second of an accepted hit,
    /// including after death, does nothing.
    /// </summary>
    public void gethit(float damageAmount)
    {    
        if (!ishit)
        {
            Start_Helath();

            PlaySound();

            // A bar already showing is reused and refreshed below; a new one removes itself after
            // two seconds.
            if (!HealthSystem)
            {
                HealthSystem = Instantiate(Resources.Load("UIPrefabs/EnemyHealthBar"), Vector3.zero, Quaternion.identity) as GameObject;
                Invoke("DestroyHealthSystem", 2);
            }


            ishit = true;
            isAttacked = true;

            setHealth(getHealth() - damageAmount);
            // XP for a landed hit is 3 to 6, since the int overload of Random.Range excludes its
            // maximum.
            levelManager.IncreaseInXp(UnityEngine.Random.Range(3, 7));
            Invoke("ResetHit", 1);
            if (HealthSystem)
            {
                HealthSystem.transform.GetChild(0).GetComponent<HealthSystem>().SetReferanceHealth(Health, getHealth(), HealthPack, getHealthPack());
            }
            if (getHealth() <= 0)
            {

                // A spare pack revives the creature to full: Health 100, health at -5 and one pack
                // left leaves zero packs and health at 100.
                if (getHealthPack() > 0)
                {
                    setHealthPack(getHealthPack() - 1);
                    setHealth(Health);
                }
                else
                {
                    // IsDeath keeps the kill XP, quest report and replacement spawn to one per
                    // death even if later hits still land.
                    if (!IsDeath)
                    {
                        IsDeath = true;

                        levelManager.IncreaseInXp(Constants.XpKillAnimal);
                        QuestKillDataSend();
                        Invoke("initNewAndDestroyOld", 4.0f);
                        Destroy(HealthSystem);
                        // Controller-bearing creatures stay standing as recruitable; JoinClan acts
                        // on them later.
                        if (GetComponent<Controller>())
                        {
                            gameObject.tag = "JoinClan";
                        }
                        else
                        {
                            GetComponent<CapsuleCollider>().enabled = true;
                            GetComponent<Rigidbody>().isKinematic = true;
                            gameObject.GetComponent<NavMeshAgent>().enabled = false;
                            gameObject.tag = "Dead";
                            StartCoroutine(RotateOnDeath());

                            if (SingletonForScripts<QualitySetting>.Instance.Blood)
                            {
                                GameObject bloods = Instantiate(Resources.Load("Effects/bloodSpread"), transform.position, Quaternion.identity) as GameObject;
                                bloods.transform.parent = gameObject.transform;
                            }

                            if (SingletonForScripts<QualitySetting>.Instance.Blood)
                            {
                                GameObject Blood = Instantiate(Resources.Load("Effects/bloodSpread"), transform.position, Quaternion.identity) as GameObject;
                                Blood.transform.parent = gameObject.transform;
                            }
                        }
                    }
                }


            }
        }
    }

    /// <summary>
    /// Adds one degree of roll about every 0.007 seconds, which in practice is about one per frame,
    /// until z reaches 180; since localEulerAngles.z lies in 0 to 360, a start above 180 skips the
    /// loop.
    /// </summary>
    IEnumerator RotateOnDeath()
    {
        float Z = transform.localEulerAngles.z;
        while (Z < 180)
        {
            Z+=1;
            yield return new WaitForSeconds(0.007f);
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, Z);
        }
    }

    /// <summary>
    /// Same damage and death handling as gethit without the cooldown or the ishit and isAttacked
    /// flags; its health bar is destroyed after 0.05 seconds.
    /// </summary>
    public void getPowerhit(float damageAmount)
    {
        if (!HealthSystem)
        {
            HealthSystem = Instantiate(Resources.Load("UIPrefabs/EnemyHealthBar"), Vector3.zero, Quaternion.identity) as GameObject;
            Invoke("DestroyHealthSystem", 0.05f);
        }

        PlaySound();
        Start_Helath();
        setHealth(getHealth() - damageAmount);
        levelManager.IncreaseInXp(UnityEngine.Random.Range(3, 7));

        if (HealthSystem)
        {
            HealthSystem.transform.GetChild(0).GetComponent<HealthSystem>().SetReferanceHealth(Health, getHealth(), HealthPack, getHealthPack());
        }

        if (getHealth() <= 0)
        {
            if (getHealthPack() > 0)
            {
                setHealthPack(getHealthPack() - 1);
                setHealth(Health);
            }
            else
            {
                if (!IsDeath)
                {
                    IsDeath = true;
                    levelManager.IncreaseInXp(Constants.XpKillAnimal);
                    QuestKillDataSend();
                    Invoke("initNewAndDestroyOld", 4.0f);
                    Destroy(HealthSystem);
                    if (GetComponent<Controller>())
                    {
                        gameObject.tag = "JoinClan";
                    }
                    else
                    {
                        GetComponent<CapsuleCollider>().enabled = true;
                        GetComponent<Rigidbody>().isKinematic = true;
                        gameObject.GetComponent<NavMeshAgent>().enabled = false;
                        gameObject.tag = "Dead";

                        if (SingletonForScripts<QualitySetting>.Instance.Blood)
                        {
                            GameObject bloods = Instantiate(Resources.Load("Effects/bloodSpread"), transform.position, Quaternion.identity) as GameObject;
                            bloods.transform.parent = gameObject.transform;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Strips "(Clone)" so the name matches both the Resources prefab path and an object named
    /// "&lt;name&gt;Area"; with no such area object nothing spawns.
    /// </summary>
    private void initNewAndDestroyOld()
    {
        if (GameObject.Find(gameObject.name.Replace("(Clone)", string.Empty) + "Area"))
        {
            // Spawn point is the area position offset by -20 to 19 on x and -40 to 39 on z, whole
            // units only.
            GameObject animal = Instantiate(Resources.Load("SharkGameAnimals/" + gameObject.name.Replace("(Clone)", string.Empty))
                              , GameObject.Find(gameObject.name.Replace("(Clone)", string.Empty) + "Area").transform.position + new Vector3(UnityEngine.Random.Range(-20, 20), 0, UnityEngine.Random.Range(-40, 40)), Quaternion.identity) as GameObject;
            // Renaming without "(Clone)" keeps the lookups working when this new instance dies in
            // turn.
            animal.name = gameObject.name.Replace("(Clone)", string.Empty);
        }
    }

    /// <summary>
    /// Only Dead-tagged corpses can be eaten; each call uses one portion, so DeadPack 3 removes the
    /// corpse on the third call.
    /// </summary>
    public void EatObject()
    {
        if (gameObject.tag == "Dead")
        {
            DeadPack--;
            if (DeadPack <= 0)
            {
                SingletonForScripts<UIReferenceManager>.Instance.HideButton("Grab");
                DeadPack = 0;
                // Untagging stops further EatObject calls from acting before Destroy takes effect
                // at the end of the frame.
                gameObject.tag = "Untagged";
                SingletonForScripts<UIReferenceManager>.Instance.HideButton("Eat");
                if (gameObject.GetComponent<CapsuleCollider>())
                {
                    gameObject.GetComponent<CapsuleCollider>().enabled = false;
                    gameObject.GetComponent<NavMeshAgent>().enabled = false;
                    gameObject.GetComponent<Rigidbody>().isKinematic = false;
                }
                // The eat quest hears of it before Destroy, while the object and its name still
                // exist.
                SingletonForScripts<QuestManager>.Instance.EatQuestCheck(gameObject.name);
                Destroy(gameObject);
            }
        }
    }

    public void ResetHit()
    {
        ishit = false;
    }
    public void DestroyHealthSystem()
    {
        Destroy(HealthSystem);
    }

    /// <summary>
    /// Looks the player up again on each call, so a replaced player object still takes damge; with
    /// no Player tag the attack does nothing.
    /// </summary>
    public void Attack()
    {
        if (GameObject.FindWithTag("Player"))
        {
            PlaySound();
            Player = GameObject.FindWithTag("Player").GetComponent<Controller>();
            HitObject = Player.gameObject;
            Player.gethit(damge);
        }
    }
    /// <summary>
    /// Regeneration runs only while alive and below full health.
    /// </summary>
    void FixedUpdate()
    {
        if (IsDeath)
        {
            return;
        }
        if (getHealth() < Health)
        {
            Update_IncreaseHelath();
        }

    }
    /// <summary>
    /// Restarts the regeneration clock from each hit; the tick period is a tenth of
    /// Constants.IncreaseEnemyHealthBy.
    /// </summary>
    public void Start_Helath()
    {
        Healthdelay = Constants.IncreaseEnemyHealthBy / 10;
        HealthStartTime = Time.time;
    }

    /// <summary>
    /// Elapsed time since the clock last restarted decides whether this step earns a tick.
    /// </summary>
    public void Update_IncreaseHelath()
    {
        HealthcurrentTime = Time.time - HealthStartTime;
        IncreseInHealth(HealthTimeRecord());

    }
    /// <summary>
    /// Returns HealthIncreaseby once the elapsed time passes Healthdelay and restarts the clock;
    /// e.g. with a 0.5 second delay, health gains 0.01 about every 0.5 seconds and 0 on the steps
    /// between.
    /// </summary>
    public float HealthTimeRecord() //recording up to delay
    {
        if (HealthcurrentTime > Healthdelay)
        {
            HealthcurrentTime = 0;
            HealthStartTime = Time.time;
            return HealthIncreaseby;
        }
        else
        {
            return 0;
        }
    }

    public void IncreseInHealth(float Value)
    {
        // Health at or below zero is never regenerated, and the result is clamped to Health so it
        // cannot overshoot.
        if (getHealth() > 0)
        {
            setHealth(getHealth() + Value);
            if (getHealth() >= Health)
            {
                setHealth(Health);
            }
        }
    }

    /// <summary>
    /// Needs a Controller on this object; its isFemale flag chooses which partner prefab replaces
    /// the creature.
    /// </summary>
    public void JoinClan()
    {
        string randName = Constants.Lion_Names[Random.Range(0, Constants.Lion_Names.Length)];

        if (!GetComponent<Controller>().isFemale)
        {
            GameObject LionM = Instantiate(Resources.Load("SharkGameAnimals/SharkMalePartner"), transform.position, transform.rotation) as GameObject;
            LionM.GetComponent<Controller>().Name = randName;
            LionM.name = randName;
            // DataKey is this object's name plus a number from 1 to 14, so two recruits of the
            // same name can get the same key.
            LionM.GetComponent<Controller>().DataKey = gameObject.name + UnityEngine.Random.Range(1, 15);
            LionM.GetComponent<Controller>().SaveData();
        }
        else if (GetComponent<Controller>().isFemale)
        {
            GameObject LionF = Instantiate(Resources.Load("SharkGameAnimals/SharkFemalePartner"), transform.position, transform.rotation) as GameObject;
            LionF.GetComponent<Controller>().Name = randName;
            LionF.name = randName;
            LionF.GetComponent<Controller>().DataKey = gameObject.name + UnityEngine.Random.Range(1, 15);
            LionF.GetComponent<Controller>().SaveData();
        }
        // Saves the player as well, then removes the recruited creature.
        GameObject.FindWithTag("Player").GetComponent<Controller>().SaveData();
        Destroy(gameObject);
    }

    void QuestKillDataSend() 
    {
        SingletonForScripts<QuestManager>.Instance.KillQuestCheck(gameObject.name);
    }


    /// <summary>
    /// Each check is separate, so several sounds can play: a name containing "Lioness" also
    /// contains "Lion" and passes three checks, and "PolarBear" passes both Bear checks.
    /// </summary>
    public void PlaySound()
    {
        if (gameObject.name.Contains("Lion"))
        {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Roar");
        }
        if (gameObject.name.Contains("Lioness"))
        {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Roar");
        }
        if (gameObject.name.Contains("Stag"))
        {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Stag");
        }
        if (gameObject.name.Contains("Deer"))
        {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Stag");
        }
        if (gameObject.name.Contains("RHINOCEROS"))
        {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Rhino");
        }
        if (gameObject.name.Contains("Lion"))
        {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Lioness");
        }
        if (gameObject.name.Contains("Elephant"))
        {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Elephant");
        }
        if (gameObject.name.Contains("Zebra"))
        {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Zebra");
        }
        if (gameObject.name.Contains("Fox"))
        {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Fox");
        }
        if (gameObject.name.Contains("Leopard"))
        {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Leopard");
        }
        if (gameObject.name.Contains("Hyena"))
        {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Hyena");
        }
        if (gameObject.name.Contains("Rabbit"))
        {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Rabbit");
        }
        if (gameObject.name.Contains("Rabbit"))
        {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Rabbit");
        }
        if (gameObject.name.Contains("Buffalo"))
        {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Buffalo");
        }
        if (gameObject.name.Contains("Bear"))
        {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Attack");
        }
        if (gameObject.name.Contains("PolarBear"))
        {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Attack");
        }
    }

    public void FightEffectSound()
    {
		SingletonForScripts<SoundManager>.Instance.playGameEffectSound("FightEffect");
    }

    /// <summary>
    /// After a one-second wait, raises the agent's base offset by 0.1 every 0.1 seconds up to the
    /// target: 5 for a SwimmerHuman, else a random 0.5 to 5; from 0 to 2.3 that is 23 steps, about
    /// 2.3 seconds.
    /// </summary>
    IEnumerator SetRandomBaseOffset()
    {
        yield return new WaitForSeconds(1);
        float RandomPosition;
        if (gameObject.name.Contains("SwimmerHuman"))
        {
            RandomPosition = 5;
        }
        else
        {
            RandomPosition = UnityEngine.Random.Range(0.5f, 5f);
        }
        // An offset already at or above the target is left unchanged.
        while (gameObject.GetComponent<NavMeshAgent>().baseOffset < RandomPosition)
        {
            gameObject.GetComponent<NavMeshAgent>().baseOffset += 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// Does nothing on an object without a NavMeshAgent.
    /// </summary>
    public void EnableNavMeshAgent(bool value)
    {
        if (GetComponent<NavMeshAgent>())
        {
            GetComponent<NavMeshAgent>().enabled = value;
        }
    }
}
