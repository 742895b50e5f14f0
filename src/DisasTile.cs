/*
 * Fills one entry of a disassembly list. Start picks the localized title, refund preview, icon and
 * button label by type, then wires the button to call onplanet.Disas with the kind and machineid.
 * The preview uses the same level formulas as the refund in Disas.Complete, but with the single
 * lvl value given to the tile.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisasTile : MonoBehaviour {
	public string type;
	public int machineid;
	public int lvl;

	public Text cost, title;
	public Image pic;
	public Button disasbutton;

	private OnPlanet onplanet;
	private GameObject[] drones, robots, ponicas;
	private GameObject o2st;
	private int tempcost;
	
	void Start () {
		onplanet = GameObject.Find ("Main Camera").GetComponent<OnPlanet> ();

		switch (type) {
		case "Roboblock":
			// Displayed numbers are one-based, so machineid 0 shows as #1.
			title.text = onplanet.locale.langdata[22] + " #" + (machineid + 1);
			// lvl 2 shows a refund of 2*50+100 = 200 metal.
			tempcost = lvl * 50 + 100;
			cost.text = onplanet.locale.langdata [37] + ": " + tempcost + " " + onplanet.locale.langdata [38];
			pic.sprite = Resources.Load<Sprite> ("roboblockicon");
			//button
			disasbutton.GetComponentInChildren<Text> ().text = onplanet.locale.langdata [40];
			// Clearing listeners first leaves the button with only this handler, so one click
			// requests one teardown.
			disasbutton.onClick.RemoveAllListeners();
			// The lambda reads machineid when clicked, not when added, so a later change to the
			// field changes which building is requested.
			disasbutton.onClick.AddListener(() => { onplanet.Disas("Roboblock", machineid); });
			break;
		case "Solar":
			title.text = onplanet.locale.langdata[24] + " #" + (machineid + 1);
			tempcost = lvl * 25 + 50;
			cost.text = onplanet.locale.langdata [37] + ": " + tempcost + " " + onplanet.locale.langdata [38];
			pic.sprite = Resources.Load<Sprite> ("solaricon");
			//button
			disasbutton.GetComponentInChildren<Text> ().text = onplanet.locale.langdata [40];
			disasbutton.onClick.RemoveAllListeners();
			disasbutton.onClick.AddListener(() => { onplanet.Disas("Solar", machineid); });
			break;
		case "Ponica":
			title.text = onplanet.locale.langdata[26] + " #" + (machineid + 1);
			tempcost = lvl * 25 + 50;
			// Only the hydroponics preview adds the fixed 25 organic that Disas.Complete also
			// returns.
			cost.text = onplanet.locale.langdata [37] + ": " + tempcost + " " + onplanet.locale.langdata [38] + ", 25 " + onplanet.locale.langdata [39];
			pic.sprite = Resources.Load<Sprite> ("ponicaicon");
			//button
			disasbutton.GetComponentInChildren<Text> ().text = onplanet.locale.langdata [40];
			disasbutton.onClick.RemoveAllListeners();
			disasbutton.onClick.AddListener(() => { onplanet.Disas("Ponica", machineid); });
			break;
		case "O2station":
			// The stations get no # suffix in their title, unlike the indexed buildings above.
			title.text = onplanet.locale.langdata[28]; // station
			tempcost = lvl * 25 + 100;
			cost.text = onplanet.locale.langdata [37] + ": " + tempcost + " " + onplanet.locale.langdata [38];
			pic.sprite = Resources.Load<Sprite> ("o2station");
			//button
			disasbutton.GetComponentInChildren<Text> ().text = onplanet.locale.langdata [40];
			disasbutton.onClick.RemoveAllListeners();
			disasbutton.onClick.AddListener(() => { onplanet.Disas("O2station", machineid); });
			break;
		case "Synthstation":
			title.text = onplanet.locale.langdata[30];
			tempcost = lvl * 75 + 150;
			cost.text = onplanet.locale.langdata [37] + ": " + tempcost + " " + onplanet.locale.langdata [38];
			pic.sprite = Resources.Load<Sprite> ("synthstation");
			//button
			disasbutton.GetComponentInChildren<Text> ().text = onplanet.locale.langdata [40];
			disasbutton.onClick.RemoveAllListeners();
			disasbutton.onClick.AddListener(() => { onplanet.Disas("Synthstation", machineid); });
			break;
		}
	}
}
