/*
 * Base of each scene: Awake makes sure the cross-scene AppManager and AudioManager exist, builds
 * the Bottom and Middle layer roots and the game manager, binds the tap area, zoom-cancel and
 * place buttons to methods by name, then calls AwakeStg, while Start calls StartStg. Subclasses
 * add scene behaviour through virtual hooks and through setObjOpteBg<n> methods found by
 * reflection. Talk rows come from a CSV loaded by a set*CsvData call before ctrlTalk; taps advance
 * rows until one whose end flag is "1", and then setEndTalkOption may chain a background change
 * and another talk. bTalkingFlg, bFooterGray and bEndFooterMenuLock are shared gates between talk,
 * footer menus and moves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// The base of every scene script: layers, backgrounds, talk, footer, items, cards and scene moves.
/// The scene's object (SceneManager) carries it; Awake and Start run AwakeStg and StartStg.
/// </summary>
public class StgBase : MonoBehaviour {
	// Stg3, Stg7 and Stg11 write MyDT.EnumBtnTarget under using MyLib: the same target, reached from here
	protected static class MyDT { public static class EnumBtnTarget { public const MyLib.MyDT.EnumBtnTarget SceneManager = MyLib.MyDT.EnumBtnTarget.SceneManager; } }

	protected const float FADETIME = 2.5f;
	protected const float BLACKHOLD = 2.5f;
	protected const float BGMVOL = 1.0f;
	protected const float SEVOL = 1.0f;

	/// <summary>
	/// Created in Awake on a new GameManager object; the item manager is added to that same object.
	/// </summary>
	protected GC_GameManager GC_GameManager;
	protected GC_ItemManager GC_ItemManager;

	// 背景・レイヤー
	protected int iNowBg;
	/// <summary>
	/// Each slot keeps the current instance so the next set call can destroy the old one before
	/// making a new one.
	/// </summary>
	protected GameObject goBg, goZmBg, goStill, goStillEvent, goEffect, goEventBuck;
	protected GameObject goFadeInOut, goFadeInOut2, goOpeningText;
	protected GameObject goTalkMenu, goQuestionMenu, goCardItem, goArchiveItem;
	protected GameObject goTmp, goTmp2, goTmp3, goTmp4;
	protected TweenAlpha twaTmp;
	protected TweenPosition twpTmp, twpTmp2;
	GameObject goBottom, goMiddle, goStandChara, goPopUp;
	/// <summary>
	/// Set to true by setObjBg the first time its background is built.
	/// </summary>
	protected bool bFirstShowPlaceBg01, bFirstShowPlaceBg02, bFirstShowPlaceBg03, bFirstShowPlaceBg04, bFirstShowPlaceBg05, bFirstShowPlaceBg06;
	protected bool bFirstShowPlaceBg07, bFirstShowPlaceBg08, bFirstShowPlaceBg09, bFirstShowPlaceBg10, bFirstShowPlaceBg11;
	protected bool bBgGlayColor;

	// 会話
	Dictionary<int, string[]> dicTalk = new Dictionary<int, string[]>();
	List<int> listTalkNo = new List<int>();
	/// <summary>
	/// Index into listTalkNo, not a talk number, so rows advance in CSV order.
	/// </summary>
	int iTalkIndex = -1;
	/// <summary>
	/// Coroutine name that the next tap starts; while it is non-empty, taps run it instead of
	/// advancing a talk.
	/// </summary>
	string strTapCoroutine = string.Empty;
	protected bool bTalkingFlg;
	protected bool bTalkingChara, bCharaStandBg, bItemWrongTalking, bDestroyZmItemTalking;
	protected bool bSearchModeTalking, bFileModeTalking;
	protected string strStandChara = string.Empty;
	protected string strTalkingChara = string.Empty;
	/// <summary>
	/// Four topic flags, each turned to '1' by setStatusChage.
	/// </summary>
	protected string strImigoTalkStatus = "0000";
	protected string strTagataTalkStatus = "0000";
	protected string strKuroSiroTalkStatus = "0000";
	protected string strKuroTalkStatus = "0000";
	protected string strSiroTalkStatus = "0000";
	protected string strBeforBGMName = string.Empty;

	// フッター・移動
	protected bool bSearchMenuOpen, bFileMenuOpen, bEndFooterMenuLock, bResetBtnOff, bMoveInPossible;
	bool bFooterGray, bMoveGray;
	/// <summary>
	/// Place buttons a move may go to; moveView ignores any other.
	/// </summary>
	protected List<GameObject> listGoMovePossiblePlace = new List<GameObject>();

	// アイテム・カード・アーカイブ
	protected List<string> listStrItem = new List<string>();
	protected string strSelectItemName = string.Empty;
	/// <summary>
	/// Set by ctrlGetItem through reflection from the item name.
	/// </summary>
	protected bool bItem1Get, bItem2Get, bItem3Get, bItem4Get, bItem5Get, bItem6Get, bItem7Get, bItem8Get, bItem9Get, bItem10Get;
	protected bool bItem11Get, bItem12Get, bItem13Get, bItem14Get, bItem16Get, bItem17Get, bItem18Get, bItem19Get, bItem20Get;
	protected bool bItem21Get, bItem22Get, bItem23Get, bItem24Get, bItem25Get, bItem27Get, bItem28Get, bItem29Get, bItem30Get;
	protected bool bItem31Get, bItem32Get, bItem33Get, bItem34Get;
	protected bool bCardItem1, bCardItem2, bCardItem3, bCardItem4, bCardItem5, bCardItem6, bCardItem7, bCardItem8, bCardItem9;
	protected bool bCard2Item1, bCard2Item2, bCard2Item3, bCard2Item4, bCard2Item5, bCard2Item6, bCard2Item7, bCard2Item8, bCard2Item9;
	protected bool bArchiveItem1, bArchiveItem2, bArchiveItem3, bArchiveItem4, bArchiveItem5, bArchiveItem6, bArchiveItem7;
	protected bool bArchiveSyuki1005;
	protected bool bEndingComp;

	// ダイヤル錠
	protected int iDaiyaruCounterOne, iDaiyaruCounterTwo, iDaiyaruCounterThree;
	protected bool bDaiyaruOne, bDaiyaruTwo, bDaiyaruThree, bDaiyaruLockOpen;

	void Awake() {
		// AddComponent runs the manager's Awake at once, which sets instance; a manager that
		// already exists is reused.
		if (AppManager.instance == null) {
			new GameObject("AppManager").AddComponent<AppManager>();
		}
		if (AudioManager.instance == null) {
			new GameObject("AudioManager").AddComponent<AudioManager>();
		}
		goBottom = new GameObject("Bottom");
		goMiddle = new GameObject("Middle");
		// Must exist before the bindings below, which read its button objects.
		GC_GameManager = new GameObject("GameManager").AddComponent<GC_GameManager>();
		GC_ItemManager = GC_GameManager.gameObject.AddComponent<GC_ItemManager>();
		UIEventListener.Get(GC_GameManager.goTap).onClick = delegate { setTap(); };
		// Bound by method name on this scene object, so renaming resetBgZm or moveView breaks
		// these buttons.
		MyLib.MyMethod.setBm(ref GC_GameManager.goZmBgCancel, "resetBgZm", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] {}, false);
		GameObject[] goArrPlace = getPlaceObj();
		// Button i moves to background PLACEBG[i], passed as text, e.g. the first button passes
		// "10".
		for (int i = 0; i < goArrPlace.Length; i++) {
			MyLib.MyMethod.setBm(ref goArrPlace[i], "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { PLACEBG[i].ToString() }, false);
		}
		// All endings are seen when the 12-character EndingFlg has no '0' left; AppManager's Awake
		// has already filled a missing key with twelve '0's.
		bEndingComp = !PlayerPrefs.GetString("EndingFlg").Contains("0");
		// Runs last, so subclasses find the managers and buttons already built.
		AwakeStg();
	}

	void Start() {
		StartStg();
	}

	protected virtual void AwakeStg() {
	}

	protected virtual void StartStg() {
	}

	//-----------------------------------
	// レイヤー
	//-----------------------------------
	GameObject setObj(string strPath, GameObject goLayer) {
		// Each layered object is loaded from Resources and parented under Bottom or Middle; the
		// ref overloads keep the instance so it can be destroyed later.
		GameObject go = Instantiate(Resources.Load<GameObject>(strPath));
		go.transform.SetParent(goLayer.transform);
		// Only these two prefabs get a tap handler, which calls setEndingTitleAfter by name.
		if (strPath == "Common/EndingTitle" || strPath == "Common/Ending") {
			//タップでエンディングを抜ける
			MyLib.MyMethod.setBm(ref go, "setEndingTitleAfter", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] {});
		}
		return go;
	}

	protected void setBottomObj(string strPath) {
		setObj(strPath, goBottom);
	}

	protected void setBottomObj(string strPath, ref GameObject goTarget) {
		goTarget = setObj(strPath, goBottom);
	}

	protected void setMiddleObj(string strPath) {
		setObj(strPath, goMiddle);
	}

	protected void setMiddleObj(string strPath, ref GameObject goTarget) {
		goTarget = setObj(strPath, goMiddle);
	}

	protected void setStill(string strStillName) {
		setMiddleObj("Still/" + strStillName, ref goStill);
	}

	protected void resetStill() {
		Destroy(goStill);
		goStill = null;
	}

	/// <summary>画面効果（f:フラッシュ r:赤 vq:揺れ）</summary>
	protected void setEffect(string strEffect) {
		// Destroying the previous effect first keeps one effect on screen at a time.
		Destroy(goEffect);
		setMiddleObj("Effect/" + strEffect, ref goEffect);
	}

	protected void tmpNull() {
		goTmp = goTmp2 = goTmp3 = goTmp4 = null;
		twaTmp = null;
		twpTmp = twpTmp2 = null;
	}

	//-----------------------------------
	// 背景
	//-----------------------------------
	void setObjBaseBg(int iBg) {
		Destroy(goBg);
		setBottomObj("Bg/bg" + iBg, ref goBg);
	}

	/// <summary>iNowBgの背景を作り直す</summary>
	protected void setObjBg() {
		setObjBaseBg(iNowBg);
		// Optional extras: a method setObjOpteBg<n> is looked up on the runtime type, so a
		// subclass override runs; a number with no such method, e.g. 33, gets only the base
		// background.
		MethodInfo miOpte = GetType().GetMethod("setObjOpteBg" + iNowBg, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		if (miOpte != null) {
			miOpte.Invoke(this, null);
		}
		// The number is padded to two digits, so 7 finds bFirstShowPlaceBg07, while 20 finds no
		// field and is skipped.
		FieldInfo fiFirst = typeof(StgBase).GetField("bFirstShowPlaceBg" + iNowBg.ToString("00"), BindingFlags.Instance | BindingFlags.NonPublic);
		if (fiFirst != null) {
			fiFirst.SetValue(this, true);
		}
	}

	protected void setObjBaseBg1() { setObjBaseBg(1); }
	protected void setObjBaseBg2() { setObjBaseBg(2); }
	protected void setObjBaseBg3() { setObjBaseBg(3); }
	protected void setObjBaseBg4() { setObjBaseBg(4); }
	protected void setObjBaseBg7() { setObjBaseBg(7); }
	protected void setObjBaseBg10() { setObjBaseBg(10); }
	protected void setObjBaseBg11() { setObjBaseBg(11); }
	protected void setObjBaseBg20() { setObjBaseBg(20); }
	protected void setObjBaseBg21() { setObjBaseBg(21); }
	protected void setObjBaseBg22() { setObjBaseBg(22); }
	protected void setObjBaseBg26() { setObjBaseBg(26); }
	protected void setObjBaseBg30() { setObjBaseBg(30); }
	protected void setObjBaseBg31() { setObjBaseBg(31); }
	protected void setObjBaseBg32() { setObjBaseBg(32); }
	protected void setObjBaseBg33() { setObjBaseBg(33); }
	protected void setObjBaseBg35() { setObjBaseBg(35); }
	protected void setObjBaseBg37() { setObjBaseBg(37); }
	protected void setObjBaseBg40() { setObjBaseBg(40); }

	protected virtual void setObjOpteBg1() {}
	protected virtual void setObjOpteBg2() {}
	protected virtual void setObjOpteBg3() {}
	protected virtual void setObjOpteBg4() {}
	protected virtual void setObjOpteBg5() {}
	protected virtual void setObjOpteBg6() {}
	protected virtual void setObjOpteBg7() {}
	protected virtual void setObjOpteBg8() {}
	protected virtual void setObjOpteBg9() {}
	protected virtual void setObjOpteBg10() {}
	protected virtual void setObjOpteBg11() {}
	protected virtual void setObjOpteBg20() {}
	protected virtual void setObjOpteBg21() {}
	protected virtual void setObjOpteBg22() {}
	protected virtual void setObjOpteBg24() {}
	protected virtual void setObjOpteBg26() {}
	protected virtual void setObjOpteBg30() {}
	protected virtual void setObjOpteBg31() {}
	protected virtual void setObjOpteBg32() {}
	protected virtual void setObjOpteBg35() {}
	protected virtual void setObjOpteBg37() {}
	protected virtual void setObjOpteBg40() {}

	//-----------------------------------
	// サウンド
	//-----------------------------------
	protected void setBGM(string strBGM) {
		// Recorded even when the name is not registered and nothing plays.
		AudioManager.instance._Play(strBGM);
		strBeforBGMName = strBGM;
	}

	protected void setSE(string strSE) {
		AudioManager.instance._Play(strSE);
	}

	protected void setWaterVolume(float fVolume) {
		// Only changed while water is playing, so a stopped water sound keeps its old volume.
		if (AudioManager.instance.isPlaySound("water")) {
			AudioManager.instance.chageVolume("water", fVolume);
		}
	}

	//-----------------------------------
	// 黒画面テキスト
	//-----------------------------------
	protected IEnumerator scBlackScreenText(string strText1, string strText2, string strText3, float fWait, string strNext, string strColor = "") {
		// The tap area is hidden during the wait so the text cannot be skipped; after fWait
		// seconds a tap starts the coroutine named strNext.
		GC_GameManager.goTap.SetActive(false);
		GC_GameManager.goBlackScreen.SetActive(true);
		setBottomObj("Common/OpeningText", ref goOpeningText);
		string[] strArrText = { strText1, strText2, strText3 };
		for (int i = 0; i < 3; i++) {
			// The OpeningText prefab needs children named 1, 2 and 3 with UILabels; red is applied
			// only when strColor is "Red".
			UILabel uil = goOpeningText.transform.FindChild((i + 1).ToString()).GetComponent<UILabel>();
			if (strColor == "Red") {
				uil.color = new Color(1f, 0f, 0f);
			}
			uil.text = strArrText[i];
		}

		yield return new WaitForSeconds(fWait);

		//タップで次へ
		strTapCoroutine = strNext;
		GC_GameManager.goTap.SetActive(true);
	}

	protected void resetBlackScreenText() {
		strTapCoroutine = string.Empty;
		GC_GameManager.goBlackScreen.SetActive(false);
	}

	//-----------------------------------
	// 会話
	//-----------------------------------
	void loadTalkData() {
		dicTalk.Clear();
		listTalkNo.Clear();
		string[] strArrLine = Resources.Load<TextAsset>("Csv/" + GetType().Name).text.Replace("\r", "").Split('\n');
		for (int i = 1; i < strArrLine.Length; i++) {
			if (strArrLine[i].Trim() == string.Empty) {
				continue;
			}
			string[] strArrRow = strArrLine[i].Split(',');
			// Short rows are padded to 12 columns and the nulls made empty, so every column can be
			// indexed; extra columns are cut off, and a literal \n in a cell becomes a line break.
			System.Array.Resize(ref strArrRow, 12);
			for (int k = 0; k < strArrRow.Length; k++) {
				strArrRow[k] = (strArrRow[k] ?? string.Empty).Replace("\\n", "\r\n");
			}
			// A non-numeric first cell throws FormatException; a repeated number replaces the row
			// in dicTalk but is listed twice, and IndexOf finds the first entry.
			int iNo = int.Parse(strArrRow[0]);
			dicTalk[iNo] = strArrRow;
			listTalkNo.Add(iNo);
		}
	}

	protected void setCsvData() {
		loadTalkData();
	}

	protected void setEDCsvData() {
		loadTalkData();
	}

	protected void setProfileCsvData() {
		loadTalkData();
	}

	protected void ctrlTalk(int iTalkNo, bool bButtonGray = true, bool bTapOn = true) {
		bTalkingFlg = true;
		//会話はタップを受ける（ギミックの後の全面ブロックを外す）
		GC_GameManager.goAllNotActive.SetActive(false);
		bSearchModeTalking = bSearchMenuOpen;
		bFileModeTalking = bFileMenuOpen;
		//戦いに負けて隠した会話の窓を戻す
		GC_GameManager.goTalkCommon.SetActive(true);
		if (bButtonGray) {
			setButtonColorGray();
		}
		// An unknown talk number throws KeyNotFoundException naming the class and number.
		iTalkIndex = listTalkNo.IndexOf(iTalkNo);
		if (iTalkIndex < 0) {
			throw new KeyNotFoundException(GetType().Name + " talk " + iTalkNo);
		}
		showTalkRow(bTapOn);
	}

	void showTalkRow(bool bTapOn = true) {
		string[] strArrRow = dicTalk[listTalkNo[iTalkIndex]];
		// The character and the still change only when their cell is filled; a blank cell keeps
		// the previous one.
		if (strArrRow[2] != string.Empty) {
			setCharaAllProcess(strArrRow[2]);
		}
		if (strArrRow[8] != string.Empty) {
			resetStill();
			setStill(strArrRow[8]);
		}
		// {name} becomes the player's chosen name; the text goes both to the talk window and to
		// the full-screen label.
		string strText = strArrRow[3].Replace("{name}", GC_GameManager.strChoiceName);
		GC_GameManager.C_TalkObj.setTalk(strText);
		GC_GameManager.uilFullLabel.text = strText;

		// The hooks get the talk number as text; when chkEndingFlg returns true the talk stops
		// here with the tap area hidden.
		setNextTalkOpt(new string[] { strArrRow[0] });
		if (chkEndingFlg(new string[] { strArrRow[0] })) {
			bTalkingFlg = false;
			GC_GameManager.goTap.SetActive(false);
			return;
		}

		// Any filled answer column makes a question: each filled column 3+i shows button Ans<i>,
		// which calls setQuestionAns with i, e.g. an answer in column 6 shows Ans3 and passes "3".
		if (strArrRow[4] != string.Empty || strArrRow[5] != string.Empty || strArrRow[6] != string.Empty || strArrRow[7] != string.Empty) {
			//質問：答えを待つ
			GC_GameManager.goTap.SetActive(false);
			setBottomObj("Common/QuestionMenu", ref goQuestionMenu);
			for (int i = 1; i <= 4; i++) {
				GameObject goAns = goQuestionMenu.transform.FindChild("Ans" + i).gameObject;
				goAns.SetActive(strArrRow[3 + i] != string.Empty);
				if (strArrRow[3 + i] != string.Empty) {
					goAns.GetComponent<UILabel>().text = strArrRow[3 + i];
					MyLib.MyMethod.setBm(ref goAns, "setQuestionAns", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { i.ToString() }, false);
				}
			}
			return;
		}
		// With bTapOn false the row stays up with no tap area.
		GC_GameManager.goTap.SetActive(bTapOn);
	}

	/// <summary>画面タップ：黒画面テキストの続き、または次の行</summary>
	void setTap() {
		// Cleared before starting, so if the started coroutine sets a new name it is not wiped
		// afterwards.
		if (strTapCoroutine != string.Empty) {
			string strNext = strTapCoroutine;
			strTapCoroutine = string.Empty;
			StartCoroutine(strNext);
			return;
		}
		// Taps are ignored outside a talk and while goQuestionMenu is set.
		if (!bTalkingFlg || goQuestionMenu != null) {
			return;
		}
		string[] strArrRow = dicTalk[listTalkNo[iTalkIndex]];
		// Any end flag other than "1" moves to the next row in CSV order.
		if (strArrRow[1] != "1") {
			iTalkIndex++;
			showTalkRow();
			return;
		}

		//会話終了
		bTalkingFlg = false;
		bTalkingChara = false;
		GC_GameManager.goTap.SetActive(false);
		GC_GameManager.C_TalkObj.goParrent.SetActive(false);
		GC_GameManager.goMask.SetActive(false);
		//フッターのロックはその後の会話が終わるまで
		bEndFooterMenuLock = false;
		bFooterGray = false;
		// The base hands the row number and columns 9 to 11 to scAutoFadeMoveTalk: [1] wait
		// seconds, [2] next talk, [3] background.
		setEndTalkOption(new string[] { strArrRow[0], strArrRow[9], strArrRow[10], strArrRow[11], string.Empty, string.Empty, string.Empty, string.Empty });
		// StartCoroutine runs scAutoFadeMoveTalk up to its first yield, where it sets bTalkingFlg
		// if a talk or move follows, so chkEvent runs only when nothing is chained.
		if (!bTalkingFlg) {
			chkEvent();
		}
	}

	/// <summary>会話終了時の自動移動 [1]待ち秒 [2]次の会話 [3]背景</summary>
	protected IEnumerator scAutoFadeMoveTalk(string[] strArrArg) {
		// Example: {"12","1.5","13",""} grays the footer, waits 1.5 s and starts talk 13;
		// {"12","","","5"} fades, builds background 5 after a zero wait and frees the footer
		// unless bEndFooterMenuLock is set.
		if (strArrArg[2] == string.Empty && strArrArg[3] == string.Empty) {
			yield break;
		}
		int iEndTalkNum;
		if (int.TryParse(strArrArg[0], out iEndTalkNum)) {
			scAutoFadeMoveTalkOpt(iEndTalkNum);
		}
		bTalkingFlg = true;
		setButtonColorGray();
		if (strArrArg[3] != string.Empty) {
			setBottomObj("Common/FadeInOut2");
		}

		// Parsed with the invariant culture, so "1.5" reads the same under any device locale.
		yield return new WaitForSeconds(strArrArg[1] == string.Empty ? 0f : float.Parse(strArrArg[1], System.Globalization.CultureInfo.InvariantCulture));

		if (strArrArg[3] != string.Empty) {
			iNowBg = int.Parse(strArrArg[3]);
			setObjBg();
		}
		if (strArrArg[2] != string.Empty) {
			ctrlTalk(int.Parse(strArrArg[2]));
		} else {
			//移動だけ：フッターを戻す
			bTalkingFlg = false;
			if (!bEndFooterMenuLock) {
				bFooterGray = false;
			}
		}
	}

	protected virtual void scAutoFadeMoveTalkOpt(int iEndTalkNum) {
	}

	protected virtual void setNextTalkOpt(string[] iTalkNo) {
	}

	protected virtual void setEndTalkOption(string[] strArrArg) {
		StartCoroutine("scAutoFadeMoveTalk", strArrArg);
	}

	protected virtual bool chkEndingFlg(string[] strArrArg) {
		return false;
	}

	protected virtual void chkEvent() {
	}

	//-----------------------------------
	// おみくじ
	//-----------------------------------
	//おみくじの会話の始まり（[0]がカードの当たり）
	static readonly int[] OMIKUJITALK = { 417, 427, 444, 453, 462 };

	/// <summary>おみくじを引く：iKuji本に一本が当たり、外れは残りの会話から（フッターのロックはその会話の終わりまで）</summary>
	protected IEnumerator scLotteryGimmikOmikuji(int iKuji) {
		// Random.Range with ints excludes the maximum: with iKuji 5, talk 417 comes one time in
		// five, otherwise 427, 444, 453 or 462 with equal odds.
		int iTalkNo = Random.Range(0, iKuji) == 0 ? OMIKUJITALK[0] : OMIKUJITALK[Random.Range(1, OMIKUJITALK.Length)];
		goZmBg.transform.FindChild("Mask").gameObject.SetActive(true);
		ctrlTalk(iTalkNo);
		yield break;
	}

	//-----------------------------------
	// キャラ
	//-----------------------------------
	protected virtual void setCharaAllProcess(string strCharaNum) {
		resetStandChara();
		// resetStandChara clears strStandChara, which setStandChara then sets again; chkComment
		// hides the comment in the base.
		setStandChara(strCharaNum);
		chkComment(strCharaNum);
	}

	protected void setStandChara(string strCharaNum) {
		strStandChara = strCharaNum;
		bCharaStandBg = true;
		setMiddleObj("Chara/chara" + strCharaNum, ref goStandChara);
	}

	protected void resetStandChara() {
		Destroy(goStandChara);
		goStandChara = null;
		strStandChara = string.Empty;
	}

	protected virtual void chkComment(string strCharaNum) {
		GC_GameManager.goComment.SetActive(false);
	}

	protected virtual void setCharaTap(string[] strArrArgs) {
	}

	protected virtual void setTalkMenuSelect(string[] strArrArgs) {
	}

	/// <summary>話題iNo（1～4）を聞いた印をつける</summary>
	protected string setStatusChage(string strStatus, int iNo) {
		// Example: "0000" with iNo 3 gives "0010"; iNo outside 1 to the string's length throws
		// ArgumentOutOfRangeException.
		return strStatus.Substring(0, iNo - 1) + "1" + strStatus.Substring(iNo);
	}

	//-----------------------------------
	// フッター
	//-----------------------------------
	/// <summary>全部のフッターボタンを押せなくする（会話が終わると戻る）</summary>
	protected void setButtonColorGray() {
		// Cleared when a talk ends and by a move-only scAutoFadeMoveTalk.
		bFooterGray = true;
	}

	protected void setMoveButtonColorGray() {
		// Blocks moveView only, and unlike bFooterGray it is not cleared when a talk ends.
		bMoveGray = true;
	}

	/// <summary>
	/// The Reset button is bound again on each opening, to close this same menu with sound; any
	/// argument other than "Search" opens the file menu.
	/// </summary>
	protected void openFooterMenu(string[] strArrArgs) {
		if (bFooterGray || bEndFooterMenuLock) {
			return;
		}
		AudioManager.instance._Play("button");
		GameObject goMenu = strArrArgs[0] == "Search" ? GC_GameManager.goSearchMenu : GC_GameManager.goFileMenu;
		goMenu.SetActive(true);
		goTmp2 = goMenu.transform.FindChild("Reset").gameObject;
		MyLib.MyMethod.setBm(ref goTmp2, "closeFooterMenu", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { strArrArgs[0], "SoundOn" }, false);
		if (strArrArgs[0] == "Search") {
			bSearchMenuOpen = true;
		} else {
			bFileMenuOpen = true;
			setItemBox();
		}
	}

	protected void closeFooterMenu(string[] strArrArgs) {
		// "SoundOn" plays the button sound; scMoveView passes an empty entry to close quietly.
		if (strArrArgs.Length > 1 && strArrArgs[1] == "SoundOn") {
			AudioManager.instance._Play("button");
		}
		if (strArrArgs[0] == "Search") {
			bSearchMenuOpen = false;
			GC_GameManager.goSearchMenu.SetActive(false);
			resetSerchOpt();
		} else {
			bFileMenuOpen = false;
			strSelectItemName = string.Empty;
			GC_GameManager.bItemSelect = false;
			// Icons are tagged ItemIcon and rebuilt by setItemBox on each opening, so closing
			// removes them.
			MyLib.MyMethod.setDestroyTag("ItemIcon");
			GC_GameManager.goFileMenu.SetActive(false);
		}
		bResetBtnOff = false;
	}

	protected virtual void resetSerchOpt() {
	}

	protected void showHelpPopUp() {
		setMiddleObj("Common/HelpPopUp", ref goPopUp);
	}

	protected void setPopUp(string strMessage, string strKind, string strThird) {
		// strKind picks the prefab Common/PopUp<kind>, which needs a Message child with a UILabel.
		setMiddleObj("Common/PopUp" + strKind, ref goPopUp);
		goPopUp.transform.FindChild("Message").GetComponent<UILabel>().text = strMessage;
	}

	protected void setPopUpBtnAddFunc(string strFunc) {
		// Must follow setPopUp, since it looks up Button under the current goPopUp.
		GameObject goBtn = goPopUp.transform.FindChild("Button").gameObject;
		MyLib.MyMethod.setBm(ref goBtn, strFunc, MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] {}, true);
	}

	//ストアのレビューページ（URLは不明：仮の値）
	protected const string REVIEWURL = "https://example.com/store";

	/// <summary>レビューポップアップのボタン：レビュー済みにしてストアを開く</summary>
	protected void setReview() {
		// Marked as reviewed before the store page opens.
		PlayerPrefs.SetInt("Review", 1);
		Application.OpenURL(REVIEWURL);
	}

	protected virtual void closePopUpOpt() {
	}

	//-----------------------------------
	// 調べる・ズーム
	//-----------------------------------
	protected virtual void setBgCollider(string[] strArrArgs) {
	}

	protected void setBgZm(string strZmName) {
		// Replaces any open zoom; resetBgZm undoes the overlay, the cancel button and bZmBgSelect,
		// then calls resetBgZmOpt.
		Destroy(goZmBg);
		setMiddleObj("BgZm/" + strZmName, ref goZmBg);
		GC_GameManager.goOverRay.SetActive(true);
		GC_GameManager.goZmBgCancel.SetActive(true);
		GC_GameManager.bZmBgSelect = true;
	}

	protected void resetBgZm() {
		Destroy(goZmBg);
		goZmBg = null;
		GC_GameManager.goZmBgCancel.SetActive(false);
		GC_GameManager.goOverRay.SetActive(false);
		GC_GameManager.bZmBgSelect = false;
		resetBgZmOpt();
	}

	protected virtual void resetBgZmOpt() {
	}

	//移動先：鳥居 手水舎 参道 楼門 絵馬掛所 拝殿前 末社 拝殿内 本殿前 本殿 彼岸の庭 の背景
	static readonly int[] PLACEBG = { 10, 7, 8, 9, 5, 4, 6, 3, 1, 2, 11 };

	/// <summary>
	/// Order must match PLACEBG index by index.
	/// </summary>
	GameObject[] getPlaceObj() {
		return new GameObject[] { GC_GameManager.goTorii, GC_GameManager.goTyouzusya, GC_GameManager.goSandou, GC_GameManager.goRoumon,
			GC_GameManager.goEmakakesyo, GC_GameManager.goHaidenmae, GC_GameManager.goMassya, GC_GameManager.goHaidennai,
			GC_GameManager.goHondenmae, GC_GameManager.goHonden, GC_GameManager.goHigannoniwa };
	}

	/// <summary>{背景番号} の場所へ移動する（移動できる場所だけ）</summary>
	protected void moveView(string[] strArrArgs) {
		int iBg = int.Parse(strArrArgs[0]);
		// iBg must be one of PLACEBG, or IndexOf gives -1 and the array index throws.
		GameObject goPlace = getPlaceObj()[System.Array.IndexOf(PLACEBG, iBg)];
		// Ignored while bMoveInPossible is set, moves are grayed, a talk runs or the place is not
		// allowed.
		if (bMoveInPossible || bMoveGray || bTalkingFlg || !listGoMovePossiblePlace.Contains(goPlace)) {
			return;
		}
		StartCoroutine(scMoveView(iBg));
	}

	IEnumerator scMoveView(int iBg) {
		AudioManager.instance._Play("walk");
		// iNowBg changes at once but the background only after the 3 s fade, while goAllNotActive
		// blocks input; an open search menu is closed quietly first.
		iNowBg = iBg;
		if (bCharaStandBg) {
			resetStandChara();
			bCharaStandBg = false;
		}
		setBottomObj("Common/FadeInOut3", ref goFadeInOut);
		GC_GameManager.goAllNotActive.SetActive(true);

		yield return new WaitForSeconds(3.0f);

		if (bSearchMenuOpen) {
			closeFooterMenu(new string[] { "Search", string.Empty });
		}
		setObjBg();
		GC_GameManager.goAllNotActive.SetActive(false);
	}

	//-----------------------------------
	// アイテム
	//-----------------------------------
	protected void ctrlGetItem(string strItemName) {
		ctrlGetItem(new string[] { strItemName });
	}

	protected void ctrlGetItem(string[] strArrArgs) {
		AudioManager.instance._Play("get");
		listStrItem.Add(strArrArgs[0]);
		// Example: "item5" sets bItem5Get; a name with no field still joins listStrItem, and a
		// repeated item is added again.
		FieldInfo fiGet = typeof(StgBase).GetField("b" + char.ToUpper(strArrArgs[0][0]) + strArrArgs[0].Substring(1) + "Get", BindingFlags.Instance | BindingFlags.NonPublic);
		if (fiGet != null) {
			fiGet.SetValue(this, true);
		}
		GC_GameManager.goComment.SetActive(true);
		setZmItem(strArrArgs[0]);
	}

	void setZmItem(string strItemName) {
		GC_ItemManager.setZmItem(strItemName);
		GC_GameManager.bZmItemSelect = true;
		// The zoom prefab needs a child batu, whose tap calls destroyZmItem.
		goTmp = GC_ItemManager.goZmItem.transform.FindChild("batu").gameObject;
		MyLib.MyMethod.setBm(ref goTmp, "destroyZmItem", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] {}, false);
	}

	/// <summary>持ち物のアイコンを並べ直す</summary>
	protected void setItemBox() {
		// Old icons are destroyed by tag, then one icon per held item is loaded from
		// Item/<name>icon in listStrItem order.
		MyLib.MyMethod.setDestroyTag("ItemIcon");
		foreach (string strItem in listStrItem) {
			GameObject goIcon = Instantiate(Resources.Load<GameObject>("Item/" + strItem + "icon"));
			goIcon.tag = "ItemIcon";
			goIcon.transform.SetParent(GC_GameManager.goFileMenu.transform);
			MyLib.MyMethod.setBm(ref goIcon, "setItemSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { strItem }, false);
		}
	}

	/// <summary>アイコンタップ：選ぶ、選んだものをもう一度で拡大、拡大中なら合成</summary>
	void setItemSelect(string[] strArrArgs) {
		AudioManager.instance._Play("button");
		// Lower-cased for comparison: while an item is zoomed, a tap passes the zoomed name to
		// setItemGousei; tapping the selected item again zooms it; any other tap just selects.
		// E.g. two taps on "Item5" select "item5", then zoom Item5.
		string strItem = strArrArgs[0].ToLower();
		if (GC_GameManager.bZmItemSelect && GC_ItemManager.goZmItem != null) {
			strSelectItemName = strItem;
			setItemGousei(new string[] { getZmItemName() });
		} else if (GC_GameManager.bItemSelect && strSelectItemName == strItem) {
			setZmItem(strArrArgs[0]);
		} else {
			strSelectItemName = strItem;
			GC_GameManager.bItemSelect = true;
		}
	}

	string getZmItemName() {
		// Instantiate adds "(Clone)", so "ZmItem_key(Clone)" gives "key".
		return GC_ItemManager.goZmItem.name.Replace("ZmItem_", string.Empty).Replace("(Clone)", string.Empty);
	}

	/// <summary>拡大したアイテムを閉じて、そのアイテムの会話へ</summary>
	void destroyZmItem() {
		AudioManager.instance._Play("button");
		string strItem = getZmItemName();
		Destroy(GC_ItemManager.goZmItem);
		GC_ItemManager.goZmItem = null;
		GC_GameManager.bZmItemSelect = false;
		bDestroyZmItemTalking = true;
		destroyZmItemTalkOpt(new string[] { strItem });
	}

	protected virtual void setItemGousei(string[] strArrArgs) {
	}

	protected virtual void destroyZmItemTalkOpt(string[] strArrArgs) {
	}

	//-----------------------------------
	// カード・アーカイブ
	//-----------------------------------
	protected virtual void ctrlGetCard(string[] strTargetCardItem) {
	}

	protected virtual void ctrlGetArchive(string[] strTargetArchiveItem) {
	}

	/// <summary>'0'/'1'のフラグ文字列の iIndex 番目を '1' にして保存する</summary>
	protected void upDateStringPrefs(string strKey, int iIndex, int iLength) {
		// A short or missing value is padded with '0': "" with index 2 and length 12 saves
		// "001000000000".
		string strFlg = PlayerPrefs.GetString(strKey).PadRight(iLength, '0');
		PlayerPrefs.SetString(strKey, strFlg.Substring(0, iIndex) + "1" + strFlg.Substring(iIndex + 1));
	}

	//-----------------------------------
	// シーン移動
	//-----------------------------------
	protected void nextScene(string strScene) {
		StartCoroutine(scNextScene(strScene));
	}

	protected void nextScene(string[] strArrArgs) {
		nextScene(strArrArgs[0]);
	}

	/// <summary>
	/// Waits 4 s for the fade, then stores the target in AppManager and loads the Load scene.
	/// </summary>
	IEnumerator scNextScene(string strScene) {
		setBottomObj("Common/FadeInOut4");
		yield return new WaitForSeconds(4.0f);
		AppManager.instance.strLoadScene = strScene;
		AppManager.instance.setMoveScene("Load");
	}

	protected IEnumerator scGoToResult() {
		GC_GameManager.goAllNotActive.SetActive(true);
		// Yielding the nested IEnumerator runs scNextScene inside this coroutine.
		yield return scNextScene("Result");
	}

	protected IEnumerator scGoToEnding(int iEnding, bool bFade) {
		// iEnding counts from 1: ending 3 sets index 2 of EndingFlg and loads ED3.
		upDateStringPrefs("EndingFlg", iEnding - 1, 12);
		AppManager.instance.bEndingFlg = true;
		GC_GameManager.goAllNotActive.SetActive(true);
		yield return scNextScene("ED" + iEnding);
	}
}
