/*
 * Holds every UI string of the game in static fields and fills them for the device language when
 * the component wakes. Awake takes a snapshot of the stored Chinese script choice, then picks
 * Chinese, Japanese or English text; the Chinese path goes through ChineseSpecialCase, which reads
 * the choice again to pick traditional or simplified text. Start repeats the Chinese assignment
 * only when the stored choice no longer matches that snapshot. The Settings menu writes the choice
 * and calls ChineseSpecialCase directly, so every reader of these fields sees the new text at
 * once.
 */
using UnityEngine;
public class Locale : MonoBehaviour {


	//chinese special case
	public static int cachedCTSswitch = -1;
	/// <summary>
	/// Snapshot of chineseTSswitch taken in Awake; Start compares against it to tell whether the
	/// choice changed after this component used it.
	/// </summary>
	public static int chineseTSswitchN = -1;
	/// <summary>
	/// Persisted Chinese script choice: only the value 1 selects traditional text, and any other
	/// value, such as the 2 that Settings stores, selects simplified. The setter writes PlayerPrefs
	/// and the cache together, so later reads skip PlayerPrefs.
	/// </summary>
	public static int chineseTSswitch {
		get {
			if (cachedCTSswitch != -1) {
					return cachedCTSswitch;
				}
			
			// With no saved key the value stays 1, so traditional text is the default until the
			// player picks otherwise.
			int val = 1;
			if (PlayerPrefs.HasKey("chineseTSswitch")) 
			{
				val = PlayerPrefs.GetInt ("chineseTSswitch");
			} 
			cachedCTSswitch = val;
			return val;
		}
		set 
		{
			PlayerPrefs.SetInt("chineseTSswitch", value);
			cachedCTSswitch = value;
		}
	}

