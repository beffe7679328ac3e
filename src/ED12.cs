/*
 * Runs a scripted ending scene: StartStg registers the BGM tracks and sound effects, plays higan,
 * loads the ending CSV data and starts talk 1 after 4 seconds. From then on, talk numbers drive
 * the scene. setEndTalkOption and setNextTalkOpt switch on the first string of their argument to
 * queue black-screen text, white or black backgrounds, a still image or the ending title. Each
 * step is a coroutine that waits out a fade prefab before destroying or replacing shared fields
 * such as goStillEvent and goOpeningText. Each Destroy is followed by setting the field to null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ED12 : StgBase {

	private bool bFirstTalk;
	/// <summary>
	/// Holds the EndingTitle instance made by scEndingTitleShow, whose named children are switched
	/// on in timed steps.
	/// </summary>
	private GameObject goEndingTitle;
	/// <summary>
	/// When set, it is destroyed and cleared at the start of every setEndTalkOption call.
	/// </summary>
	private GameObject goGrayScreen;
	/// <summary>
	/// Receives the credits prefab created by startCredit.
	/// </summary>
	private GameObject goEndingCre;

	# region Start
	/// <summary> 最初に読まれる </summary>
	protected override void AwakeStg() {
	}

	/// <summary> 最初のUpdateの前に読まれる </summary>
	protected override void StartStg() {
		// Background 11, matching the setObjOpteBg11 override below.
		iNowBg = 11;
		// bgm
		AudioManager.instance._SetData("higan", enumSoundType.BGM, false, 1.0f, true);
		AudioManager.instance._SetData("yasashi", enumSoundType.BGM, false, 1.0f, true);
		AudioManager.instance._SetData("endingtrue", enumSoundType.BGM, false, 1.0f, false);
		// se
		AudioManager.instance._SetData("pan", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData("start", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData("shine", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData("pikon", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData("pikon2", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData("dash", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData("dosa", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData("walk", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData("walk2", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData("bashi", enumSoundType.SE, false, 1.0f, false);
		// bgmセット
		AudioManager.instance._Play("higan");
		// Kept in step with the _Play call above, so the base-class field names the track now
		// playing.
		strBeforBGMName = "higan";
		// csv設定
		setEDCsvData();
		setButtonColorGray();

		// 最初だけ台詞を開始する
		StartCoroutine("scFirstAction");
	}

	/// <summary>
	/// Swaps the background's children so that haikei2 shows instead of haikei1. FindChild returns
	/// null for a missing name, so both children must exist under goBg.
	/// </summary>
	protected override void setObjOpteBg11() {
		goBg.transform.FindChild("haikei1").gameObject.SetActive(false);
		goBg.transform.FindChild("haikei2").gameObject.SetActive(true);
	}

	private IEnumerator scFirstAction() {
		// Talk 1 starts 4 seconds after StartStg launches this coroutine.
		yield return new WaitForSeconds(4.0f);

		ctrlTalk(1, true, true);
	}

	/// <summary>
	/// Second step of the black-screen text chain. The end of talk 9 shows the first text with this
	/// coroutine's name as its last argument. This method fades, removes the old text and shows the
	/// second text, naming scStartStg2.
	/// </summary>
	public IEnumerator scStartStg() {
		AudioManager.instance._Play("button");
		GC_GameManager.goTap.SetActive(false);

		setBottomObj("Common/FadeInOut1");
		yield return new WaitForSeconds(1.0f);
		// Destroyed 1 second into the fade, then nulled so the shared field no longer refers to a
		// destroyed object.
		Destroy(goOpeningText);
		goOpeningText = null;
		yield return new WaitForSeconds(1.0f);

		StartCoroutine(scBlackScreenText("よつめのたましい", "ときをもどしたまえともうすことを", "きこしめせと　かしこみかしこみもうす", 5.0f, "scStartStg2"));
	}

	/// <summary>
	/// Final chain step. After a 2-second fade it clears the still and the text, puts the tap
	/// sprite at depth 100 and resets the black-screen text. Two seconds later it starts talk 12.
	/// </summary>
	public IEnumerator scStartStg2() {
		AudioManager.instance._Play("button");
		setBottomObj("Common/FadeInOut2");
		GC_GameManager.goTap.SetActive(false);
		
		yield return new WaitForSeconds(2.0f);

		Destroy(goStillEvent);
		goStillEvent = null;
		GC_GameManager.goBlackScreen.SetActive(true);
		setButtonColorGray();
		Destroy(goOpeningText);
		goOpeningText = null;
		GC_GameManager.goTap.GetComponent<UISprite>().depth =100;
		resetBlackScreenText();
		yield return new WaitForSeconds(2.0f);

		// 目隠し　台詞開始
		ctrlTalk(12, true, true);
		// goStillEvent was destroyed above, so the field now holds this low-depth white fade
		// instead.
		setBottomObj("Common/FadeOutWhiteDepthLow", ref goStillEvent);
	}
	# endregion

	/// <summary>
	/// Starts scAutoFadeMoveTalk with the whole argument array for every talk number. The switch
	/// then adds an extra step only for 9, 14, 55 and 88.
	/// </summary>
	protected override void setEndTalkOption (string[] strArrArg) {
		StartCoroutine("scAutoFadeMoveTalk", strArrArg);
		if(goGrayScreen != null) {
			Destroy(goGrayScreen);
			goGrayScreen = null;
		}

		switch(strArrArg[0].ToString()) {
		case "9":
			StartCoroutine(scBlackScreenText("うつしみのみにもこころにも", "つみというつみあらじと", string.Empty, 3.0f, "scStartStg"));
			break;
		case "14":
			// Talks 14 and 88 set the footer lock and gray the buttons before their timed
			// transitions begin.
			bEndFooterMenuLock = true;
			setButtonColorGray();
			// The string form of StartCoroutine passes 22 as the one argument, so scWhiteBgTalk
			// ends by starting talk 22.
			StartCoroutine("scWhiteBgTalk", 22);
			break;
		case "55":
			StartCoroutine("scEndingTitleShow");
			break;
		case "88":
			bEndFooterMenuLock = true;
			setButtonColorGray();
			StartCoroutine("scShowStill");
			break;
		}
	}

	/// <summary>
	/// Trace for talk 14: a 3-second fade, then whatever goStillEvent held is replaced by a white
	/// background. Talk 22 starts 3 seconds later, 6 seconds after the call.
	/// </summary>
	private IEnumerator scWhiteBgTalk(int iTalk) {
		setBottomObj("Common/FadeInOut3.1");

		yield return new WaitForSeconds(3.0f);
		Destroy(goStillEvent);
		goStillEvent = null;

		setBottomObj("Common/WhiteBg", ref goStillEvent);

		yield return new WaitForSeconds(3.0f);

		ctrlTalk(iTalk, true, true);
	}
	/// <summary>
	/// Trace: a 3-second fade, a black background at sprite depth 30, 3 more seconds, then the
	/// start sound and still_33. After 6 more seconds the ending title begins, 12 seconds in all.
	/// </summary>
	private IEnumerator scShowStill() {
		setBottomObj("Common/FadeInOut3");
		
		yield return new WaitForSeconds(3.0f);


		setBottomObj("Common/BlackBg", ref goStillEvent);
		goStillEvent.GetComponent<UISprite>().depth = 30;

		yield return new WaitForSeconds(3.0f);
		AudioManager.instance._Play("start");
		
		setStill("still_33");
		
		yield return new WaitForSeconds(6.0f);

		StartCoroutine("scEndingTitleShow");
	}

	/// <summary>
	/// Clears bEndingFlg and the archive item, then reveals the title on a timer. Circle and the
	/// ending12 sprite come at 3 s, the flash and other parts at 3.9 s and the title fade-out at
	/// 8.9 s. Credits follow at 11.9 s, and goAllNotActive is switched off at 75.9 s.
	/// </summary>
	private IEnumerator scEndingTitleShow() {
		AppManager.instance.bEndingFlg = false;

		Destroy(goArchiveItem);
		goArchiveItem = null;

		setBottomObj("Common/EndingTitle", ref goEndingTitle);
		// goAllNotActive stays on through the title and credits until the last line of this
		// coroutine.
		GC_GameManager.goAllNotActive.SetActive(true);

		// エンディング再生部分
		yield return new WaitForSeconds(3.0f);
		goEndingTitle.transform.FindChild("Circle").gameObject.SetActive(true);
		// The sprite name is set while Title is still inactive; Title is switched on 0.9 seconds
		// later.
		goEndingTitle.transform.FindChild("Title").gameObject.GetComponent<UISprite>().spriteName = "ending12";
		
		yield return new WaitForSeconds(0.9f);
		goEndingTitle.transform.FindChild("FlashOne").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("Circle2").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("Title").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("higanbana").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("monsyou").gameObject.SetActive(true);
		
		yield return new WaitForSeconds(5.0f);
		goEndingTitle.transform.FindChild("Title").gameObject.GetComponent<TweenAlpha>().PlayReverse();
		// The duration is set right after PlayReverse, so the title fades out over 3 seconds, the
		// same span as the wait below.
		goEndingTitle.transform.FindChild("Title").gameObject.GetComponent<TweenAlpha>().duration = 3;

		AudioManager.instance._StopEffect("yasashi", 3.0f);

		yield return new WaitForSeconds(3.0f);

		Destroy(goFadeInOut);
		goFadeInOut = null;
		
		startCredit();
		// The credits get 64 seconds before goAllNotActive is switched off.
		yield return new WaitForSeconds(64.0f);
		GC_GameManager.goAllNotActive.SetActive(false);
	}


	/// <summary>
	/// Plays endingtrue and keeps the credits prefab in goEndingCre.
	/// </summary>
	private void startCredit() {
		AudioManager.instance._Play("endingtrue");
		setBottomObj("Common/Ending", ref goEndingCre);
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

	# endregion
	#region オーダー作成系処理

	/// <summary>
	/// Talks 9 and 62 each place a black background into goStillEvent; any other number does
	/// nothing.
	/// </summary>
	protected override void setNextTalkOpt(string[] iTalkNo) {
		switch(iTalkNo[0].ToString()){

		case "9":
			setBottomObj("Common/BlackBg", ref goStillEvent);
			break;
		case "62":
			setBottomObj("Common/BlackBg", ref goStillEvent);
			break;
		}
	}

	/// <summary>
	/// Runs the same fade-then-black-background pattern as scShowStill, but at sprite depth 60 and
	/// ending in the given talk.
	/// </summary>
	private IEnumerator scStartBlackTalk(int iTalk) {
		setBottomObj("Common/FadeInOut3");
		yield return new WaitForSeconds(3.0f);
		setBottomObj("Common/BlackBg", ref goStillEvent);
		goStillEvent.GetComponent<UISprite>().depth = 60;
		yield return new WaitForSeconds(3.0f);
		ctrlTalk(iTalk, true, true);
	}
	
	
	/// <summary>
	/// Moves to the Title scene by passing a one-element array to nextScene.
	/// </summary>
	private void setEndingTitleAfter() {
		nextScene(new string[] {"Title"});
	}
	#endregion
}
