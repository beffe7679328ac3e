/*
 * Runs one stage of the game on top of StgBase. StartStg reads saved flags and items from
 * PlayerPrefs, builds background 11, registers the places the player can move to and the sounds,
 * then opens with talk 1. After that the base class drives it through overrides: setEndTalkOption
 * and setNextTalkOpt react to talk numbers by swapping stills, fading the screen and starting
 * coroutines that end in another ctrlTalk call, and setBgCollider reacts to background taps while
 * the search menu is open. A timed battle loop, built on Invoke and the counters iBattleCounter
 * and iHandCounter, ends either in a win with item33 or in a loss that leads to ending 10. Talk
 * 314 or a question answer leads to ending 11 or 12, depending on the archive flags.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Stg14の処理を管理するクラスです。
/// </summary>
public class Stg14 : StgBase {

    /// <summary>
    /// 境内に入ったときの初期メッセージ
    /// </summary>
    bool bFirstTalk;
    /// <summary>
    /// Stg10の鏡の場所を調べたか
    /// </summary>
    bool bStg10KagamiGet;
    
    /// <summary>
    /// Stg10の岩の場所を調べたか
    /// </summary>
    bool bStg10IwaBroken;

    bool bSayounaraTalk;

    /// <summary>
    /// White overlay shared by sc257WhiteScreen, scWhiteFadeInOut and scWhiteLowFadeInOut; of
    /// these, only scWhiteFadeInOut destroys it again.
    /// </summary>
    GameObject goWhiteFade;
    GameObject goWhiteFade2;

    /// <summary>
    /// よつめがみを撃退するアニメのオブジェクト
    /// </summary>
    GameObject goTagataBattle;

    /// <summary>
    /// false生成物をよつめがみに当てている
    /// </summary>
    bool bFalseItemForBattle;

    /// <summary>
    /// Particle objects created by scHigannoniwa and destroyed by sc125BlackScreen,
    /// sc257WhiteScreen and scLoseYotumeBattle, each of which also sets the field back to null.
    /// </summary>
    GameObject goGarekiParticle;
    GameObject goParticle;

    /// <summary>
    /// よつめがみの手の表示カウンター
    /// </summary>
    int iHandCounter;

    /// <summary>
    /// よつめがみ戦のカウンター
    /// </summary>
    int iBattleCounter;

    protected override void AwakeStg(){
        return;
    }

    protected override void StartStg(){
        bMoveInPossible = true;

        // GetString returns an empty string for a missing key, so the saved value must have at
        // least 13 characters, or Substring(12, 1) throws. Position 12 sets bArchiveItem6 and
        // position 1 sets bArchiveItem2; these two flags later choose between endings 11 and 12.
        string strArchiveItem = PlayerPrefs.GetString("ArchiveItem");
        if (strArchiveItem.Substring(12, 1) == "1") {
            bArchiveItem6 = true;
        }

        if (strArchiveItem.Substring(1, 1) == "1") {
            bArchiveItem2 = true;
        }

        // The inventory always gets exactly one of item33 or item17. Only item33 wins the battle
        // in setBgCollider; any other item counts as a wrong one.
        if (PlayerPrefs.GetString("item33get") == "1"){
            listStrItem.Add("item33");
        }else{
            listStrItem.Add("item17");
        }

        if(PlayerPrefs.GetString("item28get") == "1"){
            listStrItem.Add("item28");
        }

        listStrItem.Add("item24");


        // iNowBg is set before the two builders that create goBg, which later code looks up by
        // child names such as haikei1 and haikei2.
        iNowBg = 11;
        setObjBaseBg11();
        setObjOpteBg11();


        listGoMovePossiblePlace.AddRange(new GameObject[] { GC_GameManager.goTorii, GC_GameManager.goTyouzusya,
			GC_GameManager.goSandou, GC_GameManager.goRoumon, GC_GameManager.goEmakakesyo, GC_GameManager.goHaidenmae,
			GC_GameManager.goMassya, GC_GameManager.goHaidennai, GC_GameManager.goHondenmae,GC_GameManager.goHonden,
			GC_GameManager.goHigannoniwa});

        // Registers every track by name before any _Play, setBGM or _StopEffect call in this class
        // refers to it.
        AudioManager.instance._SetData("huan", enumSoundType.BGM, false, 1.0f, true);
        AudioManager.instance._SetData("higan", enumSoundType.BGM, false, 1.0f, true);
        AudioManager.instance._SetData("kowai", enumSoundType.BGM, false, 1.0f, true);
        AudioManager.instance._SetData("gogogo", enumSoundType.BGM, false, 1.0f, true);
        AudioManager.instance._SetData("battletagata", enumSoundType.BGM, false, 1.0f, true);
        AudioManager.instance._SetData("kaisoubgm", enumSoundType.BGM, false, 1.0f, true);

        AudioManager.instance._SetData("kaisou", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("walk", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("pikon2", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("pikon", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("bashi", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("baby", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("pikon1", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("start", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("battle", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("pera", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("safebutton", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("match", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("hontubo", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("katan", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("damage", enumSoundType.SE, false, 1.0f, false);

        AudioManager.instance._Play("huan");
        strBeforBGMName = "huan";

        // Talk data is loaded here, before scFirstAction asks for talk 1 four seconds later.
        setCsvData();
        setButtonColorGray();
        StartCoroutine("scFirstAction");
    }

    private IEnumerator scFirstHaidennaiTalk(){
        yield return new WaitForSeconds(2f);
        ctrlTalk(301, true, true);
    }

    private IEnumerator scJikansaTalk(int iTalkNo, float fInterVal){
        setButtonColorGray();
        yield return new WaitForSeconds(fInterVal);
        ctrlTalk(iTalkNo, true, true);
    }

    private IEnumerator scFirstAction(){
        yield return new WaitForSeconds(4f);
        ctrlTalk(1, true, true);
    }

    /// <summary>
    /// Second step of the opening sequence. scStartBlackScreenText, scStartStg, scStartStg2 and
    /// scStartStg3 each pass the next step's coroutine name to scBlackScreenText. Every step
    /// removes the previous goOpeningText after a two-second fade.
    /// </summary>
    public IEnumerator scStartStg(){
        GC_GameManager.goTap.SetActive(false);
        setBottomObj("Common/FadeInOut2");

        yield return new WaitForSeconds(2f);

        Destroy(goOpeningText);
        goOpeningText = null;
        yield return new WaitForSeconds(2f);

        StartCoroutine(scBlackScreenText("よつむらにうまれし　いみごのみたま",
            "もろもろのまがごと　つみ\r\nけがれをあらんをば", string.Empty, 4f, "scStartStg2", "Red"));
    }

    public IEnumerator scStartStg2(){
        GC_GameManager.goTap.SetActive(false);
        setBottomObj("Common/FadeInOut2");

        yield return new WaitForSeconds(2f);

        Destroy(goOpeningText);
        goOpeningText = null;
        yield return new WaitForSeconds(2f);

        StartCoroutine(scBlackScreenText("はらへたまひ\r\nきよめたまへともうすことを",
            "きこしめせと\r\nかしこみかしこみももうす", string.Empty, 4f, "scStartStg3", "Red"));
    }

    /// <summary>
    /// Last opening step. It raises the higanbana sprite to depth 5001 so that it is drawn above
    /// the fade. After four seconds it removes the effect and old background, builds background 40
    /// with a pink tint (253, 177, 177), and starts talk 134 four seconds later.
    /// </summary>
    public IEnumerator scStartStg3(){
        setBottomObj("Common/FadeInOut4");
        GC_GameManager.goTap.SetActive(false);

        goEventBuck.transform.FindChild("higanbana").GetComponent<UISprite>().depth = 5001;


        yield return new WaitForSeconds(4f);

        Destroy(goEventBuck);
        goEventBuck = null;

        Destroy(goBg);
        goBg = null;


        setButtonColorGray();
        Destroy(goOpeningText);
        goOpeningText = null;
        // Drops the tap indicator back to depth 100 once the black-screen text is finished.
        GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;
        setObjBaseBg40();
        setObjOpteBg40();

        goBg.transform.FindChild("haikei1").gameObject.GetComponent<UISprite>().color =  new Color32(253, 177, 177, 255);
        resetBlackScreenText();
        yield return new WaitForSeconds(4f);
        ctrlTalk(134, true, true);
    }

    protected override void setEndTalkOption(string[] strArrArg){
        // Runs for every finished talk, before the switch, so the cases below only add
        // stage-specific effects. Any case that starts a coroutine also greys out the buttons and
        // sets bEndFooterMenuLock first.
        StartCoroutine("scAutoFadeMoveTalk", strArrArg);
        switch (strArrArg[0].ToString()){


            // Talk 73 and talk 243 both move to the garden through scHigannoniwa, which then opens
            // talk 74 or talk 252.
            case "73":
                bEndFooterMenuLock = true;
                setButtonColorGray();
                StartCoroutine("scHigannoniwa", 74);
                goBg.transform.FindChild("haikei1").gameObject.SetActive(false);
                break;

            // Talk 94 starts the battle. It opens the search footer with the battle caption and
            // hides its Reset button, adds the battle animation and still, and replaces every
            // sound with the battle BGM. It then enters the first tick of startYotumegamiBattle.
            case "94":
                openFooterMenu(new string[]{"Search",string.Empty});
                setMiddleObj("Common/YotumeBattle", ref goTagataBattle);
                setMiddleObj("Still/Tagata", ref goStillEvent);
                AudioManager.instance._ALLSoundStop();
                GC_GameManager.goSearchMenu.transform.FindChild("SearchText").gameObject.GetComponent<UISprite>().spriteName = "battle_text2";
                GC_GameManager.goSearchMenu.transform.FindChild("Reset").gameObject.SetActive(false);

                setBGM("battletagata");

                bResetBtnOff = true;
                startYotumegamiBattle();
                break;

            case "243":
                bEndFooterMenuLock = true;
                setButtonColorGray();
                StartCoroutine("scHigannoniwa", 252);

                break;

            // Talk 115 ends the battle scene. The battle BGM fades over six seconds, the still is
            // removed, and sc125BlackScreen leads on to talk 125.
            case "115":
                bEndFooterMenuLock = true;
                setButtonColorGray();
                AudioManager.instance._StopEffect("battletagata", 6f);
                StartCoroutine("sc125BlackScreen");
                Destroy(goStillEvent);
                goStillEvent = null;
                break;

            // If both archive flags are set, bArchiveItem2 wins and ending 11 is chosen. With
            // neither flag set, no ending starts here.
            case "314":
                if(bArchiveItem2){
                    bEndFooterMenuLock = true;
                    setButtonColorGray();
                    StartCoroutine(scGoToEnding(11, true));
                }else if(bArchiveItem6){
                    bEndFooterMenuLock = true;
                    setButtonColorGray();
                    StartCoroutine(scGoToEnding(12, true));
                }
                break;

            case "171":
                bEndFooterMenuLock = true;
                setButtonColorGray();
                StartCoroutine("sc171BlackScreen");
                break;

            case "257":
                bEndFooterMenuLock = true;
                setButtonColorGray();
                StartCoroutine("sc257WhiteScreen");
                break;
        }
    }


    /// <summary>
    /// Fades the screen to white, clears the garden particles, and after six seconds opens talk
    /// 322.
    /// </summary>
    private IEnumerator sc257WhiteScreen(){
        setButtonColorGray();
        setBottomObj("Common/FadeInOut3.1", ref goWhiteFade);

        Destroy(goParticle);
        goParticle = null;
        Destroy(goGarekiParticle);
        goGarekiParticle = null;


        yield return new WaitForSeconds(6f);
        ctrlTalk(322, true, true);
    }

    /// <summary>
    /// Fades out, puts a black background into goStillEvent after three seconds, and opens talk 172
    /// three seconds later. sc125BlackScreen and sc149BlackScreen follow the same six-second
    /// pattern for talks 125 and 149.
    /// </summary>
    private IEnumerator sc171BlackScreen(){
        setButtonColorGray();
        setBottomObj("Common/FadeInOut3", ref goFadeInOut);
        yield return new WaitForSeconds(3f);
        setBottomObj("Common/BlackBg", ref goStillEvent);
        yield return new WaitForSeconds(3f);
        ctrlTalk(172, true, true);
    }

    private IEnumerator sc125BlackScreen(){
        setButtonColorGray();
        setBottomObj("Common/FadeInOut3");
        Destroy(goGarekiParticle);
        goGarekiParticle = null;

        Destroy(goParticle);
        goParticle = null;
        yield return new WaitForSeconds(3f);
        setBottomObj("Common/BlackBg", ref goStillEvent);
        yield return new WaitForSeconds(3f);
        ctrlTalk(125, true, true);
    }

    /// <summary>
    /// Fades out, then after three seconds rebuilds background 11 showing haikei2 instead of
    /// haikei1. Three seconds later it adds both particle layers, lowers the particle origin to y =
    /// -29, and opens the given talk.
    /// </summary>
    private IEnumerator scHigannoniwa(int iTalkNo){
        setBottomObj("Common/FadeInOut3", ref goFadeInOut);

        yield return new WaitForSeconds(3f);

        Destroy(goBg);
        goBg = null;

        setObjBaseBg11();
        setObjOpteBg11();

        goBg.transform.FindChild("haikei1").gameObject.SetActive(false);
        goBg.transform.FindChild("haikei2").gameObject.SetActive(true);

        yield return new WaitForSeconds(3f);
        setBottomObj("Common/GarekiParticle", ref goGarekiParticle);
        setBottomObj("Common/Particle", ref goParticle);

        goParticle.transform.localPosition = new Vector3(0f, -29f);
        ctrlTalk(iTalkNo, true, true);
    }

    private IEnumerator sc149BlackScreen(){
        setButtonColorGray();
        setBottomObj("Common/FadeInOut3", ref goFadeInOut);
        yield return new WaitForSeconds(3f);
        setBottomObj("Common/BlackBg", ref goStillEvent);
        yield return new WaitForSeconds(3f);
        ctrlTalk(149, true, true);
    }

    /// <summary>
    /// First step of the opening sequence. It fades to black for four seconds, then reverses the
    /// fade over two seconds, shows the first pair of text lines, and hands on to scStartStg.
    /// </summary>
    private IEnumerator scStartBlackScreenText(){
        setButtonColorGray();

        setBottomObj("Common/FadeOut", ref goFadeInOut);
        yield return new WaitForSeconds(4f);
        goFadeInOut.GetComponent<TweenAlpha>().duration = 2f;
        goFadeInOut.GetComponent<TweenAlpha>().PlayReverse();
        StartCoroutine(scBlackScreenText("ながつきのこのよ", "たかあまはらにかむづまります\r\nよつめがみ"
            , string.Empty, 4f, "scStartStg", "Red"));

        setMiddleObj("Common/BlackScreenEffect", ref goEventBuck);
    }


    /// <summary>
    /// Fades up to full white over two seconds and back over eight, with depth 5000 keeping the
    /// overlay high. After ten seconds in total it removes the overlay and opens the given talk.
    /// </summary>
    private IEnumerator scWhiteFadeInOut(int iTalkNo){
        setBottomObj("Common/FadeOutWhiteDepthLow", ref goWhiteFade);
        goWhiteFade.GetComponent<UISprite>().depth = 5000;
        twaTmp = goWhiteFade.GetComponent<TweenAlpha>();
        twaTmp.duration = 2f;
        twaTmp.from = 0f;
        twaTmp.to = 1f;

        yield return new WaitForSeconds(2f);

        twaTmp.PlayReverse();
        twaTmp.duration = 8f;
        yield return new WaitForSeconds(8f);

        Destroy(goWhiteFade);
        goWhiteFade = null;
        ctrlTalk(iTalkNo, true, true);
    }

    /// <summary>
    /// Unlike scWhiteFadeInOut, this leaves the white overlay in place; it only waits three seconds
    /// before the talk.
    /// </summary>
    private IEnumerator scWhiteLowFadeInOut(int iTalkNo){
        setBottomObj("Common/FadeOutWhiteDepthLow", ref goWhiteFade);

        yield return new WaitForSeconds(3f);

        ctrlTalk(iTalkNo, true, true);
    }

    private IEnumerator scBg02Blood(){
        yield return new WaitForSeconds(3f);

        goBg.transform.FindChild("haikei1").gameObject.SetActive(false);
        goBg.transform.FindChild("haikei2").gameObject.SetActive(true);
    }


    private bool chkSuzuGimik(string strEyeStatus){
        return false;
    }

    private bool setItemToChara(string strCharaNum){
        return false;
    }

    /// <summary>
    /// Order matters: the current standing character is cleared before the new one is shown and its
    /// comment is checked.
    /// </summary>
    protected override void setCharaAllProcess(string strCharaNum){
        resetStandChara();
        setStandChara(strCharaNum);
        chkComment(strCharaNum);
    }


    /// <summary>
    /// Runs on talk transitions. Talks 111, 114 and 173 remove the current still; talks 112 and 115
    /// put up the bloodied still. Talk 69 starts the colour tween on haikei1.
    /// </summary>
    protected override void setNextTalkOpt(string[] iTalkNo){
        switch (iTalkNo[0].ToString()){
            case "69":
                goBg.transform.FindChild("haikei1").gameObject.GetComponent<TweenColor>().enabled = true;
                break;
            case "111":
                Destroy(goStillEvent);
                goStillEvent = null;
                break;
            case "112":
                setBottomObj("Still/Tagatablood", ref goStillEvent);
                break;
            case "114":
                Destroy(goStillEvent);
                goStillEvent = null;
                break;
            case "115":
                setBottomObj("Still/Tagatablood", ref goStillEvent);
                break;
            case "173":
                Destroy(goStillEvent);
                goStillEvent = null;
                break;
        }
    }

    protected override void setBgCollider(string[] strArrArgs){
        // Every background tap is ignored unless the search menu is open.
        if (!bSearchMenuOpen){
            return;
        }
        switch (strArrArgs[0].ToString()){
            // A tap with no selected item does nothing. With item33 the battle loop is cancelled
            // and the battle objects are cleared, then talk 110 and the bloodied still follow. Any
            // other item marks a wrong item and calls setBattleEffect at once, which brings the
            // loss closer.
            case "YotumegamiBattle":
                if (strSelectItemName == string.Empty){
                    return;
                }
                if (strSelectItemName == "item33"){
                    bFalseItemForBattle = false;
                    initYotumegamiBattle();
                    ctrlTalk(110, true, true);
                    setBottomObj("Still/Tagatablood", ref goStillEvent);
                    return;
                }else{
                    bFalseItemForBattle = true;
                }
                if (strSelectItemName == string.Empty || strSelectItemName == null){
                    return;
                }
                setBattleEffect();
                break;

            case "Higanbanahatake":
                AudioManager.instance._Play("button");
                ctrlTalk(267, true, true);
                break;

            case "ZmIke":
                setBgZm("bg_higannoniwa_zmike");
                break;

            case "ZmOhaka":
                AudioManager.instance._Play("button");
                ctrlTalk(292, true, true);
                break;

            // Both flags give talk 301, and either one alone gives talk 313. With neither flag
            // set, the tap only plays the button sound.
            case "bg_higannoniwa_zmike":
                AudioManager.instance._Play("button");

                if(bArchiveItem2 && bArchiveItem6){
                    ctrlTalk(301, true, true);
                }else if(bArchiveItem2){
                    ctrlTalk(313, true, true);
                }else if(bArchiveItem6){
                    ctrlTalk(313, true, true);
                }

                break;

            case "kagami":
                ctrlGetItem(new string[]{ "item32"});
                break;
            case "isi":
                AudioManager.instance._Play("button");
                ctrlTalk(283, true, true);
                break;

            case "Gake":
                AudioManager.instance._Play("button");
                ctrlTalk(275, true, true);
                break;
        }
    }

    /// <summary>
    /// CancelInvoke stops the pending startYotumegamiBattle tick, which ends the battle loop. The
    /// search caption goes back to its normal sprite, and both battle objects are destroyed.
    /// </summary>
    private void initYotumegamiBattle(){
        CancelInvoke();
        GC_GameManager.goSearchMenu.transform.FindChild("SearchText").gameObject.GetComponent<UISprite>().spriteName = "search_text";
        Destroy(goStillEvent);
        goStillEvent = null;
        Destroy(goTagataBattle);
        goTagataBattle = null;
    }

    /// <summary>
    /// Shows the next hand, Hand1 to Hand5, plays the damage effect and sound, and resets
    /// iBattleCounter to 1. Calls after the fifth hand do nothing.
    /// </summary>
    private void setBattleEffect(){
        iHandCounter++;
        if (iHandCounter > 5) {
            return;
        }
        // Both flag strings need at least three characters, or Substring throws. The extra card
        // appears only on the third hand, only after bEndingComp, and only when position 2 reads 1
        // in the first flag and 0 in the second.
        string strGalleryCard1 = PlayerPrefs.GetString("GalleryCard1Flg");
        string strGalleryCard2 = PlayerPrefs.GetString("GalleryCard2Flg");
        if (strGalleryCard1.Substring(2,1) == "1" && strGalleryCard2.Substring(2,1) == "0"
            && iHandCounter == 3 && bEndingComp) {
            goTagataBattle.transform.FindChild("CardTagata2").gameObject.SetActive(true);
        }
        goTagataBattle.transform.FindChild("Hand" + iHandCounter.ToString()).gameObject.SetActive(true);
        setEffect("vqrf");
        AudioManager.instance._Play("damage");


        iBattleCounter = 1;
    }

    /// <summary>
    /// One battle tick, which schedules itself every 0.5 seconds. From 0, the counter reaches 3 on
    /// the third tick (t = 1.0 s), giving hand 1; setBattleEffect then resets it to 1, so every
    /// second tick adds a hand. Hands 2 to 5 appear at t = 2.0, 3.0, 4.0 and 5.0, and at t = 5.5
    /// the loss starts. Wrong items shorten this.
    /// </summary>
    private void startYotumegamiBattle(){
        iBattleCounter++;
        GC_GameManager.goMask.SetActive(true);
        if (iHandCounter >= 5){
            if (bFalseItemForBattle) {
                StartCoroutine("scLoseYotumeBattle");
            }else {
                StartCoroutine("scLoseYotumeBattle");
                CancelInvoke();
            }
            return;
        }
        if (iBattleCounter == 3) {
            setBattleEffect();
        }
        CancelInvoke();
        Invoke("startYotumegamiBattle", 0.5f);
    }

    /// <summary>
    /// Loss path. It hides the talk window and any card popup, masks the screen, and waits six
    /// seconds. It then clears the battle and the particles and goes to ending 10.
    /// </summary>
    private IEnumerator scLoseYotumeBattle(){

        if (GC_GameManager.goTalkCommon.activeSelf){
            GC_GameManager.goTalkCommon.SetActive(false);
        }
        if (goCardItem!=null){
            Destroy(goCardItem);
            goCardItem = null;
        }
        GC_GameManager.goMask.SetActive(true);
        setBottomObj("Common/NoUseItemMask",ref goStill);

        yield return new WaitForSeconds(6f);

        initYotumegamiBattle();
        Destroy(goParticle);
        goParticle = null;

        Destroy(goGarekiParticle);
        goGarekiParticle = null;
        StartCoroutine(scGoToEnding(10, true));
    }

    /// <summary>
    /// Highlights the chosen answer and blocks input for one second with goAllNotActive. It then
    /// removes the question menu and hides the talk window. The question is identified by the
    /// label's full text: answer 3 leads to ending 11 and answer 4 to ending 12.
    /// </summary>
    private IEnumerator setQuestionAns(string[] strArrArgs){
        if (goStill != null) {
            Destroy(goStill);
            goStill = null;
        }
        AudioManager.instance._Play("button");
        goQuestionMenu.transform.FindChild("Ans" + strArrArgs[0].ToString()).gameObject.GetComponent<TweenColor>().enabled = true;

        GC_GameManager.goAllNotActive.SetActive(true);
        yield return new WaitForSeconds(1f);
        GC_GameManager.goAllNotActive.SetActive(false);
        Destroy(goQuestionMenu);
        goQuestionMenu = null;
        GC_GameManager.C_TalkObj.goParrent.SetActive(false);


        switch (GC_GameManager.uilFullLabel.text) {
            case "どちらの写真を鏡池に浮かべますか？":
                if (strArrArgs[0].ToString() == "3") {
                    StartCoroutine(scGoToEnding(11, true));
                } else if(strArrArgs[0].ToString() == "4") {
                    StartCoroutine(scGoToEnding(12, true));
                }
                break;
        }

        yield break;
    }

    /// <summary>
    /// Each card pickup is reported to Unity Analytics with the card name as the key and its second
    /// argument as the value.
    /// </summary>
    protected override void ctrlGetCard(string[] strTargetCardItem){
        string eventName = "Gallery_GetCard";
        Dictionary<string, object> eventParam = new Dictionary<string, object>();
        eventParam.Add(strTargetCardItem[0], strTargetCardItem[1]);
        Analytics.CustomEvent(eventName, eventParam);

        AudioManager.instance._Play("start");
        switch (strTargetCardItem[0]){
            case "card_tagata":
                // The tagata card is shown only once; after bCard2Item3 is set, later pickups
                // return early.
                if (bCard2Item3){
                    return;
                }
                setMiddleObj("Card/card_tagata", ref goCardItem);
                PlayerPrefs.SetString("GalleryNew", "1");
                // For variant 2 this sets the flag, marks the card frame, updates the saved
                // gallery string, opens talk 333, and hides CardTagata2 in the battle object.
                if (strTargetCardItem[1] == "2"){
                    bCard2Item3 = true;
                    goCardItem.transform.FindChild("number").gameObject.GetComponent<UISprite>().spriteName = "gyallery_icon_flame_2";
                    upDateStringPrefs("GalleryCard2Flg", 2, 9);
                    ctrlTalk(333, true, true);
                    goTagataBattle.transform.FindChild("CardTagata2").gameObject.SetActive(false);
                }
                if (GC_GameManager.goOverRay.activeSelf){
                    GC_GameManager.goOverRay.SetActive(false);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Clears any card popup that ctrlGetCard left on screen.
    /// </summary>
    protected override void chkEvent(){
        if (goCardItem != null) {
            Destroy(goCardItem);
            goCardItem = null;
        }
    }


}