	/// <summary>
	/// Overwrites every UI string field with Chinese text, chosen by the persisted switch. Both
	/// branches assign the same full set of fields, as do the Japanese and English branches in
	/// Awake, so switching scripts or languages leaves no string from the previous one behind. A
	/// field added to one branch must be added to every branch, or it keeps whatever text was
	/// assigned last.
	/// </summary>
	public static void ChineseSpecialCase(){
		if (chineseTSswitch == 1) { //chinese Trad
			bestScore = "最佳得分: ";
			scoress = "得分";
			credits ="製作組";
			gDesign = "遊戲設計";
			coder = "程式設計";
			spThx = "特別感謝";
			sCredits = "音效製作";
			parseCom = "*高分榜使用Parse服務";
			soundOn = "音效";
			soundOff = "音效";
			sceneL = "背景";
			sceneD = "背景";
			dotBgt = "● ● ● 亮度： ";
			tutV = "教學影片";
			resetS = "分數";
			noVID = "-無效ID-";
			scored = "得分: ";
			scoreL = "-高分榜-";
			upding = "刷新中...";
			subScore = "上傳得分";
			less12 = "請輸入12字以內的ID";
			plzWait = "請稍候...";
			confirm = "確認";
			cancel = "取消";
			changeNm = "更改名字";
			submitMsg = "分數上傳成功";
			submitMsgFail = "分數無法上傳\n請確認網路連線";
			pquit = "結束";
			pcontinue = "繼續";
			psave = "儲存";
			l0s6 = "Lv0 點槍兵";
			l1s12 = "Lv1 點習生";
			l2s24 = "Lv2 打點者";
			l3s36 = "LV3 點鬥士";
			l4s48 = "Lv4 斬點使";
			l5s60 = "Lv5 狙點手";
			l6s72 = "Lv6 點騎士";
			l7s85 = "Lv7 點聖騎";
			l8s100 = "Lv8 卡點捕手";
			l9s115 = "Lv9 打點專家";
			l10s135 = "Lv10 召點幻士";
			l11s160 = "Lv11 斬點戰豪";
			l12s190 = "Lv12 死點法師";
			l13s225 = "Lv13 神點達人";
			l14s270 = "Lv14 傳說點者";
			l15s325 = "Lv15 無上點聖";
			l16s390 = "Lv16 究極點王";
			l17s502 = "Lv17 終極點魔";
			max503 = "Max -最終點神-";
			s0 = "膝蓋中箭了嘛？";
			s6 = "你看看你";
			s12 = "好的開始！";
			s24 = "不錯嘛！";
			s36 = "很好但不夠強大！";
			s48 = "真的有練過喔！";
			s60 = "反「射」過人";
			s72 = "喔！嘿！哈！嗯！";
			s85 = "一定是幻覺。";
			s100 = "突破盲點了！";
			s115 = "放開那個點點！";
			s135 = "按下去沒問題！";
			s160 = "喵！帕！斯！";
			s190 = "令尊在夏威夷教過吧？";
			s225 = "教練，我想拜你為師";
			s270 = "禁止事項！啾咪☆";
			s325 = "您打算重置世界！？";
			s390 = "您的手指是奇行種";
			s502 = "再往上就神作了！";
			s503 = "-您是新世界的神-";
			totalDots = "點點總數";
			totalRnds = "回合總數";
			feedback = "給評價";
		}else{//chinese Simp
			bestScore = "最佳得分: ";
			scoress = "得分";
			credits ="制作组";
			gDesign = "游戏设计";
			coder = "程式设计";
			spThx = "特别感谢";
			sCredits = "音效制作";
			parseCom = "*高分榜使用Parse服务";
			soundOn = "音效";
			soundOff = "音效";
			sceneL = "背景";
			sceneD = "背景";
			dotBgt = "● ● ● 亮度： ";
			tutV = "教学影片";
			resetS = "分数";
			noVID = "-无效ID-";
			scored = "得分: ";
			scoreL = "-高分榜-";
			upding = "刷新中...";
			subScore = "上传得分";
			less12 = "请输入12字以内的ID";
			plzWait = "请稍候...";
			confirm = "确认";
			cancel = "取消";
			changeNm = "更改名字";
			submitMsg = "分数上传成功";
			submitMsgFail = "分数无法上传\n请检查网络连接";
			pquit = "结束";
			pcontinue = "继续";
			psave = "保存";
			l0s6 = "Lv0 点枪兵";
			l1s12 = "Lv1 点习生";
			l2s24 = "Lv2 打点者";
			l3s36 = "LV3 点斗士";
			l4s48 = "Lv4 斩点使";
			l5s60 = "Lv5 狙点手";
			l6s72 = "Lv6 点骑士";
			l7s85 = "Lv7 点圣骑";
			l8s100 = "Lv8 卡点捕手";
			l9s115 = "Lv9 打点专家";
			l10s135 = "Lv10 召点幻士";
			l11s160 = "Lv11 斩点战豪";
			l12s190 = "Lv12 死点法师";
			l13s225 = "Lv13 神点达人";
			l14s270 = "Lv14 传说点者";
			l15s325 = "Lv15 无上点圣";
			l16s390 = "Lv16 究极点王";
			l17s502 = "Lv17 终极点魔";
			max503 = "Max -最终点神-";
			s0 = "膝盖中箭了嘛？";
			s6 = "你看看你";
			s12 = "好的开始！";
			s24 = "不错嘛！";
			s36 = "很好但不够强大！";
			s48 = "真的有练过喔！";
			s60 = "反「射」过人";
			s72 = "喔！嘿！哈！嗯！";
			s85 = "一定是幻觉。";
			s100 = "突破盲点了！";
			s115 = "放开那个点点！";
			s135 = "按下去没问题！";
			s160 = "喵！帕！斯！";
			s190 = "令尊在夏威夷教过吧？";
			s225 = "教练，我想拜你为师";
			s270 = "禁止事项！啾咪☆";
			s325 = "您打算重置世界！？";
			s390 = "您的手指是奇行种";
			s502 = "再往上就神作了！";
			s503 = "-您是新世界的神-";
			totalDots = "点点总数";
			totalRnds = "回合总数";
			feedback = "给评价";
		}
	}



