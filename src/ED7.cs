/*
 * Drives one ending as a chain of numbered talks. StartStg registers sounds, loads the ending talk
 * data and opens talk 1 after a 4 s delay. After that, the StgBase hooks setEndTalkOption and
 * setNextTalkOpt react to talk numbers by swapping backgrounds, overlays and stills or by starting
 * more coroutines. Ending talk 15 leads through a black caption screen to scStartStg and talk 16.
 * Ending talk 90 leads to scShowStill, whose archive check either opens talk 99 or jumps straight
 * to scEndingTitleShow. Talks 99 and 105 continue that chain into the title.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ED7 : StgBase {
	bool						bFirstTalk	= false;
	/// <summary>
	/// Assigned by scEndingTitleShow through setBottomObj; its named children are switched on in
	/// two stages.
	/// </summary>
	GameObject 					goEndingTitle;
	/// <summary>
	/// Overlay created when talk 30 comes up and destroyed at talk 34 or when any talk ends; it
	/// stays null while absent, which setEndTalkOption checks before destroying it.
	/// </summary>
	GameObject 					goGrayScreen;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void AwakeStg() {
	}
	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void StartStg() {
		// Two BGM entries are registered, but only "huan" starts here; "kaisoubgm" is set up for
		// later use by name.
		AudioManager.instance._SetData("huan"		, enumSoundType.BGM	, false, 1f	, true);
		AudioManager.instance._SetData("kaisoubgm"	, enumSoundType.BGM	, false, 1f	, true);

		// Every effect is registered before talk 1 can open, since that happens only after the 4 s
		// wait in scFirstAction.
		AudioManager.instance._SetData("kaisou"		, enumSoundType.SE	, false, 1f	, false);
		AudioManager.instance._SetData("pikon2"		, enumSoundType.SE	, false, 1f	, false);
		AudioManager.instance._SetData("baby"		, enumSoundType.SE	, false, 1f	, false);
		AudioManager.instance._SetData("pikon"		, enumSoundType.SE	, false, 1f	, false);
		AudioManager.instance._SetData("openhonden"	, enumSoundType.SE	, false, 1f	, false);
		AudioManager.instance._SetData("start"		, enumSoundType.SE	, false, 1f	, false);

		AudioManager.instance._Play("huan");
		strBeforBGMName = "huan";

		setEDCsvData();
		setButtonColorGray();
		// Started through the string overload, so StartStg returns at once and talk 1 opens 4 s
		// later.
		StartCoroutine("scFirstAction");
	}
	protected override void setObjOpteBg2() {
		// Shows the second background variant by toggling two named children; this needs goBg to
		// exist and contain both children.
		goBg.transform.FindChild("haikei1").gameObject.SetActive(false);
		goBg.transform.FindChild("haikei2").gameObject.SetActive(true);
	}

	IEnumerator scFirstAction () {
		yield return new WaitForSeconds(4.0f);
		 
		ctrlTalk(1, true, true);
	}
	//------------------------------------------------
	// 開始
	//------------------------------------------------
	public IEnumerator scStartStg () {
		// Reached by name from the talk-15 caption screen. It fades out, swaps the scene to
		// background 32 and then opens talk 16.
		AudioManager.instance._Play("button");

		setBottomObj("Common/FadeInOut2");
		GC_GameManager.goTap.SetActive(false);

		// The 2 s wait lets the fade prefab cover the screen before the old still, background and
		// opening text are destroyed.
		yield return new WaitForSeconds(2.0f);
		
		Object.Destroy(goStillEvent);
		// Each field is nulled after Destroy so that later null checks treat the object as gone.
		goStillEvent = null;
		GC_GameManager.goBlackScreen.SetActive(true);
		Object.Destroy(goBg);
		goBg = null;
		setObjBaseBg32();
		setObjOpteBg32();

		setButtonColorGray();
		Object.Destroy(goOpeningText);
		goOpeningText = null;

		// Depth 100 keeps the tap object drawn above the newly built background before talk 16
		// starts.
		GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;
		resetBlackScreenText();

		yield return new WaitForSeconds(2.0f);

		ctrlTalk(16, true, true);
	}

	//---------------------------------------
	// 選択肢表示後の処理
	//---------------------------------------
	protected override void setEndTalkOption(string[] strArrArg) {
		// Runs for every ended talk, before the case-specific work below; the string overload
		// passes the whole array as its single argument.
		StartCoroutine("scAutoFadeMoveTalk", strArrArg);

		// A gray overlay left over from talk 30 is removed whenever a talk ends, whichever talk it
		// was.
		if(goGrayScreen != null) {
			Object.Destroy(goGrayScreen);
			goGrayScreen	= null;
		}

		// The first element is matched as text against talk numbers. For example, "87" starts
		// scStartBlackTalk, which opens talk 88 about 6 s later. An empty array throws here.
		switch(strArrArg[0].ToString()) {
			case "15":
				setBGM("no");
				// Talk 15 silences the BGM and shows a caption with a 3.0 s argument, naming
				// scStartStg as the coroutine to run next.
				StartCoroutine(scBlackScreenText("――１６年前の６月", string.Empty, string.Empty, 3.0f, "scStartStg", string.Empty));
				break;
			case "99":
				// Talk 99 is the talk archive_04 opens, so finishing it moves the chain on to
				// archive_05.
				ctrlGetArchive(new string[] { "archive_05" });
				break;
			case "87":
				// The footer menu is locked and the buttons grayed before the still sequence, so
				// the sequence runs without menu use.
				bEndFooterMenuLock = true;
				setButtonColorGray();
				StartCoroutine("scStartBlackTalk", 88);
				break;
			case "90":
				bEndFooterMenuLock = true;
				setButtonColorGray();
				StartCoroutine("scShowStill");
				break;
			case "105":
				StartCoroutine("scEndingTitleShow");
				break;
			default:
				break;
		}
	}
	IEnumerator scShowStill () {
		// Timeline: the sound plays, the still appears 4 s later and fades for 5 s after a further
		// 1 s, so the archive check runs about 10 s after this coroutine starts.
		AudioManager.instance._Play("openhonden");
		yield return new WaitForSeconds(4.0f);

		setEffect("f");
		setStill("still_35");
		// Duration 0 for the first second; it is then set to 5 s and PlayReverse runs the alpha
		// tween backwards during the next 5 s wait.
		goStill.GetComponent<TweenAlpha>().duration	= 0.0f;
		yield return new WaitForSeconds(1.0f);
		goStill.GetComponent<TweenAlpha>().duration	= 5.0f;
		goStill.GetComponent<TweenAlpha>().PlayReverse();
		yield return new WaitForSeconds(5.0f);

		//アーカイブアイテム
		string			strArchiveSaveDataTmp	= PlayerPrefs.GetString("ArchiveItem");
		// Index 3 of the saved string is the slot archive_04 writes through upDateStringPrefs(...,
		// 3, 14), and "0" means not yet obtained. If it is already set, both archives are skipped
		// and the title shows. A saved string shorter than 4 characters makes Substring throw.
		if(strArchiveSaveDataTmp.Substring(3, 1) == "0") {
			ctrlGetArchive(new string[] { "archive_04" });
		}else {
			StartCoroutine("scEndingTitleShow");
		}
	}

	IEnumerator scEndingTitleShow () {
		// Clears the AppManager ending flag before the title is shown.
		AppManager.instance.bEndingFlg	= false;
		Object.Destroy(goArchiveItem);
		goArchiveItem	= null;
		// Any archive item still on screen is removed before the title prefab is created in its
		// place.
		setBottomObj("Common/EndingTitle", ref goEndingTitle);

		// After 3 s the circle appears and the title sprite becomes "ending07"; after another 0.9
		// s the flash, second circle, title and decorations are switched on together.
		yield return new WaitForSeconds(3.0f);

		goEndingTitle.transform.FindChild("Circle").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("Title").gameObject.GetComponent<UISprite>().spriteName = "ending07";
		yield return new WaitForSeconds(0.9f);

		goEndingTitle.transform.FindChild("FlashOne").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("Circle2").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("Title").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("higanbana").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("monsyou").gameObject.SetActive(true);
	}

	//-----------------------------------
	// スズギミック
	//-----------------------------------
	bool chkSuzuGimik(string strEyeStatus) {
		return	false;
	}

	//-----------------------------------
	// アイテム→キャラ
	//-----------------------------------
	bool setItemToChara(string strCharaNum) {
		return	false;
	}

	//---------------------------------------
	// キャラ部専用の処理
	// -Optionには専用の処理を追記する
	// -CharaPartには共通の処理を追記
	//---------------------------------------
	protected override void setCharaAllProcess(string strCharaNum) {
		// Clears any standing character before showing the one for strCharaNum, then runs
		// chkComment for it.
		resetStandChara();

		setStandChara(strCharaNum);

		chkComment(strCharaNum);
	}

	//----------------------------
	// 次の会話の処理
	//----------------------------
	protected override void setNextTalkOpt(string[] iTalkNo) {
		// Runs when a talk comes up, keyed on its number as text; for example, "47" destroys the
		// current background and builds background 10.
		switch(iTalkNo[0].ToString()) {
			case "47":
				Object.Destroy(goBg);
				goBg	= null;
				setObjBaseBg10();
				setObjOpteBg10();
				break;
			case "19":
				// goStill must already be set when talk 19 comes up, or this line throws.
				goStill.GetComponent<TweenColor>().enabled	= true;
				break;
			case "25":
				setBottomObj("Common/BlackBg", ref goStillEvent);
				// Depth 60 places the black background at a fixed layer, matching
				// scStartBlackTalk.
				goStillEvent.GetComponent<UISprite>().depth	= 60;
				break;
			case "30":
				setBottomObj("Common/GrayScreen", ref goGrayScreen);
				break;
			case "34":
				Object.Destroy(goGrayScreen);
				goGrayScreen	= null;
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Takes 6 s in total: the fade starts, the black background replaces goStillEvent after 3 s,
	/// and talk iTalk opens 3 s after that.
	/// </summary>
	IEnumerator scStartBlackTalk(int iTalk) {
		setBottomObj("Common/FadeInOut3");
		
		yield return new WaitForSeconds(3.0f);
		setBottomObj("Common/BlackBg", ref goStillEvent);
		goStillEvent.GetComponent<UISprite>().depth	= 60;

		yield return new WaitForSeconds(3.0f);
		
		ctrlTalk(iTalk, true, true);
	}

	//-----------------------
	// 入手したアイテムの処理
	//-----------------------
	protected override void ctrlGetArchive(string[] strTargetArchiveItem) {
		// Each archive opens its own talk first, then hides the overlay if it is active, shows the
		// item and marks it as new.
		switch(strTargetArchiveItem[0]) {
			case "archive_04":
				ctrlTalk(99, true, true);
				if(GC_GameManager.goOverRay.activeSelf) {
					GC_GameManager.goOverRay.SetActive(false);
				}
				setMiddleObj("Archive/archive_04", ref goArchiveItem);
				PlayerPrefs.SetString("ArchiveNew", "1");
				// Sets slot 3, the same index scShowStill reads, so replaying this ending skips
				// archive_04.
				upDateStringPrefs("ArchiveItem", 3, 14);
				break;
			case "archive_05":
				ctrlTalk(105, true, true);
				if(GC_GameManager.goOverRay.activeSelf) {
					GC_GameManager.goOverRay.SetActive(false);
				}
				// archive_04 is destroyed first because archive_05 is stored in the same
				// goArchiveItem field.
				Object.Destroy(goArchiveItem);
				goArchiveItem	= null;
				setMiddleObj("Archive/archive_05", ref goArchiveItem);
				PlayerPrefs.SetString("ArchiveNew", "1");
				// Sets slot 11; this file never reads that slot.
				upDateStringPrefs("ArchiveItem", 11, 14);
				break;
			default:
				break;
		}
	}

	void setEndingTitleAfter() {
		// Returns to the Title scene.
		nextScene(new string[] { "Title" });
	}
}
