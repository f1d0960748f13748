using UnityEngine;

/// <summary>
/// Marks a shark the player can lead; the Controller only looks it up.
/// </summary>
public class PlayerController : MonoBehaviour
{
}