	//space label locale
	public static string bestScore;
	/// <summary>
	/// These static strings are shared by all readers and stay null until a Locale component's
	/// Awake assigns them; each language branch replaces the whole group at once.
	/// </summary>
	public static string scoress;
	public static string credits;
	public static string gDesign;
	public static string coder;
	public static string spThx;
	public static string sCredits;
	public static string parseCom;
	public static string soundOn;
	public static string soundOff;
	public static string sceneL;
	public static string sceneD;
	public static string dotBgt;
	public static string tutV;
	public static string resetS;
	public static string noVID;
	public static string scored;
	public static string scoreL;
	public static string upding;
	public static string subScore;
	public static string less12;
	public static string plzWait;
	public static string confirm;
	public static string cancel;
	public static string changeNm;
	public static string submitMsg;
	public static string submitMsgFail;
	public static string pquit;
	public static string pcontinue;
	public static string psave;
	public static string totalDots;
	public static string totalRnds;
	public static string feedback;

	//achivement title locale
	public static string l0s6;
	/// <summary>
	/// Title strings are replaced together with the labels below whenever a language branch runs;
	/// nothing in this class reads them.
	/// </summary>
	public static string l1s12;
	public static string l2s24;
	public static string l3s36;
	public static string l4s48;
	public static string l5s60;
	public static string l6s72;
	public static string l7s85;
	public static string l8s100;
	public static string l9s115;
	public static string l10s135;
	public static string l11s160;
	public static string l12s190;
	public static string l13s225;
	public static string l14s270;
	public static string l15s325;
	public static string l16s390;
	public static string l17s502;
	public static string max503;

	//achivement labels locale
	public static string s0;
	public static string s6;
	public static string s12;
	public static string s24;
	public static string s36;
	public static string s48;
	public static string s60;
	public static string s72;
	public static string s85;
	public static string s100;
	public static string s115;
	public static string s135;
	public static string s160;
	public static string s190;
	public static string s225;
	public static string s270;
	public static string s325;
	public static string s390;
	public static string s502;
	public static string s503;


	// Use this for initialization
	void Start () {
		//runtime language switch
		if (Application.systemLanguage.ToString () == "Chinese" && chineseTSswitchN != chineseTSswitch) {
			ChineseSpecialCase ();
		}
	}
	
