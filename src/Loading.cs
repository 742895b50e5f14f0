/*
 * The loading scene: loads the scene whose index PlayerPrefs "Scene" holds, filling the bar first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

	public UILoadingBar lbar;
	WaitForSeconds wait = new WaitForSeconds (0.05f);

	void Start () {
		lbar.FillAmount = 0.0f;
		lbar.FillAmountChanged ();
		StartCoroutine (LoadScene ());
	}

	IEnumerator LoadScene () {
		AsyncOperation operation = SceneManager.LoadSceneAsync (PlayerPrefs.GetInt ("Scene"));
		operation.allowSceneActivation = false;
		while (lbar.FillAmount < 1.0f) {
			lbar.FillAmount += 0.02f;
			lbar.FillAmountChanged ();
			yield return wait;
		}
		operation.allowSceneActivation = true;
	}
}
