/*
 * Runs one stage of the game. It sets up the starting background, audio and movable places, then
 * reacts to taps on background objects, on characters and on talk-menu choices by starting
 * numbered talks, swapping zoom backgrounds, or giving and taking inventory items and gallery
 * cards. StartStg does the one-time setup and starts scFirstAction, which opens talk 1 after four
 * seconds. Flags set during play, such as bScYogoreFuku, bTakatuki2, bFirstTalk and
 * bDousiteKikuno, are read again by the setObjOpteBgN methods and by the tap handlers, so later
 * objects and talks appear only after earlier steps. A character tap runs setCharaTap, then
 * makeQuestion and setChkOn, and a menu choice lands in setTalkMenuSelect, which updates that
 * character's status string.
 */
using UnityEngine;
using UnityEngine.Analytics;
using MyLib;
using System.Collections;
using System.Collections.Generic;

public class Stg7 : StgBase {
    /// <summary>
    /// Set to true by scYogoreFuku and only read after that, by setObjOpteBg9, setObjOpteBg10 and
    /// the ZmKanban zoom, so those places keep showing the cleaned state.
    /// </summary>
    bool bScYogoreFuku;
    string bImigoTalkStatus;

    string strEyeGimikAns;
    bool bEyeGimik;
    bool bFirstTalk;

    /// <summary>
    /// Set when the first tap on the takatuki zoom swaps its sprite; together with bScYogoreFuku it
    /// decides whether setObjOpteBg9 shows stg7Ans.
    /// </summary>
    bool bTakatuki2;

    /// <summary>
    /// Set when answer 3 is picked in setQuestionAns; after that, topic 3 for character "40" opens
    /// talk 783 instead of 535.
    /// </summary>
    bool bDousiteKikuno;

    protected override void AwakeStg() {
    }

    //ゲームマネージャー以外いらない、機能はここにかく
    protected override void StartStg() {
        //初期BG
        iNowBg = 4;

        // The player starts holding item30, the item that Massya_kubomi checks for in
        // setBgCollider.
        listStrItem.Add("item30");
        //初期OBJ&&BT表示
        setObjBaseBg4();
        // bFirstTalk is still false at this point, so this override only shows the two bells;
        // character "40" is added later, once talk 118 has ended.
        setObjOpteBg4();
        setButtonColorGray();
        // Eight places are registered as reachable from the start of the stage.
        listGoMovePossiblePlace.AddRange(new GameObject[] { GC_GameManager.goTorii, GC_GameManager.goTyouzusya, GC_GameManager.goSandou, GC_GameManager.goRoumon,
            GC_GameManager.goEmakakesyo, GC_GameManager.goHaidenmae, GC_GameManager.goMassya, GC_GameManager.goHaidennai });

        //BGM再生----------------------------------- 
        AudioManager.instance._SetData("tansaku", enumSoundType.BGM, false, 1f, true);
        // Several BGM tracks are registered up front so later code can switch to them by name;
        // only "huan" uses a lower volume of 0.8.
        AudioManager.instance._SetData("higan", enumSoundType.BGM, false, 1f, true);
        AudioManager.instance._SetData("no", enumSoundType.BGM, false, 1f, true);
        AudioManager.instance._SetData("huan", enumSoundType.BGM, false, 0.8f, true);
        AudioManager.instance._SetData("youki", enumSoundType.BGM, false, 1f, true);

        //SE再生
        //扉の開く音
        AudioManager.instance._SetData("pikon", enumSoundType.SE, false, 1f, false);
        //橋を渡る音
        AudioManager.instance._SetData("bashi", enumSoundType.SE, false, 1f, false);
        //動作（キーをしまう、おそなえにのせる）
        AudioManager.instance._SetData("dosa", enumSoundType.SE, false, 1f, false);
        //ゲーム始まる
        AudioManager.instance._SetData("start", enumSoundType.SE, false, 1f, false);
        //改装
        AudioManager.instance._SetData("kaisou", enumSoundType.SE, false, 1f, false);
        //カタン
        AudioManager.instance._SetData("katan", enumSoundType.SE, false, 1f, false);
        //アイテム入手
        AudioManager.instance._SetData("get", enumSoundType.SE, false, 1f, false);
        //どーん
        AudioManager.instance._SetData("don", enumSoundType.SE, false, 1f, false);
        //ハート出現音
        AudioManager.instance._SetData("heart", enumSoundType.SE, false, 1f, false);
        //ダッシュ音
        AudioManager.instance._SetData("dash", enumSoundType.SE, false, 1f, false);
        //わふぅ
        AudioManager.instance._SetData("wahu", enumSoundType.SE, false, 1f, false);
        //safebutton
        AudioManager.instance._SetData("safebutton", enumSoundType.SE, false, 1f, false);
        //鍵開ける
        AudioManager.instance._SetData("keyopen", enumSoundType.SE, false, 1f, false);
        //合うやつ
        AudioManager.instance._SetData("match", enumSoundType.SE, false, 1f, false);
        //がこーん
        AudioManager.instance._SetData("gako", enumSoundType.SE, false, 1f, false);
        //ほんつぼ
        AudioManager.instance._SetData("hontubo", enumSoundType.SE, false, 1f, false);
        //じゃじゃーん
        AudioManager.instance._SetData("zyara", enumSoundType.SE, false, 1f, false);
        //気を失い苦しむ
        AudioManager.instance._SetData("kyu", enumSoundType.SE, false, 1f, false);

        //BGM再生
        AudioManager.instance._Play("tansaku");
        // Records the track now playing in the base-class field that holds the current BGM name.
        strBeforBGMName = "tansaku";

        //csv取得
        setCsvData();

        //シーン遷移までに色々出現させる
        StartCoroutine("scFirstAction");
    }