	/// <summary>
	/// The snapshot is taken first so Start can compare against the exact value this call used.
	/// </summary>
	void Awake () {
		//runtime language assignment
		chineseTSswitchN = chineseTSswitch; //prevent comparing null=null at start
		// The language is matched by the text of the SystemLanguage enum name, so only the value
		// named exactly Chinese takes the Chinese branch, only Japanese the second, and every
		// other language falls through to English, which acts as the fallback.
		if(Application.systemLanguage.ToString () == "Chinese") { //chinese
			ChineseSpecialCase ();
			
		} else if (Application.systemLanguage.ToString () == "Japanese") { //japanese
			bestScore = "最高得点: ";
			scoress = "得点";
			credits ="クレジット";
			gDesign = "デザイン";
			coder = "コーディング";
			spThx = "スペシャル";
			sCredits = "ソウンド クレジット";
			parseCom = "*リーボーはParseによって供給";
			soundOn = "ソウンド";
			soundOff = "ソウンド";
			sceneL = "背景";
			sceneD = "背景";
			dotBgt = "● ● ● の明るさ： ";
			tutV = "チュートリアル";
			resetS = "得点";
			noVID = "-無効なID-";
			scored = "得点: ";
			scoreL = "-リーダーボード-";
			upding = "更新中...";
			subScore = "得点アップ";
			less12 = "12文字以下ご入力下さい";
			plzWait = "少々お待ち...";
			confirm = "確認";
			cancel = "キャンセル";
			changeNm = "名前変更";
			submitMsg = "得点アップ成功";
			submitMsgFail = "アップ失敗\nネットをチェックして下さい";
			pquit = "終了";
			pcontinue = "続け";
			psave = "セーブ";
			l0s6 = "Lv0 点槍兵";
			l1s12 = "Lv1 点修生";
			l2s24 = "Lv2 打点者";
			l3s36 = "Lv3 点闘士";
			l4s48 = "Lv4 点切者";
			l5s60 = "Lv5 狙点者";
			l6s72 = "Lv6 点騎士";
			l7s85 = "Lv7 点聖騎";
			l8s100 = "Lv8 点喚士";
			l9s115 = "Lv9 打点専門";
			l10s135 = "Lv10 化点捕士";
			l11s160 = "Lv11 切点武者";
			l12s190 = "Lv12 降点術師";
			l13s225 = "Lv13 神点達人";
			l14s270 = "Lv14 伝説点者";
			l15s325 = "Lv15 無上点聖";
			l16s390 = "Lv16 究極点王";
			l17s502 = "Lv17 究極点魔";
			max503 = "Max -最終点神-";
			s0 = "膝に矢を受けた？";
			s6 = "まじ？";
			s12 = "悪くない!";
			s24 = "なかなかやる！";
			s36 = "良いが、まだ強くない";
			s48 = "ステキ、練習した？";
			s60 = "すばらしい反射神経";
			s72 = "へいへいほー！";
			s85 = "きっとまぼろし！";
			s100 = "盲点突破！";
			s115 = "あの点々放せ！";
			s135 = "大丈夫、タブ続け！";
			s160 = "にゃんぱすー！"; 
			s190 = "ハワイで親父に教わった";
			s225 = "点々がしたいですか！";
			s270 = "禁則事項です～"; 
			s325 = "世界リセットしたい？"; 
			s390 = "あなたの指は奇行種";
			s502 = "この上は神の世界";
			s503 = "-あなたは新世界の神-";
			totalDots = "点点総数";
			totalRnds = "ラウンド総数";
			feedback = "レビュー";
			
		} else { //english
			// Reached for every system language other than the two tested above.
			bestScore = "Best Score: ";
			scoress = "Score";
			credits ="Credits";
			gDesign = "Game Design";
			coder = "The Coder";
			spThx = "SP.Thanks";
			sCredits = "Sound Credits";
			parseCom = "*High Scores powered by Parse";
			soundOn = "Sound";
			soundOff = "Sound";
			sceneL = "Scene";
			sceneD = "Scene";
			dotBgt = "●●● Brightness: ";
			tutV = "Tutorial Video";
			resetS = "Score";
			noVID = "-No Valid ID-";
			scored = "Score: ";
			scoreL = "-High Scores-";
			upding = "Updating...";
			subScore = "Submit Score";
			less12 = "Input 12 or less characters";
			plzWait = "Please Wait...";
			confirm = "Confirm";
			cancel = "Cancel";
			changeNm = "Change Name";
			submitMsg = "New score submitted successfully.";
			submitMsgFail = "New score failed to submit.\n Please check connection.";
			pquit = "Quit";
			pcontinue = "Continue";
			psave = "Save";
			l0s6 = "Lv0 N00b";
			l1s12 = "Lv1 Drainee";
			l2s24 = "Lv2  Dotter";
			l3s36 = "Lv3 Dladiator";
			l4s48 = "Lv4 DSlayer";
			l5s60 = "Lv5 DSniper";
			l6s72 = "Lv6 Dnight";
			l7s85 = "Lv7 Daladin";
			l8s100 = "Lv8 DCatcher";
			l9s115 = "Lv9 Dummoner";
			l10s135 = "Lv10 DotL33t";
			l11s160 = "Lv11 Damurai";
			l12s190 = "Lv12 DMagician";
			l13s225 = "Lv13 Decromancer";
			l14s270 = "Lv14 DLegend";
			l15s325 = "Lv15 GigaDotter";
			l16s390 = "Lv16 UltraDotter";
			l17s502 = "Lv17 DotDevil";
			max503 = "Max -THE.DOT.GOD-";
			s0 = ".....Huh?";
			s6 = "Are you serious?";
			s12 = "Good start!";
			s24 = "Not bad!";
			s36 = "Very good!";
			s48 = "Nice skill!";
			s60 = "Great reflex!";
			s72 = "Wow! Wow! Wow!";
			s85 = "Unbelievable!";
			s100 = "Unstoppable!";
			s115 = "Triple digits!";
			s135 = "No man's land!";
			s160 = "This is crazy!";
			s190 = "You own the dots!";
			s225 = "Gold finger(s)!";
			s270 = "Out of reach!";
			s325 = "Totally Insane!";
			s390 = "Beyond Titans!";
			s502 = "Nearly Above All!";
			s503 = "-THE HIGHEST-";
			totalDots = "Total Dots";
			totalRnds = "Total Rounds";
			feedback = "Review";
			
		}
		
		
	}

}
