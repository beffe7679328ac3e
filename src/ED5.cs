/*
 * Plays a shorter ending scene with the same structure as ED4. kaisoubgm starts at once,
 * scFirstAction opens talk 1 after four seconds, and setEndTalkOption picks the next step from the
 * talk number. Talk 7 leads through a black background to talk 8. Talk 9 checks saved item state:
 * it either grants item 5 through ctrlGetArchive, which opens talk 16, or shows the ending title,
 * which talk 16 also reaches. Shared GameObject fields hold objects that one step makes and a
 * later one destroys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ED5 : StgBase
{
	bool bFirstTalk;
	GameObject goWhiteFade;
	GameObject goWhiteFade2;
	GameObject goEndingTitle;
	

	// --------------------------------------------------------------------------------

	protected override void AwakeStg()
	{
	}


	// --------------------------------------------------------------------------------

	protected override void StartStg()
	{
		// このシーンで使用する効果音をロード
		AudioManager.instance._SetData("kaisoubgm",enumSoundType.BGM,false,1.0f,true);
		AudioManager.instance._SetData("sindenon",enumSoundType.SE,false,1.0f,false);
		AudioManager.instance._SetData("start",enumSoundType.SE,false,1.0f,false);

		AudioManager.instance._Play("kaisoubgm");
		strBeforBGMName = "kaisoubgm";

		// CSV 読み込み
		setEDCsvData();

		// フッター灰色
		setButtonColorGray();

		// 表示開始
		StartCoroutine("scFirstAction");
	}
	/// <summary>
	/// Hides haikei1 and shows haikei2 on the background in goBg.
	/// </summary>
	protected override void setObjOpteBg2()
	{
		goBg.transform.FindChild("haikei1").gameObject.SetActive(false);
		goBg.transform.FindChild("haikei2").gameObject.SetActive(true);
	}

	IEnumerator scFirstAction()
	{
		yield return new WaitForSeconds(4.0f);

		ctrlTalk(1,true,true);
	}

	/// <summary>
	/// Disables taps, fades out and removes the opening text. Four seconds in, it shows a
	/// black-screen line that names scStartStg2 as the next coroutine.
	/// </summary>
	public IEnumerator scStartStg()
	{
		AudioManager.instance._Play("button");

		// タップ無効
		GC_GameManager.goTap.SetActive(false);


		// フェードアウト
		setBottomObj("Common/FadeInOut2");

		yield return new WaitForSeconds(2.0f);

		// テキスト削除
		Destroy(goOpeningText);
		goOpeningText = null;

		yield return new WaitForSeconds(2.0f);
		
		StartCoroutine(scBlackScreenText("もう…………何も見えない。。",string.Empty,string.Empty,3.0f,"scStartStg2",string.Empty));
	}

	/// <summary>
	/// Destroys the still, background, opening text and white fade while the black screen is up. It
	/// then places background 37 and opens talk 26 four seconds later.
	/// </summary>
	public IEnumerator scStartStg2()
	{
		AudioManager.instance._Play("button");

		// フェードアウト
		setBottomObj("Common/FadeInOut4");

		// タップ無効
		GC_GameManager.goTap.SetActive(false);

		yield return new WaitForSeconds(4.0f);

		Destroy(goStillEvent);
		goStillEvent = null;

		GC_GameManager.goBlackScreen.SetActive(true);
		Destroy(goBg);
		goBg = null;

		setButtonColorGray();
		Destroy(goOpeningText);
		goOpeningText = null;
		Destroy(goWhiteFade);
		goWhiteFade = null;


		// タップ有効
		GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;


		// ブラックスクリーンテキスト非表示
		resetBlackScreenText();

		// 次の背景は呼び出し位置に配置
		setObjBaseBg37();
		setObjOpteBg37();


		yield return new WaitForSeconds(4.0f);

		ctrlTalk(26,true,true);
	}

	protected override void setEndTalkOption(string[] strArrArg)
	{
		// Started for every talk number, whether or not a case below matches.
		StartCoroutine("scAutoFadeMoveTalk",strArrArg); // 次へ送るときのアニメーション

		switch (strArrArg[0].ToString())
		{
			case "7":			// タップ無効
					bEndFooterMenuLock = true;
					setButtonColorGray();

					StartCoroutine("scStart7Talk",8);
					break;

			case "9":
					// タップ無効
					bEndFooterMenuLock = true;
					setButtonColorGray();

					// 真アイテム取得
					string strSaveData = PlayerPrefs.GetString("ArchiveItem");
					// Here the tenth character (index 9) is checked, the same one that
					// ctrlGetArchive updates. A "0" grants item 5; any other value goes to the
					// title. The saved string must be at least ten characters long.
					if(strSaveData.Substring(9,1) == "0")
					{
						ctrlGetArchive(new string[]{"archive_05"});
					}
					else
					{
						StartCoroutine("scEndingTitleShow");
					}
					break;

			case "16":
					StartCoroutine("scEndingTitleShow");
					break;
		}
	}

	/// <summary>
	/// After 3 seconds the circle shows and the title art is set to ending05. The title and
	/// decorations are switched on 0.9 seconds later.
	/// </summary>
	IEnumerator scEndingTitleShow()
	{
		// エンディング中断中
		AppManager.instance.bEndingFlg = false;

		Destroy(goArchiveItem);
		goArchiveItem = null;

		setBottomObj("Common/EndingTitle",ref goEndingTitle);

		yield return new WaitForSeconds(3.0f);

		goEndingTitle.transform.FindChild("Circle").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("Title").gameObject.GetComponent<UISprite>().spriteName = "ending05";
		yield return new WaitForSeconds(0.9f);

		goEndingTitle.transform.FindChild("FlashOne").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("Circle2").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("Title").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("higanbana").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("monsyou").gameObject.SetActive(true);
	}

	/// <summary>
	/// Fades white in over 2 seconds, reverses the fade with an 8-second duration, then destroys
	/// the overlay after the wait and opens the given talk.
	/// </summary>
	IEnumerator scWhiteFadeInOut(int iTalkNo)
	{
		// 画面白くさせる
		setBottomObj("Common/FadeOutWhiteDepthLow",ref goWhiteFade);
		goWhiteFade.GetComponent<UISprite>().depth = 5000;
		twaTmp = goWhiteFade.GetComponent<TweenAlpha>();
		twaTmp.duration = 2.0f;
		twaTmp.from = 0.0f;
		twaTmp.to = 1.0f;
		yield return new WaitForSeconds(2.0f);
		twaTmp.PlayReverse();

		twaTmp.duration = 8.0f;
		yield return new WaitForSeconds(8.0f);
		Destroy(goWhiteFade);
		goWhiteFade = null;


		// 次ページへ
		ctrlTalk(iTalkNo,true,true);
	}

	/// <summary>
	/// Leaves the overlay in goWhiteFade and opens the given talk after 3 seconds.
	/// </summary>
	IEnumerator scWhiteLowFadeInOut(int iTalkNo)
	{
		// 画面薄くさせる
		setBottomObj("Common/FadeOutWhiteDepthLow",ref goWhiteFade);
		yield return new WaitForSeconds(3.0f);


		// 次ページへ
		ctrlTalk(iTalkNo,true,true);
	}

	bool chkSuzuGimik(string strEyeStatus)
	{
		return false;
	}

	bool setItemToChara(string strCharaNum)
	{
		return false;
	}

	protected override void setCharaAllProcess(string strCharaNum)
	{
		// キャラクター交代
		resetStandChara();
		setStandChara(strCharaNum);

		// こまち・鈴蘭リアクション抽選
		chkComment(strCharaNum);
	}

	protected override void ctrlGetArchive(string[] strTargetArchiveItem)
	{
		switch (strTargetArchiveItem[0])
		{
		case "archive_05":
				// When talk 16 ends, setEndTalkOption's case "16" shows the ending title.
				ctrlTalk(16,true,true);
				
				if (GC_GameManager.goOverRay.activeSelf)
				{
					GC_GameManager.goOverRay.SetActive(false);
				}

				// アイテム表示
				setMiddleObj("Archive/archive_05",ref goArchiveItem);

				// 新規PlayerPrefabを登録
				PlayerPrefs.SetString("ArchiveNew","1");

				// アイテム5を取得済みにする
				upDateStringPrefs("ArchiveItem",9,14);
				bArchiveItem5 = true;
				break;

		default:
				break;
		}
	}

	// ********************************************************
	// エンディングタイトル表示後処理

	void setEndingTitleAfter()
	{
		nextScene(new string[]{"Title"});

	}
}
