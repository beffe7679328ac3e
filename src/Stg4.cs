/*
 * Runs a stage that starts in background 21, adds Item30 to the item list, limits moves to four
 * places, registers its sounds, loads CSV data and opens talk 1 after four seconds. The player
 * clicks Tukue, TV, Tana and Makoto through setBgCollider, and each click sets a flag. When all
 * four flags and bArchiveItem1 are set, chkEvent plays talk 197 once, hides Makoto and sets
 * bBg26Comp, which setObjOpteBg26 then reads. setEndTalkOption reacts to the end of particular
 * talks by giving the archive item, offering the second card, going to the result screen or
 * showing Makoto again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using MyLib;
using MyLib.MyDT;
using UnityEngine.UI;
using System;

public class Stg4 : StgBase
{
	/// <summary>
	/// Set by setBgCollider when the matching background object is clicked. Together with bChkTV,
	/// bChkTana, bChkMakoto and bArchiveItem1 these flags gate the event in chkEvent.
	/// </summary>
	bool bChkTukue;
	bool bChkTV;
	bool bChkTana;
	bool bChkMakoto;
	/// <summary>
	/// Set when the chkEvent sequence has run, so it cannot fire again and setObjOpteBg26 keeps
	/// Makoto hidden.
	/// </summary>
	bool bBg26Comp;
	/// <summary>
	/// Counts Makoto talks in setChara07Talk and stops at 11.
	/// </summary>
	int iChara07TalkCounter;
	string bImigoTalkStatus;

	protected override void AwakeStg ()
	{
	}

	protected override void StartStg ()
	{
		iNowBg = 21;
		listStrItem.Add("Item30");
		setObjBaseBg21();
		
		bMoveInPossible = true;
		setButtonColorGray();
		listGoMovePossiblePlace.AddRange(new GameObject[]{GC_GameManager.goTorii,GC_GameManager.goTyouzusya,GC_GameManager.goSandou,GC_GameManager.goRoumon});

		AudioManager.instance._SetData("kaisoubgm",enumSoundType.BGM,false,1,true);
		AudioManager.instance._SetData("walk",enumSoundType.SE,false,1,false);
		AudioManager.instance._SetData("pikon",enumSoundType.SE,false,1,false);
		AudioManager.instance._SetData("dash",enumSoundType.SE,false,1,false);
		AudioManager.instance._SetData("bashi",enumSoundType.SE,false,1,false);
		AudioManager.instance._SetData("kaisou",enumSoundType.SE,false,1,false);
		AudioManager.instance._SetData("katan",enumSoundType.SE,false,1,false);

		setCsvData();
		// StartCoroutine with a string needs the method name to stay exactly scFirstAction.
		StartCoroutine("scFirstAction");
	}

	protected override void setObjOpteBg26(){

		// Makoto stays hidden once the chkEvent sequence has completed and is shown before that.
		if (bBg26Comp) {
			goBg.transform.FindChild("Makoto").gameObject.SetActive(false);
		} else {
			goBg.transform.FindChild("Makoto").gameObject.SetActive(true);
		}


		// Character index 5 is the card_makoto slot that ctrlGetCard writes. CardMakoto1 appears
		// only while this run has not taken the card and that slot still reads "0".
		string strGalleryCard1Flg = PlayerPrefs.GetString("GalleryCard1Flg");
		
		// カード表示
		if (!bCardItem6 && strGalleryCard1Flg.Substring (5, 1) == "0") {
			goBg.transform.FindChild ("CardMakoto1").gameObject.SetActive (true);
		}

	}

	IEnumerator scFirstAction()
	{
		yield return new WaitForSeconds (4.0f);
		ctrlTalk(1,true,true);
	}
	
	/// <summary>
	/// Plays the button sound and fades. After four seconds it rebuilds background 2, tints haikei1
	/// with RGB 253,177,177 and clears the black-screen text. After four more seconds it opens talk
	/// 1.
	/// </summary>
	public IEnumerator scStartStg()
	{
		AudioManager.instance._Play ("button");
		setBottomObj ("Common/FadeInOut4");
		yield return new WaitForSeconds (4.0f);
		GC_GameManager.goTap.GetComponent<UISprite> ().depth = 100;
		setObjBaseBg2 ();
		setObjOpteBg2 ();
		goBg.transform.FindChild("haikei1").gameObject.GetComponent<UISprite>().color = new Color32(253,177,177,255);
		resetBlackScreenText ();
		yield return new WaitForSeconds (4.0f);
		ctrlTalk(1,true,true);
	}

	protected override void setEndTalkOption (string[] strArrArg)
	{

		// The auto fade coroutine starts for every finished talk before the per-talk switch, so
		// the cases below run alongside it.
		StartCoroutine ("scAutoFadeMoveTalk", strArrArg);

		switch (strArrArg [0].ToString ()) {
		// If character 0 of ArchiveItem is still "0", ctrlGetArchive shows the archive pickup.
		// Otherwise chkEvent is called straight away, so the four-click event can still fire.
		case "123":

			bArchiveItem1 = true;
			string strArchive = PlayerPrefs.GetString("ArchiveItem");
			if(strArchive.Substring(0,1) == "0"){
				ctrlGetArchive(new string[]{"archive_01"});
			}else{
				chkEvent ();
			}
			break;

		// Talk 188 is the tenth step of setChara07Talk. The second card is offered only if slot 5
		// is set in the first flag string, still "0" in the second, and bEndingComp is true.
		case "188":
			string strGalleryCardFlg1 = PlayerPrefs.GetString("GalleryCard1Flg");
			string strGalleryCardFlg2 = PlayerPrefs.GetString("GalleryCard2Flg");
				if(strGalleryCardFlg1.Substring(5,1) == "1" && strGalleryCardFlg2.Substring(5,1) == "0" && bEndingComp){
					ctrlGetCard(new string[]{"card_makoto","2"});
				}
			break;

		case "366":
			StartCoroutine("scGoToResult");
			break;

		// Shows Makoto again after it was hidden for talk 373 in setBgCollider.
		case "382":
			goBg.transform.FindChild("Makoto").gameObject.SetActive(true);
			break;

		default:
			break;
		}
	}

	protected override void chkEvent (){

		// Any card on screen is destroyed first, so closing a card pickup clears it before the
		// event check runs.
		if (goCardItem != null) {
			Destroy (goCardItem);
			goCardItem = null;
		}
		
		// For example, clicking Tukue, TV, Tana and Makoto in any order and then getting the
		// archive from talk 123 fires talk 197 on that call. Setting bBg26Comp at the end stops
		// the event from repeating.
		if (bChkTukue && bChkTana && bChkTV && bChkMakoto && !bBg26Comp && bArchiveItem1) {
			if (goArchiveItem != null) {
				Destroy (goArchiveItem);
				goArchiveItem = null;
			}
			bTalkingFlg = true;
			ctrlTalk (197,true,true);
			goBg.transform.FindChild ("Makoto").gameObject.SetActive (false);
			bBg26Comp = true;
		}
	}

	/// <summary>
	/// 部屋の背景オブジェクトで　対応した処理を行います。
	/// </summary>
	/// <param name="strArrArgs">対象のオブジェクト名。</param>
	protected override void setBgCollider(string[] strArrArgs)
	{
		// Clicks count only while the search menu is open. Otherwise they are ignored and no flag
		// changes.
		if (!bSearchMenuOpen) {
						return;
				}

		switch (strArrArgs [0].ToString ()) {
		case "Tukue":
			AudioManager.instance._Play("button");
			ctrlTalk (106,true,true);
			bChkTukue = true;
			break;

		case "TV":
			AudioManager.instance._Play("button");
			ctrlTalk (114,true,true);
			bChkTV = true;
			break;

		case "Tana":
			AudioManager.instance._Play("button");
			ctrlTalk (122,true,true);
			bChkTana = true;
			break;

		case "Makoto":
			AudioManager.instance._Play("button");
			// アイテム演出
			if(strSelectItemName == "item30"){
					goBg.transform.FindChild ("Makoto").gameObject.SetActive (false);
					ctrlTalk (373,true,true);
			}else{
					setChara07Talk();
					bChkMakoto = true;
			}
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// 質問メニューの選択肢が選択された場合の処理。
	/// </summary>
	/// <param name="strArrArgs">Number of choice.</param>
	IEnumerator setQuestionAns(string[] strArrArgs){
		// Starts the chosen answer's colour tween and blocks input for one second. It then
		// destroys the menu and hides the talk window before branching.
		AudioManager.instance._Play ("button");
		goQuestionMenu.transform.FindChild("Ans"+strArrArgs[0].ToString()).gameObject.GetComponent<TweenColor>().enabled = true;
		GC_GameManager.goAllNotActive.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		GC_GameManager.goAllNotActive.SetActive (false);
		Destroy (goQuestionMenu);
		goQuestionMenu = null;
		GC_GameManager.C_TalkObj.goParrent.SetActive(false);
		
		// The branch depends on the text now in the full label. The three labels differ only in
		// how many ellipsis characters they end with. Choices that are not listed start no talk.
		switch (GC_GameManager.uilFullLabel.text) {
		case "私は……":
			if(strArrArgs[0].ToString() == "3"){
				ctrlTalk(34,true,true);
			}else if(strArrArgs[0].ToString() == "4"){
				ctrlTalk(25,true,true);
			}

			break;
		case "私は………":
			if(strArrArgs[0].ToString() == "3"){
				ctrlTalk(208,true,true);
			}else if(strArrArgs[0].ToString() == "4"){
				ctrlTalk(226,true,true);
			}else if(strArrArgs[0].ToString() == "2"){
				ctrlTalk(245,true,true);
			}
			break;
		case "私は…………":
			if(strArrArgs[0].ToString() == "3"){
				ctrlTalk(307,true,true);
			}else if(strArrArgs[0].ToString() == "4"){
				ctrlTalk(321,true,true);
			}
			break;
		}
	}

	/// <summary>
	/// Once card slot 5 is recorded and bEndingComp is set, each click moves the counter up and
	/// plays talks 132 to 188 in order: the third click plays 146 and the tenth plays 188. From the
	/// eleventh click on, the counter stays at 11 and talk 132 repeats. Without those conditions,
	/// talk 132 plays and the counter stays the same.
	/// </summary>
	void setChara07Talk(){
		string strGalleryCard1Flg = PlayerPrefs.GetString("GalleryCard1Flg");
		if (strGalleryCard1Flg.Substring(5,1) == "1" && bEndingComp) {
			if(iChara07TalkCounter < 11){
				iChara07TalkCounter ++ ;
			}

			switch (iChara07TalkCounter) {
			case 1:
				ctrlTalk (132,true,true);
				break;
			case 2:
				ctrlTalk (140,true,true);
				break;
			case 3:
				ctrlTalk (146,true,true);
				break;
			case 4:
				ctrlTalk (152,true,true);
				break;
			case 5:
				ctrlTalk (158,true,true);
				break;
			case 6:
				ctrlTalk (164,true,true);
				break;
			case 7:
				ctrlTalk (170,true,true);
				break;
			case 8:
				ctrlTalk (176,true,true);
				break;
			case 9:
				ctrlTalk (182,true,true);
				break;			
			case 10:
				ctrlTalk (188,true,true);
				break;
			case 11:
				ctrlTalk (132,true,true);
				break;
			default:
				ctrlTalk (132,true,true);
				break;
			}
		}else{
			ctrlTalk (132,true,true);
		}
	}

	/// <summary>
	/// Handles only archive_01. It opens talk 124, hides the overlay if it is showing, creates the
	/// archive object in goArchiveItem, which chkEvent later destroys, and writes index 0 of
	/// ArchiveItem.
	/// </summary>
	protected override void ctrlGetArchive (string[] strTargetArchiveItem)
	{

		switch(strTargetArchiveItem[0]){
		case "archive_01":
			ctrlTalk (124,true,true);
			if(GC_GameManager.goOverRay.activeSelf){
				GC_GameManager.goOverRay.SetActive(false);
			}
			setMiddleObj("Archive/archive_01",ref goArchiveItem);
			upDateStringPrefs("ArchiveItem",0,14);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// カード.
	/// </summary>
	/// <param name="strTargetCardItem">String target card item.</param>
	protected override void ctrlGetCard (string[] strTargetCardItem){

		// 追加情報
		string eventName = "Gallery_GetCard";
		Dictionary<string, object> eventParam = new Dictionary<string, object> ();
		eventParam.Add(strTargetCardItem[0],strTargetCardItem[1]);
		UnityEngine.Analytics.Analytics.CustomEvent (eventName, eventParam);

		AudioManager.instance._Play ("start");
		switch (strTargetCardItem[0]) {
		case "card_makoto":
			// Returns when both copies of card_makoto are already owned.
			if(bCardItem6 && bCard2Item6){
						return;
				}
			setMiddleObj("Card/card_makoto",ref goCardItem);
			PlayerPrefs.SetString("GalleryNew","1");
			// Number "1" records the first copy, plays talk 386 and hides the CardMakoto1 pickup
			// in the room. Number "2" records the second copy, changes the frame sprite and plays
			// talk 389.
			if(strTargetCardItem[1] == "1"){
				bCardItem6 = true;
				upDateStringPrefs("GalleryCard1Flg",5,9);
				ctrlTalk(386,true,true);
				goBg.transform.FindChild("CardMakoto1").gameObject.SetActive(false);
			}else if(strTargetCardItem[1] == "2"){
				bCard2Item6 = true;
				goCardItem.transform.FindChild("number").gameObject.GetComponent<UISprite>().spriteName = "gyallery_icon_flame_2";
				upDateStringPrefs("GalleryCard2Flg",5,9);
				ctrlTalk(389,true,true);
			}
			if(GC_GameManager.goOverRay.activeSelf){
				GC_GameManager.goOverRay.SetActive(false);
			}

			break;
		default:
			break;
		}
	}
}
