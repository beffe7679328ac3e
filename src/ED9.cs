/*
 * Drives the ending that closes with "endingtrue" credits, built the same way as the other
 * endings. StartStg builds background 11, plays "yasashi" and opens talk 1 after 4 s. When talk 36
 * comes up, a white fade overlay goes into goStillEvent. Ending talk 37 runs scGetArchive, which
 * gives archive_06 (talk 44) if its slot is unset; ending talk 44 then gives archive_07 (talk 49),
 * and ending talk 49 shows the title. After the title and a 64 s credits wait, a popup can appear,
 * depending on a stored int preference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ED9 : StgBase {
		bool						bFirstTalk	= false;
		/// <summary>
		/// Assigned by scEndingTitleShow and read only within it.
		/// </summary>
		GameObject 					goEndingTitle;
		GameObject		 			goGrayScreen;
		/// <summary>
		/// Credits object assigned by startCredit; setEndingTitleAfter needs it.
		/// </summary>
		GameObject  			 	goEndingCre;

		/// <summary>
		/// Awake this instance.
		/// </summary>
		protected override void AwakeStg() {
		}
		/// <summary>
		/// Start this instance.
		/// </summary>
		protected override void StartStg() {
			// iNowBg is kept in step with the background built on the next two lines.
			iNowBg	= 11;
			setObjBaseBg11();
			setObjOpteBg11();

			AudioManager.instance._SetData("yasashi"	, enumSoundType.BGM	, false, 1f	, true);
			// Registered for the credits only; startCredit plays it.
			AudioManager.instance._SetData("endingtrue"	, enumSoundType.BGM	, false, 1f	, false);

			AudioManager.instance._SetData("start"		, enumSoundType.SE	, false, 1f	, false);
			AudioManager.instance._SetData("dosa"		, enumSoundType.SE	, false, 1f	, false);
			
			AudioManager.instance._Play("yasashi");
			strBeforBGMName = "yasashi";

			setEDCsvData();
			setButtonColorGray();
			// Talk 1 opens after the 4 s wait inside scFirstAction.
			StartCoroutine("scFirstAction");
		}
	  protected override void setObjOpteBg2() {
			goBg.transform.FindChild("haikei1").gameObject.SetActive(false);
			goBg.transform.FindChild("haikei2").gameObject.SetActive(true);
	  }

		IEnumerator scFirstAction () {
			yield return new WaitForSeconds(4.0f);
			ctrlTalk(1, true, true);
		}

		public IEnumerator scStartStg () {
			// Fades out, builds background 32 in place of the current one and opens talk 16 about
			// 4 s later.
			AudioManager.instance._Play("button");

			setBottomObj("Common/FadeInOut2");
			GC_GameManager.goTap.SetActive(false);

			yield return new WaitForSeconds(2.0f);
			
			Object.Destroy(goStillEvent);
			goStillEvent = null;
			GC_GameManager.goBlackScreen.SetActive(true);
			Object.Destroy(goBg);
			goBg = null;
			setObjBaseBg32();
			setObjOpteBg32();

			setButtonColorGray();
			Object.Destroy(goOpeningText);
			goOpeningText = null;

			// Depth 100 keeps the tap object above the rebuilt scene.
			GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;
			resetBlackScreenText();

			yield return new WaitForSeconds(2.0f);

			ctrlTalk(16, true, true);
		}

		protected override void setEndTalkOption(string[] strArrArg) {
			// Runs for every ended talk first; the whole array is passed as the coroutine's one
			// argument.
			StartCoroutine("scAutoFadeMoveTalk", strArrArg);

			if(goGrayScreen != null) {
				Object.Destroy(goGrayScreen);
				goGrayScreen	= null;
			}

			// The first element is the ended talk number as text; for example, "37" locks the
			// footer menu and starts scGetArchive.
			switch(strArrArg[0].ToString()) {
				case "37":
					bEndFooterMenuLock = true;
					setButtonColorGray();
					StartCoroutine("scGetArchive");
					break;
				case "44":
					string	 		strArchiveSaveDataTmp	= PlayerPrefs.GetString("ArchiveItem");
					// Index 13 is the slot archive_07 writes, and "0" means the item is still
					// missing. Any other value jumps to the title and skips talk 49.
					if(strArchiveSaveDataTmp.Substring(13, 1) == "0") {
						 ctrlGetArchive(new string[]{"archive_07"});
					}else {
						StartCoroutine("scEndingTitleShow");
					}
					break;
				case "49":
					StartCoroutine("scEndingTitleShow");
					break;
				default:
					break;
			 }
		}

		IEnumerator scGetArchive () {
			// The black background goes into goBg at depth 30. The white overlay from talk 36
			// moves to depth 68 and its alpha tween is played backwards during the 2 s wait.
			setBottomObj("Common/BlackBg", ref goBg);
			goBg.GetComponent<UISprite>().depth	= 30;
			if(goStillEvent != null) {
				goStillEvent.GetComponent<UISprite>().depth	= 68;
				goStillEvent.GetComponent<TweenAlpha>().PlayReverse();
			}

			yield return new WaitForSeconds(2.0f);

			//アーカイブアイテム
			string			strArchiveSaveDataTmp	= PlayerPrefs.GetString("ArchiveItem");
			// Index 12 is the slot archive_06 writes; if it is already set, the chain goes
			// straight to the title. A string shorter than 13 characters makes Substring throw.
			if(strArchiveSaveDataTmp.Substring(12, 1) == "0") {
				ctrlGetArchive(new string[] { "archive_06" });
			}else {
				StartCoroutine("scEndingTitleShow");
			}
		}
		
		IEnumerator scEndingTitleShow () {
			AppManager.instance.bEndingFlg	= false;
			Object.Destroy(goArchiveItem);
			goArchiveItem	= null;
			setBottomObj("Common/EndingTitle", ref goEndingTitle);
			// Stays active until the 64 s credits wait is over, 75.9 s after the start (3 + 0.9 +
			// 5 + 3 + 64).
			GC_GameManager.goAllNotActive.SetActive(true);

			yield return new WaitForSeconds(3.0f);

			goEndingTitle.transform.FindChild("Circle").gameObject.SetActive(true);
			// This ending uses the "ending09" title sprite; everything else in the reveal matches
			// the other endings.
			goEndingTitle.transform.FindChild("Title").gameObject.GetComponent<UISprite>().spriteName = "ending09";
			yield return new WaitForSeconds(0.9f);

			goEndingTitle.transform.FindChild("FlashOne").gameObject.SetActive(true);
			goEndingTitle.transform.FindChild("Circle2").gameObject.SetActive(true);
			goEndingTitle.transform.FindChild("Title").gameObject.SetActive(true);
			goEndingTitle.transform.FindChild("higanbana").gameObject.SetActive(true);
			goEndingTitle.transform.FindChild("monsyou").gameObject.SetActive(true);

			yield return new WaitForSeconds(5.0f);

			// The title fade and the 3 s BGM stop run together, so both finish before the credits
			// start.
			goEndingTitle.transform.FindChild("Title").gameObject.GetComponent<TweenAlpha>().PlayReverse();
			goEndingTitle.transform.FindChild("Title").gameObject.GetComponent<TweenAlpha>().duration	= 3.0f;
			AudioManager.instance._StopEffect("yasashi", 3.0f);
			
			yield return new WaitForSeconds(3.0f);
			Object.Destroy(goFadeInOut);
			goFadeInOut	= null;
			startCredit();

			yield return new WaitForSeconds(64.0f);
			GC_GameManager.goAllNotActive.SetActive(false);

			// PlayerPrefs.GetInt returns 0 for a missing key, so the popup also shows when the key
			// has never been written; its button gets the "setReview" callback added.
			if(PlayerPrefs.GetInt("Review") == 0) {
				setPopUp("四ツ目神を最後までプレイしていただき\r\nありがとうございます。\r\n感想などのレビューをどうそよろしくお願いします。", "Review", string.Empty);
				setPopUpBtnAddFunc("setReview");
			}
		}

		void startCredit () {
			// Starts the credits BGM and creates the credits prefab in goEndingCre.
			AudioManager.instance._Play("endingtrue");
			setBottomObj("Common/Ending", ref goEndingCre);
		}

		//-----------------------------------
		// スズギミック
		//-----------------------------------
		bool chkSuzuGimik(string strEyeStatus) {
			return	false;
		}

		//-----------------------------------
		// アイテム→キャラ
		//-----------------------------------
		bool setItemToChara(string strCharaNum) {
			return	false;
		}


		//---------------------------------------
		// キャラ部専用の処理
		// -Optionには専用の処理を追記する
		// -CharaPartには共通の処理を追記
		//---------------------------------------
		protected override void setCharaAllProcess(string strCharaNum) {
			// Clears the standing character, shows the one for strCharaNum and runs chkComment for
			// it.
			resetStandChara();

			setStandChara(strCharaNum);

			chkComment(strCharaNum);
		}

		protected override void setNextTalkOpt(string[] iTalkNo) {
			// Runs when a talk comes up; only "36" does anything, placing the white overlay that
			// scGetArchive later fades.
			switch(iTalkNo[0].ToString()) {
				case "36":
					setBottomObj("Common/FadeOutWhiteDepthLow", ref goStillEvent);
					break;
				default:
					break;
			}
		}

		IEnumerator scStartBlackTalk(int iTalk) {
			// Black fade, a black background at depth 60 after 3 s, then talk iTalk after another
			// 3 s.
			setBottomObj("Common/FadeInOut3");
			
			yield return new WaitForSeconds(3.0f);
			setBottomObj("Common/BlackBg", ref goStillEvent);
			goStillEvent.GetComponent<UISprite>().depth	= 60;

			yield return new WaitForSeconds(3.0f);
			
			ctrlTalk(iTalk, true, true);
		}

		//-----------------------
		// 入手したアイテムの処理
		//-----------------------
		protected override void ctrlGetArchive(string[] strTargetArchiveItem) {
			// Each case opens its talk, hides the overlay if it is active, shows the item, marks
			// it as new, writes its slot and sets bArchiveItem5.
			switch(strTargetArchiveItem[0]) {
				case "archive_06":
					ctrlTalk(44, true, true);
					if(GC_GameManager.goOverRay.activeSelf) {
						GC_GameManager.goOverRay.SetActive(false);
					}
					setMiddleObj("Archive/archive_06", ref goArchiveItem);
					PlayerPrefs.SetString("ArchiveNew", "1");
					// Sets slot 12, the index scGetArchive reads.
					upDateStringPrefs("ArchiveItem", 12, 14);
					bArchiveItem5	= true;
					break;
				case "archive_07":
					ctrlTalk(49, true, true);
					if(GC_GameManager.goOverRay.activeSelf) {
						GC_GameManager.goOverRay.SetActive(false);
					}
					// archive_06 is removed first because archive_07 reuses goArchiveItem.
					Object.Destroy(goArchiveItem);
					goArchiveItem	= null;
					setMiddleObj("Archive/archive_07", ref goArchiveItem);
					PlayerPrefs.SetString("ArchiveNew", "1");
					// Sets slot 13, the index checked when talk 44 ends.
					upDateStringPrefs("ArchiveItem", 13, 14);
					bArchiveItem5	= true;
					break;
				default:
					break;
			}
		}

		void setEndingTitleAfter() {
			// goEndingCre must be set by startCredit before this runs; the Particle child is
			// hidden before the Title scene loads.
			goEndingCre.transform.FindChild("Particle").gameObject.SetActive(false);
			nextScene(new string[] { "Title" });
		}
}
