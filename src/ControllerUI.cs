/*
 * Routes on-screen button events to whichever object currently has the "Player" tag. Each handler
 * looks the player up again before acting, and drops the event if no such object exists. The up
 * and down buttons set flags on RotatePlayerUpDown that stay true while the button is held. Other
 * buttons call methods on Controller. Lock buttons open a purchase popup once no other popup is
 * showing.
 */
using UnityEngine;
using System.Collections;

public class ControllerUi : MonoBehaviour
{

    public GameObject ActivePlayerGameObject;
    /// <summary>
    /// Blocks a second lock-button press from starting another popup coroutine until the current
    /// one has created its popup.
    /// </summary>
    bool isClicked = false;
    void Start()
    {
        ActivePlayerGameObject = GameObject.FindWithTag("Player");
    }
    /// <summary>
    /// Every handler calls this first because the "Player" tag can move to another unit during
    /// play, so a reference cached in Start could point at a former leader.
    /// </summary>
    public void setActivePlayer()
    {
        ActivePlayerGameObject = GameObject.FindWithTag("Player");
    }
    public void onUpButtonPress()
    {
        setActivePlayer();
        if (ActivePlayerGameObject != null)
        {
            ActivePlayerGameObject.GetComponent<RotatePlayerUpDown>().isUpBtn = true;
        }
    }
    /// <summary>
    /// The flag stays true from press to unpress, so the rotation component sees a held button
    /// rather than a single tap.
    /// </summary>
    public void onUpButtonUnPress()
    {
        setActivePlayer();
        if (ActivePlayerGameObject != null)
        {
            ActivePlayerGameObject.GetComponent<RotatePlayerUpDown>().isUpBtn = false;
        }
    }
    public void onDownButtonPress()
    {
        setActivePlayer();
        if (ActivePlayerGameObject != null)
        {
            ActivePlayerGameObject.GetComponent<RotatePlayerUpDown>().isDownBtn = true;
        }
    }
    public void onDownButtonUnPress()
    {
        setActivePlayer();
        if (ActivePlayerGameObject != null)
        {
            ActivePlayerGameObject.GetComponent<RotatePlayerUpDown>().isDownBtn = false;
        }
    }
    public void onButtonPress(string source)
    {
        setActivePlayer();

        if (ActivePlayerGameObject != null)
        {
            ActivePlayerGameObject.GetComponent<Controller>().UIButtonPress(source);
        }
        else
        {
            setActivePlayer();
        }

    }
    public void AttackButton()
    {
        setActivePlayer();
        if (ActivePlayerGameObject != null)
        {
            ActivePlayerGameObject.GetComponent<Controller>().AttackButtonPress();
        }
        else
        {
            setActivePlayer();
        }
    }
    public void OnLockButtonPress(string ID)
    {

        if (!isClicked)
        {
            isClicked = true;
            StartCoroutine(ShowBuypopup(ID));
        }
    }

    public void StoreObject()
    {
    }
    /// <summary>
    /// Polls once per second while any "PopUp"-tagged object exists, then loads "UI/Buy". An ID
    /// containing both "Power" and "Electric" sets both purchase flags. isClicked clears only after
    /// the popup exists.
    /// </summary>
    IEnumerator ShowBuypopup(string ID)
    {
        while (GameObject.FindWithTag("PopUp"))
        {
            Debug.Log("there is popup");
            yield return new WaitForSeconds(1f);
        }
        GameObject buyPopup = (GameObject)Instantiate(Resources.Load("UI/Buy"));
        if (ID.Contains("Power"))
        {
            buyPopup.GetComponent<PopUp>().BuyPowerAttack = true;
        }
        if (ID.Contains("Electric"))
        {
            buyPopup.GetComponent<PopUp>().BuyElectricAttack = true;
        }
        isClicked = false;
    }
}
