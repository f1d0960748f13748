using UnityEngine;

/// <summary>
/// Quality options. Blood effects show unless Blood is turned off.
/// </summary>
public class QualitySetting : MonoBehaviour
{
    public bool Blood = true;

    public void Start()
    {
        // Nothing to apply beyond the Blood flag, which the blood effects read directly.
    }
}
