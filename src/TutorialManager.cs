using UnityEngine;

/// <summary>
/// On the object tagged TutorialManager; shows the tutorial panel when the game starts.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public GameObject TutorialPanel;

    public void Tutorial_Start()
    {
        TutorialPanel.SetActive(true);
    }
}
