/*
 * Runs an ending scene on background 22: it registers audio, loads the ending CSV data and starts
 * talk 1 after 4 seconds. Talks 29 and 68 lock the footer and fade to a black background before
 * talks 30 and 76. The end of talk 95 starts a chain in which scStartStg, scStartStg2 and
 * scStartStg3 each fade out the current black-screen line and show the next, naming the following
 * step. scStartStg4 branches on the ArchiveItem character at index 10. A '0' shows archive_05
 * through ctrlGetArchive and talk 105, whose end opens the ending title; any other character opens
 * the title directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ED3 : StgBase {

	private bool bFirstTalk;
	private bool bStg10KagamiGet;
	private bool bStg10IwaBroken;
	private bool bSayounaraTalk;
	/// <summary>
	/// Holds the white fade prefab shared by both white-fade coroutines.
	/// </summary>
	private GameObject goWhiteFade;
	private GameObject goWhiteFade2;
	private GameObject goEndingTitle;

	# region Start 最初に
	/// <summary> 最初に読まれる </summary>
	protected override void AwakeStg() {
	}
	
	/// <summary> 最初のUpdateの前に読まれる </summary>
	protected override void StartStg() {
		// Background 22 is chosen and its base and option objects are set up before the audio is
		// registered.
		iNowBg = 22;
		setObjBaseBg22();
		setObjOpteBg22();

		// bgm
		AudioManager.instance._SetData("kaisoubgm", enumSoundType.BGM, false, 1.0f, true);
		AudioManager.instance._SetData("higan", enumSoundType.BGM, false, 1.0f, true);
		// se
		AudioManager.instance._SetData("walk", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData("dash", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData("dosa", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData("tyun", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData("onaka", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData("pikon", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData("start", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData("bashi", enumSoundType.SE, false, 1.0f, false);
		// bgmセット
		AudioManager.instance._Play("kaisoubgm");
		strBeforBGMName = "kaisoubgm";
		// csv設定
		setEDCsvData();
		setButtonColorGray();

		// 最初だけ台詞を開始する
		StartCoroutine("scFirstAction");
	}
	
	private IEnumerator scFirstAction() {
		yield return new WaitForSeconds(4.0f);
		
		ctrlTalk(1, true, true);
	}
	
	/// <summary>
	/// Each of the first three chain steps waits 1 s, destroys the old line, waits 1 s more and
	/// then shows the next line under the next step's name.
	/// </summary>
	public IEnumerator scStartStg() {
		AudioManager.instance._Play("button");
		GC_GameManager.goTap.SetActive(false);

		setBottomObj("Common/FadeInOut1");
		yield return new WaitForSeconds(1.0f);
		Destroy(goOpeningText);
		goOpeningText = null;
		yield return new WaitForSeconds(1.0f);

		StartCoroutine(scBlackScreenText("うん、イミゴ。私もう迷わないよ。", string.Empty, string.Empty, 2.0f, "scStartStg2"));
	}
	public IEnumerator scStartStg2() {
		AudioManager.instance._Play("button");
		GC_GameManager.goTap.SetActive(false);

		setBottomObj("Common/FadeInOut1");
		yield return new WaitForSeconds(1.0f);
		Destroy(goOpeningText);
		goOpeningText = null;
		yield return new WaitForSeconds(1.0f);
		
		StartCoroutine(scBlackScreenText("最後に励ましてくれたイミゴの声と、", string.Empty, string.Empty, 2.0f, "scStartStg3"));
	}
	public IEnumerator scStartStg3() {
		AudioManager.instance._Play("button");
		GC_GameManager.goTap.SetActive(false);

		setBottomObj("Common/FadeInOut1");
		yield return new WaitForSeconds(1.0f);
		Destroy(goOpeningText);
		goOpeningText = null;
		yield return new WaitForSeconds(1.0f);
		
		// This line carries three rows separated by \r\n pairs.
		StartCoroutine(scBlackScreenText("優しく送り出してくれた\r\nタガタさんの手を思い出して、\r\n私は微笑んだ。", string.Empty, string.Empty, 2.0f, "scStartStg4"));
	}

	public IEnumerator scStartStg4() {
		GC_GameManager.goFade.SetActive(false);
		AudioManager.instance._Play("button");
		GC_GameManager.goTap.SetActive(false);
		// Read before the fade. The Substring(10, 1) calls below need at least 11 characters, or
		// they throw ArgumentOutOfRangeException.
		string strArchiveSaveDataTmp = PlayerPrefs.GetString("ArchiveItem");

		setBottomObj("Common/FadeInOut2");
		yield return new WaitForSeconds(2.0f);
		Destroy(goStillEvent);
		goStillEvent = null;
		Destroy(goBg);
		goBg = null;
		setButtonColorGray();
		Destroy(goOpeningText);
		goOpeningText = null;
		GC_GameManager.goTap.GetComponent<UISprite>().depth =100;
		resetBlackScreenText();

		// Only '1' at index 10 shows the black screen at depth 1100 before the ending title.
		if(strArchiveSaveDataTmp.Substring(10, 1) == "1") {
			GC_GameManager.goBlackScreen.GetComponent<UISprite>().depth = 1100;
			GC_GameManager.goBlackScreen.SetActive(true);
		}

		yield return new WaitForSeconds(2.0f);
		
		// '0' takes the archive path; every other character, including '1', goes straight to the
		// ending title.
		if(strArchiveSaveDataTmp.Substring(10, 1) == "0") {
			ctrlGetArchive(new string[]{"archive_05"});
		} else {
			StartCoroutine("scEndingTitleShow");
		}
	}
	# endregion

	/// <summary>
	/// After the auto fade, four talk numbers add a step. Talks 29 and 68 move to black-background
	/// talks 30 and 76, talk 95 starts the text chain and talk 105 opens the ending title.
	/// </summary>
	protected override void setEndTalkOption (string[] strArrArg) {
		StartCoroutine("scAutoFadeMoveTalk", strArrArg);

		switch(strArrArg[0].ToString()) {
		case "29":
			bEndFooterMenuLock = true;
			setButtonColorGray();
			// The string form of StartCoroutine passes 30 as the coroutine's one argument.
			StartCoroutine("scStartBlackTalk", 30);
			break;
		case "68":
			bEndFooterMenuLock = true;
			setButtonColorGray();
			StartCoroutine("scStartBlackTalk", 76);
			break;
		case "95":
			StartCoroutine(scBlackScreenText("「もう、迷うなよ」", string.Empty, string.Empty, 2.0f, "scStartStg"));
			break;
		case "105":
			StartCoroutine("scEndingTitleShow");
			break;
		}
	}

	/// <summary>
	/// Trace for talk 29: a 3-second fade, then a black background in goStillEvent with no depth
	/// change. Talk 30 starts 3 seconds later, six seconds after the call.
	/// </summary>
	private IEnumerator scStartBlackTalk(int iTalk) {
		setBottomObj("Common/FadeInOut3");
		yield return new WaitForSeconds(3.0f);
		setBottomObj("Common/BlackBg", ref goStillEvent);
		yield return new WaitForSeconds(3.0f);
		ctrlTalk(iTalk, true, true);
	}

	/// <summary>
	/// Shows the ending03 title sprite; Circle appears at 3 s and the remaining parts at 3.9 s.
	/// </summary>
	private IEnumerator scEndingTitleShow() {
		AppManager.instance.bEndingFlg = false;

		Destroy(goArchiveItem);
		goArchiveItem = null;

		setBottomObj("Common/EndingTitle", ref goEndingTitle);
		
		// エンディング再生部分
		yield return new WaitForSeconds(3.0f);
		goEndingTitle.transform.FindChild("Circle").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("Title").gameObject.GetComponent<UISprite>().spriteName = "ending03";
		
		yield return new WaitForSeconds(0.9f);
		goEndingTitle.transform.FindChild("FlashOne").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("Circle2").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("Title").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("higanbana").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("monsyou").gameObject.SetActive(true);
	}
	/// <summary>
	/// Trace: the white fade at depth 5000 rises over 2 s and fades out over 8 s. It is destroyed
	/// at 10 s, just before the given talk starts.
	/// </summary>
	private IEnumerator scWhiteFadeInOut(int iTalkNo) {
		setBottomObj("Common/FadeOutWhiteDepthLow", ref goWhiteFade);
		goWhiteFade.GetComponent<UISprite>().depth = 5000;
		twaTmp = goWhiteFade.GetComponent<TweenAlpha>();
		twaTmp.duration = 2.0f;
		twaTmp.from = 0.0f;
		twaTmp.to = 1.0f;

		yield return new WaitForSeconds(2.0f);

		twaTmp.PlayReverse();
		// Set after PlayReverse, so the fade-out lasts 8 seconds, the same as the wait below.
		twaTmp.duration = 8.0f;
		
		yield return new WaitForSeconds(8.0f);
		
		Destroy(goWhiteFade);
		goWhiteFade = null;
		ctrlTalk(iTalkNo, true, true);
	}
	
	/// <summary>
	/// Starts the talk after 3 seconds and leaves goWhiteFade in place.
	/// </summary>
	private IEnumerator scWhiteLowFadeInOut(int iTalkNo) {
		setBottomObj("Common/FadeOutWhiteDepthLow", ref goWhiteFade);
		
		yield return new WaitForSeconds(3.0f);
		
		ctrlTalk(iTalkNo, true, true);
	}
	# region Stg邸にアクセスするメソッド群
	/// <summary> EyeStatusに従ってグレーアウトを表示させるための処理 </summary>
	private bool chkSuzuGimik (string strEyeStatus) {

		return false;
	}

	/// <summary> アイテムを選択中の場合、その意味Objを事項させる処理 </summary>
	private bool setItemToChara (string strCharaNum) {
		return false;
	}

	/// <summary>
	/// Clears the standing characters before placing the given one, then runs chkComment for the
	/// same number.
	/// </summary>
	protected override void setCharaAllProcess (string strCharaNum) {
		resetStandChara();
		setStandChara(strCharaNum);
		chkComment(strCharaNum);
	}
	
	/// <summary>
	/// Only archive_05 is handled. It starts talk 105, whose end opens the ending title, and passes
	/// index 10, the position scStartStg4 checked, to upDateStringPrefs.
	/// </summary>
	protected override void ctrlGetArchive(string[] strTargetArchiveItem) {
		switch(strTargetArchiveItem[0]){
		case "archive_05":
			ctrlTalk(105, true, true);
			if(GC_GameManager.goOverRay.activeSelf) {
				GC_GameManager.goOverRay.SetActive(false);
			}
			setMiddleObj("Archive/archive_05", ref goArchiveItem);
			PlayerPrefs.SetString("ArchiveNew", "1");
			upDateStringPrefs("ArchiveItem", 10, 14);
			
			bArchiveItem5 = true;
			
			break;
		default:
			break;
		}
	}
	
	# endregion

	/// <summary>
	/// Moves to the Title scene by passing a one-element array to nextScene.
	/// </summary>
	private void setEndingTitleAfter() {
		nextScene(new string[] {"Title"});
	}
}
