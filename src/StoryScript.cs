/*
 * Plays an intro story as a series of screens, each typing a caption letter by letter before the
 * button lets the player advance. A press fades the view to black through the shared material's
 * alpha, rearranges the scene objects for the next screen, then fades back in with new text and an
 * effect coroutine. The counter n picks both the rearrangement and the caption, and each fade-in
 * increments it. Clicks caught in Update set tap, which TypeText reads to finish the caption at
 * once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoryScript : MonoBehaviour {
	public GameObject planet, sun, shadow, ship, nebula, stars, bigstars;
	public Sprite nebula2, planet2;
	public SpriteRenderer nebulasrc, planetsrc, storypic;
	public Material tempMaterial;
	public Button nextbutton;
	public Text storytext, next;
	public AudioSource click, aboom;
	public Canvas storycanv;
	public ParticleSystem engine1, engine2, engine3, hyper, hspace, smoke, boom, spacesmoke;
	public ScrollRect scroll;
	public Image crack1, crack2;
	/// <summary>
	/// Yield instructions are cached in fields and reused on every step.
	/// </summary>
	WaitForSeconds wait = new WaitForSeconds (0.01f);
	WaitForEndOfFrame waitframe = new WaitForEndOfFrame();
	bool tap;
	bool rus;
	/// <summary>
	/// Number of the next screen, set to 2 by Start; 6 skips the fade-out and 7 leaves the scene.
	/// </summary>
	int n;
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if (PlayerPrefs.GetString ("Lang") == "RU") {
			rus = true;
		} else {
			rus = false;
		}
		storycanv.enabled = true;
		nextbutton.enabled = false;
		if (rus) {
			StartCoroutine (TypeText ("Этот день начался как обычно. Заскочил на Альфу-8, принял заказ на доставку технических дронов. Вышел на привычный маршрут Альфа-8 - Земля."));
		} else {
			next.text = "继续";
			StartCoroutine (TypeText ("这一天照常开始。我降落在Alpha-8，接受了交付技术无人机的订单。我沿着标准路线航行—— Alpha-8 - 地球。"));
		}
		n = 2;

	}
	/// <summary>
	/// The button is disabled whenever a transition starts, and only TypeText re-enables it, so a
	/// caption must finish before the next press counts.
	/// </summary>
	public void Screen2(){
		click.Play ();
		if (n != 7 & n != 6) {	
			nextbutton.enabled = false;
			StartCoroutine (Blackout (false));
			storycanv.enabled = false;
		} else if (n == 7) {
			PlayerPrefs.SetInt ("Scene", 1);
			SceneManager.LoadScene (3);
		} else if (n == 6) {
			nextbutton.enabled = false;
			StartCoroutine (Blackout (true));
		}
	}

	/// <summary>
	/// With inverse false, alpha rises by 0.02 each frame, so a fade from 0 to 1 takes 50 frames;
	/// the scene is rearranged for screen n while fully dark, then the fade-in is chained.
	/// </summary>
	IEnumerator Blackout(bool inverse){
		Color tempColor = tempMaterial.GetColor("_Color");
		if (!inverse) {
		while (tempColor.a < 1) {
			yield return waitframe;
			tempColor.a += 0.02f;
			tempMaterial.SetColor ("_Color", tempColor);
		}
			switch (n) {
			case 2:
				planet.SetActive (false);
				sun.SetActive (false);
				break;
			case 3:				
				boom.Play ();
				aboom.Play ();
				hspace.Stop ();
				nebulasrc.sprite = nebula2;
				planetsrc.sprite = planet2;
				planet.transform.localPosition = new Vector3 (4.0f, -2.0f, 0.0f);
				shadow.GetComponent<SpriteRenderer>().enabled = false;
				ship.transform.localPosition = new Vector3 (-4.0f, 2.0f, -20.0f);
				ship.transform.rotation = Quaternion.Euler (ship.transform.rotation.eulerAngles.x, ship.transform.rotation.eulerAngles.y, 340);
				planet.SetActive (true);
				break;
			case 4:
				spacesmoke.Stop ();
				planet.SetActive (false);
				ship.SetActive (false);
				nebula.SetActive (false);
				stars.SetActive (false);
				bigstars.SetActive (false);
				break;
			case 5:
				crack1.enabled = false;
				crack2.enabled = false;
				storypic.enabled = false;
				smoke.Play ();
				break;
			}
			// The fade-in reads the same n, so the caption matches the objects just rearranged.
			StartCoroutine (Blackout (true));
		}
		else
		if (inverse) {
			while (tempColor.a > 0) {
				yield return waitframe;
				tempColor.a -= 0.02f;
				tempMaterial.SetColor ("_Color", tempColor);
			}
			// TypeText appends to the label, so the old caption must be cleared first.
			storytext.text = string.Empty;
			storycanv.enabled = true;
			switch (n) {
			case 2:
				engine1.Stop ();
				engine2.Stop ();
				engine3.Stop ();
				hyper.Play ();
				StartCoroutine (HyperSpace ());
				if (rus) {
					StartCoroutine (TypeText ("Пока пищевой синтезатор готовил мой любимый марокканский кофе, успешно ушел в гипер. Впереди - двое суток безделья. Полет проходил по графику, ничто не предвещало беды..."));
				} else {
					StartCoroutine (TypeText ("当食物合成器正烹饪我最喜欢的摩洛哥咖啡时，我成功进入超光速推进。两天后，飞行按计划进行，没料到发生了悲剧..."));
				}
				break;
			case 3:
				if (rus) {
					StartCoroutine (TypeText ("Я по-прежнему не знаю, что явилось причиной катастрофы - оставим это дело специалистам. Скорее всего, износ гипердвигателя."));
				} else {
					StartCoroutine (TypeText ("我仍然不知道是什么造成了毁坏——这些问题还是留给专家吧。最可能的是，超光速引擎损坏。"));
				}
				StartCoroutine (ShipCrash ());
				break;
			case 4:
				if (rus) {
					StartCoroutine (TypeText ("Как бы то ни было, последнее, что я помню - стремительно приближающийся ландшафт неизвестной планеты. Времени на маневры уже не оставалось."));
				} else {
					StartCoroutine (TypeText ("然而，我记得的最后景象是一个未知星球快速正快速接近。我根本没有时间进行反应。"));
				}
				StartCoroutine (GlassCrack ());
				break;
			case 5:
				if (rus) {
					StartCoroutine (TypeText ("Во время падения бортовой компьютер успел собрать модель системы, в которой я оказался. Для дальнейшего анализа мне необходимо собрать точные данные о каждой из планет неизвестной системы с помощью дронов-исследователей. Починить, если это вообще возможно, корабль и гипердвигатель."));
				} else {
					StartCoroutine (TypeText ("当降落后，我发现自己倒在机载计算机管理组模块中。我必须使用无人机进一步研究分析收集这个未知星球的一些精确数据。如果可能，修理好航天器和超光速引擎。"));
				}
				break;
			case 6:
				if (rus) {
					StartCoroutine (TypeText ("И убраться поскорей из этого забытого богом места - не знаю, безопасно ли здесь вообще.\r\nНо, в первую очередь, мне необходимо выжить..."));
				} else {
					StartCoroutine (TypeText ("并尽可能快的离开这个上帝遗忘的地方——我不知道这里是否安全。\r\n但是，首先，我必须生存..."));
				}
				break;
			}
			// Incremented only after the fade-in, so the next press sees the following screen
			// number.
			n++;
		}
	}

	IEnumerator TypeText (string message){
		// Resetting tap here means a click made before typing began does not skip this caption.
		tap = false;
		int s = 0;
		foreach (char letter in message.ToCharArray ()) {
			storytext.text += letter;
			s++;
			yield return 0;
			yield return wait;
			// Scrolls to the bottom every 15 characters to keep the newest text visible.
			if (s % 15 == 0) {
				scroll.verticalNormalizedPosition = 0.0f;
			}
			// A click shows the whole message at once and ends the loop, so the button unlocks
			// immediately.
			if (tap) {
				storytext.text = message;
				scroll.verticalNormalizedPosition = 0.0f;
				tap = false;
				break;
			}
		}
		nextbutton.enabled = true;
	}

	/// <summary>
	/// Waits for the jump effect to end, or to be stopped by a click in Update, before starting the
	/// hyperspace loop.
	/// </summary>
	IEnumerator HyperSpace(){
		while (hyper.isPlaying) {
			yield return waitframe;
		}
		hspace.Play ();
	}

	IEnumerator ShipCrash(){
		spacesmoke.Play ();
		// From the x of -4 set in Blackout, moving 0.015 per frame reaches 0.8 after 320 frames,
		// dropping y by 1.6 and shrinking scale by 0.32.
		while (ship.transform.localPosition.x < 0.8f) {
			yield return waitframe;
			ship.transform.localPosition = new Vector3 (ship.transform.localPosition.x + 0.015f, ship.transform.localPosition.y - 0.005f, ship.transform.localPosition.z);
			ship.transform.localScale = new Vector3 (ship.transform.localScale.x - 0.001f, ship.transform.localScale.y - 0.001f, ship.transform.localScale.z - 0.001f);
		}
	}
		
	IEnumerator GlassCrack(){
		// At 0.04 per frame, both crack images fill from empty in 25 frames.
		while (crack1.fillAmount < 1) {
			yield return waitframe;
			crack1.fillAmount += 0.04f;
			crack2.fillAmount += 0.04f;
		}
	}
		
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			tap = true; 
			// A click also cuts the jump effect short, which lets HyperSpace move on.
			if (hyper.isPlaying) {
				hyper.Stop ();
			}
		}
	}
}
