/*
 * Plays an ending that closes with credits. StartStg starts kaisoubgm, and scFirstAction opens
 * talk 1 after four seconds; setNextTalkOpt swaps the background at talk 47. setEndTalkOption
 * sends talk 89 to a white background and talk 90, talk 90 to the scIranaiko black-screen text,
 * and talk 98 to the ending title. scIranaiko chains to scStartStg, which reads the item 5 state
 * at index 6 and either grants the item (opening talk 98) or shows the title directly.
 * scEndingTitleShow fades into the credits, and setEndingTitleAfter leaves through the Load scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ED6 : StgBase
{
	bool bFirstTalk;
	GameObject goEndingTitle;
	GameObject goEndingCre;


	// --------------------------------------------------------------------------------

	protected override void AwakeStg()
	{
	}


	// --------------------------------------------------------------------------------

	protected override void StartStg()
	{
		// このシーンで使用する効果音をロード
		AudioManager.instance._SetData("kaisoubgm",enumSoundType.BGM,false,1.0f,true);
		AudioManager.instance._SetData("endingnormal",enumSoundType.BGM,false,1.0f,false);
		AudioManager.instance._SetData("tyun",enumSoundType.SE,false,1.0f,false);
		AudioManager.instance._SetData("pikon",enumSoundType.SE,false,1.0f,false);
		AudioManager.instance._SetData("pikon2",enumSoundType.SE,false,1.0f,false);
		AudioManager.instance._SetData("heart",enumSoundType.SE,false,1.0f,false);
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
	/// Reads the saved string once, so both checks below use the same value. It must be at least
	/// seven characters long.
	/// </summary>
	public IEnumerator scStartStg()
	{
		// 画像隠す
		GC_GameManager.goFade.SetActive(false);

		AudioManager.instance._Play("button");

		// タップ無効
		GC_GameManager.goTap.SetActive(false);

		string strArchiveSaveDataTmp = PlayerPrefs.GetString("ArchiveItem");

		// フェードアウト
		setBottomObj("Common/FadeInOut2");

		yield return new WaitForSeconds(2.0f);

		Destroy(goStillEvent);
		goStillEvent = null;


		Destroy(goBg);
		goBg = null;

		setButtonColorGray();
		Destroy(goOpeningText);
		goOpeningText = null;


		// タップ有効
		GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;


		// ブラックスクリーンテキスト非表示
		resetBlackScreenText();

		// When index 6 is "1", the black screen is raised to depth 1100 and shown before the
		// title. The archive path leaves it off.
		if(strArchiveSaveDataTmp.Substring(6,1) == "1")
		{
			GC_GameManager.goBlackScreen.GetComponent<UISprite>().depth = 1100;
			GC_GameManager.goBlackScreen.SetActive(true);
		}

		yield return new WaitForSeconds(2.0f);

		// Example: "0000000..." calls ctrlGetArchive and talk 98; "0000001..." starts the ending
		// title.
		if(strArchiveSaveDataTmp.Substring(6,1) == "0")
		{
			ctrlGetArchive(new string[]{"archive_05"});
		}
		else
		{
			StartCoroutine("scEndingTitleShow");
		}
	}

	protected override void setEndTalkOption(string[] strArrArg)
	{
		StartCoroutine("scAutoFadeMoveTalk",strArrArg); // 次へ送るときのアニメーション

		switch (strArrArg[0].ToString())
		{
			case "89":	
					// タップ無効
					bEndFooterMenuLock = true;
					setButtonColorGray();

					StartCoroutine("scStartWhiteTalk",90);
					break;

			case "90":	
					// タップ無効
					bEndFooterMenuLock = true;
					setButtonColorGray();

					StartCoroutine("scIranaiko");
					break;

			case "98":	
					// タップ無効
					bEndFooterMenuLock = true;
					setButtonColorGray();

					StartCoroutine("scEndingTitleShow");
					break;
		}
	}

	/// <summary>
	/// Shows goFade and waits 4 seconds. It then plays start and shows three black-screen lines for
	/// 6.0 seconds, naming scStartStg as the next coroutine.
	/// </summary>
	IEnumerator scIranaiko()
	{
		GC_GameManager.goFade.SetActive(true);
		yield return new WaitForSeconds(4.0f);

		AudioManager.instance._Play("start");
		StartCoroutine(scBlackScreenText(
			"「“いらない子”は、",
			"四ツ目神（よつめがみ）に",
			"つれていかれちゃうよ」",
			6.0f,
			"scStartStg",
			string.Empty));

	}

	/// <summary>
	/// Fades with FadeInOut3.1 and places a white background in goStillEvent, which scStartStg
	/// destroys. It opens the given talk after 6 seconds.
	/// </summary>
	IEnumerator scStartWhiteTalk(int iTalk)
	{
		setBottomObj("Common/FadeInOut3.1");
		yield return new WaitForSeconds(3.0f);

		setBottomObj("Common/WhiteBg",ref goStillEvent);

		yield return new WaitForSeconds(3.0f);

		// 次ページへ
		ctrlTalk(iTalk,true,true);
	}

	/// <summary>
	/// Runs about 76 seconds in all. It waits 3 seconds for the circle and 0.9 more for the full
	/// title. After 5 more seconds the title and BGM fade out over 3, the credits start, and
	/// goAllNotActive stays on for another 64 seconds.
	/// </summary>
	IEnumerator scEndingTitleShow()
	{
		// エンディング中断中
		AppManager.instance.bEndingFlg = false;

		Destroy(goArchiveItem);
		goArchiveItem = null;

		setBottomObj("Common/EndingTitle",ref goEndingTitle);
		GC_GameManager.goAllNotActive.SetActive(true);

		yield return new WaitForSeconds(3.0f);

		goEndingTitle.transform.FindChild("Circle").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("Title").gameObject.GetComponent<UISprite>().spriteName = "ending06";
		yield return new WaitForSeconds(0.9f);

		goEndingTitle.transform.FindChild("FlashOne").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("Circle2").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("Title").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("higanbana").gameObject.SetActive(true);
		goEndingTitle.transform.FindChild("monsyou").gameObject.SetActive(true);

		yield return new WaitForSeconds(5.0f);
		goEndingTitle.transform.FindChild("Title").gameObject.GetComponent<TweenAlpha>().PlayReverse();
		goEndingTitle.transform.FindChild("Title").gameObject.GetComponent<TweenAlpha>().duration = 3.0f;
		AudioManager.instance._StopEffect("kaisoubgm",3.0f);

		yield return new WaitForSeconds(3.0f);
		Destroy(goFadeInOut);
		goFadeInOut = null;

		startCredit();

		yield return new WaitForSeconds(64.0f);
		GC_GameManager.goAllNotActive.SetActive(false);
	}

	/// <summary>
	/// Plays endingnormal and keeps the credit object in goEndingCre, which setEndingTitleAfter
	/// needs.
	/// </summary>
	void startCredit()
	{
		AudioManager.instance._Play("endingnormal");
		setBottomObj("Common/Ending",ref goEndingCre);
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

	protected override void setNextTalkOpt(string[] iTalkNo)
	{
		switch (iTalkNo[0].ToString())
		{
		// At talk 47 the old background is destroyed before background 10 is placed.
		case "47":
			// 背景置換　部屋→和室
			Destroy(goBg);
			goBg = null;
			setObjBaseBg10();
			setObjOpteBg10();
			break;
		}
	}


	protected override void ctrlGetArchive(string[] strTargetArchiveItem)
	{
		switch (strTargetArchiveItem[0])
		{
		case "archive_05":
				// When talk 98 ends, setEndTalkOption's case "98" starts the ending title.
				ctrlTalk(98,true,true);
				
				if (GC_GameManager.goOverRay.activeSelf)
				{
					GC_GameManager.goOverRay.SetActive(false);
				}

				// アイテム表示
				setMiddleObj("Archive/archive_05",ref goArchiveItem);

				// 新規PlayerPrefabを登録
				PlayerPrefs.SetString("ArchiveNew","1");

				// アイテム5を取得済みにする
				upDateStringPrefs("ArchiveItem",6,14);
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
		// Uses goEndingCre, so startCredit must have run first. The credit's Particle child is
		// hidden before the 4-second fade.
		goEndingCre.transform.FindChild("Particle").gameObject.SetActive(false);
		StartCoroutine("scFadeIn","Title");
	}

	/// <summary>
	/// After the fade, stores the given scene name in strLoadScene and moves to the Load scene.
	/// </summary>
	IEnumerator scFadeIn(string nextSceneName)
	{
		setBottomObj("Common/FadeInOut4");
		yield return new WaitForSeconds(4.0f);

		AppManager.instance.strLoadScene = nextSceneName;
		AppManager.instance.setMoveScene("Load");
	}
}
