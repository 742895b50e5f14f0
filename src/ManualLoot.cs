/*
 * Runs the hourly report for up to three mining robots and turns the player's yes toggles into
 * actions. Next shows the block object, waits 1.5 s, advances the planet through
 * OnPlanet.NextHour, waits again, and then NextHour here reads each robot's level, state, charge
 * and cargo from onplanet.planetxml at index 0, 1 and 2. A ready robot or a find is shown for one
 * hour with its radio object visible, and the prompt is kept in laststate. On the next hour, if
 * the matching yes toggle is on, the robot is launched or the find is added to its cargo. Robots
 * are sent home on an empty battery or a full hold, and block is hidden at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManualLoot : MonoBehaviour {

    /// <summary>
    /// Labels and objects for each robot, numbered 1–3 for robot slots 0–2. The radio object is
    /// shown whenever the code waits for a yes or no answer.
    /// </summary>
    public Text charge1;
    public Text charge2;
    public Text charge3;
    public Text cargo1;
    public Text cargo2;
    public Text cargo3;
    public Text state1;
    public Text state2;
    public Text state3;
    public GameObject radio1;
    public GameObject radio2;
    public GameObject radio3;
    /// <summary>
    /// NextEnum sets this active and the end of NextHour clears it.
    /// </summary>
    public GameObject block;
    public Toggle yes1;
    public Toggle yes2;
    public Toggle yes3;
    public Toggle no1;
    public Toggle no2;
    public Toggle no3;
    public OnPlanet onplanet;
	/// <summary>
	/// csizeN is the robot's current cargo rounded to an int and cmaxsizeN is its capacity. Both
	/// are recalculated from planetxml each hour.
	/// </summary>
	private int csize1,csize2,csize3,cmaxsize1,cmaxsize2,cmaxsize3;
    /// <summary>
    /// The two 1.5-second delays are cached, so a run of the coroutine creates no new wait objects.
    /// </summary>
    private WaitForSeconds wait1 = new WaitForSeconds(1.5f);
    private WaitForSeconds wait2 = new WaitForSeconds(1.5f);
	/// <summary>
	/// Holds the prompt shown last hour ("ready", "organic", "metal", "fuel") or a status marker. A
	/// yes toggle acts only when this matches. These start as null, so the first hour can only show
	/// a prompt and never confirm one.
	/// </summary>
	private string laststate1,laststate2,laststate3;
	public void Next(){
        StartCoroutine(NextEnum());
	}
    /// <summary>
    /// Order matters here. OnPlanet.NextHour runs before this component's NextHour, so the report
    /// reads robot state, charge and cargo as that call leaves them.
    /// </summary>
    IEnumerator NextEnum()
    {
        block.SetActive(true);
        yield return wait1;
        onplanet.NextHour();
        yield return wait2;
        NextHour();
    }
	/// <summary>
	/// Runs one block per robot slot, for slots 0, 1 and 2. A level of 0 in rlvl marks an empty
	/// slot.
	/// </summary>
	public void NextHour(){
		if(onplanet.planetxml.rlvl[0] != 0){
			// Capacity grows by 12 per level from 40. Level 1 holds 40, and level 3 holds 40 +
			// 2*12 = 64.
			cmaxsize1 = 40 + (onplanet.planetxml.rlvl[0] - 1) * 12;
			// Cargo is the rounded sum of the three resource amounts. It is used below to clamp a
			// new find.
			csize1 = Mathf.RoundToInt(onplanet.planetxml.addfuel[0] + onplanet.planetxml.addmetal[0] + onplanet.planetxml.addorganic[0]);  
			switch(onplanet.planetxml.rstate[0]){
				case "ready":
					// Launching takes two steps. The first hour in the ready state shows the
					// prompt and stores "ready". On a later hour, if yes1 is on, RobotWork(0)
					// sends the robot out.
					if(laststate1 == "ready" && yes1.isOn == true){
						onplanet.RobotWork(0);
                        state1.text = onplanet.locale.langdata[56];
                        radio1.SetActive(false);
					}
					else{
                        // The prompt is shown now, and the answer is read on the next hour.
                        state1.text = onplanet.locale.langdata[57];
                        radio1.SetActive(true);
                        laststate1 = "ready";
					}
				break;
				case "work":
					// This confirms the find prompted last hour. laststate1 is reset to "nothing"
					// so the next hour rolls a new event instead of confirming again.
					if(laststate1 == "organic" && yes1.isOn == true){
						laststate1 = "nothing";
						// Organic yield peaks at planet 3 and falls with distance from it. Planet
						// 3 gives 50–100, and planet 1 gives about 16.7–33.3.
						float rrand1 = Random.Range(50f/(Mathf.Abs(onplanet.spacexml.currentplanet - 3)+1),100f/(Mathf.Abs(onplanet.spacexml.currentplanet - 3)+1));
						// Clamps the find so the hold can't exceed capacity. With csize1 at 30 of
						// 40, a roll of 25 becomes 10.
						if(rrand1 + csize1 > cmaxsize1) rrand1 = cmaxsize1-csize1;
                        // The reported amount is rounded, but the exact float is added to the
                        // cargo.
                        state1.text = onplanet.locale.langdata[58] + " " + Mathf.RoundToInt(rrand1)+" "+onplanet.locale.langdata[39] + ". "+onplanet.locale.langdata[59];
						onplanet.planetxml.addorganic[0] += rrand1;
                        radio1.SetActive(false);
					}
					else if(laststate1 == "metal" && yes1.isOn == true){
						laststate1 = "nothing";
						// Metal yield falls as the planet index rises. Planet 0 gives 50–100, and
						// planet 3 gives 12.5–25.
						float rrand1 = Random.Range(50f/(onplanet.spacexml.currentplanet +1),100f/(onplanet.spacexml.currentplanet +1));
						if(rrand1 + csize1 > cmaxsize1) rrand1 = cmaxsize1-csize1;
                        state1.text = onplanet.locale.langdata[58] + " " + Mathf.RoundToInt(rrand1)+" "+onplanet.locale.langdata[38] + ". "+onplanet.locale.langdata[59];
						onplanet.planetxml.addmetal[0] += rrand1;
                        radio1.SetActive(false);
					}
					else if(laststate1 == "fuel" && yes1.isOn == true){
						laststate1 = "nothing";
						// Fuel yield rises with the planet index. Planet 0 gives 6–15, and planet
						// 3 gives 24–60.
						float rrand1 = Random.Range(30f*(onplanet.spacexml.currentplanet + 1)/5f,30f*(onplanet.spacexml.currentplanet + 1)/2f);
						if(rrand1 + csize1 > cmaxsize1) rrand1 = cmaxsize1-csize1;
                        state1.text = onplanet.locale.langdata[58] + " " + Mathf.RoundToInt(rrand1) + " " + onplanet.locale.langdata[60] + ". "+onplanet.locale.langdata[59];
						onplanet.planetxml.addfuel[0] += rrand1;
                        radio1.SetActive(false);
					}
					else{
						// With no confirmed find, a new event is rolled. The integer Random.Range
						// excludes its upper bound, so 0, 1, 2 and 3 each have a 1 in 4 chance.
						switch(Random.Range (0,4)){
							case 0:
							laststate1 = "organic";
                                state1.text = onplanet.locale.langdata[61];
                                radio1.SetActive(true);
							break;
							case 1:
							laststate1 = "metal";
                                state1.text = onplanet.locale.langdata[62];
                                radio1.SetActive(true);
							break;
							case 2:
							laststate1 = "fuel";
                                state1.text = onplanet.locale.langdata[63];
                                radio1.SetActive(true);
							break;
							case 3:
							// Nothing was found, so no answer is needed, and the next hour rolls
							// again.
							laststate1 = "nothing";
                                    state1.text = onplanet.locale.langdata[64];
                                    radio1.SetActive(false);
							break;
						}
					}
				break;
				// States other than ready and work only report status. Each stores a laststate
				// value that no confirmation branch checks, so a toggle left on cannot act on an
				// old prompt.
				case "tohome":
                    state1.text = onplanet.locale.langdata[65];
					laststate1 = "home";
                    radio1.SetActive(false);
				break;
				case "charge":
                    state1.text = onplanet.locale.langdata[47];
					laststate1 = "charge";
                    radio1.SetActive(false);
				break;
				case "inway":
                    state1.text = onplanet.locale.langdata[56];
					laststate1 = "inway";
                    radio1.SetActive(false);
				break;
			}
			// This runs after the switch, so an empty battery overrides the status text and
			// recalls the robot even right after a find.
			if(onplanet.planetxml.rcharge[0] == 0){
				onplanet.RobotHome(0);
                state1.text = onplanet.locale.langdata[66] + ". " + onplanet.locale.langdata[65];
			}
			// Cargo is recomputed because a confirmed find above may have raised it. At or above
			// capacity the shown value is pinned to the maximum and the robot is recalled, and its
			// text replaces any earlier message.
			csize1 = Mathf.RoundToInt(onplanet.planetxml.addfuel[0] + onplanet.planetxml.addmetal[0] + onplanet.planetxml.addorganic[0]);
			if(csize1 >= cmaxsize1){
				csize1 = cmaxsize1;
				onplanet.RobotHome(0);
                state1.text = onplanet.locale.langdata[67] + ". " + onplanet.locale.langdata[65];
			}
            // Maximum charge is shown as level + 11, so a level 1 robot shows x/12.
            charge1.text = onplanet.locale.langdata[50] + ": " + onplanet.planetxml.rcharge[0] + "/" + (onplanet.planetxml.rlvl[0] + 11);
            cargo1.text = onplanet.locale.langdata[68] + ": " + csize1+ "/" + cmaxsize1;
		}else{
            // For an empty slot, placeholders are shown and laststate1 is reset, so an old prompt
            // can't carry over once a robot fills the slot.
            state1.text = onplanet.locale.langdata[69];
			laststate1 = "none";
            radio1.SetActive(false);
            charge1.text = onplanet.locale.langdata[50] + ": ---";
            cargo1.text = onplanet.locale.langdata[68]+ ": ---";
		}
		// Robot slot 1 follows the same steps as slot 0, using laststate2, yes2, radio2 and the
		// second set of labels.
		if(onplanet.planetxml.rlvl[1] != 0){
			cmaxsize2 = 40 + (onplanet.planetxml.rlvl[1] - 1) * 12;
			csize2 = Mathf.RoundToInt(onplanet.planetxml.addfuel[1] + onplanet.planetxml.addmetal[1] + onplanet.planetxml.addorganic[1]);
			switch(onplanet.planetxml.rstate[1]){
				case "ready":
					if(laststate2 == "ready" && yes2.isOn == true){
						onplanet.RobotWork(1);
                        state2.text = onplanet.locale.langdata[56];
                        radio2.SetActive(false);
					}
					else{
                        state2.text = onplanet.locale.langdata[57];
                        radio2.SetActive(true);
                        laststate2 = "ready";
					}
				break;
				case "work":
					if(laststate2 == "organic" && yes2.isOn == true){
						laststate2 = "nothing";
						float rrand2 = Random.Range(50f/(Mathf.Abs(onplanet.spacexml.currentplanet - 3)+1),100f/(Mathf.Abs(onplanet.spacexml.currentplanet - 3)+1));
						if(rrand2 + csize2 > cmaxsize2) rrand2 = cmaxsize2-csize2;
                        state2.text = onplanet.locale.langdata[58] + " "+Mathf.RoundToInt(rrand2)+" "+onplanet.locale.langdata[39] + ". "+onplanet.locale.langdata[59];
						onplanet.planetxml.addorganic[1] += rrand2;
                        radio2.SetActive(false);
					}
					else if(laststate2 == "metal" && yes2.isOn == true){
						laststate2 = "nothing";
						float rrand2 = Random.Range(50f/(onplanet.spacexml.currentplanet +1),100f/(onplanet.spacexml.currentplanet +1));
						if(rrand2 + csize2 > cmaxsize2) rrand2 = cmaxsize2-csize2;
                        state2.text = onplanet.locale.langdata[58]+ " "+Mathf.RoundToInt(rrand2)+" "+onplanet.locale.langdata[38] + ". "+onplanet.locale.langdata[59];
						onplanet.planetxml.addmetal[1] += rrand2;
                        radio2.SetActive(false);
					}
					else if(laststate2 == "fuel" && yes2.isOn == true){
						laststate2 = "nothing";
						float rrand2 = Random.Range(30f*(onplanet.spacexml.currentplanet + 1)/5f,30f*(onplanet.spacexml.currentplanet + 1)/2f);
						if(rrand2 + csize2 > cmaxsize2) rrand2 = cmaxsize2-csize2;
                        state2.text = onplanet.locale.langdata[58] + " " + Mathf.RoundToInt(rrand2) + " " + onplanet.locale.langdata[60] + ". " + onplanet.locale.langdata[59];
						onplanet.planetxml.addfuel[1] += rrand2;
                        radio2.SetActive(false);
					}
					else{
						// The event roll is the same as for slot 0, with four equally likely
						// outcomes.
						switch(Random.Range (0,4)){
							case 0:
							laststate2 = "organic";
                                state2.text = onplanet.locale.langdata[61];
                                radio2.SetActive(true);
							break;
							case 1:
							laststate2 = "metal";
                                state2.text = onplanet.locale.langdata[62];
                                radio2.SetActive(true);
							break;
							case 2:
							laststate2 = "fuel";
                                state2.text = onplanet.locale.langdata[63];
                                radio2.SetActive(true);
							break;
							case 3:
							laststate2 = "nothing";
                                    state2.text = onplanet.locale.langdata[64];
                                    radio2.SetActive(false);
							break;
						}
					}
				break;
				case "tohome":
                    state2.text = onplanet.locale.langdata[65];
					laststate2 = "home";
                    radio2.SetActive(false);
				break;
				case "charge":
                    state2.text = onplanet.locale.langdata[47];
					laststate2 = "charge";
                    radio2.SetActive(false);
				break;
				case "inway":
                    state2.text = onplanet.locale.langdata[56];
					laststate2 = "inway";
                    radio2.SetActive(false);
				break;
			}
			// The battery check and then the capacity check run in the same order as for slot 0,
			// so a full hold's text wins when both apply.
			if(onplanet.planetxml.rcharge[1] == 0){
				onplanet.RobotHome(1);
                state2.text = onplanet.locale.langdata[66] + ". " + onplanet.locale.langdata[65];
			}
			csize2 = Mathf.RoundToInt(onplanet.planetxml.addfuel[1] + onplanet.planetxml.addmetal[1] + onplanet.planetxml.addorganic[1]);
			if(csize2 >= cmaxsize2){
				csize2 = cmaxsize2;
				onplanet.RobotHome(1);
                state2.text = onplanet.locale.langdata[67] + ". " + onplanet.locale.langdata[65];
			}
            charge2.text = onplanet.locale.langdata[50] + ": " + onplanet.planetxml.rcharge[1] + "/" + (onplanet.planetxml.rlvl[1]+11).ToString();
            cargo2.text = onplanet.locale.langdata[68]+ ": " + csize2 + "/" + cmaxsize2;
		}else{
            state2.text = onplanet.locale.langdata[69];
			laststate2 = "none";
            radio2.SetActive(false);
            charge2.text = onplanet.locale.langdata[50] + ": ---";
            cargo2.text = onplanet.locale.langdata[68] + ": ---";
		}
		// Robot slot 2 is the third copy of the same flow, using laststate3, yes3 and radio3.
		if(onplanet.planetxml.rlvl[2] != 0){
			cmaxsize3 = 40 + (onplanet.planetxml.rlvl[2] - 1) * 12;
			csize3 = Mathf.RoundToInt(onplanet.planetxml.addfuel[2] + onplanet.planetxml.addmetal[2] + onplanet.planetxml.addorganic[2]);
			switch(onplanet.planetxml.rstate[2]){
				case "ready":
					if(laststate3 == "ready" && yes3.isOn == true){
						onplanet.RobotWork(2);
                        state3.text = onplanet.locale.langdata[56];
                        radio3.SetActive(false);
					}
					else{
                        state3.text = onplanet.locale.langdata[57];
                        radio3.SetActive(true);
                        laststate3 = "ready";
					}
				break;
				case "work":
					if(laststate3 == "organic" && yes3.isOn == true){
						laststate3 = "nothing";
						float rrand3 = Random.Range(50f/(Mathf.Abs(onplanet.spacexml.currentplanet - 3)+1),100f/(Mathf.Abs(onplanet.spacexml.currentplanet - 3)+1));
						if(rrand3 + csize3 > cmaxsize3) rrand3 = cmaxsize3-csize3;
                        state3.text = onplanet.locale.langdata[58] + " " +Mathf.RoundToInt(rrand3)+" "+onplanet.locale.langdata[39] + ". "+onplanet.locale.langdata[59];
						onplanet.planetxml.addorganic[2] += rrand3;
                        radio3.SetActive(false);
					}
					else if(laststate3 == "metal" && yes3.isOn == true){
						laststate3 = "nothing";
						float rrand3 = Random.Range(50f/(onplanet.spacexml.currentplanet +1),100f/(onplanet.spacexml.currentplanet +1));
						if(rrand3 + csize3 > cmaxsize3) rrand3 = cmaxsize3-csize3;
                        state3.text = onplanet.locale.langdata[58] + " " +Mathf.RoundToInt(rrand3)+" "+onplanet.locale.langdata[38] + ". "+onplanet.locale.langdata[59];
						onplanet.planetxml.addmetal[2] += rrand3;
                        radio3.SetActive(false);
					}
					else if(laststate3 == "fuel" && yes3.isOn == true){
						laststate3 = "nothing";
						float rrand3 = Random.Range(30f*(onplanet.spacexml.currentplanet + 1)/5f,30f*(onplanet.spacexml.currentplanet + 1)/2f);
						if(rrand3 + csize3 > cmaxsize3) rrand3 = cmaxsize3-csize3;
                        state3.text = onplanet.locale.langdata[58] + " " + Mathf.RoundToInt(rrand3) + " " + onplanet.locale.langdata[60] + ". " + onplanet.locale.langdata[59];
						onplanet.planetxml.addfuel[2] += rrand3;
                        radio3.SetActive(false);
					}
					else{
						switch(Random.Range (0,4)){
							case 0:
							laststate3 = "organic";
                                state3.text = onplanet.locale.langdata[61];
                                radio3.SetActive(true);
							break;
							case 1:
							laststate3 = "metal";
                                state3.text = onplanet.locale.langdata[62];
                                radio3.SetActive(true);
							break;
							case 2:
							laststate3 = "fuel";
                                state3.text = onplanet.locale.langdata[63];
                                radio3.SetActive(true);
							break;
							case 3:
							laststate3 = "nothing";
                                    state3.text = onplanet.locale.langdata[64];
                                    radio3.SetActive(false);
							break;
						}
					}
				break;
				case "tohome":
                    state3.text = onplanet.locale.langdata[65];
					laststate3 = "home";
                    radio3.SetActive(false);
				break;
				case "charge":
                    state3.text = onplanet.locale.langdata[47];
					laststate3 = "charge";
                    radio3.SetActive(false);
				break;
				case "inway":
                    state3.text = onplanet.locale.langdata[56];
					laststate3 = "inway";
                    radio3.SetActive(false);
				break;
			}
			if(onplanet.planetxml.rcharge[2] == 0){
				onplanet.RobotHome(2);
                state3.text = onplanet.locale.langdata[66] + ". " + onplanet.locale.langdata[65];
			}
			// As with the other slots, cargo is re-read after a possible find before the capacity
			// check.
			csize3 = Mathf.RoundToInt(onplanet.planetxml.addfuel[2] + onplanet.planetxml.addmetal[2] + onplanet.planetxml.addorganic[2]);
			if(csize3 >= cmaxsize3){
				csize3 = cmaxsize3;
				onplanet.RobotHome(2);
                state3.text = onplanet.locale.langdata[67] + ". " + onplanet.locale.langdata[65];
			}
			charge3.text = onplanet.locale.langdata[50] + ": " + onplanet.planetxml.rcharge[2] + "/" + (onplanet.planetxml.rlvl[2]+11).ToString();
            cargo3.text = onplanet.locale.langdata[68] + ": " + csize3 + "/" + cmaxsize3;
		}else{
            state3.text = onplanet.locale.langdata[69];
			laststate3 = "none";
            radio3.SetActive(false);
            charge3.text = onplanet.locale.langdata[50] + ": ---";
            cargo3.text = onplanet.locale.langdata[68] + ": ---";
		}
        // This runs once all three slots are updated and ends the input block that NextEnum set.
        block.SetActive(false);
    }
}
