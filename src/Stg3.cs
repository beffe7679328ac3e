/*
 * Runs one StgBase stage: StartStg shows background 7, fills the movable-place list, registers
 * sounds, loads CSV data and starts the first talk after a delay. Player taps reach the overridden
 * hooks setBgCollider, setCharaTap, setItemGousei and setTalkMenuSelect. These open zoom views,
 * start numbered talks through ctrlTalk, and give or combine items. Two puzzles share fields with
 * the setObjOpteBg redraw methods: a seven-tap sequence on Zma_migime and Zma_hidarime reveals
 * Match, and using item8 on both TourouHidari and TourouMigi hides Roumon_Mon. Talk progress with
 * character 40 is kept in strImigoTalkStatus, and a card pickup is sent to Unity Analytics and
 * stored in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;
using MyLib;

/// <summary>
/// Most behaviour here comes from overriding StgBase hooks, so the base class decides when each one
/// runs and with which argument array.
/// </summary>
public class Stg3 : StgBase
{
    
    private string bImigoTalkStatus;
    /// <summary>
    /// Tap sequence for the Zma eye puzzle, one character per tap: "1" for migi and "0" for hidari.
    /// A null field still works with +=, and resetBgZmOpt clears it to empty.
    /// </summary>
    private string strEyeGimikAns;
    /// <summary>
    /// Set by scEyeGimikKiajyo once the eye sequence is solved. setObjOpteBg8 and the KomainuMigi
    /// zoom read it to decide whether kuti or the match pickup is shown.
    /// </summary>
    bool bEyeGimik;
    /// <summary>
    /// The two Tourou flags are set when item8 is used on each side. They make setObjOpteBg9 redraw
    /// the lit state and stop a second use; chkAkari needs both to be set.
    /// </summary>
    bool bTourouAkariHidari;
    bool bTourouAkariMigi;

    public Stg3 (){
    }


    protected override void AwakeStg (){}

    /// <summary>
    /// The base class calls this once at stage start. The data here must be ready before
    /// scFirstAction starts the first talk four seconds later.
    /// </summary>
    protected override void StartStg (){
        iNowBg = 7;
        listStrItem.Add("Item30");
        setObjBaseBg7();
        setObjOpteBg7();
        setButtonColorGray();
        // Only these four GameObjects are added as places the player can move to from this stage.
        listGoMovePossiblePlace.AddRange(
            new GameObject[4] {
                GC_GameManager.goTorii,
                GC_GameManager.goTyouzusya,
                GC_GameManager.goSandou,
                GC_GameManager.goRoumon 
            }
        );
        // Sounds are registered here with a type, a flag, a volume and a loop flag, so later _Play
        // calls find them by name; the three BGM entries pass true as the last argument and the SE
        // entries false.
        AudioManager.instance._SetData("tansaku",enumSoundType.BGM,false,1.0f,true);
        AudioManager.instance._SetData("huan",enumSoundType.BGM,false,0.8f,true);
        AudioManager.instance._SetData("wahu",enumSoundType.BGM,false,0.8f,true);
        AudioManager.instance._SetData("bashi",enumSoundType.SE,false,1.0f,false);
        AudioManager.instance._SetData("pikon",enumSoundType.SE,false,1.0f,false);
        AudioManager.instance._SetData("doorclose",enumSoundType.SE,false,1.0f,false);
        AudioManager.instance._SetData("pera",enumSoundType.SE,false,1.0f,false);
        AudioManager.instance._SetData("dash",enumSoundType.SE,false,1.0f,false);
        AudioManager.instance._SetData("kaisou",enumSoundType.SE,false,1.0f,false);
        AudioManager.instance._SetData("don",enumSoundType.SE,false,1.0f,false);
        AudioManager.instance._SetData("safebutton",enumSoundType.SE,false,1.0f,false);
        AudioManager.instance._SetData("keyopen",enumSoundType.SE,false,1.0f,false);
        AudioManager.instance._SetData("match",enumSoundType.SE,false,1.0f,false);
        AudioManager.instance._SetData("gako",enumSoundType.SE,false,1.0f,false);
        setCsvData();
        StartCoroutine("scFirstAction");
    }

    /// <summary>
    /// Redraws background 7, turning the water sound down to 0.2. resetBgZmOpt later restores this
    /// level through setWaterVolume after the Tyouzubati zoom raises it.
    /// </summary>
    protected override void setObjOpteBg7 (){
        AudioManager.instance._Play("water");
        AudioManager.instance.chageVolume("water",0.2f);
        goBg.transform.FindChild("Hisyaku1").gameObject.SetActive(false);
        goBg.transform.FindChild("Water").gameObject.SetActive(true);
        goBg.transform.FindChild("TyouzuyaKomainuMigi").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_a2";
        goBg.transform.FindChild("TyouzuyaKomainuHidari").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_un4";
    }

    /// <summary>
    /// Match is shown only after the eye puzzle is solved and before item7 is taken. While
    /// bEyeGimik is false its active state is left unchanged.
    /// </summary>
    protected override void setObjOpteBg8 (){
        goBg.transform.FindChild("Hisyaku2").gameObject.SetActive(false);
        if(bEyeGimik && bItem7Get){
            goBg.transform.FindChild("Match").gameObject.SetActive(false);
        }else if(bEyeGimik && !bItem7Get){
            goBg.transform.FindChild("Match").gameObject.SetActive(true);
        }
    }
    
    /// <summary>
    /// Restores background 9 on re-entry: the memo is hidden once item4 is held, and each lit
    /// Tourou stays lit.
    /// </summary>
    protected override void setObjOpteBg9 (){
        if(bItem4Get){
            goBg.transform.FindChild("Roumon_Memo").gameObject.SetActive(false);
        }

        if(bTourouAkariMigi){
            goBg.transform.FindChild("TourouMigi").gameObject.SetActive(true);
        }

        if(bTourouAkariHidari){
            goBg.transform.FindChild("TourouHidari").gameObject.SetActive(true);
        }
    }

    protected override void setObjOpteBg10 (){
        setCharaAllProcess("40");
    }

    /// <summary>
    /// The comment marker for character 40 stays visible unless the status string is exactly
    /// "1100". For example, after only the first talk option the status differs from "1100", so the
    /// marker stays shown.
    /// </summary>
    protected override void chkComment (string strTargetCharaNum){
        switch(strTargetCharaNum){
            case "40":
                if(strImigoTalkStatus != "1100"){
                    GC_GameManager.goComment.SetActive(true);
                }else{
                    GC_GameManager.goComment.SetActive(false);
                }
                break;
        }
    }

    IEnumerator scFirstAction(){
        yield return new WaitForSeconds(4.0f);
        ctrlTalk(1,true,true);
    }

    /// <summary>
    /// Public coroutine, probably started from outside this class. It fades, waits four seconds,
    /// then switches to background 2 with a pink tint on haikei1 before opening talk 1 after
    /// another four seconds.
    /// </summary>
    public IEnumerator scStartStg(){
        AudioManager.instance._Play("button");
        setBottomObj("Common/FadeInOut4");

        yield return new WaitForSeconds(4.0f);
        // Moves the tap indicator to depth 100 before the new background is built, so it is drawn
        // above it.
        GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;
        setObjBaseBg2();
        setObjOpteBg2();
        goBg.transform.FindChild("haikei1").gameObject.GetComponent<UISprite>().color = new Color32(253,177,177,255);
        resetBlackScreenText();
        yield return new WaitForSeconds(4.0f);
        ctrlTalk(1,true,true);
    }
    
    /// <summary>
    /// Every finished talk starts scAutoFadeMoveTalk with the same arguments. Talk 335 also starts
    /// scGoToResult, and 30 adds nothing.
    /// </summary>
    protected override void setEndTalkOption (string[] strArrArg){

        StartCoroutine("scAutoFadeMoveTalk",strArrArg);

        switch(strArrArg[0].ToString()){
            case "30":
                break;
            case "335":
                StartCoroutine("scGoToResult");
                break;
        }
    }

    /// <summary>
    /// Background taps are handled only while the search menu is open. A spot name such as ZmKanban
    /// opens its zoom through setBgZm, and a tap on that zoom arrives under the zoom sprite's own
    /// name (bg_torii_zmkanban) and plays the matching talk.
    /// </summary>
    protected override void setBgCollider (string[] strArrArgs){
        if(!bSearchMenuOpen)return;
        
        switch(strArrArgs[0].ToString()){
            case "Toriiue":
                AudioManager.instance._Play("button");
                ctrlTalk(104,true,true);
                break;
            case "ZmHidariHasira":
                setBgZm("bg_torii_zmhashira_hidari");
                break;
            case "bg_torii_zmhashira_hidari":
                AudioManager.instance._Play("button");
                ctrlTalk(131,true,true);
                break;
            case "ZmMigiHasira":
                setBgZm("bg_torii_zmhashira_migi");
                break;
            case "bg_torii_zmhashira_migi":
                AudioManager.instance._Play("button");
                ctrlTalk(123,true,true);
                break;
            case "ZmKanban":
                setBgZm("bg_torii_zmkanban");
                break;
            case "bg_torii_zmkanban":
                AudioManager.instance._Play("button");
                ctrlTalk(142,true,true);
                break; 
            case "Singaku":
                AudioManager.instance._Play("button");
                ctrlTalk(104,true,true);
                break;
            case "annaizuCol":
                AudioManager.instance._Play("button");
                ctrlTalk(149,true,true);
                break;   
            // Un_memoue, which gives item5, is shown in this zoom until item5 has been collected.
            case "KomainuHidari":
                setBgZm("bg_sandou_zmun");
                if(bItem5Get){
                    goZmBg.transform.FindChild("Un_memoue").gameObject.SetActive(false);
                }else{
                    goZmBg.transform.FindChild("Un_memoue").gameObject.SetActive(true);
                }
                break;
            // The two eye buttons get their tap colour back. Before the puzzle is solved kuti
            // covers the spot; after it, Zma_match is shown only while item7 has not been taken.
            case "KomainuMigi":
                setBgZm("bg_sandou_zma");
                goZmBg.transform.FindChild("migime").gameObject.GetComponent<UIButtonColor>().enabled = true;
                goZmBg.transform.FindChild("hidarime").gameObject.GetComponent<UIButtonColor>().enabled = true;
                if(!bEyeGimik){
                    goZmBg.transform.FindChild("kuti").gameObject.SetActive(true);
                }else if(bEyeGimik){
                    goZmBg.transform.FindChild("kuti").gameObject.SetActive(false);
                    if(!bItem7Get){
                        goZmBg.transform.FindChild("Zma_match").gameObject.SetActive(true);
                    }
                    if(bItem7Get){
                        goZmBg.transform.FindChild("Zma_match").gameObject.SetActive(false);
                    }
                }
                break;
            case "Un_memoue":
                ctrlGetItem(new []{"item5"});
                break;
            // Eye taps are passed on only until the puzzle is solved, so a solved statue ignores
            // further input.
            case "Zma_migime":
                if(!bEyeGimik){
                    chkKomainuEyeGimik("migi");
                }
                break;
            case "Zma_hidarime":
                if(!bEyeGimik){
                    chkKomainuEyeGimik("hidari");
                }
                break;
            case "Zma_match":
                // Match in the main background is also hidden here, so it disappears when the zoom
                // closes.
                ctrlGetItem(new []{"item7"});
                goBg.transform.FindChild("Match").gameObject.SetActive(false);
                break;
            case "Sahou":
                setBgZm("bg_tyouzuya_zmtukaikata");
                break;
            case "bg_tyouzuya_zmtukaikata":
                AudioManager.instance._Play("button");
                ctrlTalk(212,true,true);
                break;
            // Raises the water sound to 0.7 in this zoom. CardImigo1 appears only if the card was
            // not taken this session and character 1 of the GalleryCard1Flg pref is "0".
            case "Tyouzubati":
                if(AudioManager.instance.isPlaySound("water")){
                    AudioManager.instance.chageVolume("water",0.7f);
                }
                setBgZm("bg_tyouzuya_zmoke");
                string strCard1Flg = PlayerPrefs.GetString("GalleryCard1Flg");
                if(!(bCardItem2) && strCard1Flg.Substring(1,1)=="0"){
                    goZmBg.transform.FindChild("CardImigo1").gameObject.SetActive(true);
                }
                setTyouzuZmWater();
                setTyouzuZmKomainu();
                // The cancel button and bZmBgSelect are set by hand here, unlike the zooms opened
                // by the other cases.
                GC_GameManager.goZmBgCancel.SetActive(true);
                GC_GameManager.bZmBgSelect = true;
                break;
            case "TyouzubatiZm":
                AudioManager.instance._Play("button");
                ctrlTalk(195,true,true);
                break;
            case "Jyaguti":
                AudioManager.instance._Play("button");
                ctrlTalk(209,true,true);
                break;
            case "bg_sandou_zmun":
                AudioManager.instance._Play("button");
                ctrlTalk(233,true,true);
                break;
            case "bg_sandou_zma":
                AudioManager.instance._Play("button");
                if(bEyeGimik){
                    ctrlTalk(359,true,true);
                }else{
                    ctrlTalk(216,true,true);    
                }
                break;
            case "TourouHidari":
                // A Tourou that is already lit ignores taps, with no sound or talk. Only a
                // selected item8 lights it. Any other tap plays talk 365 once item7 is held, and
                // talk 49 before that.
                if(bTourouAkariHidari)return;
                if(strSelectItemName == "item8"){
                    AudioManager.instance._Play("get");
                    goBg.transform.FindChild("TourouHidari").gameObject.SetActive(true);
                    bTourouAkariHidari = true;
                    chkAkari();
                }else{
                    AudioManager.instance._Play("button");
                    if(bItem7Get){
                        ctrlTalk(365,true,true); 
                    }else{
                        ctrlTalk(49,true,true);    
                    }
                }
                break;
            case "TourouMigi":
                if(bTourouAkariMigi)return;
                if(strSelectItemName == "item8"){
                    AudioManager.instance._Play("get");
                    goBg.transform.FindChild("TourouMigi").gameObject.SetActive(true);
                    bTourouAkariMigi = true;
                    chkAkari();
                }else{
                    AudioManager.instance._Play("button");
                    if(bItem7Get){
                        ctrlTalk(365,true,true);
                    }else{
                        ctrlTalk(49,true,true);    
                    }
                }
                break;
            case "Roumon_kabe":
                AudioManager.instance._Play("button");
                ctrlTalk(68,true,true);
                break;
            case "Roumon_Memo":
                ctrlGetItem(new []{"item4"});
                break;
            case "Roumon_Mon":
                AudioManager.instance._Play("button");
                ctrlTalk(41,true,true);    
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Called after each Tourou is lit. The gate sequence starts only on the second one, whatever
    /// the order.
    /// </summary>
    void chkAkari(){
        if(bTourouAkariMigi && bTourouAkariHidari){
            StartCoroutine("scOpenRoumon");
        }
    }

    /// <summary>
    /// goAllNotActive blocks input for the two-second sequence and is turned off only after talk
    /// 298 starts.
    /// </summary>
    IEnumerator scOpenRoumon(){
        GC_GameManager.goAllNotActive.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        AudioManager.instance._Play("gako");
        goBg.transform.FindChild("Roumon_Mon").gameObject.SetActive(false);
        yield return new WaitForSeconds(1.0f);
        ctrlTalk(298,true,true);
        GC_GameManager.goAllNotActive.SetActive(false);
    }

    /// <summary>
    /// Sets the Komainu sprites in the Tyouzubati zoom and turns off their colliders, so they
    /// cannot be tapped there.
    /// </summary>
    void setTyouzuZmKomainu(){
        goZmBg.transform.FindChild("KomainuZmMigi").GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_a2";
        goZmBg.transform.FindChild("KomainuZmHidari").GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_un4";
        goZmBg.transform.FindChild("KomainuZmMigi").GetComponent<BoxCollider>().enabled = false;
        goZmBg.transform.FindChild("KomainuZmHidari").GetComponent<BoxCollider>().enabled = false;
    }
    void setTyouzuZmWater(){
        AudioManager.instance._Play("water");
        goZmBg.transform.FindChild("ZmWater").gameObject.SetActive(true);
        goZmBg.transform.FindChild("ZmWater").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_water3";
    }

    /// <summary>
    /// Taps on a character while the file menu is open with no item selected do nothing. The null
    /// and empty checks come first, so the next branch only sees a real selection.
    /// </summary>
    protected override void setCharaTap (string[] strCharaNum){
        if(bFileMenuOpen){
            if(strSelectItemName == string.Empty || strSelectItemName == null){
                return;
            }
        }

        // Using a held item on a character plays talk 344. bItemWrongTalking and strTalkingChara
        // are stored so that the next tap with bCharaStandBg set rebuilds the character instead of
        // opening the menu.
        if(bFileMenuOpen && strSelectItemName != string.Empty){
            AudioManager.instance._Play("button");
            ctrlTalk(344,true,true);
            bItemWrongTalking = true;
            strTalkingChara = strCharaNum[0].ToString();
            return;
        }

        if(bCharaStandBg && bItemWrongTalking){
            setCharaAllProcess(strCharaNum[0]);
            bItemWrongTalking = false;
            bDestroyZmItemTalking = false;
            return;
        }

        // Normal path: the talk menu is created into goTalkMenu, the mask is put under it at depth
        // 83 and the footer is hidden until setTalkMenuSelect brings it back.
        AudioManager.instance._Play("button");
        setBottomObj("Common/TalkMenu",ref goTalkMenu);
        GC_GameManager.goMask.SetActive(true);
        GC_GameManager.goMask.GetComponent<UISprite>().depth = 83;

        if(bCharaStandBg && bTalkingChara){
            resetStandChara();
            setStandChara(strCharaNum[0].ToString());
        }

        bTalkingChara = true;
        GC_GameManager.goFooter.SetActive(false);
        // makeQuestion must run first because it fills goTmp and goTmp2, which setChkOn then
        // reads.
        makeQuestion(strCharaNum[0]);
        setChkOn(strCharaNum[0]);
        strTalkingChara = strCharaNum[0].ToString();
    }

    /// <summary>
    /// Combines the selected item with the tapped one. Either order of item4 and item5 removes both
    /// and gives item6. Tapping item7 with any non-empty selection turns it into item8.
    /// </summary>
    protected override void setItemGousei (string[] strArrArgs){
        if(strSelectItemName == string.Empty)return;
        switch(strArrArgs[0].ToString()){
            case "item4":
                if(strSelectItemName == "item5"){
                    AudioManager.instance._Play("get");
                    Destroy(GameObject.Find("item4icon(Clone)"));
                    Destroy(GameObject.Find("item5icon(Clone)"));
                    Destroy(GameObject.Find("ZmItem_item4(Clone)"));
                    listStrItem.Remove("item4");
                    listStrItem.Remove("item5");
                    GC_GameManager.bZmItemSelect = false;
                    GC_GameManager.bItemSelect = false;
                    ctrlGetItem(new []{"item6"});
                    MyMethod.setDestroyTag("ItemIcon");
                    GC_GameManager.bItemSelect = false;
                    setItemBox();
                }
                break;
            case "item5":
                if(strSelectItemName == "item4"){
                    AudioManager.instance._Play("get");
                    Destroy(GameObject.Find("item4icon(Clone)"));
                    Destroy(GameObject.Find("item5icon(Clone)"));
                    Destroy(GameObject.Find("ZmItem_item5(Clone)"));
                    listStrItem.Remove("item4");
                    listStrItem.Remove("item5");
                    GC_GameManager.bZmItemSelect = false;
                    GC_GameManager.bItemSelect = false;
                    ctrlGetItem(new []{"item6"});
                    MyMethod.setDestroyTag("ItemIcon");
                    setItemBox();
                }
                break;
            case "item7":
                AudioManager.instance._Play("match");
                Destroy(GameObject.Find("item7icon(Clone)"));
                Destroy(GameObject.Find("ZmItem_item7(Clone)"));
                listStrItem.Remove("item7");
                GC_GameManager.bZmItemSelect = false;
                ctrlGetItem(new []{"item8"});
                MyMethod.setDestroyTag("ItemIcon");
                GC_GameManager.bItemSelect = false;
                setItemBox();
                break;
        }
    }



    /// <summary>
    /// Plays the talk for an item destroyed from its zoom view. The Reset button of the search or
    /// file menu, whichever mode is active, is then rebound to closeFooterMenu with that menu's
    /// name.
    /// </summary>
    protected override void destroyZmItemTalkOpt (string[] strArrArgs){
        switch(strArrArgs[0].ToString()){
            case "item4":
                ctrlTalk(85,true,true);
                break;
            case "item5":
                ctrlTalk(250,true,true);
                break;
            case "item6":
                ctrlTalk(260,true,true);
                break;
            case "item7":
                ctrlTalk(281,true,true);
                break;
            case "item8":
                ctrlTalk(290,true,true);
                break;
            default:
                break;
        }

        if(bSearchModeTalking){
            goTmp2 = GC_GameManager.goSearchMenu.transform.FindChild("Reset").gameObject;
            MyMethod.setBm(ref goTmp2,"closeFooterMenu",MyDT.EnumBtnTarget.SceneManager,new []{"Search","SoundOn"},false);
        }else if(bFileModeTalking){
            goTmp2 = GC_GameManager.goFileMenu.transform.FindChild("Reset").gameObject;
            MyMethod.setBm(ref goTmp2,"closeFooterMenu",MyDT.EnumBtnTarget.SceneManager,new []{"File","SoundOn"},false);
        }
    }

    /// <summary>
    /// The menu is destroyed and the footer restored before the switch, so every option closes the
    /// menu even when no talk follows. Only options 1 and 2 for character 40 start talks (156 and
    /// 179) and update strImigoTalkStatus.
    /// </summary>
    protected override void setTalkMenuSelect (string[] strArrArgs){
        AudioManager.instance._Play("button");
        Destroy(goTalkMenu);
        goTalkMenu = null;
        GC_GameManager.goFooter.SetActive(true);
        switch(strArrArgs[0].ToString()){
            case "1":
                if(strArrArgs[1].ToString() == "40"){
                   ctrlTalk(156,true,true);
                   strImigoTalkStatus = setStatusChage(strImigoTalkStatus,1);
                   return;
                }
                break;
            case "2":
                if(strArrArgs[1].ToString() == "40"){
                   ctrlTalk(179,true,true);
                   strImigoTalkStatus = setStatusChage(strImigoTalkStatus,2);
                   return;
                }
                break;
            case "3":
                break;
            case "4":
                break;
        }
    }

    /// <summary>
    /// The safebutton sound plays on every tap, but taps are recorded only while both item4 and
    /// item5 are held.
    /// </summary>
    void chkKomainuEyeGimik(string strEyeStatus){
        AudioManager.instance._Play("safebutton");

        if(!(bItem4Get && bItem5Get)){
            return;
        }

        if(strEyeStatus == "migi"){
            strEyeGimikAns += "1";
        }else if(strEyeStatus == "hidari"){
            strEyeGimikAns += "0";
        }

        // The length check is exact, so only the seventh tap is compared. The match "0100010"
        // means the taps hidari, migi, hidari, hidari, hidari, migi, hidari. A wrong seventh tap
        // grows the string to eight or more characters, and it cannot match until resetBgZmOpt
        // empties it.
        if(strEyeGimikAns.Length != 7){
            return;
        }

        if(strEyeGimikAns == "0100010"){
            StartCoroutine("scEyeGimikKiajyo");
            goBg.transform.FindChild("Match").gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// bEyeGimik is set before the one-second wait, so Zma_migime and Zma_hidarime taps are already
    /// ignored while input is blocked.
    /// </summary>
    IEnumerator scEyeGimikKiajyo(){
        AudioManager.instance._Play("keyopen");
        GC_GameManager.goAllNotActive.SetActive(true);
        bEyeGimik = true;
        yield return new WaitForSeconds(1.0f);
        goZmBg.transform.FindChild("kuti").gameObject.SetActive(false);
        goZmBg.transform.FindChild("Zma_match").gameObject.SetActive(true);
        ctrlTalk(272,true,true);
        GC_GameManager.goAllNotActive.SetActive(false);
    }

    /// <summary>
    /// Leaving a zoom clears the eye sequence and puts the water back to 0.2, so every visit to the
    /// statue starts a fresh seven-tap entry.
    /// </summary>
    protected override void resetBgZmOpt(){
        if(strEyeGimikAns != string.Empty){
            strEyeGimikAns = string.Empty;
        }
        setWaterVolume(0.2f);
    }


    
    /// <summary>
    /// For character 40 this refreshes the comment marker, shows Talk1 and Talk2, sets their
    /// labels, and binds each to setTalkMenuSelect with option "1" or "2" and the character number.
    /// </summary>
    void makeQuestion(string strCharaName){
        switch(strCharaName){
            case "40":
                chkComment("40");
                goTmp = goTalkMenu.transform.FindChild("Talk1").gameObject;
                goTmp2 = goTalkMenu.transform.FindChild("Talk2").gameObject;
                goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
                goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);
                goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "顔の覆いについて";
                goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "タガタについて";
                MyMethod.setBm(ref goTmp,"setTalkMenuSelect",MyDT.EnumBtnTarget.SceneManager,new []{"1",strCharaName},false);
                MyMethod.setBm(ref goTmp2,"setTalkMenuSelect",MyDT.EnumBtnTarget.SceneManager,new []{"2",strCharaName},false);
                break;
        }
    }
    
    /// <summary>
    /// Characters 0 and 1 of strImigoTalkStatus act as done marks for Talk1 and Talk2 on the goTmp
    /// objects set by makeQuestion.
    /// </summary>
    void setChkOn(string strCharaName){
        switch(strCharaName){
            case "40":
                if(strImigoTalkStatus.Substring(0,1) == "1"){
                    goTmp.transform.FindChild("chk").gameObject.SetActive(true);
                }
                if(strImigoTalkStatus.Substring(1,1) == "1"){
                    goTmp2.transform.FindChild("chk").gameObject.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// The Analytics event is sent and the start sound plays before the duplicate check, so a
    /// repeat card_imigo pickup is still logged. Only value "1" sets bCardItem2, updates
    /// GalleryCard1Flg and plays talk 377.
    /// </summary>
    protected override void ctrlGetCard (string[] strTargetCardItem){
        string strEventString = "Gallery_GetCard";
        var eventParam = new Dictionary<string,object>(){
            {strTargetCardItem[0],strTargetCardItem[1]}
        };
        Analytics.CustomEvent(strEventString,eventParam);
        AudioManager.instance._Play("start");
        switch(strTargetCardItem[0]){
            case "card_imigo":
                if(bCardItem2){
                    return;
                }
                setMiddleObj("Card/card_imigo",ref goCardItem);
                PlayerPrefs.SetString("GalleryNew","1");
                if(strTargetCardItem[1] == "1"){
                    bCardItem2 = true;
                    upDateStringPrefs("GalleryCard1Flg", 1,9);
                    ctrlTalk(377,true,true);
                }
                if(GC_GameManager.goOverRay.activeSelf){
                    GC_GameManager.goOverRay.SetActive(false);
                }
                // CardImigo1 in the zoom is hidden whatever the value was, so the pickup cannot be
                // shown twice in this zoom.
                goZmBg.transform.FindChild("CardImigo1").gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Removes the card display made by ctrlGetCard and clears the reference, so a second call does
    /// nothing.
    /// </summary>
    protected override void chkEvent (){
        if(goCardItem != null){
            Destroy(goCardItem);
            goCardItem = null;
        }
    }
    

}
