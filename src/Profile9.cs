/*
 * Runs a profile story scene on background set 10 that pauses mid-story for two screens of red
 * full-screen text. Talk 1 opens first, and when talk 20 ends the first text is shown and names
 * scStartStg. That coroutine clears the opening text and shows the second text, which names
 * scStartStg2, and scStartStg2 clears the still and opens talk 41. A red fade is placed when talk
 * 44 is next, and when talk 58 ends the footer is locked and the scene returns to Mypage.
 */
using UnityEngine;
using System.Collections;


public class Profile9 : StgBase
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
		iNowBg = 10;
		setObjBaseBg10 ();
		setObjOpteBg10 ();

		// Four BGM tracks and five effects are registered by name before the first _Play.
		AudioManager.instance._SetData ("tansaku", enumSoundType.BGM, false, BGMVOL, true);
		AudioManager.instance._SetData ("gogogo", enumSoundType.BGM, false, BGMVOL, true);
		AudioManager.instance._SetData ("huan", enumSoundType.BGM, false, BGMVOL, true);
		AudioManager.instance._SetData ("kaisoubgm", enumSoundType.BGM, false, BGMVOL, true);
		AudioManager.instance._SetData ("dash", enumSoundType.SE, false, SEVOL, false);
		AudioManager.instance._SetData ("baby", enumSoundType.SE, false, SEVOL, false);
		AudioManager.instance._SetData ("katan", enumSoundType.SE, false, SEVOL, false);
		AudioManager.instance._SetData ("walk", enumSoundType.SE, false, SEVOL, false);
		AudioManager.instance._SetData ("openhonden", enumSoundType.SE, false, SEVOL, false);

		AudioManager.instance._Play ("tansaku");
		strBeforBGMName = "tansaku";

		//Profile9が始まる前にCSVのデータをセットする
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
	// Event Method
	//--------------------
	public IEnumerator scStartStg ()
	{
		AudioManager.instance._Play ("button");
		GC_GameManager.goTap.SetActive (false);

		// The fade and a 2 s wait come before the opening text is destroyed, and another 2 s wait
		// follows, about 4 s in all before the next text.
		setBottomObj ("Common/FadeInOut2");
		yield return new WaitForSeconds (2f);

		Destroy (goOpeningText);
		goOpeningText = null;

		yield return new WaitForSeconds (2f);
		// This call adds a Red argument after the continuation name. The name scStartStg2 must
		// match the coroutine below.
		StartCoroutine (scBlackScreenText ("諸々の禍事　罪　穢をあらんをば", "祓い給ひ　清め給へと白す事を", "聞食せと　恐み恐み申す。", 5f, "scStartStg2", "Red" ));
	}

	public IEnumerator scStartStg2 ()
	{
		AudioManager.instance._Play ("button");
		setBottomObj ("Common/FadeInOut4");
		GC_GameManager.goTap.SetActive (false);
		yield return new WaitForSeconds (FADETIME + 1.5f);

		// This destroys whatever goStillEvent holds at this point, including the red fade placed
		// before talk 44 if that has happened, and then clears the field.
		Destroy (goStillEvent);
		goStillEvent = null;
		//２秒かけて背景を隠す
		GC_GameManager.goBlackScreen.SetActive (true);
		//全部のフッターボタンを押せなくする
		setButtonColorGray ();

		Destroy (goOpeningText);
		goOpeningText = null;
		// Depth 100 draws the tap sprite above the black background, which scStartBlackTalk sets
		// to 60.
		GC_GameManager.goTap.GetComponent<UISprite> ().depth = 100;
		resetBlackScreenText();

		yield return new WaitForSeconds (BLACKHOLD + 1.5f);
		// The story resumes at talk 41 after the two text screens.
		ctrlTalk (41, true, true);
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

		switch (strArrArg [0].ToString ()) {
		case "20":
			// Ending talk 20 passes the name scStartStg to the text screen, and scStartStg in turn
			// names scStartStg2, which opens talk 41.
			StartCoroutine (scBlackScreenText ("長月のこの世", "高天原に神留ます　四ツ目神", "四津村に産まれし　忌み子の御魂", 5f, "scStartStg","Red"));
			break;
		//トークの終了後の処理
		case "58"://最後の会話が終わったら
			// Talk 58 is the last talk. The lock flag is set before the buttons are greyed and the
			// scene changes.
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
		case "44":
			// When talk 44 is next, a red low-depth fade is stored in goStillEvent by ref.
			setBottomObj("Common/FadeOutRedDepthLow", ref goStillEvent); 
			break;
		}
	}

	//トーク番号目次
	IEnumerator scStartBlackTalk(int iTalk)
	{
		setBottomObj ("Common/FadeInOut3");
		yield return new WaitForSeconds (FADETIME + 0.5f);

		setBottomObj("Common/BlackBg", ref goStillEvent); //背景
		goStillEvent.GetComponent<UISprite> ().depth = 60;
		yield return new WaitForSeconds (BLACKHOLD + 0.5f);
		// Starts the given talk only after both waits, FADETIME + 0.5 s and BLACKHOLD + 0.5 s.
		ctrlTalk(iTalk, true, true);
	}

	private bool bFirstTalk;//最初のトークかどうか
	GameObject goEndingTitle;//エンディングタイトル
	GameObject goGrayScreen;//暗くなるやつ
	GameObject goWhiteFade;//画面が白くなる

	private void setEndingTitleAfter()
	{
		// The flag is cleared before nextScene, so it reads false once Mypage loads.
		AppManager.instance.bProfileFlg = false;
		nextScene (new string[]{ "Mypage" });
	}
}
