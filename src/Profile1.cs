/*
 * Plays a profile scene rather than an ending. StartStg builds background 37, starts "kaisoubgm",
 * loads the profile talk data and opens talk 1 after 4 s. scStartStg shows a three-line black
 * caption screen and passes scStartStg2 by name as the next step; scStartStg2 clears the screen,
 * opens talk 12 and lays a white fade overlay. Ending talk 22 adds a white overlay with a 4 s
 * tween, and ending talk 37 clears the profile flag and loads Mypage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Profile1 : StgBase {
		bool						bFirstTalk	= false;
		GameObject 					goEndingTitle;
		GameObject 					goGrayScreen;

		/// <summary>
		/// Awake this instance.
		/// </summary>
		protected override void AwakeStg() {
		}
		/// <summary>
		/// Start this instance.
		/// </summary>
		protected override void StartStg() {
			// iNowBg is kept in step with background 37, which is built next.
			iNowBg	= 37;
			setObjBaseBg37();
			setObjOpteBg37();

			AudioManager.instance._SetData("kaisoubgm"	, enumSoundType.BGM	, false, 1f	, true);
			AudioManager.instance._SetData("yasashi"	, enumSoundType.BGM	, false, 1f	, true);

			AudioManager.instance._SetData("pikon2"		, enumSoundType.SE	, false, 1f	, false);

			AudioManager.instance._Play("kaisoubgm");
			strBeforBGMName = "kaisoubgm";

			// Loads the profile talk data rather than the ending data used by the ED classes.
			setProfileCsvData();
			setButtonColorGray();
			StartCoroutine("scFirstAction");
		}

		IEnumerator scFirstAction () {
			yield return new WaitForSeconds(4.0f);
			ctrlTalk(1, true, true);
		}

		public IEnumerator scStartStg () {
			// Hides the tap object and fades out; after 4 s the caption screen starts with a 5.0 s
			// argument.
			AudioManager.instance._Play("button");

			GC_GameManager.goTap.SetActive(false);
			setBottomObj("Common/FadeInOut2");

			yield return new WaitForSeconds(2.0f);
			
			Object.Destroy(goOpeningText);
			goOpeningText = null;

			yield return new WaitForSeconds(2.0f);

			StartCoroutine(scBlackScreenText("よつめのたましい", "ときをもどしたまえともうすことを", "きこしめせと　かしこみかしこみもうす。", 5.0f, "scStartStg2", string.Empty));
		}

		public IEnumerator scStartStg2 () {
			AudioManager.instance._Play("button");

			// Fades out, waits 4 s, clears the still event and opening text, and after another 4 s
			// opens talk 12.
			setBottomObj("Common/FadeInOut4");
			GC_GameManager.goTap.SetActive(false);

			yield return new WaitForSeconds(4.0f);
			
			Object.Destroy(goStillEvent);
			goStillEvent = null;
			GC_GameManager.goBlackScreen.SetActive(true);

			setButtonColorGray();
			Object.Destroy(goOpeningText);
			goOpeningText = null;

			GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;
			resetBlackScreenText();

			yield return new WaitForSeconds(4.0f);

			ctrlTalk(12, true, true);

			// Created after talk 12 opens, in the goStillEvent field that was destroyed and nulled
			// above.
			setBottomObj("Common/FadeOutWhiteDepthLow", ref goStillEvent);
		}

		protected override void setEndTalkOption(string[] strArrArg) {
			// Runs for every ended talk; only talk 37 has its own case, which locks the footer and
			// leaves the scene.
			StartCoroutine("scAutoFadeMoveTalk", strArrArg);

			if(goGrayScreen != null) {
				Object.Destroy(goGrayScreen);
				goGrayScreen	= null;
			}

			switch(strArrArg[0].ToString()) {
				case "37":
					bEndFooterMenuLock = true;
					setButtonColorGray();
					setEndingTitleAfter();
					break;
				default:
					break;
			 }
		}

		/// <summary>
		/// StgBase hook keyed on an int talk number, unlike the string arrays the other overrides
		/// take; only talk 22 acts.
		/// </summary>
		protected override void scAutoFadeMoveTalkOpt(int iEndTalkNum) {
			switch(iEndTalkNum) {
				case 22:
					setBottomObj("Common/FadeOutWhiteDepthLow", ref goStillEvent);
					// Lengthens the overlay's alpha tween to 4 s.
					goStillEvent.GetComponent<TweenAlpha>().duration = 4.0f;
					break;
			}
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

		IEnumerator scStartBlackTalk(int iTalk) {
			// Takes 6 s in total: a black fade, a black background at depth 60 after 3 s, then
			// talk iTalk after another 3 s.
			setBottomObj("Common/FadeInOut3");
			
			yield return new WaitForSeconds(3.0f);
			setBottomObj("Common/BlackBg", ref goStillEvent);
			goStillEvent.GetComponent<UISprite>().depth	= 60;

			yield return new WaitForSeconds(3.0f);
			
			ctrlTalk(iTalk, true, true);
		}

		void setEndingTitleAfter() {
			// Clears the AppManager profile flag before the Mypage scene loads.
			AppManager.instance.bProfileFlg	= false;
			nextScene(new string[] { "Mypage" });
		}
}
