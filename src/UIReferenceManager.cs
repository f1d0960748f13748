using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reaches the in-game HUD by object name. Names are searched anywhere under the HUD root, active
/// or not. Hiding the HUD only fades its CanvasGroup, so the root stays active and can still be
/// found by its tag.
/// </summary>
public class UIReferenceManager : MonoBehaviour
{
    // HUD root, tagged InGameHud, with a CanvasGroup.
    public GameObject InGameHud;

    public void ShowButton(string ButtonName)
    {
        GetButtonReferance(ButtonName).SetActive(true);
    }

    public void HideButton(string ButtonName)
    {
        GetButtonReferance(ButtonName).SetActive(false);
    }

    public GameObject GetButtonReferance(string ButtonName)
    {
        return FindByName(GetHud().transform, ButtonName);
    }

    /// <summary>
    /// Swaps the button's image to the sprite Resources/Sprites/SpriteName.
    /// </summary>
    public void ChnageSpriteTo(string ButtonName, string SpriteName)
    {
        GetButtonReferance(ButtonName).GetComponent<Image>().sprite = (Sprite)Resources.Load("Sprites/" + SpriteName, typeof(Sprite));
    }

    public void ShowHud()
    {
        GetHud().GetComponent<CanvasGroup>().alpha = 1;
        GetHud().GetComponent<CanvasGroup>().interactable = true;
    }

    public void HideHud()
    {
        GetHud().GetComponent<CanvasGroup>().alpha = 0;
        GetHud().GetComponent<CanvasGroup>().interactable = false;
    }

    /// <summary>
    /// Shows or hides one named panel of the HUD, such as "Controlls".
    /// </summary>
    public void ShowSpecificHud(string PanelName)
    {
        GetButtonReferance(PanelName).SetActive(true);
    }

    public void HideSpecificHud(string PanelName)
    {
        GetButtonReferance(PanelName).SetActive(false);
    }

    private GameObject GetHud()
    {
        if (InGameHud == null)
        {
            InGameHud = GameObject.FindWithTag("InGameHud");
        }
        return InGameHud;
    }

    // Direct children are checked before going a level deeper.
    private GameObject FindByName(Transform parent, string objectName)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).name == objectName)
            {
                return parent.GetChild(i).gameObject;
            }
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject found = FindByName(parent.GetChild(i), objectName);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
