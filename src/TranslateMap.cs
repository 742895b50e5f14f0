/*
 * Localizes the map screen in Awake. It fills langdata with thirty phrases in Russian or Chinese,
 * chosen by the Lang player pref. For Chinese it also rewrites the button, title and resource
 * labels wired into the public Text fields. Because this runs in Awake, the strings are in place
 * before the Start methods of objects loaded with the scene run.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslateMap : MonoBehaviour
{
    public Text bhome;
    public Text bdetect;
    public Text bclose;
    public Text pinfotitle;
    public Text bcomplete;
    public Text completetitle;
    public Text completetext;
    public Text cargotitle;
    public Text bcargo;
    public Text rbb;
    public Text solar;
    public Text o2st;
    public Text synth;
    public Text ponica;
    public Text metal;
    public Text fuel;
    public Text organic;
    public Text o2;
    public Text energy;
    /// <summary>
    /// An indexed phrase table in which each index means the same thing in both languages, e.g. 12
    /// is the thousand-kilometre unit and 13 the hours unit. An entry added to one branch must be
    /// added to the other at the same index.
    /// </summary>
    public string[] langdata = new string[30];

    void Awake()
    {
        // Any Lang value other than RU takes the Chinese branch, including when no Lang pref has
        // been saved.
        if (PlayerPrefs.GetString("Lang") == "RU")
        {
            // Entries 0 and 1 are the titles for a known and an unknown system. Entries 4 to 7 are
            // two pairs of values: low or high probability, and absent or present.
            langdata[0] = "МОДЕЛЬ СИСТЕМЫ";
            langdata[1] = "МОДЕЛЬ НЕИЗВЕСТНОЙ СИСТЕМЫ";
            langdata[2] = "День";
            langdata[3] = "Атмосфера";
            langdata[4] = "низкая вероятность";
            langdata[5] = "высокая вероятность";
            langdata[6] = "отсутствует";
            langdata[7] = "имеется";
            langdata[8] = "Радиус";
            langdata[9] = "До звезды";
            langdata[10] = "Период вращения";
            langdata[11] = "Сила тяжести";
            langdata[12] = "тыс.км.";
            langdata[13] = "ч.";
            langdata[14] = "Затраты топлива на полет";
            langdata[15] = "галлонов";
            langdata[16] = "НА ПЛАНЕТУ";
            langdata[17] = "ЛЕТЕТЬ";
            langdata[18] = "Планета исследована на";
            langdata[19] = "ПЛАНЕТА";
            langdata[20] = "Исследовать все планеты";
            langdata[21] = "Построить корабль";
            langdata[22] = "Построить гипердвигатель";
            langdata[23] = "Собрать топливо";
            langdata[24] = "Объем трюма";
            langdata[25] = "Необходимо топлива";
            langdata[26] = "Объем баков";
            langdata[27] = "т";
            langdata[28] = "гал";
            langdata[29] = "в наличии";
        }
        else
        {
            langdata[0] = "系统模型 - ";
            langdata[1] = "未知系统模型";
            langdata[2] = "天";
            langdata[3] = "大气";
            langdata[4] = "低概率";
            langdata[5] = "高概率";
            langdata[6] = "不可用";
            langdata[7] = "可用";
            langdata[8] = "半径";
            langdata[9] = "前往恒星";
            langdata[10] = "自转周期";
            langdata[11] = "重力";
            langdata[12] = "千km.";
            langdata[13] = "h.";
            langdata[14] = "飞行所需燃料";
            langdata[15] = "加仑";
            langdata[16] = "前往行星";
            langdata[17] = "飞行";
            langdata[18] = "行星调查：";
            langdata[19] = "行星";
            langdata[20] = "调查所有行星";
            langdata[21] = "建造飞船";
            langdata[22] = "建造超光速引擎";
            langdata[23] = "收集燃料";
            langdata[24] = "货仓容量";
            langdata[25] = "所需燃料";
            langdata[26] = "油箱容量";
            langdata[27] = "吨";
            langdata[28] = "gl.";
            langdata[29] = "可用";

            // Only this branch overwrites the fixed labels; the Russian branch leaves them as set
            // in the scene. Every Text field used here must be assigned in the inspector, or this
            // branch throws.
            bhome.text = "家！";
            bdetect.text = "不可见";
            bclose.text = "关闭";
            pinfotitle.text = "行星模型";
            bcomplete.text = "飞行";
            completetitle.text = "目标";
            completetext.text = "你应该完成下列目标以回到地球：";
            cargotitle.text = "装载到船舱";
            bcargo.text = "飞行";
            rbb.text = "机器人模块：";
            solar.text = "太阳能电池板：";
            o2st.text = "氧气生产站：";
            synth.text = "合成站";
            ponica.text = "水培";
            metal.text = "金属：";
            fuel.text = "燃料：";
            organic.text = "有机物：";
            o2.text = "氧气：";
            energy.text = "能量：";
        }
    }
}
