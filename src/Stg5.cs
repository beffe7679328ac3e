/*
 * Runs a stage that starts in background 33 with Item30, four move targets, many BGM and SE tracks
 * and CSV data, then opens talk 1 after four seconds. Most behaviour is keyed by talk number:
 * setNextTalkOpt changes the background colour at talks 107 and 110, and setEndTalkOption sends
 * talk 152 to the result screen. destroyZmItemTalkOpt maps each removed item to a talk. Item
 * combining turns item4 plus item5 into item6, and turns item7 into item8. Talk menu choices for
 * character 40 update strImigoTalkStatus, which chkComment reads to decide whether the comment
 * marker shows.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using MyLib;
using MyLib.MyDT;
using UnityEngine.UI;
using System;

public class Stg5 : StgBase
{
	string bImigoTalkStatus;

	protected override void AwakeStg ()
	{
	}

	protected override void StartStg ()
	{
		iNowBg = 33;
		listStrItem.Add("Item30");
		setObjBaseBg33();

		bMoveInPossible = true;
		setButtonColorGray();
		listGoMovePossiblePlace.AddRange(new GameObject[]{GC_GameManager.goTorii,GC_GameManager.goTyouzusya,GC_GameManager.goSandou,GC_GameManager.goRoumon});

		AudioManager.instance._SetData("kaisoubgm",enumSoundType.BGM,false,1,true);
		AudioManager.instance._SetData("higan",enumSoundType.BGM,false,1,true);
		AudioManager.instance._SetData("tansaku",enumSoundType.BGM,false,1,true);
		AudioManager.instance._SetData("no",enumSoundType.BGM,false,1,true);
		// huan is registered with 0.8 as its fourth argument, while every other track here uses 1.
		AudioManager.instance._SetData("huan",enumSoundType.BGM,false,0.8f,true);
		AudioManager.instance._SetData("gako",enumSoundType.SE,false,1,false);
		AudioManager.instance._SetData("pikon",enumSoundType.SE,false,1,false);
		AudioManager.instance._SetData("kankaku",enumSoundType.SE,false,1,false);
		AudioManager.instance._SetData("dash",enumSoundType.SE,false,1,false);
		AudioManager.instance._SetData("pinpon",enumSoundType.SE,false,1,false);
		AudioManager.instance._SetData("walk",enumSoundType.SE,false,1,false);
		AudioManager.instance._SetData("kaisou",enumSoundType.SE,false,1,false);
		AudioManager.instance._SetData("heart",enumSoundType.SE,false,1,false);
		AudioManager.instance._SetData("bashi",enumSoundType.SE,false,1,false);
		AudioManager.instance._SetData("suzu",enumSoundType.SE,false,1,false);

		setCsvData();
		StartCoroutine("scFirstAction");
	}

	/// <summary>
	/// The body is empty and base is not called, so nothing runs here for background 26 in this
	/// stage.
	/// </summary>
	protected override void setObjOpteBg26(){


	}

/// <summary>
/// コメント
/// </summary>
/// <param name="strTargetCharaNum">String target chara number.</param>
	protected override void chkComment (string strTargetCharaNum)
	{
		// For character 40 the comment marker shows until strImigoTalkStatus equals "1100".
		// setTalkMenuSelect changes that value through setStatusChage. Other character numbers
		// leave the marker unchanged.
		switch(strTargetCharaNum){
			
			case "40":
				if(strImigoTalkStatus != "1100"){
						GC_GameManager.goComment.SetActive(true);
				}else{
						GC_GameManager.goComment.SetActive(false);
				}
				break;
				
			default:
				break;		
			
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
		// The auto fade coroutine starts for every finished talk. Talk 152 also goes to the result
		// screen.
		StartCoroutine ("scAutoFadeMoveTalk", strArrArg);
		
		switch (strArrArg [0].ToString ()) {
		case "152":
			StartCoroutine("scGoToResult");
			break;
		default:
			break;
		}

		// Any still image is destroyed at the end of every talk, after the switch.
		if(goStill != null){
			Destroy (goStill);
			goStill = null;
		}
	}
	
	protected override void chkEvent (){
	}

	protected override void setNextTalkOpt (string[] iTalkNo)
	{
		// Talk 107 turns on the background's colour tween, and talk 110 sets the background sprite
		// to opaque white.
		switch(iTalkNo[0].ToString()){
		case "107":
			goBg.GetComponent<TweenColor>().enabled = true;
			break;
		case "110":
			goBg.GetComponent<UISprite>().color = new Color32(255,255,255,255);
			break;
		default:
			break;
		}
	}


	/// <summary>
	/// Blocks input while the key sound plays and Roumon_Mon is hidden. Two seconds later it opens
	/// talk 298 and then removes the block.
	/// </summary>
	IEnumerator scOpenRoumon(){
		GC_GameManager.goAllNotActive.SetActive (true);
		AudioManager.instance._Play ("keyopen");
		goBg.transform.FindChild ("Roumon_Mon").gameObject.SetActive (false);
		yield return new WaitForSeconds (2.0f);
		ctrlTalk (298,true,true);
		GC_GameManager.goAllNotActive.SetActive (false);
	}
	
	/// <summary>
	/// Shows the zoomed water straight in its third sprite, the same end state that scKomainuKaijyo
	/// reaches step by step.
	/// </summary>
	void setTyouzuZmWater(){
		goZmBg.transform.FindChild("ZmWater").gameObject.SetActive (true);
		goZmBg.transform.FindChild("ZmWater").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_water3";
	}

	/// <summary>
	/// Needs goStill to hold a still that contains ZmWater. With input blocked, the water appears
	/// and then moves through two sprites at one-second steps. After that, talk 380 opens and
	/// setObjOpteBg7 is called.
	/// </summary>
	IEnumerator scKomainuKaijyo(){
		GC_GameManager.goAllNotActive.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		AudioManager.instance._Play ("water");
		goStill.transform.FindChild("ZmWater").gameObject.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		goStill.transform.FindChild("ZmWater").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_water2";
		yield return new WaitForSeconds (1.0f);
		goStill.transform.FindChild("ZmWater").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_water3";
		yield return new WaitForSeconds (1.0f);
		ctrlTalk (380,true,true);
		setObjOpteBg7();
	}

	/// <summary>
	/// 質問メニューの選択肢が選択された場合の処理。
	/// </summary>
	/// <param name="strArrArgs">Number of choice.</param>
	IEnumerator setQuestionAns(string[] strArrArgs){
		AudioManager.instance._Play ("button");
		goQuestionMenu.transform.FindChild("Ans"+strArrArgs[0].ToString()).gameObject.GetComponent<TweenColor>().enabled = true;
		GC_GameManager.goAllNotActive.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		GC_GameManager.goAllNotActive.SetActive (false);
		Destroy (goQuestionMenu);
		goQuestionMenu = null;
		GC_GameManager.C_TalkObj.goParrent.SetActive(false);
		
		switch (GC_GameManager.uilFullLabel.text) {
		case "……":
			if(strArrArgs[0].ToString() == "3"){
				ctrlTalk(30,true,true);
			}else if(strArrArgs[0].ToString() == "4"){
				ctrlTalk(46,true,true);
			}
			break;
		}
	}

	protected override void setItemGousei(string[] strArrArgs){

		// Does nothing when no item is selected.
		if (strSelectItemName == string.Empty) {
						return;
				}
		switch (strArrArgs [0].ToString ()) {
		case "item4":

			// item4 combines only when item5 is selected, and item5 only when item4 is selected.
			// Either order destroys both icons and the zoomed item, removes both names from
			// listStrItem and gives item6.
			if (strSelectItemName == "item5") {
				AudioManager.instance._Play ("get");
				Destroy (GameObject.Find ("item4icon(Clone)"));
				Destroy (GameObject.Find ("item5icon(Clone)"));
				Destroy (GameObject.Find ("ZmItem_item4(Clone)"));
				listStrItem.Remove ("item4");
				listStrItem.Remove ("item5");
				GC_GameManager.bZmItemSelect = false;
				GC_GameManager.bItemSelect = false;

				ctrlGetItem(new string[]{"item6"});
				
				// Icons tagged ItemIcon are destroyed and setItemBox is called only after
				// listStrItem has been changed.
				MyMethod.setDestroyTag ("ItemIcon");

				GC_GameManager.bItemSelect = false;

				setItemBox ();
			}
			break;

		case "item5":
			
			if (strSelectItemName == "item4") {
				AudioManager.instance._Play ("get");
				Destroy (GameObject.Find ("item4icon(Clone)"));
				Destroy (GameObject.Find ("item5icon(Clone)"));
				Destroy (GameObject.Find ("ZmItem_item5(Clone)"));
				listStrItem.Remove ("item4");
				listStrItem.Remove ("item5");
				GC_GameManager.bZmItemSelect = false;
				
				ctrlGetItem(new string[]{"item6"});
				
				MyMethod.setDestroyTag ("ItemIcon");

				GC_GameManager.bItemSelect = false;
				
				setItemBox ();
			}
			break;

		// Unlike the pair cases, item7 turns into item8 whichever item is selected, as long as one
		// is selected.
		case "item7":
			AudioManager.instance._Play ("get");
			Destroy (GameObject.Find ("item7icon(Clone)"));
			Destroy (GameObject.Find ("ZmItem_item7(Clone)"));
			listStrItem.Remove ("item7");
			GC_GameManager.bZmItemSelect = false;
			
			ctrlGetItem(new string[]{"item8"});

			MyMethod.setDestroyTag ("ItemIcon");

			GC_GameManager.bItemSelect = false;
			
			setItemBox ();
			break;
		default:
			break;
		}
	}
	
	protected override void destroyZmItemTalkOpt(string[] strArrArgs){
		switch (strArrArgs [0].ToString ()) {
		case "item4":
			ctrlTalk (85,true,true);
			break;
		case "item5":
			ctrlTalk (250,true,true);
			break;
		case "item6":
			ctrlTalk (260,true,true);
			break;
		case "item7":
			ctrlTalk (281,true,true);
			break;
		case "item8":
			ctrlTalk (290,true,true);
			break;
		default:
			break;
		}

		// ゴミを消し終わったらアイテム使用不可
		if (bSearchModeTalking) {
			goTmp2 = GC_GameManager.goSearchMenu.transform.FindChild ("Reset").gameObject;
			MyMethod.setBm (ref goTmp2, "closeFooterMenu", EnumBtnTarget.SceneManager, new string[]{"Search", "SoundOn"}, false);
		} else if (bFileModeTalking) {
			goTmp2 = GC_GameManager.goFileMenu.transform.FindChild ("Reset").gameObject;
			MyMethod.setBm (ref goTmp2, "closeFooterMenu", EnumBtnTarget.SceneManager, new string[]{"File", "SoundOn"}, false);
		}
	}

	protected override void setTalkMenuSelect(string[] strArrArgs){
		// Destroys the talk menu and shows the footer again before branching.
		AudioManager.instance._Play ("button");
		Destroy(goTalkMenu);
		goTalkMenu = null;
		GC_GameManager.goFooter.SetActive (true);

		switch (strArrArgs [0].ToString ()) {
		case "1":
			// For character 40, choice 1 plays talk 156 and choice 2 plays talk 179. Each passes 1
			// or 2 to setStatusChage to update strImigoTalkStatus. Choices 3 and 4 do nothing.
			if(strArrArgs[1].ToString() == "40"){
				ctrlTalk (156,true,true);
				strImigoTalkStatus = setStatusChage(strImigoTalkStatus,1);
			}
			break;
		case "2":
			if(strArrArgs[1].ToString() == "40"){
				ctrlTalk (179,true,true);
				strImigoTalkStatus = setStatusChage(strImigoTalkStatus,2);
			}
			break;
		case "3":

			break;
		case "4":

			break;
		default:
			break;
		}
	}

	protected override void resetBgZmOpt ()
	{
	}
}
