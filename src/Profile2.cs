/*
 * Runs one profile story scene. StartStg builds background set 3, registers and starts the BGM,
 * loads the profile CSV data and greys out the footer buttons, then scFirstAction opens talk 1
 * after a delay. The public coroutines scStartStg and scStartStg2 form a chain through full-screen
 * text: the first clears the opening text and shows three lines that name scStartStg2, and the
 * second clears the still and the text and opens talk 12. setEndTalkOption and setNextTalkOpt
 * react to talk numbers, and when talk 62 ends the footer is locked and the scene returns to
 * Mypage.
 */
using UnityEngine;
using System.Collections;


public class Profile2 : StgBase
{
	
	//--------------------
	// Const Method
	//--------------------
	// Start
	protected override void AwakeStg()
	{
	}
	protected override void StartStg()
	{
		// 背景セット作成
		iNowBg = 3;
		setObjBaseBg3 ();
		setObjOpteBg3 ();
		
		// The BGM track and two sound effects are registered by name here, before _Play refers to
		// one of them.
		AudioManager.instance._SetData ("youki", enumSoundType.BGM, false, BGMVOL, true);
		AudioManager.instance._SetData ("pikon2", enumSoundType.SE, false, SEVOL, false);
		AudioManager.instance._SetData ("bashi", enumSoundType.SE, false, SEVOL, false);

		AudioManager.instance._Play ("youki");
		strBeforBGMName = "youki";

		//Profile2が始まる前にCSVのデータをセットする
		setProfileCsvData ();

		//全部のフッターボタンを押せなくする
		setButtonColorGray ();

		StartCoroutine ("scFirstAction");
	}

	//--------------------
	// Coroutine Method
	//--------------------
	// 最初の演出
	IEnumerator scFirstAction()
	{
		// Waits BLACKHOLD + 1.5 s of scaled game time before talk 1 begins.
		yield return new WaitForSeconds (BLACKHOLD + 1.5f);
		ctrlTalk (1, true, true);
	}

	//--------------------
	// Event Method
	//--------------------
	public IEnumerator scStartStg ()
	{
		AudioManager.instance._Play ("button");
		GC_GameManager.goTap.SetActive (false);

		// The fade and a 2 s wait come before the opening text is destroyed, and a second 2 s wait
		// follows, so the new text starts about 4 s after this coroutine begins.
		setBottomObj ("Common/FadeInOut2");
		yield return new WaitForSeconds (2f);

		Destroy (goOpeningText);
		goOpeningText = null;

		yield return new WaitForSeconds (2f);
		// The string scStartStg2 matches the coroutine below, so keep the two in step if either is
		// renamed.
		StartCoroutine (scBlackScreenText ("よつめのたましい", "ときをもどしたまえともうすことを", "きこしめせと　かしこみかしこみもうす。", 5f, "scStartStg2"));
	}

	public IEnumerator scStartStg2 ()
	{
		AudioManager.instance._Play ("button");
		setBottomObj ("Common/FadeInOut4");
		GC_GameManager.goTap.SetActive (false);

		yield return new WaitForSeconds (FADETIME + 1.5f);
		// Destroy takes effect at the end of the frame, and clearing the field keeps later code
		// from reaching the destroyed object.
		Destroy (goStillEvent);
		goStillEvent = null;
		//２秒かけて背景を隠す
		GC_GameManager.goBlackScreen.SetActive (true);
		//全部のフッターボタンを押せなくする
		setButtonColorGray ();
	
		Destroy (goOpeningText);
		goOpeningText = null;
		// Depth 100 draws the tap sprite above NGUI sprites with lower depth, such as the black
		// background set to 60 in scStartBlackTalk.
		GC_GameManager.goTap.GetComponent<UISprite> ().depth = 100;
		resetBlackScreenText();

		yield return new WaitForSeconds (BLACKHOLD + 1.5f);
		ctrlTalk (12, true, true);
		// Because goStillEvent is passed by ref, setBottomObj can store the new fade object there,
		// and a later Destroy(goStillEvent) then removes it.
		setBottomObj("Common/FadeOutWhiteDepthLow", ref goStillEvent); //フェードアウトのDepth低くしたやつ
	}

	//--------------------
	// Main/Private Method
	//--------------------
	protected override void setEndTalkOption (string[] strArrArg)
	{
		// The string overload of StartCoroutine passes strArrArg as its one argument, and it runs
		// at every talk end, before the number checks below.
		StartCoroutine ("scAutoFadeMoveTalk", strArrArg);
		//トークの終了後の処理

		//最後の会話が終わっていたら
		if (goGrayScreen != null) {
			Destroy (goGrayScreen);
			goGrayScreen = null;
		}

		//トークの終了後の処理
		switch (strArrArg [0].ToString ()) {
		case "62"://最後の会話が終わったら
			bEndFooterMenuLock = true;

			setButtonColorGray ();

			//エンディングタイトルへ
			setEndingTitleAfter ();

			break;
		}
	}

	protected override void setCharaAllProcess (string strCharaNum)
	{
		//前アクティブ化されているキャラを非アクティブ化する
		resetStandChara ();

		//キャラをアクティブ化する
		setStandChara (strCharaNum);

		chkComment(strCharaNum);//コメントはこの関数について
	}

	protected override void setNextTalkOpt (string[] iTalkNo)
	{
		switch (iTalkNo [0].ToString ()) {
		//絵を挿入しなければいけない場所

		case "20":
			// When talk 20 is the next talk, a black background is placed in goStillEvent.
			setBottomObj("Common/BlackBg", ref goStillEvent); //背景
			break;
		}
	}

	//トーク番号目次
	IEnumerator scStartBlackTalk(int iTalk)
	{
		setBottomObj ("Common/FadeInOut3");
		yield return new WaitForSeconds (FADETIME + 0.5f);

		setBottomObj("Common/BlackBg", ref goStillEvent); //背景
		// setBottomObj must leave goStillEvent non-null, or GetComponent throws a
		// NullReferenceException. Depth 60 keeps this background below the tap sprite at 100.
		goStillEvent.GetComponent<UISprite> ().depth = 60;
		yield return new WaitForSeconds (BLACKHOLD + 0.5f);
		ctrlTalk(iTalk, true, true);
	}

	private bool bFirstTalk;//最初のトークかどうか
	GameObject goEndingTitle;//エンディングタイトル
	GameObject goGrayScreen;//暗くなるやつ

	private void setEndingTitleAfter()
	{
		// The profile flag is cleared before the scene change, so it reads false once Mypage
		// loads.
		AppManager.instance.bProfileFlg = false;
		nextScene (new string[]{ "Mypage" });
	}
}
