using UnityEngine;

/// <summary>
/// Records what the leading shark (tagged "Player") touches and shows the matching buttons: a
/// carcass (tag Dead) gives Eat and Grab, water (tag Water) Drink, a den Pee and its stats, a
/// partner of the other sex Mate, a defeated rival (tag JoinClan) or an unjoined partner
/// (PlayerPartnerUnJoined) JoinClan, and an enemy becomes the target. Stay keeps this up to date
/// when something touching changes its tag, e.g. an enemy killed turns into a carcass or a recruit.
/// </summary>
public class PlayerCollisionSystem : MonoBehaviour
{
    public bool ishitRagdoll;
    public bool isSwim;
    public bool isSprint;
    public bool isSneak;
    public bool canAttack;
    public bool canDrink;
    public bool canEat;
    public GameObject TargetObject;
    public GameObject TargetEatObject;
    public GameObject MateObject;
    public GameObject DenObject;
    public GameObject ClanObject;

    void OnTriggerEnter(Collider other)
    {
        if (gameObject.tag == "Player")
        {
            CheckContact(other.gameObject);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (gameObject.tag == "Player")
        {
            CheckContact(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (gameObject.tag != "Player")
        {
            return;
        }
        GameObject Other = other.gameObject;

        if (Other == TargetObject)
        {
            TargetObject = null;
            canAttack = false;
        }
        // A carried carcass stays the eat target until it is dropped.
        if (Other == TargetEatObject && !GetComponent<Controller>().isGrabed)
        {
            TargetEatObject = null;
            canEat = false;
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Eat");
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Grab");
        }
        if (Other.tag == "Water")
        {
            canDrink = false;
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Drink");
        }
        if (Other == DenObject)
        {
            DenObject = null;
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Pee");
            GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().DenStats.SetActive(false);
        }
        // The mate partner stays set while mating; ResetMate clears it.
        if (Other == MateObject && !GetComponent<Controller>().isMate)
        {
            MateObject = null;
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("Mate");
        }
        if (Other == ClanObject)
        {
            ClanObject = null;
            SingletonForScripts<UIReferenceManager>.Instance.HideButton("JoinClan");
        }
    }

    private void CheckContact(GameObject Other)
    {
        // Something already recorded that has changed its tag no longer counts as what it was.
        if (Other == TargetObject && Other.tag != "Enemy")
        {
            TargetObject = null;
            canAttack = false;
        }
        if (Other == TargetEatObject && Other.tag != "Dead")
        {
            TargetEatObject = null;
            canEat = false;
        }
        if (Other == ClanObject && Other.tag != "JoinClan" && Other.tag != "PlayerPartnerUnJoined")
        {
            ClanObject = null;
        }

        if (Other.tag == "Enemy")
        {
            TargetObject = Other;
            canAttack = true;
        }

        if (Other.tag == "Dead" && Other != TargetEatObject)
        {
            TargetEatObject = Other;
            canEat = true;
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Eat");
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Grab");
        }

        if (Other.tag == "Water" && !canDrink)
        {
            canDrink = true;
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Drink");
        }

        if (Other.GetComponent<DenScript>() && Other != DenObject)
        {
            DenObject = Other;
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Pee");
            GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>().DenStats.SetActive(true);
            Other.GetComponent<DenScript>().DisplayStats();
        }

        if (Other.tag == "PlayerPartner" && Other != MateObject)
        {
            if (Other.GetComponent<Controller>().isFemale != GetComponent<Controller>().isFemale)
            {
                MateObject = Other;
                SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Mate");
            }
        }

        if ((Other.tag == "JoinClan" || Other.tag == "PlayerPartnerUnJoined") && Other != ClanObject)
        {
            ClanObject = Other;
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("JoinClan");
        }
    }
}
