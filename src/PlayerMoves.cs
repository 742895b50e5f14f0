/*
 * The pilot, on the object tagged "Player". An action (dismantling, building the ship) passes game
 * hours one after another until it is cancelled.
 */
using System.Collections;
using UnityEngine;

public class PlayerMoves : MonoBehaviour {

	public string actionname = "";

	private OnPlanet onplanet;
	private int run; //номер текущего действия
	private WaitForSeconds wait = new WaitForSeconds (1f);

	void Start () {
		onplanet = GameObject.Find ("Main Camera").GetComponent<OnPlanet> ();
	}

	public void StartAction (string name) {
		Cancel ();
		actionname = name;
		StartCoroutine (Hours (run));
	}

	IEnumerator Hours (int id) {
		while (true) {
			yield return wait;
			if (id != run) {
				break;
			}
			onplanet.NextHour ();
		}
	}

	public void Cancel () {
		actionname = "";
		run++;
	}
}
