/*
 * Loads the planet scene's interface strings in one of two languages, chosen by the saved Lang
 * preference. Awake fills langdata, a table that is read by index. In the non-Russian branch it
 * also overwrites the labels of the pause, ship, robot, game-over, tab, building and synthesis
 * panels through the Text references. The Russian branch leaves those Text fields as the scene
 * provides them. Because Awake runs before Start on objects loaded with the scene, the table is
 * filled before any Start method reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslatePlanet : MonoBehaviour {

	/// <summary>
	/// Every reference must be assigned in the scene, because the non-Russian branch writes to each
	/// one; an unassigned one stops Awake with an exception partway through.
	/// </summary>
	public Text ptitle;
	public Text pcontinue;
	public Text pexit;
	public Text shtitle;
	public Text shblock;
	public Text shbuild;
	public Text shengine1;
	public Text shengine2;
	public Text shbox1;
	public Text shbox2;
	public Text shtank1;
	public Text shtank2;
	public Text shhyper1;
	public Text shhyper2;
	public Text loottitle;
	public Text lootblock;
	public Text lootnext;
	public Text lootr1;
	public Text lootr2;
	public Text lootr3;
	public Text lootstate1;
	public Text lootstate2;
	public Text lootstate3;
	public Text lootyes1;
	public Text lootyes2;
	public Text lootyes3;
	public Text lootno1;
	public Text lootno2;
	public Text lootno3;
	public Text gotitle;
	public Text gomm;
	public Text goshare;
	public Text gohigh;
	public Text goinfo;
	public Text page1;
	public Text page2;
	public Text page3;
	public Text page4;
	public Text page5;
	public Text page6;
	public Text crsolardesc;
	public Text crsolarcost;
	public Text crsolarcreate;
	public Text crrbbdesc;
	public Text crrbbcost;
	public Text crrbbcreate;
	public Text crponicadesc;
	public Text crponicacost;
	public Text crponicacreate;
	public Text cro2desc;
	public Text cro2cost;
	public Text cro2create;
	public Text crsynthdesc;
	public Text crsynthcost;
	public Text crsynthcreate;
	public Text chblock;
	public Text ch1title;
	public Text ch1desc;
	public Text ch1button;
	public Text ch2title;
	public Text ch2desc;
	public Text ch2button;
	public Text ch3title;
	public Text ch3desc;
	public Text ch3button;
	public Text tutgo;

	/// <summary>
	/// Set in both branches to record which language was chosen.
	/// </summary>
	public bool rus;
	/// <summary>
	/// Size 83 covers indices 0 to 82, and both branches fill all 83. Adding a string needs a
	/// larger array, or the assignment past the end throws.
	/// </summary>
	public string[] langdata = new string[83];

	void Awake(){
		// Only the exact value RU picks Russian; any other value, or no saved key, falls to the
		// second branch.
		if (PlayerPrefs.GetString("Lang") == "RU") {
			rus = true;
			// Indices 0 to 20 hold HUD labels, units and the sound and music toggles. Callers
			// combine them, for example index 2 with 12 to show metal in kilograms.
			langdata [0] = "День";					//0 
			langdata [1] = "Время";					//1
			langdata [2] = "Металлы";				//2
			langdata [3] = "Органика";				//3
			langdata [4] = "Топливо";				//4
			langdata [5] = "Энергия";				//5
			langdata [6] = "Планета исследована на";//6
			langdata [7] = "Кислород";				//7
			langdata [8] = "Кислород в скафандре";	//8
			langdata [9] = "Безумие";				//9
			langdata [10] = "Усталость";			//10
			langdata [11] = "Голод/жажда";			//11
			langdata [12] = "кг.";					//12
			langdata [13] = "гал.";					//13
			langdata [14] = "А/ч.";					//14
			langdata [15] = "куб.м.";				//15
			langdata [16] = "ЗВУКИ: ВЫКЛ";			//16
			langdata [17] = "ЗВУКИ: ВКЛ";			//17
			langdata [18] = "МУЗЫКА: ВЫКЛ";			//18
			langdata [19] = "МУЗЫКА: ВКЛ";			//19
			langdata [20] = "РАЗБОРКА";				//20

			// Indices 21 to 33 hold the build tab heading and the building names with their
			// descriptions; 22, 24, 26, 28 and 30 are the titles used on disassembly tiles.
			langdata[21] = "ПОСТРОЙКА";				//21
			langdata[22] = "БЛОК РОБОТОВ";			//22
			langdata[23] = "Состоит из базы для выгрузки/зарядки, робота-добытчика и дрона-исследователя.";			//23
			langdata[24] = "СОЛНЕЧНАЯ ПАНЕЛЬ";		//24
			langdata[25] = "Добывает электроэнергию в дневное время суток.";		//25

			langdata[26] = "ГИДРОПОНИКА";			//26
			langdata[27] = "Вырабатывает кислород и органику.";//27
			langdata[28] = "СТАНЦИЯ ДОБЫЧИ КИСЛОРОДА";			//28
			langdata[29] = "Вырабатывает кислород при наличии атмосферы.";//29
			langdata[30] = "СТАНЦИЯ СИНТЕЗА";		//30
			langdata[31] = "Перерабатывает одни ресурсы в другие.";		//31
			langdata[32] = "КОСМОЛЕТ";				//32
			langdata[33] = "Позволит перемещаться между планетами и вернуться домой.";		//33

			// Indices 34 to 42 hold the death messages and final score, then the disassembly tile
			// texts: 37 is the prefix, 38 the metal unit, 39 the organic unit and 40 the button.
			langdata[34] = "Вы умерли от недостатка кислорода";//34
			langdata[35] = "Вы умерли от голода";	//35
			langdata[36] = "ИТОГОВЫЙ СЧЕТ";			//36
			langdata[37] = "Разборка принесет";		//37
			langdata[38] = "ед. металла";			//38
			langdata[39] = "ед. органики";			//39
			langdata[40] = "РАЗОБРАТЬ";				//40
			langdata[41] = "РОБОТ-ДОБЫТЧИК";		//41
			langdata[42] = "ДРОН-ИССЛЕДОВАТЕЛЬ";	//42

			// Indices 43 to 52 hold the robot and drone status words, level and charge labels, and
			// the send and recall buttons.
			langdata[43] = "Статус";				//43
			langdata[44] = "Готов";					//44
			langdata[45] = "Работает";				//45
			langdata[46] = "Возвращается";			//46
			langdata[47] = "На Зарядке";			//47
			langdata[48] = "В Пути";				//48
			langdata[49] = "Уровень";				//49
			langdata[50] = "Заряд";					//50
			langdata[51] = "НА РАБОТУ";				//51
			langdata[52] = "ОТОЗВАТЬ";				//52

			// Indices 53 to 55 hold the data and progress labels and the continue button.
			langdata[53] = "Данные";				//53
			langdata[54] = "Прогресс";				//54
			langdata[55] = "ПРОДОЛЖИТЬ";			//55

			// Indices 56 to 69 hold the messages for resource search, finds and reasons for
			// returning; 60 is the fuel unit word.
			langdata[56] = "Поиск ресурсов";		//56
			langdata[57] = "Готов к работе. Отправить на поиски?";		//57
			langdata[58] = "Найдено";				//58
			langdata[59] = "Двигаюсь дальше";		//59
			langdata[60] = "ед. топлива";			//60
			langdata[61] = "Найден источник органики. Собрать?";		//61
			langdata[62] = "Найдены залежи металлической руды. Копать?";//62
			langdata[63] = "Найден источник топлива. Собрать?";		//63
			langdata[64] = "Ничего не найдено. Двигаюсь дальше";		//64
			langdata[65] = "Возвращаюсь на базу";	//65
			langdata[66] = "Аккумулятор разряжен";	//66
			langdata[67] = "Кузов заполнен";		//67
			langdata[68] = "Кузов";					//68
			langdata[69] = "Нет сигнала";			//69

			// Indices 70 to 82 hold the ship build figures and upgrade effects, ending with the
			// upgrade button at 82.
			langdata[70] = "Стоимость создания";	//70
			langdata[71] = "Масса корабля";			//71
			langdata[72] = "Затраты топлива на взлет";		//72
			langdata[73] = "Объем трюма";			//73
			langdata[74] = "т.";					//74
			langdata[75] = "Следующий уровень";		//75
			langdata[76] = "Стоимость улучшения";	//76
			langdata[77] = "Объем кузова: +30 %. Объем батарей: +20 %.";//77
			langdata[78] = "Объем памяти: +30 %. Объем батарей: +20 %.";//78
			langdata[79] = "КПД: +25 %.";			//79
			langdata[80] = "Кислород: +50 %. Органика: +50 %.";		//80
			langdata[81] = "Потери: -15 %.";		//81
			langdata[82] = "УЛУЧШИТЬ";				//82
				
		} else {
			rus = false;
			// Each index must keep the same meaning as in the Russian branch, because callers
			// choose strings by number only.
			langdata[0] = "天";
			langdata[1] = "时间";
			langdata[2] = "金属";
			langdata[3] = "有机物";
			langdata[4] = "燃料";
			langdata[5] = "能量";
			langdata[6] = "行星调查：";
			langdata[7] = "氧气";
			langdata[8] = "宇航服氧气";
			langdata[9] = "疯狂";
			langdata[10] = "疲劳";
			langdata[11] = "饿/渴";
			// The unit abbreviations here stay in Latin letters.
			langdata[12] = "kg.";
			langdata[13] = "gl.";
			langdata[14] = "A/h.";
			langdata[15] = "c.m.";
			langdata[16] = "音效：关";
			langdata[17] = "音效：开";
			langdata[18] = "音乐：关";
			langdata[19] = "音乐：开";
			langdata[20] = "拆卸";

			langdata[21] = "组装";
			langdata[22] = "机器人模块";
			langdata[23] = "基础的卸货/充电，智能机器人-采集器和无人机-研究员。";
			langdata[24] = "太阳能电池板";
			langdata[25] = "在白天产生电力。";

			langdata[26] = "水培";
			langdata[27] = "产生氧气和有机物。";
			langdata[28] = "氧气生产站";
			langdata[29] = "在大气层内可以产生氧气。";
			langdata[30] = "合成站";
			langdata[31] = "资源加工。";
			langdata[32] = "宇宙飞船";
			langdata[33] = "允许从一个星球到另一个星球往返旅行。";

			langdata[34] = "你死于缺氧";
			langdata[35] = "你死于饥饿";
			langdata[36] = "总分";
			langdata[37] = "拆卸会带来";
			langdata[38] = "单位金属";
			langdata[39] = "单位有机物";
			langdata[40] = "拆卸";
			langdata[41] = "机器人-采集器";
			langdata[42] = "无人机-研究员";

			langdata[43] = "统计";
			langdata[44] = "准备";
			langdata[45] = "操纵";
			langdata[46] = "回来";
			langdata[47] = "充电";
			langdata[48] = "移动";
			langdata[49] = "等级";
			langdata[50] = "功率";
			langdata[51] = "运转";
			langdata[52] = "收回";

			langdata[53] = "数据";
			langdata[54] = "进展";
			langdata[55] = "恢复";

			langdata[56] = "资源搜索";
			langdata[57] = "准备工作。发送搜索？";		//57
			langdata[58] = "发现";				//58
			langdata[59] = "继续前进";		//59
			langdata[60] = "单位燃料";		//60
			langdata[61] = "发现有机物。收集？";		//61
			langdata[62] = "发现金属矿。采集？";//62
			langdata[63] = "发现燃料。收集？";		//63
			langdata[64] = "什么都没找到。继续前进。";		//64
			langdata[65] = "回到基地";		//65
			langdata[66] = "电池耗尽";		//66
			langdata[67] = "负荷已满";			//67
			langdata[68] = "负荷";				//68
			langdata[69] = "没有信号";			//69

			langdata[70] = "建造花费";	//70
			langdata[71] = "飞船重量";			//71
			langdata[72] = "起飞燃料消耗";		//72
			langdata[73] = "货仓容量";			//73
			langdata[74] = "吨";					//74
			langdata[75] = "下一级";		//75
			langdata[76] = "升级花费";	//76
			langdata[77] = "负荷：+30 %。电量：+20 %。";//77
			langdata[78] = "存储器容量：+30 %。电量：+20 %。";//78
			langdata[79] = "效率：+25 %。";			//79
			langdata[80] = "氧气：+50 %。有机物：+50 %。";		//80
			langdata[81] = "损耗：-15 %。";		//81
			langdata[82] = "升级";				//82

			// From here on, the branch sets panel labels directly instead of going through the
			// table.
			ptitle.text = "暂停";
			pcontinue.text = "恢复";
			pexit.text = "退出";
			shtitle.text = "宇宙飞船设计";
			shbuild.text = "建造";
			// These are the ship panel's blocker text and the four ship parts, each with its
			// effect.
			shblock.text = "宇宙飞船建造后可以升级";
			shengine1.text = "引擎：";
			shengine2.text = "减少起飞的燃料消耗/飞行。";
			shbox1.text = "容器：";
			shbox2.text = "作为货仓。";
			shtank1.text = "油箱：";
			shtank2.text = "能够使用更多的燃料。";
			shhyper1.text = "超光速引擎：";
			shhyper2.text = "可以回来。";
			loottitle.text = "机器人管理";
			lootnext.text = "下一个";
			lootblock.text = "数据发送...";
			// The three robot rows get fixed numbers 1 to 3.
			lootr1.text = "机器人 #1";
			lootr2.text = "机器人 #2";
			lootr3.text = "机器人 #3";
			lootstate1.text = "统计";
			lootstate2.text = "统计";
			lootstate3.text = "统计";
			lootyes1.text = "是";
			lootyes2.text = "是";
			lootyes3.text = "是";
			lootno1.text = "否";
			lootno2.text = "否";
			lootno3.text = "否";
			// The game-over panel gets a title, a note about comparing scores, and three buttons.
			gotitle.text = "游戏结束";
			goinfo.text = "你可以在主菜单查看其他玩家的成绩并进行比较";
			gomm.text = "主菜单";
			goshare.text = "分享";
			gohigh.text = "新纪录";
			// Six tab captions, in the order of the page fields.
			page1.text = "工艺";
			page2.text = "升级";
			page3.text = "机器人";
			page4.text = "合成";
			page5.text = "拆卸";
			page6.text = "正在进行";
			crsolardesc.text = "根据一天中不同的时间和行星和恒星之间的距离生产能源。";
			// Build costs are written into these strings as fixed figures.
			crsolarcost.text = "建造费用：100 单位金属";
			crsolarcreate.text = "建造";
			crrbbdesc.text = "基础的卸货/充电, 智能机器人-采集器和无人机-研究员。";
			crrbbcost.text = "建造费用：200 单位金属";
			crrbbcreate.text = "建造";
			crponicadesc.text = "生产氧气直到成熟 - 有机物。";
			crponicacost.text = "建造费用：100 单位金属，30 单位有机物。";
			crponicacreate.text = "建造";
			cro2desc.text = "处理空气中 (可用) 氧气。";
			cro2cost.text = "建造费用：200 单位金属";
			cro2create.text = "建造";
			crsynthdesc.text = "允许处理资源。";
			crsynthcost.text = "建造费用：300 单位金属";
			crsynthcreate.text = "建造";
			chblock.text = "建造合成站后可用合成。";
			// Each synthesis card gets a description, a source-to-target title and a button
			// caption.
			ch1desc.text = "用燃料合成能量";
			ch1title.text = "燃料 -> 能量";
			ch1button.text = "合成";
			ch2desc.text = "把有机物合成为燃料";
			ch2title.text = "有机物 -> 燃料";
			ch2button.text = "合成";
			ch3desc.text = "把氧气合成为燃料";
			ch3title.text = "氧气 -> 燃料";
			ch3button.text = "合成";
			tutgo.text = "来吧！";
		}
	}
}
