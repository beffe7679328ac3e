/*
 * Runs a profile story scene that opens on a black screen with no background set. StartStg turns
 * on the black cover, registers the sounds, starts huan, loads the profile CSV data and greys out
 * the footer. scFirstAction waits, then shows one line of full-screen text that names scStartStg,
 * which clears the still and the old background, builds background set 10 and opens talk 2. When
 * talk 31 ends, the footer is locked and the scene returns to Mypage, and when talk 20 is next a
 * black background is placed.
 */
using UnityEngine;
using System.Collections;


public class Profile4 : StgBase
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
		// The black cover goes on before any background exists, and scStartStg builds the first
		// set behind it.
		GC_GameManager.goBlackScreen.SetActive (true);

		AudioManager.instance._SetData ("huan", enumSoundType.BGM, false, BGMVOL, true);
		AudioManager.instance._SetData ("tansaku", enumSoundType.BGM, false, BGMVOL, true);
		AudioManager.instance._SetData ("kaisou", enumSoundType.SE, false, SEVOL, false);
		AudioManager.instance._SetData ("bashi", enumSoundType.SE, false, SEVOL, false);
		AudioManager.instance._SetData ("start", enumSoundType.SE, false, SEVOL, false);

		AudioManager.instance._Play ("huan");
		strBeforBGMName = "huan";

		//Profile4が始まる前にCSVのデータをセットする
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
		yield return new WaitForSeconds (FADETIME + 1.5f);
		// The second and third text lines are empty, so only the first line carries text. The
		// string scStartStg matches the coroutine below.
		StartCoroutine (scBlackScreenText ("「井口のおばあちゃん、\r\n来週の満月の日、死ぬよ」", "", "", 3f, "scStartStg"));
	}

	//--------------------
	// Event Method
	//--------------------
	public IEnumerator scStartStg ()
	{
		AudioManager.instance._Play ("button");
		setBottomObj ("Common/FadeInOut2");
		GC_GameManager.goTap.SetActive (false);

		yield return new WaitForSeconds (2f);
		Destroy (goStillEvent);
		goStillEvent = null;

		//２秒かけて背景を隠す
		GC_GameManager.goBlackScreen.SetActive (true);
		// The old background is destroyed while the black cover is on, so the swap to set 10
		// happens under it.
		Destroy (goBg);
		goBg = null;

		// iNowBg is set to 10 together with both layer builders for set 10, so change all three
		// together.
		iNowBg = 10;
		setObjBaseBg10 ();
		setObjOpteBg10 ();

		//全部のフッターボタンを押せなくする
		setButtonColorGray ();

		Destroy (goOpeningText);
		goOpeningText = null;
		GC_GameManager.goTap.GetComponent<UISprite> ().depth = 100;
		resetBlackScreenText();

		yield return new WaitForSeconds (2f);

		// Talk 2, not talk 1, opens here after the 2 s wait.
		ctrlTalk (2, true, true);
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
			Destroy (goGrayScreen);
			goGrayScreen = null;
		}

		//トークの終了後の処理
		switch (strArrArg [0].ToString ()) {
		// Talk 31 is the last talk. The lock flag is set first, then the buttons are greyed, then
		// the scene changes.
		case "31"://最後の会話が終わったら
			bEndFooterMenuLock = true;

			setButtonColorGray ();

			//エンディングタイトルへ
			setEndingTitleAfter ();

			break;
		}
	}

	protected override void setNextTalkOpt (string[] iTalkNo)
	{
		switch (iTalkNo [0].ToString ()) {
		//絵を挿入しなければいけない場所

		case "20":
			// When talk 20 is next, the black background is stored in goStillEvent by ref.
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
		// Depth 60 keeps this background below the tap sprite, which scStartStg sets to 100.
		goStillEvent.GetComponent<UISprite> ().depth = 60;
		yield return new WaitForSeconds (BLACKHOLD + 0.5f);
		ctrlTalk(iTalk, true, true);
	}

	private bool bFirstTalk;//最初のトークかどうか
	GameObject goEndingTitle;//エンディングタイトル
	GameObject goGrayScreen;//暗くなるやつ

	private void setEndingTitleAfter()
	{
		AppManager.instance.bProfileFlg = false;
		nextScene (new string[]{ "Mypage" });
	}
}
