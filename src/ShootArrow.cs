/*
 * Fires a copy of the held arrow and hides the held arrow while the copy flies.
 */
using UnityEngine;

public class ShootArrow : MonoBehaviour
{
    public GameObject Arrow;
    public GameObject ArrowParent;
    private GameObject arrowCopy;
    public bool ShootNow;
    private void ShootStart()
    {
        Arrow.SetActive(false);
    }
    private void ShootEnd()
    {
        Arrow.SetActive(true);
    }
    private void Update()
    {
        if (ShootNow == true)
        {
            if (arrowCopy)
            {
            }
        }
    }

    public void InitArrow()
    {
        // The copy starts from the held arrow's current position and rotation.
        arrowCopy = (GameObject)Instantiate(Arrow, Arrow.transform.position, Arrow.transform.rotation);
        ShootStart();
        // Each copy lasts 1.8 s; the held arrow shows again 1.8 s after the last one.
        Destroy(arrowCopy, 1.8f);
        // CancelInvoke drops any pending show, so rapid shots keep the held arrow hidden.
        CancelInvoke("DestroyArrow");
        Invoke("DestroyArrow", 1.8f);
    }
    /// <summary>
    /// Only the most recent copy is destroyed here; earlier copies rely on their own timed Destroy.
    /// </summary>
    private void DestroyArrow()
    {
        Destroy(arrowCopy);
        ShootEnd();
    }
}
