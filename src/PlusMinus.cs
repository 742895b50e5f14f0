/*
 * Turns presses on a cargo button into changes on spacemap, choosing the cargo kind and sign from
 * the GameObject's name. A press adds or removes one unit at once. Holding past half a second
 * makes Update repeat the change in steps of 30 every frame. Release stops the repeat and calls
 * CargoCalculate. A name not in the switch does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlusMinus : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public SpaceMap spacemap;
    private bool status = false;
    private float oneclick = 0;


    // Update is called once per frame
    void Update()
    {
        // Runs only while the button is held and after the 0.5 s delay set on press; the step is
        // 30 per frame, so a long hold changes cargo quickly.
        if ((status) & (Time.time > oneclick))
        {

            switch (name)
            {
                case "OrganicPlus":
                    spacemap.CargoPlus("organic", 30);
                    break;
                case "OrganicMinus":
                    spacemap.CargoMinus("organic", 30);
                    break;
                case "MetalPlus":
                    spacemap.CargoPlus("metal", 30);
                    break;
                case "MetalMinus":
                    spacemap.CargoMinus("metal", 30);
                    break;
                case "FuelPlus":
                    spacemap.CargoPlus("fuel", 30);
                    break;
                case "FuelMinus":
                    spacemap.CargoMinus("fuel", 30);
                    break;
                case "O2Plus":
                    spacemap.CargoPlus("o2", 30);
                    break;
                case "O2Minus":
                    spacemap.CargoMinus("o2", 30);
                    break;
                case "EnergyPlus":
                    spacemap.CargoPlus("energy", 30);
                    break;
                case "EnergyMinus":
                    spacemap.CargoMinus("energy", 30);
                    break;
            }
        }

    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {

        // The delay is armed only on the first down event, so a repeated down while already held
        // does not push it back.
        if (!status) { oneclick = Time.time + 0.5f; }
        status = true;
        // Uses the same name-to-cargo mapping as Update, with a step of 1.
        switch (name)
        {
            case "OrganicPlus":
                spacemap.CargoPlus("organic", 1);
                break;
            case "OrganicMinus":
                spacemap.CargoMinus("organic", 1);
                break;
            case "MetalPlus":
                spacemap.CargoPlus("metal", 1);
                break;
            case "MetalMinus":
                spacemap.CargoMinus("metal", 1);
                break;
            case "FuelPlus":
                spacemap.CargoPlus("fuel", 1);
                break;
            case "FuelMinus":
                spacemap.CargoMinus("fuel", 1);
                break;
            case "O2Plus":
                spacemap.CargoPlus("o2", 1);
                break;
            case "O2Minus":
                spacemap.CargoMinus("o2", 1);
                break;
            case "EnergyPlus":
                spacemap.CargoPlus("energy", 1);
                break;
            case "EnergyMinus":
                spacemap.CargoMinus("energy", 1);
                break;
        }

    }
    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        // Clearing status ends the repeat in Update; CargoCalculate runs once per release, not
        // once per step.
        status = false;
        spacemap.CargoCalculate();
    }

}
