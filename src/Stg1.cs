/*
 * Runs the first stage. StartStg shows the black screen, sets the starting background number, item
 * list and reachable places, registers the BGM and SE clips, loads CSV data and starts a chain of
 * coroutines: scFirstAction, then scStartStg, then talk 1. After that, the base class drives the
 * stage by calling the overridden hooks with talk numbers or tapped object names, and each hook
 * answers with ctrlTalk calls, stills or coroutines. Five search flags plus bArchiveItem3 gate the
 * end-of-search talk in chkEvent. Gallery and archive progress is read from and written to
 * PlayerPrefs strings by character position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Stg1 : StgBase {
	/// <summary>
	/// Set by setBgCollider when a spot is tapped while the search menu is open; chkEvent needs all
	/// five of these flags to be true.
	/// </summary>
	bool bChkTukue = false;
	bool bChkSyouji = false;
	bool bChkSyasin = false;
	bool bChkKamidana = false;
	bool bChkKakejiku = false;
	/// <summary>
	/// Set once talk 73 has been triggered, so chkEvent does not start it again.
	/// </summary>
	bool bChkSagarakeComp = false;

	public Stg1() : base(){
	}


	protected override void AwakeStg () {
	}

	protected override void setObjOpteBg21() {
		goBg.transform.FindChild ("Kage").gameObject.SetActive (true);
	}

	// Use this for initialization
	protected override void StartStg () {
		GC_GameManager.goBlackScreen.SetActive (true);

		iNowBg = 2;

		listStrItem.Add ("Item30");

		listGoMovePossiblePlace.AddRange (new GameObject[] {GC_GameManager.goHondenmae,GC_GameManager.goEmakakesyo,GC_GameManager.goHaidenmae});

		// BGM clips are registered with the last argument true and SE clips with it false.
		AudioManager.instance._SetData ("kowai", enumSoundType.BGM, false, 1.0f, true);
		AudioManager.instance._SetData ("gogogo", enumSoundType.BGM, false, 1.0f, true);
		AudioManager.instance._SetData ("huan", enumSoundType.BGM, false, 0.8f, true);
		AudioManager.instance._SetData ("tansaku", enumSoundType.BGM, false, 1.0f, true);
		AudioManager.instance._SetData ("kaisoubgm", enumSoundType.BGM, false, 1.0f, true);
		AudioManager.instance._SetData ("higan", enumSoundType.BGM, false, 1.0f, true);
		AudioManager.instance._SetData ("dashbgm", enumSoundType.BGM, false, 1.0f, true);

		AudioManager.instance._SetData ("openhonden", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData ("baby", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData ("doorclose", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData ("pan", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData ("heart", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData ("dosa", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData ("kaisou", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData ("katan", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData ("start", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData ("pikon", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData ("dash", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData ("suzu", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData ("bashi", enumSoundType.SE, false, 1.0f, false);
		AudioManager.instance._SetData ("onaka", enumSoundType.SE, false, 1.0f, false);

		bMoveInPossible = true;

		setCsvData ();

		// The coroutine is started by its name string, so renaming scFirstAction means updating
		// this call.
		StartCoroutine ("scFirstAction");
	}

	protected override void setObjOpteBg2() {
		goBg.transform.FindChild ("haikei1").gameObject.GetComponent<TweenAlpha>().enabled = true;
		GC_GameManager.UilPlaceNameRabel.text = "???";
	}

	protected override void setObjOpteBg20() {
	}

	protected override void setObjOpteBg24() {
		// Assumes both stored strings are at least eight characters long; ctrlGetCard writes the
		// same GalleryCard2Flg key at position 7.
		string strChkCard1 = PlayerPrefs.GetString ("GalleryCard1Flg");
		string strChkCard2 = PlayerPrefs.GetString ("GalleryCard2Flg");
		// CardSouichi2 is shown only when position 7 of card 1's string is "1", position 7 of card
		// 2's string is "0", and bEndingComp is true.
		if (strChkCard1.Substring (7, 1) == "1" && strChkCard2.Substring (7, 1) == "0" && bEndingComp) {
			goBg.transform.FindChild ("CardSouichi2").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Timeline: wait 1 s, show the attention overlay, wait 6 s, start the "kowai" BGM, then show
	/// three lines of black-screen text for 6 s.
	/// </summary>
	IEnumerator scFirstAction() {
		yield return new WaitForSeconds (1.0f);
		setMiddleObj("Common/Attention");

		yield return new WaitForSeconds (6.0f);

		setBGM ("kowai");

		// "scStartStg" is passed as a name string and is started after the text, so it must keep
		// that exact name.
		StartCoroutine(scBlackScreenText("「“いらない子”は、","四ツ目神（よつめがみ）に","つれていかれちゃうよ」",6.0f, "scStartStg", string.Empty));

		GC_GameManager.goAllNotActive.SetActive(false);
	}

	/// <summary>
	/// Fades the screen, waits 4 s, replaces the opening text with background 2 and tints haikei1,
	/// then waits another 4 s before starting talk 1.
	/// </summary>
	public IEnumerator scStartStg() {
		AudioManager.instance._Play ("button");
		setBottomObj ("Common/FadeInOut4");
		GC_GameManager.goTap.SetActive (false);
		setButtonColorGray ();

		yield return new WaitForSeconds (4.0f);

		//シーン転換背景表示
		Destroy(goOpeningText);
		goOpeningText = null;
		GC_GameManager.goTap.GetComponent<UISprite> ().depth = 100;
		setObjBaseBg2 ();
		setObjOpteBg2 ();
		goBg.transform.FindChild ("haikei1").gameObject.GetComponent<UISprite> ().color = new Color32 (253, 177, 177, 255);
		resetBlackScreenText ();

		yield return new WaitForSeconds (4.0f);

		ctrlTalk (1);
	}	

	/// <summary>
	/// Same fade-and-swap pattern as scStartStg. This one destroys the current background before
	/// setting up background 20, then starts talk 18. It is reached by name from the end of
	/// scThreeStill.
	/// </summary>
	public IEnumerator scSagarakeStg() {
		AudioManager.instance._Play ("button");
		setBottomObj ("Common/FadeInOut4");
		GC_GameManager.goTap.SetActive (false);

		yield return new WaitForSeconds (4.0f);

		//シーン転換背景表示
		Destroy(goOpeningText);
		goOpeningText = null;
		GC_GameManager.goTap.GetComponent<UISprite> ().depth = 100;
		Destroy (goBg);

		setObjBaseBg20 ();
		setObjOpteBg20 ();
		resetBlackScreenText ();

		yield return new WaitForSeconds (4.0f);

		ctrlTalk (18);
	}

	/// <summary>
	/// Closing the popup replays talk 1.
	/// </summary>
	protected override void closePopUpOpt() {
		//四ツ目神社入る
		ctrlTalk(1);
	}

	protected override void setEndTalkOption(string[] strArrArg) {
		// Runs for every finished talk. The switch below only adds extra actions for specific talk
		// numbers, taken from strArrArg[0].
		StartCoroutine ("scAutoFadeMoveTalk",strArrArg);
		switch (strArrArg [0].ToString ()) {
		case "5":
			setButtonColorGray ();
			// StartCoroutine runs scThreeStill up to its first 1.5 s wait, so the goStill cleanup
			// below removes only the old still, not the three new ones.
			StartCoroutine ("scThreeStill");
			break;
		case "24":
			AudioManager.instance._Play ("tansaku");
			// Records the BGM now playing in strBeforBGMName.
			strBeforBGMName = "tansaku";
			setMoveButtonColorGray ();
			showHelpPopUp ();
			break;
		case "54":
			//指輪
			bArchiveItem3 = true;
			string strChkArchive = PlayerPrefs.GetString ("ArchiveItem");
			// "0" at position 2 means the ring is not yet in the archive. ctrlGetArchive then
			// shows it and updates that position; otherwise chkEvent runs directly.
			if (strChkArchive.Substring (2, 1) == "0") {
				ctrlGetArchive (new string[] {"archive_03"});
			} else {
				chkEvent ();
			}
			break;
		case "402":
			StartCoroutine ("scGoToResult");
			break;
		}

		//Still削除(絵)
		if (goStill != null) {
			// Any still left over from the finished talk is removed at the end of every talk.
			Destroy(goStill);
			goStill = null;
		}

		//全体背景削除
		if (GC_GameManager.goFullBody.activeSelf) {
			GC_GameManager.goFullBody.SetActive (false);
		}
	}

	protected override void chkEvent()   {
		// Closes any card or archive popup before the stage progress check runs.
		if (goCardItem != null) {
			Destroy (goCardItem);
			goCardItem = null;
		}

		if (goArchiveItem != null) {
			Destroy (goArchiveItem);
			goArchiveItem = null;
		}

		// Example: after Tukue, Syouji, Syasin, Kakejiku, the Kamidana zoom tap and talk 54 have
		// all happened, talk 73 plays. bChkSagarakeComp then blocks it on later calls.
		if (bChkTukue == true && bChkSyouji == true
			&& bChkSyasin == true && bChkKamidana == true
			&& bChkKakejiku == true && bChkSagarakeComp == false
			&& bArchiveItem3 == true) {
			//探索終わり
			ctrlTalk(73);
			bChkSagarakeComp = true;
		}
	}

	IEnumerator scWakeUpSatagake() {
		setBottomObj ("Common/FadeInOut4");

		yield return new WaitForSeconds (4.0f);

		setObjBaseBg20 ();
	}

	/// <summary>
	/// Shows three stills 1.5 s apart, each with its alpha tween set to fade from 1 to 0. It stops
	/// the BGM at the first still, then after 6 s in total shows a 3-second black-screen line that
	/// leads to scSagarakeStg.
	/// </summary>
	IEnumerator scThreeStill() {
		yield return new WaitForSeconds(1.5f);

		setStill("still_11");
		setEffect ("rf");
		goStill.GetComponent<TweenAlpha> ().from = 1.0f;
		goStill.GetComponent<TweenAlpha> ().to = 0.0f;

		AudioManager.instance._Stop (false);
		// "no" is recorded as the current BGM name after the stop.
		strBeforBGMName = "no";

		yield return new WaitForSeconds(1.5f);

		resetStill ();
		setStill("still_12");
		setEffect ("vqrf");
		goStill.GetComponent<TweenAlpha> ().from = 1.0f;
		goStill.GetComponent<TweenAlpha> ().to = 0.0f;
		setSE ("pan");

		yield return new WaitForSeconds(1.5f);

		resetStill ();
		setStill("still_15");
		setEffect ("rf");
		goStill.GetComponent<TweenAlpha> ().from = 1.0f;
		goStill.GetComponent<TweenAlpha> ().to = 0.0f;

		yield return new WaitForSeconds (1.5f);
		StartCoroutine(scBlackScreenText("「帰れ！！　二度とココへ来るな！！」","","",3.0f, "scSagarakeStg", string.Empty));
	}

	protected override void setNextTalkOpt(string[] iTalkNo) {
		switch (iTalkNo[0].ToString ()) {
		case "77":
			// Talk 77 starts the colour tween on the background object.
			goBg.GetComponent<TweenColor> ().enabled = true;	
			break;
		}
	}

	/// <summary>
	/// After 1 s, fades the still's op2 child from opaque to clear over 12 s. ResetToBeginning
	/// makes it start from full alpha even if it has run before. It does nothing if no still is
	/// shown.
	/// </summary>
	IEnumerator scStartCharaEffect() {
		yield return new WaitForSeconds (1.0f);
		if (goStill != null) {
			twaTmp = goStill.transform.FindChild ("op2").GetComponent<TweenAlpha> ();
			twaTmp.from = 1.0f;
			twaTmp.to = 0.0f;
			twaTmp.duration = 12.0f;
			twaTmp.ResetToBeginning ();
			twaTmp.enabled = true;
		}
	}

	protected override void setBgCollider(string[] strArrArgs) {
		// Taps on the background are ignored unless the search menu is open.
		if (!bSearchMenuOpen) {
			return;
		}

		AudioManager.instance._Play ("button");

		switch (strArrArgs [0].ToString ()) {
		//机
		case "Tukue":
			bChkTukue = true;
			ctrlTalk (33);
			break;
		//障子
		case "Syouji":
			bChkSyouji = true;
			ctrlTalk (42);
			break;
		//写真
		case "Syasin":
			bChkSyasin = true;
			ctrlTalk (50);
			break;
		//神棚ズーム
		case "Kamidana":
			// Tapping Kamidana only opens the zoomed view; its flag is set when that zoomed
			// background is tapped.
			setBgZm ("bg_room_zmkamidana");
			break;
		//掛け軸
		case "Kakejiku":
			bChkKakejiku = true;
			ctrlTalk (409);
			break;
		case "Roumon_Yuka":
			ctrlTalk (170);
			break;
		case "Roumon_Tobira":
			ctrlTalk (178);
			break;
		//神棚戻す
		case "bg_room_zmkamidana":
			bChkKamidana = true;
			ctrlTalk (63);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Highlights the chosen answer, keeps goAllNotActive on for 1 s, restores any zoom, then
	/// closes the menu and talk window. Next it branches on the question text, which must match one
	/// of these labels exactly; they differ only in the number of ellipsis characters. Only answers
	/// "3" and "4" lead anywhere.
	/// </summary>
	IEnumerator setQuestionAns(string[] strArrArgs) {
		AudioManager.instance._Play ("button");
		goQuestionMenu.transform.FindChild ("Ans" + strArrArgs [0].ToString ()).gameObject.GetComponent<TweenColor> ().enabled = true;
		GC_GameManager.goAllNotActive.SetActive (true);

		yield return new WaitForSeconds (1.0f);
		//背景戻し
		if (goZmBg != null) {
			resetBgZm ();
		}

		GC_GameManager.goAllNotActive.SetActive (false);

		Destroy (goQuestionMenu);
		goQuestionMenu = null;

		GC_GameManager.C_TalkObj.goParrent.SetActive (false);

		switch (GC_GameManager.uilFullLabel.text) {
		case "私は……":
			if (strArrArgs [0].ToString () == "3") {
				// Answer 3 on the first two questions moves on to talk 154 automatically and saves
				// the voice flag both in memory and in PlayerPrefs.
				StartCoroutine (scAutoFadeMoveTalk (new string[]{ string.Empty,"2.8","154", "23" ,string.Empty,string.Empty,string.Empty,string.Empty}));
				GC_GameManager.bStg1Voice = true;
				PlayerPrefs.SetString ("Stg1Voice", "1");
			} else if (strArrArgs [0].ToString () == "4") {
				ctrlTalk (94);
			}
			break;
		case "私は………":
			if (strArrArgs [0].ToString () == "3") {
				StartCoroutine (scAutoFadeMoveTalk (new string[]{ string.Empty,"2.9","154", "23" ,string.Empty,string.Empty,string.Empty,string.Empty}));
				GC_GameManager.bStg1Voice = true;
				PlayerPrefs.SetString ("Stg1Voice", "1");
			} else if (strArrArgs [0].ToString () == "4") {
				ctrlTalk (123);
			}
			break;
		case "私は…………":
			if (strArrArgs [0].ToString () == "3") {
				ctrlTalk (279);
			} else if (strArrArgs [0].ToString () == "4") {
				ctrlTalk (261);
			}
			break;
		case "どうしよう……":
			if (strArrArgs [0].ToString () == "3") {
				ctrlTalk (306);
			} else if (strArrArgs [0].ToString () == "4") {
				ctrlTalk (322);
			}
			break;
		default:
			break;
		}
	}

	protected override void ctrlGetArchive(string[] strTargetArchiveItem) {
		// Only archive_03 is handled; other ids do nothing.
		switch (strTargetArchiveItem [0]) {
		case "archive_03":
			ctrlTalk (55);
			if (GC_GameManager.goOverRay.activeSelf) {
				GC_GameManager.goOverRay.SetActive (false);
			}
			setMiddleObj ("Archive/archive_03",ref goArchiveItem);
			PlayerPrefs.SetString ("ArchiveNew", "1");

			upDateStringPrefs ("ArchiveItem", 2, 14);
			break;
		default:
			break;
		}
	}

	protected override void ctrlGetCard(string[] strTargetCardItem) {
		// The analytics event is sent before the ownership check, so tapping a card that is
		// already owned still logs an event and plays the sound.
		string eventName = "Gallery_GetCard_Relese";
		Dictionary<string,object> eventParam = new Dictionary<string,object>();
		eventParam.Add(strTargetCardItem [0], strTargetCardItem [1]);
		UnityEngine.Analytics.Analytics.CustomEvent (eventName, eventParam);

		AudioManager.instance._Play ("start");

		switch (strTargetCardItem [0]) {
		case "card_syuji":
			// Once bCardItem9 is set, the popup is not shown again. It is set only when the second
			// argument is "1"; other values show the popup without recording the card.
			if (bCardItem9 == true) {
				return;
			}
				
			setMiddleObj ("Card/card_syuji",ref goCardItem);
			PlayerPrefs.SetString ("GalleryNew", "1");
			if (strTargetCardItem [1] == "1") {
				bCardItem9 = true;
				upDateStringPrefs ("GalleryCard1Flg", 8, 9);
				ctrlTalk (414);
				goBg.transform.FindChild ("CardSyuuji1").gameObject.SetActive (false);
			}

			//absorberを押さなくしちゃう可能性がでてきたので
			if (GC_GameManager.goOverRay.activeSelf) {
				GC_GameManager.goOverRay.SetActive (false);
			}
			break;
		case "card_souichi":
			if (bCard2Item8 == true) {
				return;
			}

			setMiddleObj ("Card/card_souichi",ref goCardItem);
			PlayerPrefs.SetString ("GalleryNew", "1");
			// Only argument "2" records card 2, switches the popup frame sprite, saves position 7
			// of GalleryCard2Flg and hides CardSouichi2 in the scene.
			if (strTargetCardItem [1] == "2") {
				bCard2Item8 = true;
				goCardItem.transform.FindChild ("number").gameObject.GetComponent<UISprite>().spriteName = "gyallery_icon_flame_2";
				upDateStringPrefs ("GalleryCard2Flg", 7, 9);
				ctrlTalk (418);
				goBg.transform.FindChild ("CardSouichi2").gameObject.SetActive (false);
			}

			//absorberを押さなくしちゃう可能性がでてきたので
			if (GC_GameManager.goOverRay.activeSelf) {
				GC_GameManager.goOverRay.SetActive (false);
			}
			break;
		default:
			break;
		}
	}
}
