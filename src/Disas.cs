/*
 * Tracks and carries out the hourly teardown of one placed building. Start reads the saved
 * progress for the kind named in buildname: per-index arrays for Roboblock, Solar and Ponica, and
 * single values for the two stations. While the player's current action names this building,
 * NextHour adds 10 and writes the value back to planetxml. Once it reaches zero or more, the
 * player's action is cancelled and Complete refunds resources, clears that building's saved state,
 * destroys this object and saves.
 */
using UnityEngine;

public class Disas : MonoBehaviour {

	public string buildname; // название постройки (Roboblock, Solar, Ponica, O2station, Synthstation)
	public int buildid; // её номер

	private PlayerMoves player;
	private int percent; //прогресс разборки
	private OnPlanet onplanet;

	void Start() {
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerMoves> ();
		onplanet = GameObject.Find("Main Camera").GetComponent<OnPlanet> ();

		// A buildname that matches no case leaves percent at 0, and for the two stations buildid
		// is not used.
		switch (buildname) {
		case "Roboblock":
			percent = onplanet.planetxml.rbbpercent [buildid];
			break;
		case "Solar":
			percent = onplanet.planetxml.solarpercent [buildid];
			break;
		case "Ponica":
			percent = onplanet.planetxml.ponicapercent [buildid];
			break;
		case "O2station":
			percent = onplanet.planetxml.o2stpercent;
			break;
		case "Synthstation":
			percent = onplanet.planetxml.sstationpercent;
			break;
		}
	}

	public void NextHour(){
		// The action key is built by concatenation, so buildname Solar with buildid 2 must match
		// DisasSolar2 exactly; while the player runs any other action, progress does not move.
		if (player.actionname == "Disas" + buildname + buildid) { //проверка, что разборка запущена 
			percent += 10;
			switch (buildname) {
			case "Roboblock":
				onplanet.planetxml.rbbpercent [buildid] = percent;
				break;
			case "Solar":
				onplanet.planetxml.solarpercent [buildid] = percent;
				break;
			case "Ponica":
				onplanet.planetxml.ponicapercent [buildid] = percent;
				break;
			case "O2station":
				onplanet.planetxml.o2stpercent = percent;
				break;
			case "Synthstation":
				onplanet.planetxml.sstationpercent = percent;
				break;
			}
			// Progress is stored back before this check, so planetxml always holds the current
			// value. Starting from -30 it goes to -20, -10 and then 0, completing on the third
			// hour.
			if (percent >= 0) { //если все разобрано то...
				player.Cancel ();
				Complete ();
			}
		}
	}

	private void Complete(){
		//компенсация / обнуление для всех построек + разрушение выбранной
		switch (buildname) {
		case "Roboblock":		//блок роботов
			// The refund grows with both unit levels: drone level 1 and robot level 2 give
			// (1+2)*50+100 = 250 metal.
			onplanet.metal += (onplanet.planetxml.dlvl[buildid] + onplanet.planetxml.rlvl[buildid]) * 50+100;
			onplanet.planetxml.rbbcomplete [buildid] = false;
			onplanet.planetxml.robots -= 1;
			onplanet.planetxml.drones -= 1;
			onplanet.planetxml.rstate [buildid] = "none";
			onplanet.planetxml.dstate [buildid] = "none";
			onplanet.planetxml.rlvl [buildid] = 0;
			onplanet.planetxml.dlvl [buildid] = 0;
			onplanet.planetxml.rcharge [buildid] = 0;
			onplanet.planetxml.dcharge [buildid] = 0;
			onplanet.planetxml.roboblocks -= 1;
			// Destroy takes effect at the end of the frame, so the text update and save after the
			// switch still run.
			Destroy (gameObject);
			break;
		case "Solar":				//солнечная панель
			// A level 2 panel returns 2*25+50 = 100 metal.
			onplanet.metal += onplanet.planetxml.solarlvl[buildid]*25+50;
			onplanet.planetxml.solarcomplete [buildid] = false;
			onplanet.planetxml.solarlvl [buildid] = 0;
			onplanet.planetxml.solars -= 1;
			Destroy (gameObject);
			break;
		case "Ponica":			//блок гидропоники
			onplanet.metal += onplanet.planetxml.ponicalvl[buildid]*25+50;
			onplanet.organic += 25;
			onplanet.planetxml.ponicacomplete [buildid] = false;
			onplanet.planetxml.ponicalvl [buildid] = 0;
			onplanet.planetxml.ponicalife [buildid] = 0;
			onplanet.planetxml.ponicas -= 1;
			Destroy (gameObject);
			break;
		case "O2station":			//кислородная станция
			onplanet.metal += onplanet.planetxml.o2stlvl*25+100;
			onplanet.planetxml.o2stcomplete = false;
			onplanet.planetxml.o2stlvl = 0;
			onplanet.planetxml.o2st -= 1;
			Destroy (gameObject);
			break;
		case "Synthstation":		//станция синтеза
			onplanet.metal += onplanet.planetxml.sstationlvl*75+150;
			onplanet.planetxml.sstationcomplete = false;
			onplanet.planetxml.sstationlvl = 0;
			onplanet.planetxml.sstation -= 1;
			Destroy (gameObject);
			break;
		}
		//Обновляем текст и сохраняем данные
		onplanet.metaltext.text = onplanet.locale.langdata[2] +": " + System.Math.Round(onplanet.metal, 2) + " " + onplanet.locale.langdata[12];
		onplanet.organictext.text = onplanet.locale.langdata[3]+": " + System.Math.Round (onplanet.organic, 2) + " " + onplanet.locale.langdata[12];
		onplanet.SaveXML ();
	}
}
