/*
 * A pickup that is either fruit or meat. Collecting it adds one unit to a den marked OwnDen, shows
 * a brief "Stored" label and removes the pickup. DropItem takes one unit from the first den found
 * with stock.
 */
using UnityEngine;

public class Storage : MonoBehaviour
{
    public bool Fruit;
    public bool Meat;
    public void CollectItem()
    {
        // Fruit is checked before Meat, so an item with both flags is stored as fruit. The label
        // and removal happen whether or not an own den was found.
        foreach (DenScript den in GameObject.FindObjectsOfType<DenScript>())
        {
            if (Fruit)
            {
                if (den.OwnDen)
                {
                    den.AddFruit();
                    break;
                }
            }
            else if (Meat)
            {
                if (den.OwnDen)
                {
                    den.AddMeat();
                    break;
                }
            }
        }
        SingletonForScripts<UIReferenceManager>.Instance.HideButton("Eat");
        GameObject points = (GameObject)Instantiate(Resources.Load("UIPrefabs/GetPoints"), Vector3.zero, Quaternion.identity);
        // The label's x is a random int from -150 to 149 and it is removed after one second. The
        // pickup's parent object is destroyed, not just this one.
        points.GetComponentInChildren<UnityEngine.UI.Text>().rectTransform.localPosition = new Vector3(Random.Range(-150, 150), 0, 0);
        points.GetComponentInChildren<UnityEngine.UI.Text>().text = "Stored";
        Destroy(points, 1f);
        Destroy(transform.parent.gameObject);
    }
    /// <summary>
    /// Any den counts, not only own dens. Fruit is tried first, and meat only if no den had fruit;
    /// at most one unit is removed per call.
    /// </summary>
    public void DropItem()
    {
        if (Fruit)
        {
            foreach (DenScript den in GameObject.FindObjectsOfType<DenScript>())
            {
                if (den.FruitAmount > 0)
                {
                    den.RemoveFruit();
                    return;
                }
            }
        }
        if (Meat)
        {
            foreach (DenScript den in GameObject.FindObjectsOfType<DenScript>())
            {
                if (den.MeatAmount > 0)
                {
                    den.RemoveMeat();
                    return;
                }
            }
        }
    }
}
