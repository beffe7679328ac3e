/*
 * Runs a profile story scene on background set 26. StartStg registers three BGM tracks, starts
 * tansaku, loads the profile CSV data and greys out the footer, then scFirstAction opens talk 1
 * after BLACKHOLD + 1.5 s. Every talk end starts scAutoFadeMoveTalk and clears goGrayScreen, and
 * when talk 34 ends the footer is locked and the scene returns to Mypage.
 */
using UnityEngine;
using System.Collections;


public class Profile6 : StgBase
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
		iNowBg = 26;
		// iNowBg was just set to 26 to match the base and option layers built here.
		setObjBaseBg26 ();
		setObjOpteBg26 ();

		AudioManager.instance._SetData ("tansaku", enumSoundType.BGM, false, BGMVOL, true);
		AudioManager.instance._SetData ("yasashi", enumSoundType.BGM, false, BGMVOL, true);
		AudioManager.instance._SetData ("kaisoubgm", enumSoundType.BGM, false, BGMVOL, true);

		AudioManager.instance._Play ("tansaku");
		strBeforBGMName = "tansaku";

		//Profile6が始まる前にCSVのデータをセットする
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
		yield return new WaitForSeconds (BLACKHOLD + 1.5f);
		ctrlTalk (1, true, true);
	}

	//--------------------
	// Main/Private Method
	//--------------------
	protected override void setEndTalkOption (string[] strArrArg)
	{
		StartCoroutine ("scAutoFadeMoveTalk", strArrArg);
		//トークの終了後の処理

		//最後の会話が終わっていたら
		if (goGrayScreen != null) {
			// Runs at every talk end, so any object held in goGrayScreen is removed before the
			// talk number is checked.
			Destroy (goGrayScreen);
			goGrayScreen = null;
		}

		//トークの終了後の処理
		switch (strArrArg [0].ToString ()) {
		// Talk 34 ends the scene, and other numbers do nothing here.
		case "34"://最後の会話が終わったら
			bEndFooterMenuLock = true;

			setButtonColorGray ();

			//エンディングタイトルへ
			setEndingTitleAfter ();

			break;
		}
	}

	//トーク番号目次
	IEnumerator scStartBlackTalk(int iTalk)
	{
		setBottomObj ("Common/FadeInOut3");
		yield return new WaitForSeconds (FADETIME + 0.5f);

		setBottomObj("Common/BlackBg", ref goStillEvent); //背景
		// setBottomObj must have assigned goStillEvent through ref, or this GetComponent call
		// throws.
		goStillEvent.GetComponent<UISprite> ().depth = 60;
		yield return new WaitForSeconds (BLACKHOLD + 0.5f);
		ctrlTalk(iTalk, true, true);
	}

	private bool bFirstTalk;//最初のトークかどうか
	GameObject goEndingTitle;//エンディングタイトル
	GameObject goGrayScreen;//暗くなるやつ

	private void setEndingTitleAfter()
	{
		// Cleared before leaving, so the flag reads false in Mypage.
		AppManager.instance.bProfileFlg = false;
		nextScene (new string[]{ "Mypage" });
	}
}
