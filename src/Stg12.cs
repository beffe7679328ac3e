/*
 * Runs stage 12 by starting story talks and stepping between them with timed visual and sound
 * changes. StartStg sets the first background, lists the map places the player can move to,
 * registers the stage's sounds, starts the "kaisoubgm" track and, four seconds later, opens talk
 * 1. When a talk ends, setEndTalkOption matches its number and may start a coroutine that fades,
 * swaps backgrounds or overlays, waits, then calls ctrlTalk with the next number, so the story
 * moves as a chain of talk, coroutine, talk. The opening text screens form their own chain:
 * scStartBlackScreenText, scStartStg, scStartStg2, scStartStg3, ending in talk 134.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ステージ12
/// 
/// ステージ内の各メソッド呼び出しを制御
/// </summary>
public class Stg12 : StgBase
{
	bool bFirstTalk = false;
	bool bStg10KagamiGet = false;
	bool bSayounaraTalk = false;

	/// <summary>
	/// Holds the white fade made by sc202WhigeFade, scWhiteFadeInOut, scWhiteLowFadeInOut or talk
	/// 257; scArigatou reverses it if it is still present.
	/// </summary>
	GameObject goWhiteFade;
	/// <summary>
	/// Second white fade, created and destroyed only inside scArigatou, so it never replaces
	/// goWhiteFade.
	/// </summary>
	GameObject goWhiteFade2;

	/// <summary>
	/// 初期化時に1回呼び出す
	/// </summary>
	protected override void AwakeStg()
	{
	}

	/// <summary>
	/// フレーム開始前に一度呼び出す
	/// </summary>
	protected override void StartStg()
	{
		// スタート背景の設定
		iNowBg = 1;

		//マップ移動できる個所を選ぶ
		listGoMovePossiblePlace.AddRange(new GameObject[]{
											 GC_GameManager.goTorii,
											 GC_GameManager.goTyouzusya,
											 GC_GameManager.goSandou,
											 GC_GameManager.goRoumon,
											 GC_GameManager.goEmakakesyo,
											 GC_GameManager.goHaidenmae,
											 GC_GameManager.goMassya,
											 GC_GameManager.goHaidennai,
											 GC_GameManager.goHondenmae,
											 GC_GameManager.goHonden,
										 });

		//AudioManager情報----------------------------------------------------------------------------------------------
		AudioManager.instance._SetData("kaisoubgm",enumSoundType.BGM,false,1.0f,true);//会想
		AudioManager.instance._SetData("yasashi",enumSoundType.BGM,false,1.0f,true);
		AudioManager.instance._SetData("gogogo",enumSoundType.SE,false,1.0f,true);//ｺﾞﾝｺﾞﾝｺﾞﾝ太鼓
		AudioManager.instance._SetData("baby",enumSoundType.SE,false,1.0f,false);//赤ちゃん
		AudioManager.instance._SetData("kaisou",enumSoundType.SE,false,1.0f,false);//会想
		AudioManager.instance._SetData("pikon",enumSoundType.SE,false,1.0f,false);//ふすまぴこん
		AudioManager.instance._SetData("bashi",enumSoundType.SE,false,1.0f,false);//ばしーん
		AudioManager.instance._SetData("doorclose",enumSoundType.SE,false,1.0f,false);//doorclose
		AudioManager.instance._SetData("gako",enumSoundType.SE,false,1.0f,false);//ガコ
		AudioManager.instance._SetData("doorclose2",enumSoundType.SE,false,1.0f,false);//doorclose2
		AudioManager.instance._SetData("apart",enumSoundType.SE,false,1.0f,false);
		AudioManager.instance._SetData("pan",enumSoundType.SE,false,1.0f,false);//pan
		AudioManager.instance._SetData("openhonden",enumSoundType.SE,false,1.0f,false);//まくとられて
		AudioManager.instance._SetData("start",enumSoundType.SE,false,1.0f,false);//start
		AudioManager.instance._SetData("dosa",enumSoundType.SE,false,1.0f,false);//どさっと
		AudioManager.instance._SetData("arigatou",enumSoundType.SE,false,1.0f,false);

		AudioManager.instance._SetData("safebutton",enumSoundType.SE,false,1.0f,false);//決定音。超穏やか
		AudioManager.instance._SetData("match",enumSoundType.SE,false,1.0f,false);//match	
		AudioManager.instance._SetData("hontubo",enumSoundType.SE,false,1.0f,false);
		AudioManager.instance._SetData("katan",enumSoundType.SE,false,1.0f,false);//かたん
		AudioManager.instance._SetData("damage",enumSoundType.SE,false,1.0f,false);//ザザッ

		AudioManager.instance._Play("kaisoubgm");
		// Set right after the play call so the stored name matches the track now playing.
		strBeforBGMName = "kaisoubgm";

		//AudioManager情報----------------------------------------------------------------------------------------------
		setCsvData();
		// Buttons are grayed before the first talk, which scFirstAction opens after a four-second
		// wait.
		setButtonColorGray();
		StartCoroutine("scFirstAction");


	}
	IEnumerator scFirstHaidennaiTalk(){
		yield return new WaitForSeconds(2f);
		ctrlTalk(301);
	}
	//ゲームを開始までの演出----------------------------------------------------------
	IEnumerator scJikansaTalk(int iTalkNo,float fInterVal){
		setButtonColorGray();
		yield return new WaitForSeconds(fInterVal);
		ctrlTalk(iTalkNo);
	}
	IEnumerator scFirstAction()
	{
		yield return new WaitForSeconds(4f);

		ctrlTalk(1);
	}
    /// <summary>
    /// Opening step started by name from the first text screen: plays the button sound, hides the
    /// tap prompt and fades, then after 1 second, once the screen is covered, destroys the old
    /// text. After 2 more seconds it shows the next text screen, which is given "scStartStg2" as
    /// the step that follows.
    /// </summary>
    public IEnumerator scStartStg(){
		AudioManager.instance._Play("button");
		GC_GameManager.goTap.SetActive(false);
		setBottomObj("Common/FadeInOut1");
		yield return new WaitForSeconds(1f);

		Destroy(goOpeningText);
		goOpeningText = null;	

		yield return new WaitForSeconds(2f);

		StartCoroutine(scBlackScreenText("よつむらにうまれし　いみごのみたま",
												"もろもろのまがごと　つみ\r\nけがれをあらんをば",
												string.Empty,
												3.0f,"scStartStg2","Red"));

    }
	//ゲームを開始までの演出----------------------------------------------------------
	public IEnumerator scStartStg2(){
		AudioManager.instance._Play("button");
		GC_GameManager.goTap.SetActive(false);
		setBottomObj("Common/FadeInOut1");
		yield return new WaitForSeconds(1f);

		Destroy(goOpeningText);
		goOpeningText = null;	

		yield return new WaitForSeconds(2f);

		StartCoroutine(scBlackScreenText("はらへたまひ\r\nきよめたまへともうすことを",
												"きこしめせと\r\nかしこみかしこみもうす",
												string.Empty,
												3.0f,"scStartStg3","Red"));

		// Relies on goOpeningText already holding the new text object when StartCoroutine returns;
		// the two lines are moved 40 units above and below the centre.
		goOpeningText.transform.FindChild("1").gameObject.transform.localPosition = new Vector3(0f,40f,0f);
		goOpeningText.transform.FindChild("2").gameObject.transform.localPosition = new Vector3(0f,-40f,0f);
	}
	/// <summary>
	/// Last opening step: sets the "higanbana" sprite depth to 5001 so it draws above the 4-second
	/// fade. It then removes the effect, background and text, restores the tap depth to 100, builds
	/// background 40 tinted pink (253,177,177), and 4 seconds later opens talk 134.
	/// </summary>
	public IEnumerator scStartStg3(){


		AudioManager.instance._Play("button");
		setBottomObj("Common/FadeInOut4");
		GC_GameManager.goTap.SetActive(false);
		goEventBuck.transform.FindChild("higanbana").GetComponent<UISprite>().depth=5001;
		yield return new WaitForSeconds(4f);

		Destroy(goEventBuck);
		goEventBuck = null;

		Destroy(goBg);
		goBg = null;
		setButtonColorGray();

		Destroy(goOpeningText);
		goOpeningText = null;	
		GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;
		setObjBaseBg40();
		setObjOpteBg40();
		goBg.transform.FindChild("haikei1").gameObject.GetComponent<UISprite>().color = new Color32(253,177,177,255);
		resetBlackScreenText();
		yield return new WaitForSeconds(4f);

		ctrlTalk(134);
	}


	/// <summary>
	/// strArrArg[0] is the number of the talk that ended. scAutoFadeMoveTalk is started for every
	/// talk, and numbers not listed get only that. For example, the end of talk 28 locks the
	/// footer, grays the buttons and starts sc28BlackScreen, which opens talk 29 six seconds later.
	/// </summary>
	protected override void setEndTalkOption(string[] strArrArg)
	{
		StartCoroutine("scAutoFadeMoveTalk",strArrArg);
		switch(strArrArg[0].ToString()){
		case "28":
			bEndFooterMenuLock=true;
			setButtonColorGray();
			StartCoroutine("sc28BlackScreen");
			break;
		case "55":
			bEndFooterMenuLock=true;
			setButtonColorGray();
			StartCoroutine("sc56BlackScreen");
			break;
		case "112":
			StartCoroutine("scStartBlackScreenText");
			break;
		case "286":
			setButtonColorGray();
			StartCoroutine("scGoToResult");
			break;
		case "148":
			StartCoroutine("sc149BlackScreen");
			break;
		case "201":
			bEndFooterMenuLock=true;
			setButtonColorGray();
			StartCoroutine("sc202BlackScreen");
			break;
		case "218":
			bEndFooterMenuLock=true;
			setButtonColorGray();
			StartCoroutine("sc202WhigeFade");
			break;
		case "259":
			bEndFooterMenuLock=true;
			setButtonColorGray();
			StartCoroutine("scArigatou");
			break;
		}		
	}
	/// <summary>
	/// Fades to white into goWhiteFade and leaves it up; after 6 seconds it opens talk 219, and
	/// scArigatou can later reverse that fade.
	/// </summary>
	IEnumerator sc202WhigeFade(){

		setBottomObj("Common/FadeWhiteInOut3",ref goWhiteFade);
		yield return new WaitForSeconds(6.0f);
		ctrlTalk(219);
	}
	/// <summary>
	/// Plays "arigatou" 2 seconds into a second white fade. After 4 more seconds it removes any
	/// event effect and the second fade, reverses the first fade if present, and opens talk 260.
	/// </summary>
	IEnumerator scArigatou(){

		setBottomObj("Common/FadeWhiteInOut3",ref goWhiteFade2);
		yield return new WaitForSeconds(2.0f);
		AudioManager.instance._Play("arigatou");
		yield return new WaitForSeconds(4.0f);
		if(goEventBuck != null){
			Destroy(goEventBuck);
			goEventBuck = null;
		}
		Destroy(goWhiteFade2);
		goWhiteFade2 = null;

		if(goWhiteFade!=null){
			goWhiteFade.GetComponent<TweenAlpha>().PlayReverse();
		}
		ctrlTalk(260);
	}

	/// <summary>
	/// Fades out, puts a black background into goStillEvent after 3 seconds, and opens talk 29
	/// after 3 more.
	/// </summary>
	IEnumerator sc28BlackScreen(){
		setBottomObj("Common/FadeInOut3",ref goFadeInOut);
		yield return new WaitForSeconds(3.0f);
		setBottomObj("Common/BlackBg",ref goStillEvent);
		yield return new WaitForSeconds(3.0f);
		ctrlTalk(29);
	}

	/// <summary>
	/// The background is swapped to set 31 halfway through, while the fade hides the screen; talk
	/// 56 follows.
	/// </summary>
	IEnumerator sc56BlackScreen(){
		setBottomObj("Common/FadeInOut3",ref goFadeInOut);

		yield return new WaitForSeconds(3.0f);
		Destroy(goBg);
		goBg = null;
		setObjBaseBg31();
		setObjOpteBg31();
		yield return new WaitForSeconds(3.0f);
		ctrlTalk(56);
	}
	IEnumerator sc202BlackScreen(){
		// Uses goFadeInOut2 so this fade can run alongside the dark fade that talk 201 put into
		// goFadeInOut; that older fade is destroyed once the new one has covered the screen.
		setBottomObj("Common/FadeInOut3",ref goFadeInOut2);
		yield return new WaitForSeconds(3.0f);
		Destroy(goFadeInOut);
		goFadeInOut = null;
		Destroy(goBg);
		goBg = null;
		setObjBaseBg2();
		setObjOpteBg2();
		setBottomObj("Common/YotumeEffect",ref goStillEvent);
		yield return new WaitForSeconds(3.0f);
		ctrlTalk(202);
	}
	/// <summary>
	/// Same timing as sc28BlackScreen, but it opens talk 149.
	/// </summary>
	IEnumerator sc149BlackScreen(){
		setButtonColorGray();
		setBottomObj("Common/FadeInOut3",ref goFadeInOut);
		yield return new WaitForSeconds(3.0f);
		setBottomObj("Common/BlackBg",ref goStillEvent);
		
		yield return new WaitForSeconds(3.0f);
		ctrlTalk(149);
	}
	IEnumerator scStartBlackScreenText(){
		setButtonColorGray();
		// Fades to black, then after 4 seconds shortens the tween to 2 seconds and plays it in
		// reverse, so the first text screen appears as the screen lightens.
		setBottomObj("Common/FadeOut",ref goFadeInOut);
		yield return new WaitForSeconds(4f);
		goFadeInOut.GetComponent<TweenAlpha>().duration = 2f;
		goFadeInOut.GetComponent<TweenAlpha>().PlayReverse();
		StartCoroutine(scBlackScreenText("ながつきのこのよ",
												   "たかあまはらにかむづまります\r\nよつめがみ",
													string.Empty,
													4.0f,"scStartStg","Red"));
		// The effect stored in goEventBuck stays until scStartStg3 destroys it.
		setMiddleObj("Common/BlackScreenEffect",ref goEventBuck);
	}
	/// <summary>
	/// White fade drawn at depth 5000 that rises from alpha 0 to 1 over 2 seconds and is then
	/// played in reverse. The object is destroyed 10 seconds after the start, and then the given
	/// talk opens.
	/// </summary>
	IEnumerator scWhiteFadeInOut(int iTalkNo){

		setBottomObj("Common/FadeOutWhiteDepthLow",ref goWhiteFade);
		goWhiteFade.GetComponent<UISprite>().depth = 5000;
		twaTmp= goWhiteFade.GetComponent<TweenAlpha>();
		twaTmp.duration=2f;
		twaTmp.from =0f;
		twaTmp.to = 1f;
		yield return new WaitForSeconds(2f);
		twaTmp.PlayReverse();
		twaTmp.duration=8f;

		yield return new WaitForSeconds(8.0f);

		Destroy(goWhiteFade);
		goWhiteFade=null;

		ctrlTalk(iTalkNo);
	}

	/// <summary>
	/// Unlike scWhiteFadeInOut, this leaves the fade object in goWhiteFade after opening the talk.
	/// </summary>
	IEnumerator scWhiteLowFadeInOut(int iTalkNo){
		setBottomObj("Common/FadeOutWhiteDepthLow",ref goWhiteFade);
		yield return new WaitForSeconds(3f);

		ctrlTalk(iTalkNo);
	}

	/// <summary>
	/// Needs goBg to have both "haikei1" and "haikei2" children; after 3 seconds it hides the first
	/// and shows the second.
	/// </summary>
	IEnumerator scBg02Blood(){
		yield return new WaitForSeconds(3f);
		goBg.transform.FindChild("haikei1").gameObject.SetActive(false);
		goBg.transform.FindChild("haikei2").gameObject.SetActive(true);
	}
	/// <summary>
	/// Always returns false, whatever the argument.
	/// </summary>
	bool chkSuzuGimik(string strEyeStatus){
		return false;
	}

	bool setItemToChara(string strCharaNum)
	{
		return false;
	}
	
	/// <summary>
	/// 「このキャラを調べた時」「行動した後」必ず読み込まれ、独自に動く場所
	/// </summary>
	/// <param name="strCharaNum">String chara num.</param>
	protected override void setCharaAllProcess(string strCharaNum){
		// Clears the previous standing character before showing this one, then runs chkComment for
		// it.
		resetStandChara();
		setStandChara(strCharaNum);

		chkComment(strCharaNum);
	}

	/// <summary>
	/// Applies a visual change as the talk with the given number moves on; talk 201's dark fade
	/// goes into goFadeInOut, which sc202BlackScreen later destroys.
	/// </summary>
	protected override void setNextTalkOpt(string[] iTalkNo){
		switch(iTalkNo[0].ToString()){
		case "98":
			goStill.transform.FindChild("still_38").gameObject.SetActive(true);
			break;
		case "201":
			setBottomObj("Common/FadeOutDepthLow",ref goFadeInOut);
			break;
		case "257":
			setBottomObj("Common/FadeOutWhiteDepthLow",ref goWhiteFade);
			break;
		case "248":
			setBottomObj("Common/Particle",ref goEventBuck);
			break;
		case "61":
			goBg.GetComponent<TweenAlpha>().enabled=true;
			break;
		}
	}

	/// <summary>
	/// For "archive_05" it opens talk 325, hides the overlay if it is showing, displays the item,
	/// stores "1" under "ArchiveNew" in PlayerPrefs and sets both archive flags; any other name
	/// does nothing.
	/// </summary>
	protected override void ctrlGetArchive(string[] strTargetArchiveItem){
		switch(strTargetArchiveItem[0]){
		case "archive_05":
			ctrlTalk(325);
			if(GC_GameManager.goOverRay.activeSelf){
				GC_GameManager.goOverRay.SetActive(false);
			}

			setMiddleObj("Archive/archive_05",ref goArchiveItem);
			PlayerPrefs.SetString("ArchiveNew","1");
			bArchiveItem5 = true;
			bArchiveSyuki1005 = true;
			break;
		default:
			break;
		}
	}

}
