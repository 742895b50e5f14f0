/*
 * Applies the main menu's interface language and stores it under the PlayerPrefs key "Lang". On
 * start, a missing key hides the main canvas and shows a language picker, and a stored "EN"
 * rewrites the labels through ChangeLang. ConfirmLang saves the picked language and swaps the
 * canvases back, so later starts skip the picker. ChangeLang sets every Text label in one pass for
 * "RU" or "EN".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TranslateMM : MonoBehaviour {

	/// <summary>
	/// Start and ConfirmLang toggle these two canvases in opposite directions: uicanv for the menu,
	/// langcanv for the language picker.
	/// </summary>
	public Canvas uicanv;
	public Canvas langcanv;
	/// <summary>
	/// ConfirmLang decides from encheck alone: on picks "EN", off picks "RU".
	/// </summary>
	public Toggle rucheck;
	public Toggle encheck;

	/// <summary>
	/// ChangeLang assigns these labels and all those below down to feednever, 37 in all, in both
	/// languages. Each must be set in the inspector, because a missing one throws and stops every
	/// label after it from being written.
	/// </summary>
	public Text helptitle;
	public Text helptext1;
	public Text helptext2;
	public Text helptext3;
	public Text helptext4;
	public Text helptext5;
	public Text infotitle;
	public Text developer;
	public Text feedback;
	public Text moregames;
	public Text vk;
	public Text shoptitle;
	public Text price1;
	public Text price2;
	public Text price3;
	public Text price4;
	public Text noads;
	public Text loading;
	public Text setttitle;
	public Text settlang;
	public Text settsound;
	public Text settmusic;
	public Text settclear;
	public Text cleartitle;
	public Text cleartext;

	public Text buy1;
	public Text buy2;
	public Text buy3;
	public Text buy4;
	public Text thanks1;
	public Text thanks2;
	public Text thanks3;

	public Text feedtitle;
	public Text feedtext;
	public Text feedyes;
	public Text feednotnow;
	public Text feednever;

	public AudioSource click;

	// Use this for initialization
	void Start () {
		// HasKey is checked first so that a first launch shows the picker instead of picking a
		// language silently. The comparison with "EN" is exact and case-sensitive.
		if(!PlayerPrefs.HasKey("Lang")){
			uicanv.enabled = false;
			langcanv.enabled = true;
		}else if(PlayerPrefs.GetString("Lang") == "EN"){
			// Any stored value other than "EN", including "RU", falls through with no call,
			// leaving the labels as they are authored in the scene.
			ChangeLang ("EN");
		}
	}
	
	/// <summary>
	/// Saves the picked language and returns to the menu canvas; once the key is saved, the next
	/// Start finds it and skips the picker.
	/// </summary>
	public void ConfirmLang(){
		// The guard keeps a repeated tap from restarting a click that is still playing.
		if (!click.isPlaying) {
			click.Play ();
		}

		// The "EN" path saves through ChangeLang and rewrites the labels. The "RU" path only saves
		// the key and leaves the labels unchanged, so they show RU text only if the scene already
		// holds it.
		if(encheck.isOn){
			ChangeLang ("EN");
		}else{
			PlayerPrefs.SetString ("Lang", "RU");
		}
		// These run for both branches and undo what Start did on a first launch.
		uicanv.enabled = true;
		langcanv.enabled = false;
	}

	/// <summary>
	/// Rewrites all labels for lang and saves it under "Lang" before writing any text. A lang
	/// matching neither case changes nothing and saves nothing. Unity persists PlayerPrefs writes
	/// on PlayerPrefs.Save or when the application quits normally.
	/// </summary>
	public void ChangeLang(string lang){
		switch (lang) {
		// Multi-line strings use \r\n for breaks and leading spaces or tabs for paragraph indents.
		// The help text is split over five Text fields, and each continuation starts with a line
		// break.
		case "RU":
			PlayerPrefs.SetString ("Lang", "RU");
			helptitle.text = "ПОМОЩЬ";
			helptext1.text = "    Итак, вот что нужно знать.\r\n    В первую очередь, основная механика - время в игре - движется только тогда, когда космонавт занимается каким-либо делом. Поэтому у вас всегда будет время для размышлений - просто остановитесь.\r\n    В игре существует 5 построек:\r\n    1. Блок роботов. Состоит из базы и двух роботов: дрон-исследователь занимается исследованием планеты, робот-добытчик добывает ресурсы. Для их работы необходима энергия.\r\n    2. Гидропоника. Источник кислорода и органики. Из органики вы готовите еду, кислородом вы дышите. Логично же! Также потребляет энергию. Без энергии увядает. Созревает за неделю.\r\n    3. Солнечная панель. Добывает электроэнергию при наличии солнечного света.\r\n    4. Станция добычи кислорода. Преобразует атмосферу (если она есть) в кислород.";
			helptext2.text = "\r\n    5. Станция синтеза. Позволяет синтезировать некоторые ресурсы в некоторые. Не спрашивайте, как. Технология будущего!\r\n    Каждую из построек можно улучшить. В результате улучшений увеличивается производительность и другие полезные свойства. В общем, становится лучше. Гарантированно! В блоках роботов улучшается отдельно каждый из роботов.\r\n    Постройки можно разбирать. Зачем? Тут 2 варианта: либо вам срочно необходимы металлы, либо постройка не вмещается в трюм корабля (об этом чуть позже).\r\n    Роботы вполне самостоятельны, но их необходимо отправлять в путь после того, как полностью зарядятся. Роботы-добытчики могут искать ресурсы самостоятельно либо через сеансы связи. Управляя удаленно роботами, вы сможете добыть больше ресурсов и, что важно, только необходимых вам ресурсов (ибо они гребут все подряд).";
			helptext3.text = "\r\n\tПотребности. Да-да, космонавты тоже едят. У главного героя есть 4 основных потребности: кислород, еда/вода, сон, досуг. Для утоления голода/жажды вам понадобится органика и пара часов игрового времени. Для уменьшения усталости достаточно просто поспать (часов 8), при этом спать на голодный желудок почему-то не получается. Кислород в баллоне автоматически пополняется, когда вы входите в жилой модуль. Внутри модуля он расходуется уже из запасов самого модуля. Уровень безумия можно понизить, просматривая сериал (сохранился лишь один, зато все серии) или слушая зажигательную музыку.\r\n    Как только уровень кислорода в баллоне опускается до 10 %, космонавт идет на дозаправку. Если баллон опустеет - вы умрете (зато получите ачивку). Отсутствие еды в течение 48 часов также приведет к смерти (ачивка в утешение).\r\n    Сонный или безумный космонавт отказывается работать.";
			helptext4.text = "\r\n\tПостроив корабль, вы сможете перелетать на другие планеты. Обращайте внимание на положение планет на карте системы - каждый день планеты движутся по орбитам. Вы можете подгадать момент, когда планеты будут максимально близко, тем самым сэкономив уйму топлива. Иногда придется возвращаться на уже исследованные планеты в качестве перевалочных пунктов, накопления топлива и т.п.\r\n    Корабль можно начать строить, не имея в наличии необходимого количества железа - оно будет вычитаться в процессе постройки. Построив корабль, вы сможете его улучшить, но разобрать уже построенные модули нельзя.\r\n    Гипердвигатель необходим только в самом конце игры - для финального прыжка, так что с его постройкой можно повременить (его вес будет только сжигать лишнее топливо). К слову, внимательно относитесь к весу корабля - от него критически зависят затраты топлива на перелет.";
			helptext5.text = "\r\n\tНа карте системы вы сможете проверить выполнение основных целей, там же завершается игра после их выполнения. Итоговый счет зависит от собранных ресурсов, созданных построек, улучшений и параметров корабля. К тому же, чем меньше игровых дней понадобилось на прохождение, тем больше очков вы получите. За возвращение на Землю вы также получите бонус очков.\r\n\r\n    Не вышло в этот раз, начните с начала - параметры планет сгенерируются заново, и выжить станет проще, ну или еще сложней.\r\n\r\n    Надеюсь, эта история вам понравится. Приятной игры!";
			infotitle.text = "ИНФОРМАЦИЯ";
			developer.text = "Разработка, идея: Иван Петров";
			feedback.text = "ОСТАВИТЬ ОТЗЫВ";
			moregames.text = "ЕЩЕ ИГРЫ";
			vk.text = "Группа Вконтакте";
			shoptitle.text = "ПОКУПКИ";
			buy1.text = "КУПИТЬ";
			buy2.text = "КУПИТЬ";
			buy3.text = "КУПИТЬ";
			buy4.text = "КУПИТЬ";
			price1.text = "Цена: 50 руб.";
			price2.text = "Цена: 100 руб.";
			price3.text = "Цена: 300 руб.";
			price4.text = "Цена: 500 руб.";
			noads.text = "Поддержать разработку";
			thanks1.text = "Поддержать разработку";
			thanks2.text = "Поддержать разработку";
			thanks3.text = "Поддержать разработку";
			loading.text = "ЗАГРУЗКА";
			setttitle.text = "НАСТРОЙКИ";
			settlang.text = "ЯЗЫК";
			settsound.text = "ЗВУКИ";
			settmusic.text = "МУЗЫКА";
			settclear.text = "СТЕРЕТЬ ДАННЫЕ";
			cleartitle.text = "ВНИМАНИЕ!";
			cleartext.text = "Будут удалены все настройки и данные игрового процесса.\r\nВы уверены?";
			feedtitle.text = "ОБРАТНАЯ СВЯЗЬ";
			feedtext.text = "Вам понравилась игра?\r\nХотите оставить отзыв?";
			feedyes.text = "ДА";
			feednotnow.text = "НЕ СЕЙЧАС";
			feednever.text = "НИКОГДА";
			break;
		// Both cases assign the same fields in the same order, so a label added to one case must
		// also be added to the other for language switches to stay complete.
		case "EN":
			PlayerPrefs.SetString ("Lang", "EN");
			helptitle.text = "帮助";
			helptext1.text = "    所以，你应该知道些什么。\r\n    首先，核心机制 - 时间 - 除非宇航员在做一些事情它才会持续。这就是为什么你总有时间去思考。\r\n    在游戏中有5个建筑：\r\n    1. 机器人模块。它由基地和两个机器人组成: 无人机-研究员 调查行星；机器人-采集器 获得资源。操作它们需要能量。\r\n    2. 水培。是氧气和有机物的来源。有机物被用于制造食物和呼吸所需的氧气.这很好! 但它们也消耗能量。没有能量就不能使用。需要一个星期才能成熟。\r\n    3. 太阳能电池板。有阳光就可以用它产生能量。\r\n    4. 氧气生产站。 处理大气层内的空气（如果可用）成为氧气。";
			helptext2.text = "\r\n    5. 合成站。它允许合成其他的资源。请不要问我怎么做。这是一个未来的技术！\r\n    你可以升级每个建筑。通过升级，提高性能和其他有用的属性。使得他们百分百会变得更好!每个机器人的机器人模块是单独升级的。\r\n    你可以拆卸建筑。目的是什么？有两种选择：如果你需要的金属或建筑无法放入飞船 (稍后解释)。\r\n    机器人很独立, 但是你可以送它们去旅行只要给它们充电。机器人-采集器可以搜索资源本身或通过通信对话。通过远程控制你可以得到更多的资源，最重要的是那些你需要的资源(否则，它们会拿走看到的一切)。";
			helptext3.text = "\r\n\t需求。宇航员会感到饥饿。角色有4个基本需求：氧气、食物/水、睡眠、娱乐。为了满足它们不会挨饿和口渴，耗费一些有机物和几个小时的游戏时间是必须的。他们需要睡觉来缓解疲劳(约8小时)；然而，他在饿着肚子的时候是睡不着的。宇航服氧气进入住宿模块时自动填充。在这里会消耗氧气。看电视或听音乐能减少疯狂度。\r\n    宇航服氧气容量在10%以下时，就要尽快给宇航员填充。如果宇航服氧气耗尽，你就死定了 (然而，你会得到一个成就)。如果你不吃饭超过48小时，你也会死定了(你也会得到一个成就作为奖励)。\r\n    一个昏昏欲睡或者疯狂的宇航员是不会工作的。";
			helptext4.text = "\r\n\t你在建造一个宇宙飞船后将能飞往其他行星。注意系统地图中行星的位置 - 行星的轨道每天都在变化。你要选择正确的时间和距离尽可能的接近行星同时也要节省燃料。有时你要回到之前调查的行星转运点，你可以积累燃料。\r\n    你可以在一开始就建造宇宙飞船，即使你没有足够的铁 - 这将在建筑施工过程中消耗。当你的飞船升级时，你无法拆卸已经在建的建筑。\r\n    在游戏结束时需要超光速推进装置 - 进行最后一次猛冲，所以你可以搁置其建设 (它的重量会过度的燃烧燃料)。顺便一提，一定要非常关注宇宙飞船的重量 - 它非常影响飞行时所需的燃料。";
			helptext5.text = "\r\n\t您可以在系统地图中检查需要完成的目标。游戏完成后也需要在那进行最后完成。总分取决于收集的资源、创建的建筑、飞船的等级。此外，游戏时间越少，总分越高。当你抵达地球会得到一个奖励。\r\n\r\n    如果你失败了，可以重新开始新的游戏 - 行星的参数都会重新生成，它有可能让你更容易活下去或者比之前更难.\r\n\r\n    希望你会喜欢这个故事。祝你好运！";
			infotitle.text = "信息";
			developer.text = "Developed by, concept: Ivan Petrov";
			feedback.text = "留下反馈";
			moregames.text = "更多游戏";
			vk.text = "VKontakte 社区";
			shoptitle.text = "商店";
			buy1.text = "购买";
			buy2.text = "购买";
			buy3.text = "购买";
			buy4.text = "购买";
			price1.text = "价格: $0.99";
			price2.text = "价格: $1.49";
			price3.text = "价格: $4.49";
			price4.text = "价格: $7.49";
			noads.text = "感谢作者";
			thanks1.text = "感谢作者";
			thanks2.text = "感谢作者";
			thanks3.text = "感谢作者";
			loading.text = "加载中";
			setttitle.text = "设置";
			settlang.text = "语言";
			settsound.text = "音效";
			settmusic.text = "音乐";
			settclear.text = "重置进度";
			cleartitle.text = "警告！";
			cleartext.text = "你真的要删除所有游戏数据？";
			feedtitle.text = "反馈";
			feedtext.text = "喜欢本游戏？\r\n要留下反馈吗？";
			feedyes.text = "是";
			feednotnow.text = "以后";
			feednever.text = "从不";
			break;
		}
	}
}