    /// <summary>
    /// Shows character "03" only on the first visit, as set by bFirstShowPlaceBg03.
    /// </summary>
    protected override void setObjOpteBg3() {
        if (bFirstShowPlaceBg03) {
            setCharaAllProcess("03");
        }

        //Getしてないカード表示
        string strChkCard1 = PlayerPrefs.GetString("GalleryCard1Flg");
        // Reads character index 3 of the saved gallery flag string, the same position ctrlGetCard
        // updates. For example, "0100" has '0' there, so the unowned card is shown. Substring
        // needs the stored string to have at least four characters.
        if (!bCardItem4 && (strChkCard1.Substring(3, 1) == "0")) {
            goBg.transform.FindChild("CardKuro1").gameObject.SetActive(true);
        }
    }

    protected override void setObjOpteBg4() {
        //戻ってきてたら立ち絵表示
        if (bFirstTalk) {
            // bFirstTalk is set when talk 118 ends, so coming back to this background after that
            // talk redraws character "40".
            setCharaAllProcess("40");
        }

        // These bells are the SuzuMigi and SuzuHidari tap targets that start scStartSuzuGimik.
        goBg.transform.FindChild("SuzuMigi").gameObject.SetActive(true);
        goBg.transform.FindChild("SuzuHidari").gameObject.SetActive(true);


    }

    //鳥居蝋燭あり初期
    protected override void setObjOpteBg5() {
        goBg.transform.FindChild("Syokudai").gameObject.SetActive(false);

        // Character "06" is drawn each time this background is set up; chkComment("06") decides
        // its chat marker.
        setCharaAllProcess("06");
    }

    //めまいOBJ削除初期
    protected override void setObjOpteBg6() {
        goBg.transform.FindChild("Rousoku").gameObject.SetActive(false);
        goBg.transform.FindChild("Ohagi").gameObject.SetActive(false);
    }

    //init手水場
    protected override void setObjOpteBg7() {
        // The water loop starts at volume 0.2. The Tyouzubati zoom raises it to 0.7, and
        // resetBgZmOpt sets it back to 0.2 when the zoom closes.
        AudioManager.instance._Play("water");
        AudioManager.instance.chageVolume("water", 0.2f);
        goBg.transform.FindChild("Hisyaku1").gameObject.SetActive(false);
        goBg.transform.FindChild("Water").gameObject.SetActive(true);
        goBg.transform.FindChild("TyouzuyaKomainuMigi").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_a2";
        goBg.transform.FindChild("TyouzuyaKomainuHidari").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_un4";
        // The towel stays visible only until item16 has been taken with the Tenugui tap; the two
        // branches cover both values of the flag.
        if (bItem16Get) {
            goBg.transform.FindChild("Tenugui").gameObject.SetActive(false);
        } else if (!bItem16Get) {
            goBg.transform.FindChild("Tenugui").gameObject.SetActive(true);
        }
    }

    //初期御百度
    protected override void setObjOpteBg8() {
        goBg.transform.FindChild("Hisyaku2").gameObject.SetActive(false);
        goBg.transform.FindChild("Match").gameObject.SetActive(false);
        goBg.transform.FindChild("Un_hidarime").gameObject.SetActive(true);
        goBg.transform.FindChild("Un_migime").gameObject.SetActive(true);
    }

    //init奥の院bg
    protected override void setObjOpteBg9() {
        goBg.transform.FindChild("Roumon_Memo").gameObject.SetActive(false);
        goBg.transform.FindChild("Roumon_MonCol").gameObject.SetActive(true);
        goBg.transform.FindChild("Roumon_Mon").gameObject.SetActive(false);
        goBg.transform.FindChild("TourouMigi").gameObject.SetActive(true);
        goBg.transform.FindChild("TourouHidari").gameObject.SetActive(true);
        // The answer square stg7Ans appears only after the kanban has been wiped (bScYogoreFuku)
        // and the takatuki sprite has been swapped (bTakatuki2), in either order.
        if (bScYogoreFuku && bTakatuki2) {
            goBg.transform.FindChild("stg7Ans").gameObject.SetActive(true);
        }
    }

