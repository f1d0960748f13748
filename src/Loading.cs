/*
 * Shows the Resources prefab "UI/Loading" as an overlay, then switches on three groups of objects
 * in turn, with each coroutine starting the next by name. PackOne comes on after one second, and
 * PackTwo and PackThree each after a further 0.1 second. The overlay is destroyed once PackThree
 * is active.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

    private GameObject LoadinScreen;
    public GameObject[] PackOne;
    public GameObject[] PackTwo;
    public GameObject[] PackThree;

	// Use this for initialization
	void Start () {
        LoadinScreen = (GameObject)Instantiate(Resources.Load("UI/Loading"));
        StartCoroutine("firstPack");
	}
	
	
    IEnumerator firstPack()
    {
        yield return new WaitForSeconds(1);

        foreach (GameObject packObject in PackOne)
        {
            packObject.SetActive(true);
        }

        StartCoroutine("SecondPack");
    }

    IEnumerator SecondPack()
    {
        yield return new WaitForSeconds(0.1f);

        foreach (GameObject packObject in PackTwo)
        {
            packObject.SetActive(true);
        }

        StartCoroutine("ThirdPack");
    }

    IEnumerator ThirdPack()
    {
        yield return new WaitForSeconds(0.1f);

        foreach (GameObject packObject in PackThree)
        {
            packObject.SetActive(true);
        }

        Destroy(LoadinScreen);
    }
}
