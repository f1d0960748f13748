using UnityEngine;

/// <summary>
/// On a carcass: carried at the leader's GrabPoint, and dropped where it is.
/// </summary>
public class GrabObject : MonoBehaviour
{
    public void JoinObject()
    {
        transform.parent = GameObject.FindWithTag("Player").GetComponent<Controller>().GrabPoint;
        transform.localPosition = Vector3.zero;
    }

    public void UnJoinObject()
    {
        transform.parent = null;
    }
}