    //鳥居夜来始め
    protected override void setObjOpteBg10() {
        // Matches what scYogoreFuku does to the live background, so the dirt stays hidden when
        // this torii is set up again.
        if (bScYogoreFuku) {
            goBg.transform.FindChild("Torii_Yogore").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Turns on the chat marker while a character still has unread topics. Each status string
    /// counts as fully read only at one exact value, where every position that setChkOn checks is
    /// '1': "1110" for "40", "1100" for "03" and "1000" for "06". Any other value shows the marker.
    /// </summary>
    protected override void chkComment(string strTargetCharaNum) {
        switch (strTargetCharaNum) {
            case "40":
                if (strImigoTalkStatus != "1110") {
                    GC_GameManager.goComment.SetActive(true);
                } else {
                    GC_GameManager.goComment.SetActive(false);
                }
                break;
            case "03":
                if (strTagataTalkStatus != "1100") {
                    GC_GameManager.goComment.SetActive(true);
                } else {
                    GC_GameManager.goComment.SetActive(false);
                }
                break;
            case "06":
                if (strKuroSiroTalkStatus == "1000") {
                    GC_GameManager.goComment.SetActive(false);
                } else {
                    GC_GameManager.goComment.SetActive(true);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Grays the buttons and waits fInterVal seconds before opening talk iTalkNo.
    /// </summary>
    private IEnumerator scJikansaTalk(int iTalkNo, float fInterVal) {
        setButtonColorGray();
        yield return new WaitForSeconds(fInterVal);
        ctrlTalk(iTalkNo, true, true);
    }

    /// <summary>
    /// Started by name from StartStg. The four-second wait gives the scene time to appear before
    /// talk 1 opens.
    /// </summary>
    private IEnumerator scFirstAction() {
        yield return new WaitForSeconds(4f);
        ctrlTalk(1, true, true);
    }

    //はじめカラコルーチン
    public IEnumerator scStartStg() {
        AudioManager.instance._Play("button");
        setBottomObj("Common/FadeInOut4");
        yield return new WaitForSeconds(4f);
        //初期色々読んでボックススタート
        GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;

        setObjBaseBg2();
        setObjOpteBg2();
        goBg.transform.FindChild("haikei1").gameObject.GetComponent<UISprite>().color = new Color32(253, 177, 177, 255);
        resetBlackScreenText();

        yield return new WaitForSeconds(4f);
        ctrlTalk(1, true, true);
    }

    //トーク終了時の状況制御 詞のリストひとつめはtalkNo
    protected override void setEndTalkOption(string[] strArrArg) {
        // scAutoFadeMoveTalk starts for every finished talk, before the talk-specific effects
        // below. strArrArg[0] is the number of the talk that just ended.
        StartCoroutine("scAutoFadeMoveTalk", strArrArg);
        switch (strArrArg[0].ToString()) {
            case "118":
                // Sets the flag that setObjOpteBg4 checks, so character "40" stays on this
                // background from now on.
                bFirstTalk = true;
                setCharaAllProcess("40");
                break;
            case "374":
                // Hides the omamori that Massya_kubomi showed when talk 370 was opened with
                // item30.
                goZmBg.transform.FindChild("omamori").gameObject.SetActive(false);
                break;
            case "426":
                // Gives variant "2" of the card_kuro card; see ctrlGetCard.
                ctrlGetCard(new string[] { "card_kuro", "2" });
                //トーク終了時の効果
                goZmBg.transform.FindChild("Mask").gameObject.SetActive(false);
                break;
            case "735":
                StartCoroutine("scGoToResult");
                break;
            case "705":
                // Gives item19 as a zoomed item. The same item is added to the inventory list and
                // its flag is set, so stg7Ans stops opening talk 699, and the batu button is bound
                // to destroyZmItem to close the zoom.
                AudioManager.instance._Play("get");
                GC_ItemManager.setZmItem("item19");
                listStrItem.Add("item19");
                bItem19Get = true;
                GC_GameManager.goComment.SetActive(true);
                goTmp = GC_ItemManager.goZmItem.transform.FindChild("batu").gameObject;
                MyLib.MyMethod.setBm(ref goTmp, "destroyZmItem", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[0], false);
                break;
            case "416":
                // Locks the footer menu before the omikuji sequence starts.
                bEndFooterMenuLock = true;
                StartCoroutine("scStartOmikuji");
                break;
            // These four talks only remove the zoom mask when they end.
            case "443":
            case "452":
            case "461":
            case "471":
                goZmBg.transform.FindChild("Mask").gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Blocks all input with goAllNotActive and runs the TargetTwp tween for two seconds with the
    /// "zyara" sound, then hands over to scLotteryGimmikOmikuji with the argument 10. The input
    /// block is not cleared here.
    /// </summary>
    private IEnumerator scStartOmikuji() {
        setButtonColorGray();
        GC_GameManager.goAllNotActive.SetActive(true);
        MyMethod.setTweenPTag("TargetTwp");
        AudioManager.instance._Play("zyara");
        yield return new WaitForSeconds(2f);
        MyMethod.stopTweenPTag("TargetTwp");
        StartCoroutine("scLotteryGimmikOmikuji", 10);
    }

    //ここにzm内のOBJ処理、ctrlTalk用のif locationいらんのはcontrolで
    protected override void setBgCollider(string[] strArrArgs) {
        // Taps on background objects count only while the search menu is open.
        if (!bSearchMenuOpen) {
            return;
        }

        //拡大機能
        switch (strArrArgs[0].ToString()) {
            // Two kinds of key arrive here. Names such as ZmKanban open a zoom with
            // setBgZm(spriteName), and a tap on that zoom background comes back with the sprite
            // name as its key, which usually opens a talk.
            case "Toriiue":
                AudioManager.instance._Play("button");
                ctrlTalk(197, true, true);
                break;
            //柱ひだり
            case "ZmHidariHasira":
                setBgZm("bg_torii_zmhashira_hidari");
                break;
            case "bg_torii_zmhashira_hidari":
                AudioManager.instance._Play("button");
                ctrlTalk(221, true, true);
                break;
            case "ZmMigiHasira":
                setBgZm("bg_torii_zmhashira_migi");
                break;
            case "bg_torii_zmhashira_migi":
                AudioManager.instance._Play("button");
                ctrlTalk(213, true, true);
                break;
            //かんばん
            case "ZmKanban":
                setBgZm("bg_torii_zmkanban");
                // If the kanban has already been wiped, reopening the zoom re-enables its two
                // colliders and hides yotumegami, so it shows the state scYogoreFuku left it in.
                if (bScYogoreFuku) {
                    goZmBg.transform.FindChild("medamaCol").gameObject.SetActive(true);
                    goZmBg.transform.FindChild("yuraiCol").gameObject.SetActive(true);
                    //めくりきれているなら
                    goZmBg.transform.FindChild("yotumegami").gameObject.SetActive(false);
                }
                break;
            case "bg_torii_zmkanban":
                AudioManager.instance._Play("button");
                //ゆごれふく
                if (strSelectItemName == "item16") {
                    StartCoroutine("scYogoreFuku");
                    return;
                }
                ctrlTalk(229, true, true);
                break;
            case "Singaku":
                AudioManager.instance._Play("button");
                ctrlTalk(205, true, true);
                break;
            //目玉
            case "medamaCol":
                AudioManager.instance._Play("button");
                ctrlTalk(669, true, true);
                break;
            //由来図
            case "yuraiCol":
                AudioManager.instance._Play("button");
                ctrlTalk(679, true, true);
                break;
            //案内図
            case "annaizuCol":
                AudioManager.instance._Play("button");
                ctrlTalk(691, true, true);
                break;
            //参道の狛犬
            case "KomainuHidari":
                setBgZm("bg_sandou_zmun");
                goZmBg.transform.FindChild("Un_memoue").gameObject.SetActive(false);
                goZmBg.transform.FindChild("Migime").gameObject.SetActive(true);
                goZmBg.transform.FindChild("Hidarime").gameObject.SetActive(true);
                break;
            case "KomainuMigi":
                setBgZm("bg_sandou_zma");
                goZmBg.transform.FindChild("kuti").gameObject.SetActive(false);
                break;
            case "Un_memoue":
                break;
            case "Zma_migime":
                break;
            case "Zma_hidarime":
                break;
            case "Zma_match":
                goBg.transform.FindChild("Match").gameObject.SetActive(false);
                break;
            case "bg_sandou_zmun":
                AudioManager.instance._Play("button");
                ctrlTalk(299, true, true);
                break;
            case "bg_sandou_zma":
                AudioManager.instance._Play("button");
                ctrlTalk(291, true, true);
                break;
            //手水場
            case "Sahou":
                setBgZm("bg_tyouzuya_zmtukaikata");
                break;
            case "bg_tyouzuya_zmtukaikata":
                AudioManager.instance._Play("button");
                ctrlTalk(270, true, true);
                break;
            //手水場
            case "Tyouzubati":
                // The volume is raised only if the water loop is already playing.
                if (AudioManager.instance.isPlaySound("water")) AudioManager.instance.chageVolume("water", 0.7f);
                setBgZm("bg_tyouzuya_zmoke");
                setTyouzuZmWater();
                setTyouzuZmKomainu();
                // Shows the zoom cancel button and marks a zoom selection in the game manager,
                // which the other zoom cases here do not do.
                GC_GameManager.goZmBgCancel.SetActive(true);
                GC_GameManager.bZmBgSelect = true;
                break;
            case "TyouzubatiZm":
                AudioManager.instance._Play("button");
                ctrlTalk(241, true, true);
                break;
            //蛇口
            case "Jyaguti":
                AudioManager.instance._Play("button");
                ctrlTalk(262, true, true);
                break;
            //手拭
            case "Tenugui":
                AudioManager.instance._Play("button");
                // Takes item16; setObjOpteBg7 then hides the towel on later visits because
                // bItem16Get is true.
                ctrlGetItem(new string[] { "item16" });
                break;
            case "TourouHidari":
                AudioManager.instance._Play("button");
                // The lantern is already active from setObjOpteBg9; both lanterns open the same
                // talk, 320.
                goBg.transform.FindChild("TourouHidari").gameObject.SetActive(true);
                ctrlTalk(320, true, true);
                break;
            case "TourouMigi":
                AudioManager.instance._Play("button");
                goBg.transform.FindChild("TourouMigi").gameObject.SetActive(true);
                ctrlTalk(320, true, true);
                break;
            case "Roumon_kabe":
                AudioManager.instance._Play("button");
                ctrlTalk(328, true, true);
                break;
            case "Roumon_MonCol":
                AudioManager.instance._Play("button");
                ctrlTalk(308, true, true);
                break;
            //問題のマス
            case "stg7Ans":
                AudioManager.instance._Play("button");
                // Opens talk 699 only until bItem19Get is set at the end of talk 705; after that
                // the tap only plays the button sound.
                if (!bItem19Get) {
                    ctrlTalk(699, true, true);
                }
                break;
            case "SuzuMigi":
                // The bell name is passed as the coroutine argument; scStartSuzuGimik compares it
                // with "migi" and "hidari".
                StartCoroutine("scStartSuzuGimik", "migi");
                break;
            case "SuzuHidari":
                StartCoroutine("scStartSuzuGimik", "hidari");
                break;
            //拝殿前
            case "ZmSaisenBako":
                AudioManager.instance._Play("button");
                setBgZm("bg_haidenmae_zmsaisenbako");
                break;
            //祭壇下の箱
            case "Hidenmae_saisenbakosita":
                AudioManager.instance._Play("button");
                ctrlTalk(151, true, true);
                break;
            //5円入手
            case "goen":
                AudioManager.instance._Play("button");
                // Swaps item13 for item12. The icon is found by its clone name
                // "item13icon(Clone)", so it must exist under that exact name.
                ctrlGetItem(new string[] { "item12" });
                listStrItem.Remove("item13");
                Destroy(GameObject.Find("item13icon(Clone)"));
                break;
            //まっちゃ
            case "Massya_Torii":
                AudioManager.instance._Play("button");
                ctrlTalk(338, true, true);
                break;
            //茶色い岩
            case "Massya_Iwa":
                AudioManager.instance._Play("button");
                ctrlTalk(351, true, true);
                break;
            case "Massya_IwaKubomi":
                setBgZm("bg_massya_zmIwa");
                break;
            case "Massya_kubomi":
                // item30 is the starting item. Using it here shows the omamori, and the end of
                // talk 374 hides it again.
                if (strSelectItemName == "item30") {
                    AudioManager.instance._Play("button");
                    goZmBg.transform.FindChild("omamori").gameObject.SetActive(true);
                    ctrlTalk(370, true, true);
                    return;
                }
                AudioManager.instance._Play("button");
                ctrlTalk(359, true, true);
                break;
            case "Massya_Ohagi":
                ctrlGetItem(new string[] { "item9" });
                break;
            case "bg_massya_zmIwa":
                AudioManager.instance._Play("button");
                ctrlTalk(351, true, true);

                break;
            //わかれ道の蝋燭
            case "Massya_Rousoku":
                AudioManager.instance._Play("button");
                // Swaps item11, which Emakakejyo_Syokudai gives, for item13; goen later swaps
                // item13 for item12.
                if (strSelectItemName == "item11") {
                    listStrItem.Remove("item11");
                    Destroy(GameObject.Find("item11icon(Clone)"));
                    ctrlGetItem(new string[] { "item13" });
                } else {
                    ctrlTalk(118, true, true);
                }
                break;
            //エマ掛け所
            case "Emakakejyo_ZmEma":
                AudioManager.instance._Play("button");
                ctrlTalk(383, true, true);
                break;
            case "bg_emakakejyo_zmEmaHint":
                break;
            //おみくじ
            case "Emakakejyo_ZmOmikuji":
                setBgZm("bg_emakakejyo_zmOmikuji_tyuusen");
                break;
            case "bg_emakakejyo_zmOmikuji":
                AudioManager.instance._Play("button");
                string strChkCard1 = PlayerPrefs.GetString("GalleryCard1Flg");
                string strChkCard2 = PlayerPrefs.GetString("GalleryCard2Flg");
                // Reads index 3 of both gallery flag strings. For example, card 1 "…1", card 2
                // "…0" and bEndingComp true open talk 414; any other combination opens talk 403.
                if (strChkCard1.Substring(3, 1) == "1" && strChkCard2.Substring(3, 1) == "0" && bEndingComp) {
                    ctrlTalk(414, true, true);
                } else {
                    ctrlTalk(403, true, true);
                }
                break;
            //燭台
            case "Emakakejyo_Syokudai":
                ctrlGetItem(new string[] { "item11" });
                break;
            case "Emakakejyo_neji":
                break;
            case "Un_Me":
                break;
            case "Un_Hidarime":
                break;
            case "Un_Migime":
                break;
            //拝殿内
            case "ZmE":
                setBgZm("bg_haidennai_zme");
                break;
            case "bg_haidennai_zme":
                AudioManager.instance._Play("button");
                ctrlTalk(160, true, true);
                break;
            //高月穴
            case "ZmTakatuki":
                setBgZm("bg_haidennai_zmtakatuki");
                break;
            case "bg_haidennai_zmtakatuki":
                AudioManager.instance._Play("button");
                // The tap key is bg_haidennai_zmtakatuki, but the sprite name compared is the
                // numbered one. The first tap on sprite 1 swaps it to sprite 2 and sets bTakatuki2
                // without a talk; later taps fall through to talk 170.
                if (goZmBg.GetComponent<UISprite>().spriteName == "bg_haidennai_zmtakatuki1") {
                    bTakatuki2 = true;
                    goZmBg.GetComponent<UISprite>().spriteName = "bg_haidennai_zmtakatuki2";
                    break;
                }
                AudioManager.instance._Play("button");
                ctrlTalk(170, true, true);
                break;
            //たんす
            case "ZmTansu":
                setBgZm("bg_haidennai_zmtansu");
                break;
            case "TansuMigi":
                AudioManager.instance._Play("button");
                ctrlTalk(188, true, true);
                break;
            case "TansuHidari":
                AudioManager.instance._Play("button");
                ctrlTalk(180, true, true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The flag is set first, so setObjOpteBg9, setObjOpteBg10 and the kanban zoom see the new
    /// state even while this coroutine is still waiting. Input is blocked while yotumegami fades,
    /// and item16 is taken from the list and its icon destroyed.
    /// </summary>
    private IEnumerator scYogoreFuku() {
        bScYogoreFuku = true;
        AudioManager.instance._Play("kyu");
        GC_GameManager.goAllNotActive.SetActive(true);
        goZmBg.transform.FindChild("yotumegami").gameObject.GetComponent<TweenAlpha>().enabled = true;
        listStrItem.Remove("item16");
        Destroy(GameObject.Find("item16icon(Clone)"));

        yield return new WaitForSeconds(2f);

        // After two seconds the medama and yurai colliders appear, the dirt is removed from the
        // torii background, input is released, and talk 658 opens.
        goZmBg.transform.FindChild("medamaCol").gameObject.SetActive(true);
        goZmBg.transform.FindChild("yuraiCol").gameObject.SetActive(true);
        goZmBg.transform.FindChild("yotumegami").gameObject.SetActive(false);
        goBg.transform.FindChild("Torii_Yogore").gameObject.SetActive(false);
        GC_GameManager.goAllNotActive.SetActive(false);
        ctrlTalk(658, true, true);
    }

    /// <summary>
    /// Plays the bell sound and runs the tween of the chosen bell for two seconds. The right bell
    /// ignores taps while its tween is enabled; the left bell restarts from the beginning on every
    /// tap.
    /// </summary>
    private IEnumerator scStartSuzuGimik(string strSuzuName) {
        AudioManager.instance._Play("hontubo");
        // Both shared tween fields are reassigned at the start of every call, so each branch
        // fetches its component again after the wait before disabling it.
        twpTmp = goBg.transform.FindChild("SuzuMigi").gameObject.GetComponent<TweenPosition>();
        twpTmp2 = goBg.transform.FindChild("SuzuHidari").gameObject.GetComponent<TweenPosition>();

        //右鈴アニメーション
        if (strSuzuName == "migi") {
            if (twpTmp.enabled) {
                yield break;
            }
            twpTmp.ResetToBeginning();
            twpTmp.enabled = true;
            yield return new WaitForSeconds(2f);
            twpTmp = goBg.transform.FindChild("SuzuMigi").gameObject.GetComponent<TweenPosition>();
            twpTmp.enabled = false;
            //左鈴アニメーション
        } else if (strSuzuName == "hidari") {
            //reset
            twpTmp2.ResetToBeginning();
            //初回再生が取得できるように
            twpTmp2.enabled = false;
            // Turning the tween off and back on after ResetToBeginning makes it replay even when
            // it was already enabled.
            twpTmp2.enabled = true;
            yield return new WaitForSeconds(2f);
            twpTmp2 = goBg.transform.FindChild("SuzuHidari").gameObject.GetComponent<TweenPosition>();
            twpTmp2.enabled = false;
        }
        tmpNull();
        // The input block is cleared here; taps on the right bell that hit yield break end before
        // this line.
        GC_GameManager.goAllNotActive.SetActive(false);
    }

    //zm手水場のこま犬のかわり
    private void setTyouzuZmKomainu() {
        // Sets the zoomed guardian statues to the sprites matching setObjOpteBg7 and turns off
        // their colliders, so they cannot be tapped inside the zoom.
        goZmBg.transform.FindChild("KomainuZmMigi").GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_a2";
        goZmBg.transform.FindChild("KomainuZmHidari").GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_un4";
        goZmBg.transform.FindChild("KomainuZmMigi").GetComponent<BoxCollider>().enabled = false;
        goZmBg.transform.FindChild("KomainuZmHidari").GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Starts the water sound again and shows the zoomed water with the water3 sprite.
    /// </summary>
    private void setTyouzuZmWater() {
        AudioManager.instance._Play("water");
        goZmBg.transform.FindChild("ZmWater").gameObject.SetActive(true);
        goZmBg.transform.FindChild("ZmWater").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_water3";
    }

    /// <summary>
    /// Fallback talk for each character when the selected item is not accepted; other character
    /// numbers get no talk.
    /// </summary>
    private void setItemWrongTalk(string strCharaNum) {
        switch (strCharaNum) {
            case "03":
                ctrlTalk(760, true, true);
                break;
            case "40":
                ctrlTalk(743, true, true);
                break;
            case "06":
                ctrlTalk(770, true, true);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// The only item a character accepts here is item19 given to "03". It opens talk 713, removes
    /// item19 and its icon, and returns true so setCharaTap stops.
    /// </summary>
    private bool setItemToChara(string strCharaNum) {
        if (strCharaNum == "03" && strSelectItemName == "item19") {
            ctrlTalk(713, true, true);
            listStrItem.Remove("item19");
            Destroy(GameObject.Find("item19icon(Clone)"));
            return true;
        }
        return false;
    }

    //タップされたら制御、もともとここで会話メニュー作ってたけどmyMethで作ってください。
    protected override void setCharaTap(string[] strCharaNum) {
        //アイテム選択時
        if (bFileMenuOpen && (strSelectItemName == string.Empty || strSelectItemName == null)) {
            return;
        } else if (bFileMenuOpen && strSelectItemName != string.Empty) {
            AudioManager.instance._Play("button");
            if (setItemToChara(strCharaNum[0])) return;
        }

        // Reached only when setItemToChara returned false, because a null selection has already
        // returned above.
        if (bFileMenuOpen && strSelectItemName != string.Empty) {
            setItemWrongTalk(strCharaNum[0]);
            bItemWrongTalking = true;
            strTalkingChara = strCharaNum[0].ToString();
            return;
        } else if (bCharaStandBg && bItemWrongTalking) {
            setCharaAllProcess(strCharaNum[0]);
            bItemWrongTalking = false;
            bDestroyZmItemTalking = false;
            return;
        }

        AudioManager.instance._Play("button");
        //トークメニュー作成
        setBottomObj("Common/TalkMenu", ref goTalkMenu);

        GC_GameManager.goMask.SetActive(true);
        GC_GameManager.goMask.GetComponent<UISprite>().depth = 83;

        // If another character was already talking on a standing background, the standing picture
        // is replaced with the tapped character.
        if (bCharaStandBg && bTalkingChara) {
            resetStandChara();
            setStandChara(strCharaNum[0].ToString());
        }
        bTalkingChara = true;

        GC_GameManager.goFooter.SetActive(false);

        // makeQuestion must run before setChkOn, because it assigns goTmp, goTmp2 and goTmp3,
        // which setChkOn reads.
        makeQuestion(strCharaNum[0]);
        setChkOn(strCharaNum[0]);
        strTalkingChara = strCharaNum[0].ToString();
    }

    /// <summary>
    /// Closing the zoom of item16 opens talk 278. The Reset button of whichever footer menu was in
    /// use is then rebound to closeFooterMenu with that menu's name and "SoundOn".
    /// </summary>
    protected override void destroyZmItemTalkOpt(string[] strArrArgs) {
        switch (strArrArgs[0].ToString()) {
            case "item16":
                ctrlTalk(278, true, true);
                break;
            default:
                break;
        }

        if (bSearchModeTalking) {
            goTmp2 = GC_GameManager.goSearchMenu.transform.FindChild("Reset").gameObject;
            MyLib.MyMethod.setBm(ref goTmp2, "closeFooterMenu", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "Search", "SoundOn" }, false);
        } else if (bFileModeTalking) {
            goTmp2 = GC_GameManager.goFileMenu.transform.FindChild("Reset").gameObject;
            MyLib.MyMethod.setBm(ref goTmp2, "closeFooterMenu", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "File", "SoundOn" }, false);
        }
    }

    /// <summary>
    /// strArrArgs is [topic index, character number], as bound in makeQuestion. The menu is
    /// destroyed and the footer restored before the matching talk opens, and each handled choice
    /// marks its topic in that character's status string through setStatusChage.
    /// </summary>
    protected override void setTalkMenuSelect(string[] strArrArgs) {
        AudioManager.instance._Play("button");
        Destroy(goTalkMenu);
        goTalkMenu = null;
        GC_GameManager.goFooter.SetActive(true);
        switch (strArrArgs[0].ToString()) {
            case "1":
                if (strArrArgs[1].ToString() == "40") {
                    ctrlTalk(481, true, true);
                    strImigoTalkStatus = setStatusChage(strImigoTalkStatus, 1);
                } else if (strArrArgs[1].ToString() == "03") {
                    ctrlTalk(613, true, true);
                    strTagataTalkStatus = setStatusChage(strTagataTalkStatus, 1);
                } else if (strArrArgs[1].ToString() == "06") {
                    ctrlTalk(642, true, true);
                    strKuroSiroTalkStatus = setStatusChage(strKuroSiroTalkStatus, 1);
                }
                break;
            case "2":
                if (strArrArgs[1].ToString() == "40") {
                    ctrlTalk(502, true, true);
                    strImigoTalkStatus = setStatusChage(strImigoTalkStatus, 2);
                } else if (strArrArgs[1].ToString() == "03") {
                    ctrlTalk(627, true, true);
                    strTagataTalkStatus = setStatusChage(strTagataTalkStatus, 2);
                }
                break;
            case "3":
                if (strArrArgs[1].ToString() == "40") {
                    // For character "40", topic 3 checks the saved soredemoSiritai flag first,
                    // then bDousiteKikuno. Neither of those paths updates the status string; only
                    // the talk 535 path marks topic 3.
                    if (GC_GameManager.bStg7SoredemoSiritai) {
                        ctrlTalk(832, true, true);
                        break;
                    }

                    if (bDousiteKikuno) {
                        ctrlTalk(783, true, true);
                        break;
                    }

                    ctrlTalk(535, true, true);
                    strImigoTalkStatus = setStatusChage(strImigoTalkStatus, 3);
                } else if (strArrArgs[1].ToString() == "03") {
                    ctrlTalk(467, true, true);
                    strTagataTalkStatus = setStatusChage(strTagataTalkStatus, 3);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns the water loop to the 0.2 volume used outside the Tyouzubati zoom.
    /// </summary>
    protected override void resetBgZmOpt() {
        setWaterVolume(0.2f);
    }

    //てんめいの質問と回答で全体の制御を決める
    private IEnumerator setQuestionAns(string[] strArrArgs) {
        AudioManager.instance._Play("button");
        goQuestionMenu.transform.FindChild("Ans" + strArrArgs[0].ToString()).gameObject.GetComponent<TweenColor>().enabled = true;
        GC_GameManager.goAllNotActive.SetActive(true);
        yield return new WaitForSeconds(1f);
        GC_GameManager.goAllNotActive.SetActive(false);

        //オブジェクト削除
        Destroy(goQuestionMenu);
        goQuestionMenu = null;

        //吹き出し削除
        GC_GameManager.C_TalkObj.goParrent.SetActive(false);

        // The branch depends on the text on the full label, not on a talk number. Only one label
        // text is handled, and only answers "3" and "4" change anything.
        switch (GC_GameManager.uilFullLabel.text) {
            case "それって……":
                //それって……
                if (strArrArgs[0].ToString() == "3") {
                    ctrlTalk(562, true, true);
                    bDousiteKikuno = true;
                } else if (strArrArgs[0].ToString() == "4") {
                    ctrlTalk(593, true, true);
                    // Saving this to PlayerPrefs as well as setting bStg7SoredemoSiritai makes
                    // topic 3 of character "40" open talk 832 from then on.
                    PlayerPrefs.SetString("soredemoSiritai", "1");
                    GC_GameManager.bStg7SoredemoSiritai = true;
                }
                break;
            default:
                break;
        }
    }

    //しつもんつくるぅぅぅ
    private void makeQuestion(string strCharaName) {
        switch (strCharaName) {
            case "40":
                //チャットマークチェック
                chkComment("40");
                goTmp = goTalkMenu.transform.FindChild("Talk1").gameObject;
                goTmp2 = goTalkMenu.transform.FindChild("Talk2").gameObject;
                goTmp3 = goTalkMenu.transform.FindChild("Talk3").gameObject;
                goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
                goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);
                goTalkMenu.transform.FindChild("Talk3").gameObject.SetActive(true);

                goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "「触れてはいけない」について";
                goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "邪魔とは";
                goTmp3.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "育ての親";
                MyMethod.setBm(ref goTmp, "setTalkMenuSelect", MyDT.EnumBtnTarget.SceneManager, new string[] { "1", strCharaName }, false);
                MyMethod.setBm(ref goTmp2, "setTalkMenuSelect", MyDT.EnumBtnTarget.SceneManager, new string[] { "2", strCharaName }, false);
                MyMethod.setBm(ref goTmp3, "setTalkMenuSelect", MyDT.EnumBtnTarget.SceneManager, new string[] { "3", strCharaName }, false);
                break;
            case "03":
                //チャットマークチェック
                chkComment("03");
                goTmp = goTalkMenu.transform.FindChild("Talk1").gameObject;
                goTmp2 = goTalkMenu.transform.FindChild("Talk2").gameObject;
                goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
                goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);

                goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "クロとシロについて";
                goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "夏越大祓とは";
                MyMethod.setBm(ref goTmp, "setTalkMenuSelect", MyDT.EnumBtnTarget.SceneManager, new string[] { "1", strCharaName }, false);
                MyMethod.setBm(ref goTmp2, "setTalkMenuSelect", MyDT.EnumBtnTarget.SceneManager, new string[] { "2", strCharaName }, false);
                break;
            case "06":
                //チャットマークチェック
                chkComment("06");
                goTmp = goTalkMenu.transform.FindChild("Talk1").gameObject;
                goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
                goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(false);

                goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "思い出せないとは";
                MyMethod.setBm(ref goTmp, "setTalkMenuSelect", MyDT.EnumBtnTarget.SceneManager, new string[] { "1", strCharaName }, false);
                break;
            default:
                break;
        }
    }



    /// <summary>
    /// Shows a check mark on each topic button whose position in the status string is '1'; for
    /// example, "1010" for "40" checks topics 1 and 3. The strings must be long enough for the
    /// positions read.
    /// </summary>
    private void setChkOn(string strCharaName) {
        switch (strCharaName) {
            case "40":
                if (strImigoTalkStatus.Substring(0, 1) == "1") goTmp.transform.FindChild("chk").gameObject.SetActive(true);
                if (strImigoTalkStatus.Substring(1, 1) == "1") goTmp2.transform.FindChild("chk").gameObject.SetActive(true);
                if (strImigoTalkStatus.Substring(2, 1) == "1") goTmp3.transform.FindChild("chk").gameObject.SetActive(true);
                break;
            case "03":
                if (strTagataTalkStatus.Substring(0, 1) == "1") goTmp.transform.FindChild("chk").gameObject.SetActive(true);
                if (strTagataTalkStatus.Substring(1, 1) == "1") goTmp2.transform.FindChild("chk").gameObject.SetActive(true);
                break;
            case "06":
                if (strKuroSiroTalkStatus.Substring(0, 1) == "1") goTmp.transform.FindChild("chk").gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// The analytics event is sent and the sound played before any check, so they happen even when
    /// both card variants are already owned. The event parameter uses the card name as key and the
    /// variant as value.
    /// </summary>
    protected override void ctrlGetCard(string[] strTargetCardItem) {
        string eventName = "Gallery_GetCard_Relese";
        Dictionary<string, object> eventParam = new Dictionary<string, object>();
        eventParam.Add(strTargetCardItem[0], strTargetCardItem[1]);
        Analytics.CustomEvent(eventName, eventParam);

        AudioManager.instance._Play("start");
        switch (strTargetCardItem[0]) {
            case "card_kuro":
                if (bCardItem4 && bCard2Item4) return;
                setMiddleObj("Card/card_kuro", ref goCardItem);
                PlayerPrefs.SetString("GalleryNew", "1");
                // Variant "1" sets bCardItem4, updates GalleryCard1Flg at position 3, and hides
                // the CardKuro1 object that setObjOpteBg3 shows. Variant "2" sets bCard2Item4,
                // shows the frame-2 icon and updates GalleryCard2Flg.
                if (strTargetCardItem[1] == "1") {
                    bCardItem4 = true;
                    upDateStringPrefs("GalleryCard1Flg", 3, 9);
                    ctrlTalk(867, true, true);
                    //bg変更
                    goBg.transform.FindChild("CardKuro1").gameObject.SetActive(false);
                } else if (strTargetCardItem[1] == "2") {
                    bCard2Item4 = true;
                    goCardItem.transform.FindChild("number").gameObject.GetComponent<UISprite>().spriteName = "gyallery_icon_flame_2";
                    upDateStringPrefs("GalleryCard2Flg", 3, 9);
                    ctrlTalk(870, true, true);
                }

                // Closes the overlay if it is open, so the card shows above other layers.
                if (GC_GameManager.goOverRay.activeSelf) {
                    GC_GameManager.goOverRay.SetActive(false);
                }
                break;
            default:
                break;
        }
    }
    protected override void chkEvent() {
        // Removes the card object created in ctrlGetCard. The field is set to null so later calls
        // do nothing.
        if (goCardItem != null) {
            //黒・赤除去
            Destroy(goCardItem);
            goCardItem = null;
        }
    }
}
