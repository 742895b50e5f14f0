/*
 * Stand-in for the UI pack's components (not the pack itself): only the members that src/ calls.
 * A tab that can be switched off, and a loading bar that keeps its fill between 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITab : Behaviour { }

public class UILoadingBar : MonoBehaviour
{
    float fill;
    public Image bar;
    public float FillAmount { get { return fill; } set { fill = value < 0f ? 0f : value > 1f ? 1f : value; } }

    /// <summary>Shows the new fill on the bar's image.</summary>
    public void FillAmountChanged()
    {
        if (bar != null) bar.fillAmount = fill;
    }
}
