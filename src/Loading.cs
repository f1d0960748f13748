using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

    private GameObject LoadinScreen;
    public GameObject[] PackOne;
    public GameObject[] PackTwo;
    public GameObject[] PackThree;

	// Use this for initialization
	void Start () {
        // The screen stays up until ThirdPack destroys it, about 1.2 seconds after Start.
        LoadinScreen = (GameObject)Instantiate(Resources.Load("UI/Loading"));
        // Coroutines are started by name, so these strings must match the method names exactly.
        StartCoroutine("firstPack");
	}
	
	
    IEnumerator firstPack()
    {
        yield return new WaitForSeconds(1);

        foreach (GameObject tempObj in PackOne)
        {
            tempObj.SetActive(true);
        }

        StartCoroutine("SecondPack");
    }

    IEnumerator SecondPack()
    {
        yield return new WaitForSeconds(0.1f);

        foreach (GameObject tempObj in PackTwo)
        {
            tempObj.SetActive(true);
        }

        StartCoroutine("ThirdPack");
    }

    IEnumerator ThirdPack()
    {
        yield return new WaitForSeconds(0.1f);

        foreach (GameObject tempObj in PackThree)
        {
            tempObj.SetActive(true);
        }

        Destroy(LoadinScreen);
    }
}
