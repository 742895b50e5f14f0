/*
 * Drives three resource conversions, fuel to energy, organic to fuel and oxygen to fuel, through
 * pairs of Text fields that hold integer amounts as strings. Plus, Minus and Allin adjust an input
 * field within zero and the player's floored stock, then call Calculate to refresh the matching
 * output. MakeChange applies the pair to onplanet's totals, resets the fields and saves. The type
 * key must be Fuel, Organic or O2; any other key does nothing apart from the save in MakeChange.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Exchange : MonoBehaviour {
	public OnPlanet onplanet;
	public GameObject block;
	public Text fuel1, energy1, organic2, fuel2, o23, fuel3;

	//+
	public void PlusFuel(int count) {
		// Clamps to the floored stock: with stock 37.8, field 30 and count 10, 40 exceeds 37.8, so
		// the field becomes 37.
		if (float.Parse (fuel1.text) + count <= onplanet.fuel) {
			fuel1.text = Mathf.FloorToInt (float.Parse (fuel1.text) + count).ToString ();
		} else {
			fuel1.text = Mathf.FloorToInt (onplanet.fuel).ToString ();
		}
		Calculate ("Fuel");
	}
	public void PlusOrganic(int count) {
		if (float.Parse (organic2.text) + count <= onplanet.organic) {
			organic2.text = Mathf.FloorToInt (float.Parse (organic2.text) + count).ToString ();
		} else {
			organic2.text = Mathf.FloorToInt (onplanet.organic).ToString ();
		}
		Calculate ("Organic");
	}
	public void PlusO2(int count) {
		if (float.Parse (o23.text) + count <= onplanet.o2) {
			o23.text = Mathf.FloorToInt (float.Parse (o23.text) + count).ToString ();
		} else {
			o23.text = Mathf.FloorToInt (onplanet.o2).ToString ();
		}
		Calculate ("O2");
	}
	//-
	public void MinusFuel(int count) {
		// A field of 5 with count 10 would drop to -5, so it is set to 0 instead.
		if (float.Parse (fuel1.text) - count >= 0) {
			fuel1.text = Mathf.FloorToInt (float.Parse (fuel1.text) - count).ToString ();
		} else {
			fuel1.text = "0";
		}
		Calculate ("Fuel");
	}
	public void MinusOrganic(int count) {
		if (float.Parse (organic2.text) - count >= 0) {
			organic2.text = Mathf.FloorToInt (float.Parse (organic2.text) - count).ToString ();
		} else {
			organic2.text = "0";
		}
		Calculate ("Organic");
	}
	public void MinusO2(int count) {
		if (float.Parse (o23.text) - count >= 0) {
			o23.text = Mathf.FloorToInt (float.Parse (o23.text) - count).ToString ();
		} else {
			o23.text = "0";
		}
		Calculate ("O2");
	}
	//allin
	public void Allin(string type){
		switch (type) {
		case "Fuel":
			// Fills the input with the whole floored stock, so 37.8 fuel gives 37.
			fuel1.text = Mathf.FloorToInt (onplanet.fuel).ToString ();
			Calculate ("Fuel");
			break;
		case "Organic":
			organic2.text = Mathf.FloorToInt (onplanet.organic).ToString ();
			Calculate ("Organic");
			break;
		case "O2":
			o23.text = Mathf.FloorToInt (onplanet.o2).ToString ();
			Calculate ("O2");
			break;
		}
	}

	//Обнуляем вывод
	public void Zero(string type){
		switch (type) {
		case "Fuel":
			fuel1.text = "0";
			energy1.text = "0";
			break;
		case "Organic":
			organic2.text = "0";
			fuel2.text = "0";
			break;
		case "O2":
			o23.text = "0";
			fuel3.text = "0";
			break;
		}
	}

	//расчет результата
	public void Calculate(string type) {
		switch (type) {
		case "Fuel":
			// The divisor shrinks by 0.2 per synthesis station level, and the float cast keeps
			// that fraction. At level 0, 100 fuel / 2.5 = 40 energy; at level 1, 100 / 2.3 =
			// 43.47, floored to 43.
			energy1.text = Mathf.FloorToInt (float.Parse (fuel1.text) / (2.5f-((float)onplanet.planetxml.sstationlvl / 5))).ToString (); // расчет результата
			break;
		case "Organic":
			fuel2.text = Mathf.FloorToInt (float.Parse (organic2.text) / (2.5f-((float)onplanet.planetxml.sstationlvl / 5))).ToString ();
			break;
		case "O2":
			fuel3.text = Mathf.FloorToInt (float.Parse (o23.text) / (2.5f-((float)onplanet.planetxml.sstationlvl / 5))).ToString ();
			break;
		}
	}

	public void MakeChange(string type) {
		switch (type) {
		case "Fuel":
			// The trade needs non-zero input and output and enough stock, so an input too small to
			// yield one unit is not traded (2 at level 0 gives 2/2.5, which floors to 0).
			if (fuel1.text != "0" & energy1.text != "0" && onplanet.fuel>=float.Parse(fuel1.text)) {
				onplanet.fuel -= float.Parse (fuel1.text);
				onplanet.energy += float.Parse (energy1.text);
				Zero ("Fuel");
				onplanet.fueltext.text = onplanet.locale.langdata[4]+": " + Math.Round (onplanet.fuel, 2) + " "+onplanet.locale.langdata[13];
				onplanet.energytext.text = onplanet.locale.langdata[5]+": " + Math.Round (onplanet.energy, 2) + " " +onplanet.locale.langdata[14];
			}
			break;
		case "Organic":
			if (organic2.text != "0" & fuel2.text != "0" && onplanet.organic>=float.Parse(organic2.text)) {
				onplanet.organic -= float.Parse (organic2.text);
				onplanet.fuel += float.Parse (fuel2.text);
				Zero ("Organic");
				onplanet.organictext.text = onplanet.locale.langdata[3]+": " + Math.Round (onplanet.organic, 2) + " " +onplanet.locale.langdata[12];
				onplanet.fueltext.text = onplanet.locale.langdata[4]+": " + Math.Round (onplanet.fuel, 2) + " " + onplanet.locale.langdata[13];
			}
			break;
		case "O2":
			if (o23.text != "0" & fuel3.text != "0" && onplanet.o2>=float.Parse(o23.text)) {
				onplanet.o2 -= float.Parse (o23.text);
				onplanet.fuel += float.Parse (fuel3.text);
				Zero ("O2");
				onplanet.o2text.text = onplanet.locale.langdata[7]+": " + Math.Round (onplanet.o2, 2) + " " +onplanet.locale.langdata[15];
				onplanet.fueltext.text = onplanet.locale.langdata[4]+": " + Math.Round (onplanet.fuel, 2) + " " +onplanet.locale.langdata[13];
			}
			break;
		}
		// This copy and save run after every call, whether or not a trade happened.
		onplanet.planetxml.organic = onplanet.organic;
		onplanet.planetxml.fuel = onplanet.fuel;
		onplanet.planetxml.energy = onplanet.energy;
		onplanet.planetxml.o2 = onplanet.o2;
		onplanet.SaveXML ();
	}
}
