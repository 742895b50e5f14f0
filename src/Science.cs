/*
 * Shows progress for three learnable skills from onplanet.planetxml on the learning canvas. Each
 * skill is one float whose whole part is its level and whose fraction is progress toward the next
 * level, capped at level 10. Start sets fixed label texts when trplanet.rus is false. Update
 * refreshes the sliders and labels every frame while learncanv is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Science : MonoBehaviour
{
    public OnPlanet onplanet;
    public Canvas learncanv;
    public Slider slider1;
    public Slider slider2;
    public Slider slider3;
    public Text header;
    public Text title1;
    public Text title2;
    public Text title3;
    public Text desc1;
    public Text desc2;
    public Text desc3;
    public Text button1;
    public Text button2;
    public Text button3;
    public Text level1;
    public Text level2;
    public Text level3;
    public Text progress1;
    public Text progress2;
    public Text progress3;
    public Text percent1;
    public Text percent2;
    public Text percent3;
    public TranslatePlanet trplanet;
    // Use this for initialization
    void Start()
    {
        // Labels are only overwritten in this branch; the level and progress prefixes read entries
        // 49 and 54 of trplanet.langdata.
        if (!trplanet.rus)
        {
            header.text = "知识";
            title1.text = "冶金";
            desc1.text = "冶金知识影响机器人开采的金属量。";
            button1.text = "学习";
            level1.text = trplanet.langdata[49] + "：";
            progress1.text = trplanet.langdata[54] + "：";
            title2.text = "植物学";
            desc2.text = "植物学知识允许提取更多的氧气和有机物。";
            button2.text = "学习";
            level2.text = trplanet.langdata[49] + "：";
            progress2.text = trplanet.langdata[54] + "：";
            title3.text = "燃油生产";
            desc3.text = "燃油生产知识允许提取更多燃料。";
            button3.text = "学习";
            level3.text = trplanet.langdata[49] + "：";
            progress3.text = trplanet.langdata[54] + "：";
        }
    }

    void Update()
    {
        if (learncanv.enabled)
        {
            // Example: learn1 = 3.75 gives slider 0.75, "75 %" and level 3; a value of 10 or more
            // shows a full bar and level 10.
            if (onplanet.planetxml.learn1 < 10f)
            {
                slider1.value = onplanet.planetxml.learn1 - Mathf.Floor(onplanet.planetxml.learn1);
                // Rounding to two decimals keeps float noise out of the label; for example, 0.1234
                // shows as 12.34.
                percent1.text = System.Math.Round(slider1.value * 100f, 2) + " %";
                // Writes the level label with an ASCII colon and the number, replacing the
                // prefix-only text that Start set.
                level1.text = trplanet.langdata[49] + ": " + Mathf.Floor(onplanet.planetxml.learn1);
            }
            else { slider1.value = 1f; percent1.text = "100 %"; level1.text = trplanet.langdata[49] + ": 10"; }
            if (onplanet.planetxml.learn2 < 10f)
            {
                slider2.value = onplanet.planetxml.learn2 - Mathf.Floor(onplanet.planetxml.learn2);
                percent2.text = System.Math.Round(slider2.value * 100f, 2) + " %";
                level2.text = trplanet.langdata[49] + ": " + Mathf.Floor(onplanet.planetxml.learn2);
            }
            else { slider2.value = 1f; percent2.text = "100 %"; level2.text = trplanet.langdata[49] + ": 10"; }
            if (onplanet.planetxml.learn3 < 10f)
            {
                slider3.value = onplanet.planetxml.learn3 - Mathf.Floor(onplanet.planetxml.learn3);
                percent3.text = System.Math.Round(slider3.value * 100f, 2) + " %";
                level3.text = trplanet.langdata[49] + ": " + Mathf.Floor(onplanet.planetxml.learn3);
            }
            else { slider3.value = 1f; percent3.text = "100 %"; level3.text = trplanet.langdata[49] + ": 10"; }
        }
    }
}
