/*
 * Runs one chapter scene of a point-and-click game on top of StgBase. StartStg prepares the items,
 * the places the player can move to, the audio and the opening talk. After that, the base class
 * calls the overridden hooks here as the player changes backgrounds, taps scenery or characters,
 * picks talk topics and finishes talks. Scenery taps go through setBgCollider, which either zooms
 * in or starts a numbered talk, and several puzzles keep their progress in fields here: a vine cut
 * that unlocks a seven-step bell sequence, a three-dial lock that reveals a dagger, and a hidden
 * tap counter for a gallery card. Character talks flow from setCharaTap to makeQuestion and
 * setChkOn, then to setTalkMenuSelect, with per-character status strings deciding which options
 * are ticked and whether the comment marker shows. Most timed effects are coroutines started by
 * their name as a string, so renaming one of those methods silently stops its StartCoroutine call
 * from finding it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 黒白と不思議な神社 08話
/// </summary>
public class Stg8 : StgBase
{
    // イマイゴ君の会話ステータス
    string bImigoTalkStatus;

    // イマイゴ君の目ギミック
    bool bEyeGimik;

    // おじいちゃんの初回会話
    bool bFirstTalk;

    // おじいちゃんのハンドブック回答後会話
    bool bHandBookAns;

    // 鳥居の草刈ギミック終了
    bool bScTroiKusaGimik;

    // 鈴ギミック答え
    public string strSuzuGimikAns;

    // 鈴ギミック処理中
    bool bSuzuGimikProcessing;

    // カード「白」2枚目取得用カウント
    int iForCard2Counter;

    /// <summary>
    /// 使用アセット
    /// </summary>
    protected override void AwakeStg() { }

    /// <summary>
    /// ゲーム開始時の初期化
    /// </summary>
    protected override void StartStg()
    {
        // Background 3 is the first one shown, and the setObjBaseBg3 and setObjOpteBg3 calls below
        // build it, so this index and those calls have to change together.
        iNowBg = 3;

        // Item30 is in the inventory from the start; the Massya_kubomi tap in setBgCollider checks
        // for this exact item name to show the omamori and start talk 323.
        listStrItem.Add("item30");

        // 背景初期化
        setObjBaseBg3();
        // setObjOpteBg3 is overridden empty in this scene, so only the base version of background
        // 3 is built here.
        setObjOpteBg3();

        // ボタンの色をグレーにしておく（落ち着いてから色戻す）
        setButtonColorGray();

        // 移動可能場所リストに追加
        listGoMovePossiblePlace.AddRange(new GameObject[] {
            GC_GameManager.goTorii,
            GC_GameManager.goTyouzusya,
            GC_GameManager.goSandou,
            GC_GameManager.goRoumon,
            GC_GameManager.goEmakakesyo,
            GC_GameManager.goHaidenmae,
            GC_GameManager.goMassya,
            GC_GameManager.goHaidennai,
            GC_GameManager.goHondenmae
        });

        // 各効果音をプリセット
        AudioManager.instance._SetData("huan", enumSoundType.BGM, false, 0.8f, true);
        // The BGM presets pass a fifth true argument that the SE presets below leave out; every
        // name has to be registered here before any _Play call uses it.
        AudioManager.instance._SetData("no", enumSoundType.BGM, false, 1.0f, true);
        AudioManager.instance._SetData("kowai", enumSoundType.BGM, false, 1.0f, true);
        AudioManager.instance._SetData("tansaku", enumSoundType.BGM, false, 1.0f, true);
        AudioManager.instance._SetData("youki", enumSoundType.BGM, false, 1.0f, true);

        // Sound effects are registered at full volume; only the huan BGM above is preset lower, at
        // 0.8.
        AudioManager.instance._SetData("kaisou", enumSoundType.SE, false, 1.0f);
        AudioManager.instance._SetData("pikon", enumSoundType.SE, false, 1.0f);
        AudioManager.instance._SetData("start", enumSoundType.SE, false, 1.0f);
        AudioManager.instance._SetData("heart", enumSoundType.SE, false, 1.0f);
        AudioManager.instance._SetData("dash", enumSoundType.SE, false, 1.0f);
        AudioManager.instance._SetData("bashi", enumSoundType.SE, false, 1.0f);
        AudioManager.instance._SetData("walk", enumSoundType.SE, false, 1.0f);
        AudioManager.instance._SetData("pera", enumSoundType.SE, false, 1.0f);
        AudioManager.instance._SetData("don", enumSoundType.SE, false, 1.0f);
        AudioManager.instance._SetData("hontubo", enumSoundType.SE, false, 1.0f);
        AudioManager.instance._SetData("doorclose", enumSoundType.SE, false, 1.0f);
        AudioManager.instance._SetData("safebutton", enumSoundType.SE, false, 1.0f);
        AudioManager.instance._SetData("keyopen", enumSoundType.SE, false, 1.0f);
        AudioManager.instance._SetData("match", enumSoundType.SE, false, 1.0f);
        AudioManager.instance._SetData("gako", enumSoundType.SE, false, 1.0f);
        AudioManager.instance._SetData("hontubo", enumSoundType.SE, false, 1.0f);
        AudioManager.instance._SetData("zaku", enumSoundType.SE, false, 1.0f);
        AudioManager.instance._SetData("katan", enumSoundType.SE, false, 1.0f);

        // ゲーム開始時のBGM
        AudioManager.instance._Play("tansaku");
        // Keeps strBeforBGMName equal to the track started just above, so the stored name and the
        // playing BGM agree from the first frame.
        strBeforBGMName = "tansaku";

        // CSVべた書き
        setCsvData();

        // 初期会話
        StartCoroutine("scFirstAction");
    }

    /// <summary>
    /// 「鳥居」背景初期化
    /// </summary>
    protected override void setObjOpteBg3()
    {
    }

    /// <summary>
    /// 「番人屋敷前」背景初期化
    /// </summary>
    protected override void setObjOpteBg4()
    {
        // Shows the two bell objects whose taps reach the SuzuMigi and SuzuHidari cases in
        // setBgCollider.
        goBg.transform.FindChild("SuzuMigi").gameObject.SetActive(true);
        goBg.transform.FindChild("SuzuHidari").gameObject.SetActive(true);

        // 店主を表示させる
        setCharaAllProcess("03");
        // Index 4 of the saved GalleryCard1Flg string is read as the white card flag; with a
        // completed ending and that flag at "1", the "03-2" talk set is used instead of "03".
        // Substring throws if the saved string is shorter than five characters.
        string strGalleryCard1Flg = PlayerPrefs.GetString("GalleryCard1Flg");
        if (strStandChara == "03" && bEndingComp == true && strGalleryCard1Flg.Substring(4, 1) == "1")
        {
            chkComment("03-2");
        }
        else
        {
            chkComment("03");
        }
        // Both parts of this test are never false together, so entering this background always
        // clears the bell sequence, and a new attempt starts from an empty string.
        if (strSuzuGimikAns != null || strSuzuGimikAns != string.Empty)
        {
            strSuzuGimikAns = string.Empty;
        }
    }

    /// <summary>
    /// 「彦一」背景初期化
    /// </summary>
    protected override void setObjOpteBg5()
    {
        // Hides Syokudai each time this background is built.
        goBg.transform.FindChild("Syokudai").gameObject.SetActive(false);
    }

    /// <summary>
    /// 「控室」背景初期化
    /// </summary>
    protected override void setObjOpteBg6()
    {
        // Rousoku and Ohagi are hidden on every build of this background, before the card check
        // below.
        goBg.transform.FindChild("Rousoku").gameObject.SetActive(false);
        goBg.transform.FindChild("Ohagi").gameObject.SetActive(false);

        string strGalleryCard1Flg = PlayerPrefs.GetString("GalleryCard1Flg");
        // The first white card is placed only while it has not been picked up in this play
        // (bCardItem5) and the saved flag at index 4 is still "0"; ctrlGetCard hides it again when
        // it is taken.
        if (bCardItem5 == false && strGalleryCard1Flg.Substring(4, 1) == "0")
        {
            goBg.transform.FindChild("CardShiro1").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 「彦一」背景初期化
    /// </summary>
    protected override void setObjOpteBg7()
    {
        // Starts the water loop quietly at 0.2; tapping Tyouzubati raises it to 0.7, and
        // resetBgZmOpt brings it back to 0.2 when the zoom is left.
        AudioManager.instance._Play("water");
        AudioManager.instance.chageVolume("water", 0.2f);
        goBg.transform.FindChild("Hisyaku1").gameObject.SetActive(false);
        goBg.transform.FindChild("Water").gameObject.SetActive(true);
        // Swaps both Tyouzuya komainu sprites to their alternate frames; setTyouzuZmKomainu sets
        // the matching frames inside the zoomed view.
        goBg.transform.FindChild("TyouzuyaKomainuMigi").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_a2";
        goBg.transform.FindChild("TyouzuyaKomainuHidari").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_un4";
    }

    /// <summary>
    /// 「番人屋敷玄関」背景初期化
    /// </summary>
    protected override void setObjOpteBg8()
    {
        // Hisyaku2 and Match are hidden while both Un eye objects are shown on every build.
        goBg.transform.FindChild("Hisyaku2").gameObject.SetActive(false);
        goBg.transform.FindChild("Match").gameObject.SetActive(false);
        goBg.transform.FindChild("Un_hidarime").gameObject.SetActive(true);
        goBg.transform.FindChild("Un_migime").gameObject.SetActive(true);

        // 子镋を表示させる
        setCharaAllProcess("06");
        chkComment("06");
    }

    /// <summary>
    /// 「番人屋敷内」背景初期化
    /// </summary>
    protected override void setObjOpteBg9()
    {
        // Hides the memo and gate sprites and enables Roumon_MonCol, the object whose tap starts
        // talk 242 in setBgCollider.
        goBg.transform.FindChild("Roumon_Memo").gameObject.SetActive(false);
        goBg.transform.FindChild("Roumon_Mon").gameObject.SetActive(false);
        goBg.transform.FindChild("TourouMigi").gameObject.SetActive(true);
        goBg.transform.FindChild("TourouHidari").gameObject.SetActive(true);
        goBg.transform.FindChild("Roumon_MonCol").gameObject.SetActive(true);
    }

    /// <summary>
    /// 「本殿前」背景初期化
    /// </summary>
    protected override void setObjOpteBg10()
    {
        // After the vine puzzle has run, the cut-vine sprite is set again here, so that state
        // survives each rebuild of this background.
        if (bScTroiKusaGimik == true)
        {
            goBg.transform.FindChild("Turu").gameObject.GetComponent<UISprite>().spriteName = "bg_torii_turu2";
        }

        goBg.transform.FindChild("Torii_Yogore").gameObject.SetActive(false);

        // 門前の娘を表示させる
        setCharaAllProcess("40");
        // The marker for "40" hides only once strImigoTalkStatus reads "1110".
        chkComment("40");
    }

    /// <summary>
    /// 琴里の会話ステータスチェック
    /// </summary>
    /// <param name="strTargetCharaNum"></param>
    protected override void chkComment(string strTargetCharaNum)
    {
        // Each case hides the comment marker when the character's status string matches a finished
        // state and shows it otherwise. The status strings hold a "0" or "1" per topic position,
        // as setChkOn reads them. For example, "40" with "1110" (all three topics heard) hides the
        // marker, while "1010" shows it.
        switch (strTargetCharaNum)
        {
            case "40":
                if (strImigoTalkStatus == "1110")
                {
                    GC_GameManager.goComment.SetActive(false);
                }
                else
                {
                    GC_GameManager.goComment.SetActive(true);
                }
                break;
            case "03":
                // For "03" the marker hides at "1100" only while the handbook answer is still
                // missing, and at "1110" in any case.
                if (strTagataTalkStatus == "1100" && bHandBookAns == false)
                {
                    GC_GameManager.goComment.SetActive(false);
                }
                else if (strTagataTalkStatus == "1110")
                {
                    GC_GameManager.goComment.SetActive(false);
                }
                else
                {
                    GC_GameManager.goComment.SetActive(true);
                }                
                break;
            case "06":
                // "06" has two topics, so "1100" means both have been heard.
                if (strKuroSiroTalkStatus == "1100")
                {
                    GC_GameManager.goComment.SetActive(false);
                }
                else
                {
                    GC_GameManager.goComment.SetActive(true);
                }
                break;
            case "03-2":
                // The "03-2" variant reads the same strTagataTalkStatus but expects one more "1",
                // because its menu has an extra first topic; it hides at "1110" before the
                // handbook answer and at "1111" in any case.
                if (strTagataTalkStatus == "1110" && bHandBookAns == false)
                {
                    GC_GameManager.goComment.SetActive(false);
                }
                else if (strTagataTalkStatus == "1111")
                {
                    GC_GameManager.goComment.SetActive(false);
                }
                else
                {
                    GC_GameManager.goComment.SetActive(true);
                }
                break;
            default: break;
        }
    }

    /// <summary>
    /// 遷移会話用コルーチン
    /// </summary>
    /// <param name="iTalkNo"></param>
    /// <param name="fInterVal"></param>
    /// <returns></returns>
    IEnumerator scJikansaTalk(int iTalkNo, float fInterVal)
    {
        // Grays the buttons before the wait, so they stay gray for the whole fInterVal seconds
        // until talk iTalkNo opens.
        setButtonColorGray();
        yield return new WaitForSeconds(fInterVal);
        ctrlTalk(iTalkNo, true);
    }

    /// <summary>
    /// 初期アクション
    /// </summary>
    /// <returns></returns>
    IEnumerator scFirstAction()
    {
        // The opening talk starts four seconds after StartStg, with the buttons still gray from
        // StartStg.
        yield return new WaitForSeconds(4);
        ctrlTalk(1, true);
    }

    /// <summary>
    /// ゲーム初期会話
    /// </summary>
    public IEnumerator scStartStg()
    {
        // ゲーム開始ボタン
        AudioManager.instance._Play("button");

        // フェードイン・アウト処理
        setBottomObj("Common/FadeInOut4");
        // The first wait covers the FadeInOut4 object before the tap layer is raised to depth 100
        // and background 2 is built; the second wait gives the new background time to show before
        // talk 1.
        yield return new WaitForSeconds(4.0f);
        GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;

        setObjBaseBg2();
        setObjOpteBg2();
        // Tints haikei1 with a fixed colour; alpha 255 keeps it fully opaque.
        goBg.transform.FindChild("haikei1").gameObject.GetComponent<UISprite>().color = new Color32(253, 177, 177, 255);
        // The black-screen text is cleared after background 2 is in place and before the second
        // wait.
        resetBlackScreenText();
        yield return new WaitForSeconds(4.0f);
        ctrlTalk(1, true);
    }

    /// <summary>
    /// 会話終了後の分岐処理
    /// </summary>
    /// <param name="strArrArg"></param>
    protected override void setEndTalkOption(string[] strArrArg)
    {
        // フェードイン - フェードアウト 移動処理
        StartCoroutine("scAutoFadeMoveTalk", strArrArg);

        // 終わった後の次会話
        switch (strArrArg[0].ToString())
        {
            // おみくじ会話 
            case "327":
                // Hides the omamori object that the Massya_kubomi tap shows when item30 is used.
                goZmBg.transform.FindChild("omamori").gameObject.SetActive(false);
                break;
            case "648":
                // The end of talk 648 starts scGoToResult by name, in parallel with the fade
                // coroutine started above.
                StartCoroutine("scGoToResult");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// おみくじ抽選
    /// </summary>
    /// <returns></returns>
    IEnumerator scStartOmikuji()
    {
        // ボタンのアラーを無効にし色をグレーに戻す
        setButtonColorGray();
        // Turns on the input-blocking object for the draw; this coroutine does not turn it off
        // again.
        GC_GameManager.goAllNotActive.SetActive(true);

        // Tween処理
        MyLib.MyMethod.setTweenPTag("TargetTwp");
        // Runs the TargetTwp tweens for two seconds and stops them before the draw; the 10 is
        // passed to scLotteryGimmikOmikuji as its single argument.
        yield return new WaitForSeconds(2.0f);

        // Tween処理終了
        MyLib.MyMethod.stopTweenPTag("TargetTwp");

        // おみくじ抽選開始
        StartCoroutine("scLotteryGimmikOmikuji", 10);
    }

    /// <summary>
    /// BG関係のボタン反映
    /// </summary>
    /// <param name="strArrArgs"></param>
    protected override void setBgCollider(string[] strArrArgs)
    {
        // Scenery taps act only while the search menu is open. Most cases come in pairs: a tap on
        // an object name calls setBgZm with a zoom sprite name, and the case named after that zoom
        // sprite handles taps on the zoomed view, usually by starting a talk.
        if (bSearchMenuOpen == false) { return; }

        switch (strArrArgs[0].ToString())
        {
            // 鳥居上
            case "Toriiue":
                AudioManager.instance._Play("button");
                ctrlTalk(139, true);
                break;

            // 鳥居ズーム左
            case "ZmHidariHasira":
                // The left pillar zoom has no extra objects to set; its tapped view leads to talk
                // 163.
                setBgZm("bg_torii_zmhashira_hidari");
                break;

            // 鳥居ズーム左終
            case "bg_torii_zmhashira_hidari":
                AudioManager.instance._Play("button");
                ctrlTalk(163, true);
                break;

            // 鳥居ズーム右
            case "ZmMigiHasira":
                setBgZm("bg_torii_zmhashira_migi");
                // After the vine cut, the tuta overlay in the pillar zoom is hidden, so the pillar
                // appears uncovered.
                if (bScTroiKusaGimik == true)
                {
                    goZmBg.transform.FindChild("tuta").gameObject.SetActive(false);
                }
                break;

            // 鳥居ズーム右終
            case "bg_torii_zmhashira_migi":
                // The order of the tests matters. Once the vines are cut, the pillar always gives
                // talk 619. Before that, holding item17 starts the cut, and any other tap gives
                // talk 155. For example, the first tap with item17 selected runs scTroiKusaGimik,
                // which sets bScTroiKusaGimik, and the next tap goes straight to 619.
                if (bScTroiKusaGimik == true)
                {
                    ctrlTalk(619, true);
                   break;
                }
                else if (strSelectItemName == "item17")
                {
                    StartCoroutine("scTroiKusaGimik");
                    break;
                }
                AudioManager.instance._Play("button");
                ctrlTalk(155, true);
                break;

            // 鳥居ズーム柱
            case "ZmKanban":
                setBgZm("bg_torii_zmkanban");
                // Opening the signboard zoom enables medamaCol and yuraiCol and hides yotumegami,
                // the same state that scYogoreFuku leaves behind.
                goZmBg.transform.FindChild("medamaCol").gameObject.SetActive(true);
                goZmBg.transform.FindChild("yuraiCol").gameObject.SetActive(true);
                goZmBg.transform.FindChild("yotumegami").gameObject.SetActive(false);
                break;

            // 鳥居ズーム柱終
            case "bg_torii_zmkanban":
                AudioManager.instance._Play("button");
                ctrlTalk(229, true);
                break;

            // 台座
            case "Singaku":
                AudioManager.instance._Play("button");
                ctrlTalk(147, true);
                break;

            // 由来書き
            case "yuraiCol":
                AudioManager.instance._Play("button");
                ctrlTalk(179, true);
                break;

            // 案内図
            case "annaizuCol":
                AudioManager.instance._Play("button");
                ctrlTalk(191, true);
                break;

            // 狛犬左
            case "KomainuHidari":
                // The Un zoom hides the upper memo and shows both eye objects each time it opens.
                setBgZm("bg_sandou_zmun");
                goZmBg.transform.FindChild("Un_memoue").gameObject.SetActive(false);
                goZmBg.transform.FindChild("Migime").gameObject.SetActive(true);
                goZmBg.transform.FindChild("Hidarime").gameObject.SetActive(true);
                break;

            // 狛犬右
            case "KomainuMigi":
                setBgZm("bg_sandou_zma");
                goZmBg.transform.FindChild("kuti").gameObject.SetActive(false);
                break;

            // 彦一マッチ
            case "Zma_match":
                // Zma_match hides Match on the main background, not on the zoom.
                goBg.transform.FindChild("Match").gameObject.SetActive(false);
                break;

            // 狛犬左終
            case "bg_sandou_zmun":
                AudioManager.instance._Play("button");
                ctrlTalk(233, true);
                break;

            // 狛犬右終
            case "bg_sandou_zma":
                AudioManager.instance._Play("button");
                ctrlTalk(225, true);
                break;

            // 無詳細
            case "Sahou":
                setBgZm("bg_tyouzuya_zmtukaikata");
                break;

            // 無詳細終
            case "bg_tyouzuya_zmtukaikata":
                AudioManager.instance._Play("button");
                ctrlTalk(216, true);
                break;

            // 彦一鏡くもり
            case "Tyouzubati":
                // 鏡が喋った後の鏡の処理
                if (AudioManager.instance.isPlaySound("water"))
                {
                    // 白音の音量調整
                    AudioManager.instance.chageVolume("water", 0.7f);
                }
                setBgZm("bg_tyouzuya_zmoke");
                setTyouzuZmWater();
                setTyouzuZmKomainu();
                // This zoom turns on the cancel button and sets bZmBgSelect itself, which no other
                // setBgZm case here does.
                GC_GameManager.goZmBgCancel.SetActive(true);
                GC_GameManager.bZmBgSelect = true;
                break;

            // 彦一終
            case "TyouzubatiZm":
                AudioManager.instance._Play("button");
                ctrlTalk(200, true);
                break;

            // おふだ
            case "Jyaguti":
                AudioManager.instance._Play("button");
                ctrlTalk(208, true);
                break;

            // 彫り物左
            case "TourouHidari":
                AudioManager.instance._Play("button");
                // Both carving taps lead to the same talk 250 and set their own object active.
                goBg.transform.FindChild("TourouHidari").gameObject.SetActive(true);
                ctrlTalk(250, true);
                break;

            // 彫り物右
            case "TourouMigi":
                AudioManager.instance._Play("button");
                goBg.transform.FindChild("TourouMigi").gameObject.SetActive(true);
                ctrlTalk(250, true);
                break;

            // 彫り物扉
            case "Roumon_kabe":
                AudioManager.instance._Play("button");
                ctrlTalk(258, true);
                break;

            // 門コライダー
            case "Roumon_MonCol":
                AudioManager.instance._Play("button");
                ctrlTalk(242, true);
                break;

            // 鈴右
            case "SuzuMigi":
                // Each right-bell tap runs the bell coroutine and also counts toward a hidden
                // reward. At the twentieth tap, the second white card is given only if card 1 is
                // saved as owned, card 2 is not, and an ending is complete. The counter goes back
                // to 0 at 20 whether or not the card is given. For example, taps 1 to 19 do
                // nothing extra, tap 20 checks and resets, and tap 40 checks again.
                StartCoroutine("scStartSuzuGimik", "migi");
                iForCard2Counter++;
                if (iForCard2Counter == 20)
                {
                    string strGalleryCard1Flg = PlayerPrefs.GetString("GalleryCard1Flg");
                    string strGalleryCard2Flg = PlayerPrefs.GetString("GalleryCard2Flg");
                    if (strGalleryCard1Flg.Substring(4, 1) == "1" && strGalleryCard2Flg.Substring(4, 1) == "0" && bEndingComp == true)
                    {
                        ctrlGetCard(new string[] { "card_siro", "2" });
                    }
                    iForCard2Counter = 0;
                }
                break;

            // 鈴左
            case "SuzuHidari":
                // Left-bell taps feed the bell sequence but do not touch the card counter.
                StartCoroutine("scStartSuzuGimik", "hidari");
                break;

            // 払い箱ズーム
            case "ZmSaisenBako":
                AudioManager.instance._Play("button");
                setBgZm("bg_haidenmae_zmsaisenbako");
                break;

            // 払い箱・箱下
            case "Hidenmae_saisenbakosita":
                AudioManager.instance._Play("button");
                ctrlTalk(287, true);
                break;

            // 五円
            case "goen":
                AudioManager.instance._Play("button");
                // Picking up goen gives item12 and takes item13 out of both listStrItem and the
                // inventory UI. The UI icon is found by Unity's "(Clone)" instance name, which
                // must match the name the icon was created with.
                ctrlGetItem(new string[] { "item12" });
                listStrItem.Remove("item13");
                Destroy(GameObject.Find("item13icon(Clone)"));
                break;

            // 払い箱・箱
            case "Haidenmae_saisenbako":
                AudioManager.instance._Play("button");
                ctrlTalk(275, true);
                break;

            // 末社鳥居
            case "Massya_Torii":
                AudioManager.instance._Play("button");
                ctrlTalk(296, true);
                break;

            // 末社岩
            case "Massya_Iwa":
                AudioManager.instance._Play("button");
                ctrlTalk(304, true);
                break;

            // 窪みズーム
            case "Massya_IwaKubomi":
                // The rock zoom is opened without a sound, unlike the tap that follows on
                // Massya_kubomi.
                setBgZm("bg_massya_zmIwa");
                break;

            // 窪み
            case "Massya_kubomi":
                // With item30 selected, the hollow shows the omamori and starts talk 323; the
                // break inside the if keeps talk 312 from also starting.
                if(strSelectItemName == "item30")
                {
                    AudioManager.instance._Play("button");
                    goZmBg.transform.FindChild("omamori").gameObject.SetActive(true);
                    ctrlTalk(323, true);
                    break;
                }
                AudioManager.instance._Play("button");
                ctrlTalk(312, true);
                break;

            // 窪みズーム終
            case "bg_massya_zmIwa":
                AudioManager.instance._Play("button");
                ctrlTalk(351, true);
                break;

            // 絵馬見るボタン
            case "Emakakejyo_ZmEma":
                AudioManager.instance._Play("button");
                ctrlTalk(336, true);
                break;

            // 絵馬ズーム
            case "Emakakejyo_ZmOmikuji":
                // The omikuji zoom opens on the tyuusen sprite, while the case that handles its
                // tap is named bg_emakakejyo_zmOmikuji.
                setBgZm("bg_emakakejyo_zmOmikuji_tyuusen");
                break;

            // 絵馬ズーム終
            case "bg_emakakejyo_zmOmikuji":
                AudioManager.instance._Play("button");
                ctrlTalk(345, true);
                break;

            // E
            case "ZmE":
                setBgZm("bg_haidennai_zme");
                break;

            // E終
            case "bg_haidennai_zme":
                AudioManager.instance._Play("button");
                ctrlTalk(52, true);
                break;

            // 鷹月
            case "ZmTakatuki":
                setBgZm("bg_haidennai_zmtakatuki");
                break;

            // 鷹月終
            case "bg_haidennai_zmtakatuki":
                AudioManager.instance._Play("button");
                // The takatuki zoom has two frames. A tap on frame 1 switches to frame 2, and only
                // a tap on frame 2 opens talk 61.
                if (goZmBg.GetComponent<UISprite>().spriteName == "bg_haidennai_zmtakatuki1")
                {
                    goZmBg.GetComponent<UISprite>().spriteName = "bg_haidennai_zmtakatuki2";
                    break;
                }
                else
                {
                    AudioManager.instance._Play("button");
                    ctrlTalk(61, true);
                }
                break;

            // ダイヤル
            case "ZmTansu":
                setBgZm("bg_haidennai_zmtansu");
                // Once the lock has opened, the three dial sprites are redrawn at 9, 5, 9, the
                // combination that setDaiyaruNum checks.
                if (bDaiyaruLockOpen == true)
                {
                    goZmBg.transform.FindChild("numberLeft1").GetComponent<UISprite>().spriteName = "number9";
                    goZmBg.transform.FindChild("numberLeft2").GetComponent<UISprite>().spriteName = "number5";
                    goZmBg.transform.FindChild("numberLeft3").GetComponent<UISprite>().spriteName = "number9";
                }
                break;

            // キャンドル
            case "Candle":
                break;

            // ローソク左
            case "TansuMigi":
                AudioManager.instance._Play("button");
                ctrlTalk(91, true);
                break;

            // ローソク右
            case "TansuHidari":
                // The drawer branches on two flags. If the lock is open and the dagger has not
                // been taken, the inner drawer and the dagger are shown. If the lock is open and
                // the dagger has been taken, only the drawer and the sound remain. If the lock is
                // closed, talk 76 starts.
                if (bDaiyaruLockOpen == true)
                {
                    goZmBg.transform.FindChild("TansuHidariNaka").gameObject.SetActive(true);
                }
                if (bDaiyaruLockOpen == true && bItem17Get == false)
                {
                    AudioManager.instance._Play("katan");
                    goZmBg.transform.FindChild("Tanken").gameObject.SetActive(true);
                    break;
                }
                else if (bDaiyaruLockOpen == true && bItem17Get == true)
                {
                    AudioManager.instance._Play("katan");
                    break;
                }
                else
                {
                    ctrlTalk(76, true);
                }
                break;

            // 短剣
            case "Tanken":
                // Taking the dagger gives item17, the item the right-pillar vine case checks for.
                ctrlGetItem(new string[] { "item17" });
                break;

            // 扉
            case "Tobira":
                AudioManager.instance._Play("button");
                ctrlTalk(100, true);
                break;

            // 本殿内関係の案内板、右側
            case "ZmSekizouMigi":
                setBgZm("bg_hondennai_zmSekizouMigi");
                break;

            case "bg_hondennai_zmSekizouMigi":
                AudioManager.instance._Play("button");
                ctrlTalk(112, true);
                break;

            // 本殿内関係の案内板、左側
            case "ZmSekizouHidari":
                setBgZm("bg_hondennai_zmSekizouHidari");
                break;

            case "bg_hondennai_zmSekizouHidari":
                AudioManager.instance._Play("button");
                ctrlTalk(125, true);
                break;

            default: break;
        }
    }

    /// <summary>
    /// 鳥居の草の間に短剣を入れて鳥居を見るギミック
    /// </summary>
    /// <returns></returns>
    IEnumerator scTroiKusaGimik()
    {
        // Sets bScTroiKusaGimik before any wait, so the puzzle counts as done even if the scene
        // changes during the two seconds. The same flag lets chkSuzuGimik start recording bell
        // taps. The main vine sprite changes at once, and the zoomed tuta sprite changes after one
        // second. This coroutine does not lift the input block it turns on.
        AudioManager.instance._Play("zaku");
        bScTroiKusaGimik = true;
        GC_GameManager.goAllNotActive.SetActive(true);
        goBg.transform.FindChild("Turu").gameObject.GetComponent<UISprite>().spriteName = "bg_torii_turu2";
        yield return new WaitForSeconds(1.0f);
        goZmBg.transform.FindChild("tuta").gameObject.GetComponent<UISprite>().spriteName = "bg_torii_zmhashira_migi_turu2";
        yield return new WaitForSeconds(1.0f);
        ctrlTalk(619, true);
    }

    /// <summary>
    /// 門前の輪を懸念にした時に鳩が来てまた戻すギミック
    /// </summary>
    /// <returns></returns>
    IEnumerator scYogoreFuku()
    {
        // Enabling TweenAlpha starts the yotumegami fade. Item16 is taken out of the list and its
        // icon is destroyed before the two-second wait. After the wait, the signboard colliders
        // come back, the dirt sprite is hidden, the input block is lifted and talk 658 starts.
        GC_GameManager.goAllNotActive.SetActive(true);
        goZmBg.transform.FindChild("yotumegami").gameObject.GetComponent<TweenAlpha>().enabled = true;
        listStrItem.Remove("item16");
        Destroy(GameObject.Find("item16icon(Clone)"));
        yield return new WaitForSeconds(2.0f);
        goZmBg.transform.FindChild("medamaCol").gameObject.SetActive(true);
        goZmBg.transform.FindChild("yuraiCol").gameObject.SetActive(true);
        goZmBg.transform.FindChild("yotumegami").gameObject.SetActive(false);
        goBg.transform.FindChild("Torii_Yogore").gameObject.SetActive(false);
        GC_GameManager.goAllNotActive.SetActive(false);
        ctrlTalk(658, true);
    }

    /// <summary>
    /// 鈴ギミック
    /// </summary>
    /// <param name="strSuzuName">鈴の種類指定</param>
    /// <returns></returns>
    IEnumerator scStartSuzuGimik(string strSuzuName)
    {
        // The bell sound and the answer check run before the tween guard below, so tapping a right
        // bell that is still swinging still adds a "1" to the sequence.
        AudioManager.instance._Play("hontubo");

        // 先に正解かチェック
        if (chkSuzuGimik(strSuzuName) == true)
        {
            // When chkSuzuGimik reports the full correct sequence, scSuzuGimikKiajyo has already
            // been started, so the swing is skipped.
            yield break;
        }

        twpTmp = goBg.transform.FindChild("SuzuMigi").gameObject.GetComponent<TweenPosition>();
        twpTmp2 = goBg.transform.FindChild("SuzuHidari").gameObject.GetComponent<TweenPosition>();

        if (strSuzuName == "migi")
        {
            // The right bell ignores a new swing while its tween is still enabled, which lasts the
            // two seconds until it is disabled below.
            if (twpTmp.enabled == true)
            {
                yield break;
            }

            twpTmp.ResetToBeginning();
            twpTmp.enabled = true;
            yield return new WaitForSeconds(2.0f);

            twpTmp = goBg.transform.FindChild("SuzuMigi").gameObject.GetComponent<TweenPosition>();
            twpTmp.enabled = false;
        }
        else if (strSuzuName == "hidari")
        {
            // The left bell has no such guard; disabling and re-enabling the tween restarts the
            // swing from the beginning on every tap.
            twpTmp2.ResetToBeginning();
            twpTmp2.enabled = false;
            twpTmp2.enabled = true;
            yield return new WaitForSeconds(2.0f);

            twpTmp2 = goBg.transform.FindChild("SuzuHidari").gameObject.GetComponent<TweenPosition>();
            twpTmp2.enabled = false;
        }

        // tmpNull runs and goAllNotActive is set inactive after either bell's two-second swing.
        tmpNull();
        GC_GameManager.goAllNotActive.SetActive(false);
    }

    /// <summary>
    /// 彦一ズーム時の前座狛犬反映
    /// </summary>
    void setTyouzuZmKomainu()
    {
        // Sets the zoomed komainu to the same frames that setObjOpteBg7 uses and turns off their
        // BoxColliders, so they receive no taps in this zoom.
        goZmBg.transform.FindChild("KomainuZmMigi").GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_a2";
        goZmBg.transform.FindChild("KomainuZmHidari").GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_un4";
        goZmBg.transform.FindChild("KomainuZmMigi").GetComponent<BoxCollider>().enabled = false;
        goZmBg.transform.FindChild("KomainuZmHidari").GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// 彦一ズーム時の鏡の水表示反映
    /// </summary>
    void setTyouzuZmWater()
    {
        AudioManager.instance._Play("water");
        goZmBg.transform.FindChild("ZmWater").gameObject.SetActive(true);
        // ZmWater is forced to its third frame each time the zoom opens.
        goZmBg.transform.FindChild("ZmWater").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_water3";

    }

    /// <summary>
    /// アイテムを取り出した状態でキャラクターをタップした時の共通会話処理
    /// </summary>
    /// <param name="strCharaNum">キャラクターナンバー</param>
    void setItemWrongTalk(string strCharaNum)
    {
        // Each character has one fixed reply for being shown an item; any other character number
        // gets no talk.
        switch (strCharaNum)
        {
            case "03":
                ctrlTalk(672, true);
                break;
            case "40":
                ctrlTalk(656, true);
                break;
            case "06":
                ctrlTalk(690, true);
                break;
            default: break;
        }
    }

    /// <summary>
    /// アイテムを選択して正しいキャラクターをクリックした際の処理
    /// </summary>
    /// <param name="strCharaNum">キャラクターナンバー</param>
    /// <returns>ヒットすればture</returns>
    bool setItemToChara(string strCharaNum)
    {
        // Returns false for every character, so setCharaTap always goes on to setItemWrongTalk
        // when an item is offered in this scene.
        return false;
    }

    /// <summary>
    /// キャラクタータップ時に各会話処理を呼び出す
    /// </summary>
    /// <param name="strCharaNum">キャラクターナンバー</param>
    protected override void setCharaTap(string[] strCharaNum)
    {
        // アイテムを持っているかチェック
        if (bFileMenuOpen == true)
        {
            // With the file menu open, a tap with no selected item is ignored.
            if (strSelectItemName == string.Empty || strSelectItemName == null)
            {
                return;
            }
        }
        // The empty and null cases have already returned, so reaching here with the file menu open
        // means an item is selected. bItemWrongTalking and strTalkingChara record the reply, so
        // the next tap restores the character.
        if (bFileMenuOpen == true && strSelectItemName != string.Empty)
        {
            AudioManager.instance._Play("button");
            if (setItemToChara(strCharaNum[0]) == true)
            {
                return;
            }
            setItemWrongTalk(strCharaNum[0]);
            bItemWrongTalking = true;
            strTalkingChara = strCharaNum[0].ToString();
            return;
        }
        else if (bCharaStandBg == true && bItemWrongTalking == true)
        {
            // After an item reply, the next tap on a standing character redraws it and clears both
            // flags instead of opening the talk menu.
            setCharaAllProcess(strCharaNum[0]);
            bItemWrongTalking = false;
            bDestroyZmItemTalking = false;
            return;
        }

        AudioManager.instance._Play("button");
        // Creates the talk menu at the bottom and raises the mask to depth 83; setTalkMenuSelect
        // later destroys goTalkMenu and clears the reference.
        setBottomObj("Common/TalkMenu", ref goTalkMenu);
        GC_GameManager.goMask.SetActive(true);
        GC_GameManager.goMask.GetComponent<UISprite>().depth = 83;

        // If a character is already standing and talking, the stand is reset to the tapped
        // character before its menu is built.
        if (bCharaStandBg == true && bTalkingChara == true)
        {
            // 別キャラをタップした時の対策
            resetStandChara();
            setStandChara(strCharaNum[0].ToString());
        }
        bTalkingChara = true;

        // The footer is hidden while the menu is open, and setTalkMenuSelect shows it again.
        GC_GameManager.goFooter.SetActive(false);

        switch (strCharaNum[0])
        {
            // 門前娘コメント
            case "40":
                makeQuestion("40");
                setChkOn("40");
                break;

            // 店主コメント
            case "03":
                // Picks the "03-2" menu under the same ending-and-card rule that setObjOpteBg4
                // uses for the comment marker.
                string strGalleryCard1Flg = PlayerPrefs.GetString("GalleryCard1Flg");
                if (bEndingComp == true && strGalleryCard1Flg.Substring(4, 1) == "1")
                {
                    makeQuestion("03-2");
                    setChkOn("03-2");
                }
                else
                {
                    makeQuestion("03");
                    setChkOn("03");
                }
                break;

            // 子镋コメント
            case "06":
                makeQuestion("06");
                setChkOn("06");
                break;

            default: break;
        }

        // Records the tapped character, even when its number matched no case.
        strTalkingChara = strCharaNum[0].ToString();
    }

    /// <summary>
    /// キャラクタータップ時の会話パターンを出力する
    /// </summary>
    /// <param name="strCharaName">キャラクター名を指定</param>
    void makeQuestion(string strCharaName)
    {
        // Each case fills the rows Talk1 to Talk4 and keeps them in goTmp to goTmp4 for setChkOn,
        // which therefore has to run after this method. Every row button is bound to
        // setTalkMenuSelect with {row number, character}, and those values arrive there as
        // strArrArgs.
        switch (strCharaName)
        {
            case "40":
                chkComment("40");
                goTmp = goTalkMenu.transform.FindChild("Talk1").gameObject;
                goTmp2 = goTalkMenu.transform.FindChild("Talk2").gameObject;
                goTmp3 = goTalkMenu.transform.FindChild("Talk3").gameObject;
                goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
                goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);
                goTalkMenu.transform.FindChild("Talk3").gameObject.SetActive(true);
                goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "クロとシロ";
                goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "神社に咲く彼岸花";
                goTmp3.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "水子供養";
                MyLib.MyMethod.setBm(ref goTmp, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "1", strCharaName });
                MyLib.MyMethod.setBm(ref goTmp2, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "2", strCharaName });
                MyLib.MyMethod.setBm(ref goTmp3, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "3", strCharaName });
                break;

            case "03":
                chkComment("03");
                goTmp = goTalkMenu.transform.FindChild("Talk1").gameObject;
                goTmp2 = goTalkMenu.transform.FindChild("Talk2").gameObject;
                goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
                goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);
                goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "手に持っている本について";
                goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "お参り";
                MyLib.MyMethod.setBm(ref goTmp, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "1", strCharaName });
                MyLib.MyMethod.setBm(ref goTmp2, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "2", strCharaName });
                // The extra topic appears only after the handbook answer (bHandBookAns): as the
                // third row for "03" and as the fourth row for "03-2".
                if (bHandBookAns == true)
                {
                    goTmp3 = goTalkMenu.transform.FindChild("Talk3").gameObject;
                    goTalkMenu.transform.FindChild("Talk3").gameObject.SetActive(true);
                    goTmp3.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "相良家について";
                    MyLib.MyMethod.setBm(ref goTmp3, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "3", strCharaName });
                }
                break;

            case "06":
                chkComment("06");
                goTmp = goTalkMenu.transform.FindChild("Talk1").gameObject;
                goTmp2 = goTalkMenu.transform.FindChild("Talk2").gameObject;
                goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
                goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);
                goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "本堂で";
                goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "お面について";
                MyLib.MyMethod.setBm(ref goTmp, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "1", strCharaName });
                MyLib.MyMethod.setBm(ref goTmp2, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "2", strCharaName });
                break;

            case "03-2":
                chkComment("03-2");
                goTmp = goTalkMenu.transform.FindChild("Talk1").gameObject;
                goTmp2 = goTalkMenu.transform.FindChild("Talk2").gameObject;
                goTmp3 = goTalkMenu.transform.FindChild("Talk3").gameObject;
                goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
                goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);
                goTalkMenu.transform.FindChild("Talk3").gameObject.SetActive(true);
                goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "クロシロのいたずら";
                goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "手に持っている本について";
                goTmp3.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "お参り";
                MyLib.MyMethod.setBm(ref goTmp, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "1", strCharaName });
                MyLib.MyMethod.setBm(ref goTmp2, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "2", strCharaName });
                MyLib.MyMethod.setBm(ref goTmp3, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "3", strCharaName });
                if (bHandBookAns == true)
                {
                    goTmp4 = goTalkMenu.transform.FindChild("Talk4").gameObject;
                    goTalkMenu.transform.FindChild("Talk4").gameObject.SetActive(true);
                    goTmp4.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "相良家について";
                    MyLib.MyMethod.setBm(ref goTmp4, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "4", strCharaName });                    
                }
                break;

            default: break;
        }
    }

    /// <summary>
    /// キャラクタータップ時の会話パターン番号にチェックを入れる
    /// </summary>
    /// <param name="strCharaName">キャラクター名を指定</param>
    void setChkOn(string strCharaName)
    {
        // Shows a tick on row n when position n−1 of the character's status string is "1". For
        // example, strImigoTalkStatus "1010" ticks Talk1 and Talk3. Each Substring call needs the
        // string to be long enough for its index.
        switch (strCharaName)
        {
            case "40":
                if (strImigoTalkStatus.Substring(0, 1) == "1")
                {
                    goTmp.transform.FindChild("chk").gameObject.SetActive(true);
                }
                if (strImigoTalkStatus.Substring(1, 1) == "1")
                {
                    goTmp2.transform.FindChild("chk").gameObject.SetActive(true);
                }
                if (strImigoTalkStatus.Substring(2, 1) == "1")
                {
                    goTmp3.transform.FindChild("chk").gameObject.SetActive(true);
                }
                break;

            case "03":
                if (strTagataTalkStatus.Substring(0, 1) == "1")
                {
                    goTmp.transform.FindChild("chk").gameObject.SetActive(true);
                }
                if (strTagataTalkStatus.Substring(1, 1) == "1")
                {
                    goTmp2.transform.FindChild("chk").gameObject.SetActive(true);
                }
                if (strTagataTalkStatus.Substring(2, 1) == "1")
                {
                    goTmp3.transform.FindChild("chk").gameObject.SetActive(true);
                }
                break;

            case "06":
                // "06" has only two rows, so only the first two status positions are read.
                if (strKuroSiroTalkStatus.Substring(0, 1) == "1")
                {
                    goTmp.transform.FindChild("chk").gameObject.SetActive(true);
                }
                if (strKuroSiroTalkStatus.Substring(1, 1) == "1")
                {
                    goTmp2.transform.FindChild("chk").gameObject.SetActive(true);
                }
                break;

            case "03-2":
                if (strTagataTalkStatus.Substring(0, 1) == "1")
                {
                    goTmp.transform.FindChild("chk").gameObject.SetActive(true);
                }
                if (strTagataTalkStatus.Substring(1, 1) == "1")
                {
                    goTmp2.transform.FindChild("chk").gameObject.SetActive(true);
                }
                if (strTagataTalkStatus.Substring(2, 1) == "1")
                {
                    goTmp3.transform.FindChild("chk").gameObject.SetActive(true);
                }
                if (strTagataTalkStatus.Substring(3, 1) == "1")
                {
                    goTmp4.transform.FindChild("chk").gameObject.SetActive(true);
                }
                break;

            default: break;
        }
    }

    /// <summary>
    /// ズーム終了時にアイテム絡みがあればそれぞれのアイテムで会話をする
    /// </summary>
    /// <param name="strArrArgs">アイテム名配列</param>
    protected override void destroyZmItemTalkOpt(string[] strArrArgs)
    {
        // Closing a zoom that involves item17 gives talk 608. Then the Reset button of whichever
        // footer menu was in a talk is bound to closeFooterMenu with that menu's name and
        // "SoundOn".
        switch (strArrArgs[0].ToString())
        {
            case "item17":
                ctrlTalk(608, true);
                break;
            default: break;
        }

        if (bSearchModeTalking == true)
        {
            goTmp2 = GC_GameManager.goSearchMenu.transform.FindChild("Reset").gameObject;
            MyLib.MyMethod.setBm(ref goTmp2, "closeFooterMenu", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "Search", "SoundOn" });
        }
        else if(bFileModeTalking == true)
        {
            goTmp2 = GC_GameManager.goFileMenu.transform.FindChild("Reset").gameObject;
            MyLib.MyMethod.setBm(ref goTmp2, "closeFooterMenu", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "File", "SoundOn" });
        }
    }

    /// <summary>
    /// 会話選択時の会話形態
    /// </summary>
    /// <param name="strArrArgs">会話番号の指定</param>
    protected override void setTalkMenuSelect(string[] strArrArgs)
    {
        // サウンド再生、メニュー消し、ステータスフレームを戻す
        AudioManager.instance._Play("button");
        // Destroys the menu object and clears the reference before the talk starts, and brings
        // back the footer that setCharaTap hid.
        Destroy(goTalkMenu);
        goTalkMenu = null;
        GC_GameManager.goFooter.SetActive(true);

        // Each row maps to a talk per character, and setStatusChage is given the row number as the
        // topic position. "03" and "03-2" update the same strTagataTalkStatus, but their positions
        // refer to different topics, because "03-2" adds a new first row. Its row 2 is the
        // handbook talk 416, which is row 1 for "03".
        switch (strArrArgs[0].ToString())
        {
            case "1":
                if (strArrArgs[1].ToString() == "40")
                {
                    ctrlTalk(356, true);
                    strImigoTalkStatus = setStatusChage(strImigoTalkStatus, 1);
                    break;
                }
                else if (strArrArgs[1].ToString() == "03")
                {
                    ctrlTalk(416, true);
                    strTagataTalkStatus = setStatusChage(strTagataTalkStatus, 1);
                    // Choosing the handbook topic sets bHandBookAns, which adds the extra row in
                    // makeQuestion and changes the marker rule in chkComment.
                    bHandBookAns = true;
                    break;
                }
                else if (strArrArgs[1].ToString() == "06")
                {
                    ctrlTalk(545, true);
                    strKuroSiroTalkStatus = setStatusChage(strKuroSiroTalkStatus, 1);
                    break;
                }
                else if (strArrArgs[1].ToString() == "03-2")
                {
                    ctrlTalk(528, true);
                    strTagataTalkStatus = setStatusChage(strTagataTalkStatus, 1);
                    break;
                }
                break;

            case "2":
                if (strArrArgs[1].ToString() == "40")
                {
                    ctrlTalk(368, true);
                    strImigoTalkStatus = setStatusChage(strImigoTalkStatus, 2);
                    break;
                }
                else if (strArrArgs[1].ToString() == "03")
                {
                    ctrlTalk(479, true);
                    strTagataTalkStatus = setStatusChage(strTagataTalkStatus, 2);
                    break;
                }
                else if (strArrArgs[1].ToString() == "06")
                {
                    ctrlTalk(571, true);
                    strKuroSiroTalkStatus = setStatusChage(strKuroSiroTalkStatus, 2);
                    break;
                }
                else if (strArrArgs[1].ToString() == "03-2")
                {
                    ctrlTalk(416, true);
                    strTagataTalkStatus = setStatusChage(strTagataTalkStatus, 2);
                    bHandBookAns = true;
                    break;
                }
                break;

            case "3":
                if (strArrArgs[1].ToString() == "40")
                {
                    ctrlTalk(392, true);
                    strImigoTalkStatus = setStatusChage(strImigoTalkStatus, 3);
                    break;
                }
                else if (strArrArgs[1].ToString() == "03")
                {
                    ctrlTalk(456, true);
                    strTagataTalkStatus = setStatusChage(strTagataTalkStatus, 3);
                    break;
                }
                else if (strArrArgs[1].ToString() == "03-2")
                {
                    ctrlTalk(479, true);
                    strTagataTalkStatus = setStatusChage(strTagataTalkStatus, 3);
                    break;
                }
                break;

            // Only the "03-2" menu has a fourth row; for other characters this case does nothing.
            case "4":
                if (strArrArgs[1].ToString() == "03-2")
                {
                    ctrlTalk(456, true);
                    strTagataTalkStatus = setStatusChage(strTagataTalkStatus, 4);
                    break;
                }
                break;

            default: break;
        }
    }

    /// <summary>
    /// ダイヤル系の会話時の処理
    /// </summary>
    protected override void resetBgZmOpt()
    {
        // Leaving a zoom sets all three dial counters back to 0, so the next dial entry counts up
        // from 0 again. The pressed flags bDaiyaruOne to bDaiyaruThree are left as they are here.
        iDaiyaruCounterOne = 0;
        iDaiyaruCounterTwo = 0;
        iDaiyaruCounterThree = 0;
        setWaterVolume(0.2f);
    }

    /// <summary>
    /// 警報迷路
    /// </summary>
    /// <param name="strArrArgs"></param>
    /// <returns></returns>
    IEnumerator setQuestionAns(string[] strArrArgs)
    {
        AudioManager.instance._Play("button");
        // Starts the TweenColor on the chosen answer row ("Ans" plus its number) and blocks input
        // for one second, then removes the question menu and hides the talk parent.
        goQuestionMenu.transform.FindChild("Ans" + strArrArgs[0].ToString()).gameObject.GetComponent<TweenColor>().enabled = true;
        GC_GameManager.goAllNotActive.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        GC_GameManager.goAllNotActive.SetActive(false);

        Destroy(goQuestionMenu);
        goQuestionMenu = null;
        GC_GameManager.C_TalkObj.goParrent.SetActive(false);

        // The branch is chosen by the text still showing in the full label, compared literally, so
        // these strings have to match the talk data exactly; only answers "3" and "4" start a
        // talk.
        switch (GC_GameManager.uilFullLabel.text)
        {
            case "どうしよう……":
                if (strArrArgs[0].ToString() == "3")
                {
                    ctrlTalk(427, true);
                }
                else if (strArrArgs[0].ToString() == "4")
                {
                    ctrlTalk(447, true);
                }
                break;

            case "えっと……":
                if (strArrArgs[0].ToString() == "3")
                {
                    ctrlTalk(496, true);
                }
                else if (strArrArgs[0].ToString() == "4")
                {
                    ctrlTalk(519, true);
                }
                break;
        }
    }

    /// <summary>
    /// ダイヤルのセット
    /// </summary>
    /// <param name="strArrArgs"></param>
    public void setDaiyaruNum(string[] strArrArgs)
    {
        // Each press moves one dial up by one and wraps 9 to 0 (9 becomes 10, then 0), and the
        // dial sprite "number0" to "number9" is redrawn.
        AudioManager.instance._Play("safebutton");
        switch (strArrArgs[0].ToString())
        {
            case "3":
                iDaiyaruCounterThree++;
                if (iDaiyaruCounterThree == 10)
                {
                    iDaiyaruCounterThree = 0;
                }
                goZmBg.transform.FindChild("numberLeft3").GetComponent<UISprite>().spriteName = "number" + iDaiyaruCounterThree.ToString();
                bDaiyaruThree = true;
                break;
            case "2":
                iDaiyaruCounterTwo++;
                if (iDaiyaruCounterTwo == 10)
                {
                    iDaiyaruCounterTwo = 0;                    
                }
                goZmBg.transform.FindChild("numberLeft2").GetComponent<UISprite>().spriteName = "number" + iDaiyaruCounterTwo.ToString();
                bDaiyaruTwo = true;
                break;
            case "1":
                iDaiyaruCounterOne++;
                if (iDaiyaruCounterOne == 10)
                {
                    iDaiyaruCounterOne = 0;
                }
                goZmBg.transform.FindChild("numberLeft1").GetComponent<UISprite>().spriteName = "number" + iDaiyaruCounterOne.ToString();
                bDaiyaruOne = true;
                break;
            default: break;
        }

        // The lock is checked only after each of the three dials has been pressed at least once.
        if (bDaiyaruThree == false || bDaiyaruTwo == false || bDaiyaruOne == false)
        {
            return;
        }
        // The lock opens at 9-5-9 only while the dagger has not been taken. For example, pressing
        // dial 1 nine times, dial 2 five times and dial 3 nine times from zero opens it on the
        // last press.
        if (iDaiyaruCounterOne == 9 && iDaiyaruCounterTwo == 5 && iDaiyaruCounterThree == 9 && bItem17Get == false)
        {
            StartCoroutine("scDaiyaruLockOpen");
        }
    }

    /// <summary>
    /// ダイヤル解除
    /// </summary>
    /// <returns></returns>
    IEnumerator scDaiyaruLockOpen()
    {
        // Blocks input for the half-second key sound, then shows the drawer and the dagger and
        // sets bDaiyaruLockOpen, which the TansuHidari and ZmTansu cases read.
        GC_GameManager.goAllNotActive.SetActive(true);
        AudioManager.instance._Play("keyopen");
        yield return new WaitForSeconds(0.5f);
        goZmBg.transform.FindChild("TansuHidariNaka").gameObject.SetActive(true);
        goZmBg.transform.FindChild("Tanken").gameObject.SetActive(true);
        bDaiyaruLockOpen = true;
        GC_GameManager.goAllNotActive.SetActive(false);
    }

    /// <summary>
    /// 鈴の動きのコマンドを答えと比べる
    /// </summary>
    /// <param name="strEyeStatus">答えの文字列格納</param>
    /// <returns></returns>
    bool chkSuzuGimik(string strEyeStatus)
    {
        // 鳥居の草刈ギミック終了前は処理をしない
        if(bScTroiKusaGimik == false)
        {
            // Before the vine puzzle is done, bell taps add nothing to the sequence.
            return false;
        }

        if (strEyeStatus == "migi")
        {
            // A right tap appends "1" and a left tap appends "0". A null field still works here,
            // because C# string concatenation treats null as empty.
            strSuzuGimikAns += "1";
        }
        else if (strEyeStatus == "hidari")
        {
            strSuzuGimikAns += "0";
        }

        // Only a string of exactly seven characters is compared. Once seven characters are stored
        // without a match, further taps only make it longer, and it cannot match until
        // setObjOpteBg4 or resetSerchOpt clears it.
        if (strSuzuGimikAns.Length != 7)
        {
            return false;
        }

        // 正解
        if (strSuzuGimikAns == "1000110")
        {
            // For example, taps in the order right, left, left, left, right, right, left build
            // "1000110", which starts scSuzuGimikKiajyo and returns true.
            StartCoroutine("scSuzuGimikKiajyo");
            return true;
        }

        // 不正解
        return false;
    }

    /// <summary>
    /// 鈴ギミック正解後に扉を開ける
    /// </summary>
    /// <returns></returns>
    IEnumerator scSuzuGimikKiajyo()
    {
        // Blocks input, plays the key sound and starts talk 631 after half a second; the block is
        // not lifted here.
        GC_GameManager.goAllNotActive.SetActive(true);
        AudioManager.instance._Play("keyopen");
        yield return new WaitForSeconds(0.5f);
        ctrlTalk(631, true);
    }
    /// <summary>
    /// キャラクターひとりのみ表示させておく
    /// </summary>
    protected override void setCharaAllProcess(string strCharaNum)
    {
        // The stand is reset first so that setStandChara leaves exactly one character showing.
        resetStandChara();
        setStandChara(strCharaNum);
    }

    /// <summary>
    /// 捜査終了時に鈴ギミックの入力コマンドをリセットする
    /// </summary>
    protected override void resetSerchOpt()
    {
        // Clears the bell input and the card counter together when the bell string is non-empty or
        // null; an already empty string leaves the counter as it is.
        if (strSuzuGimikAns != string.Empty)
        {
            strSuzuGimikAns = string.Empty;
            iForCard2Counter = 0;
        }

        string strGalleryCard1Flg = PlayerPrefs.GetString("GalleryCard1Flg");
        // Rechecks the "03-2" marker after a search only when that character is standing, an
        // ending is complete, card 1 is saved and no card object is still on screen.
        if (strStandChara == "03" && bCharaStandBg == true && bEndingComp == true && strGalleryCard1Flg.Substring(4, 1) == "1" && goCardItem == null)
        {
            chkComment("03-2");
        }
    }

    /// <summary>
    /// カードを取得する処理
    /// </summary>
    /// <param name="strTargetCardItem">カード名、枚数の指定</param>
    protected override void ctrlGetCard(string[] strTargetCardItem)
    {
        // アナリティクス
        string strCustomEventName = "Gallery_GetCard_Relese";
        // Sends an analytics event with the card name as the key and its copy number string as the
        // value. This event and the "start" sound happen before the switch, even when nothing is
        // given.
        Dictionary<string, object> dicCardInfo = new Dictionary<string, object>();
        dicCardInfo.Add(strTargetCardItem[0], strTargetCardItem[1]);
        UnityEngine.Analytics.Analytics.CustomEvent(strCustomEventName, dicCardInfo);
        AudioManager.instance._Play("start");
        switch (strTargetCardItem[0])
        {
            case "card_siro":
                // A white card request is skipped only when both copies are owned. Otherwise, the
                // card object is created and the gallery-new flag is set before the copy number is
                // checked.
                if (bCardItem5 == true && bCard2Item5 == true)
                {
                    break;
                }
                setMiddleObj("Card/card_siro", ref goCardItem);
                // 新規獲得のお知らせ
                PlayerPrefs.SetString("GalleryNew", "1");
                if (strTargetCardItem[1] == "1")
                {
                    bCardItem5 = true;
                    // Copy 1 updates GalleryCard1Flg and copy 2 updates GalleryCard2Flg, both with
                    // index 4, the same position that the Substring(4, 1) checks read.
                    upDateStringPrefs("GalleryCard1Flg", 4, 9);
                    ctrlTalk(700, true);
                    goBg.transform.FindChild("CardShiro1").gameObject.SetActive(false);
                }
                else if (strTargetCardItem[1] == "2")
                {
                    bCard2Item5 = true;
                    // The second copy uses the frame sprite marked 2 on the card object that was
                    // just created.
                    goCardItem.transform.FindChild("number").gameObject.GetComponent<UISprite>().spriteName = "gyallery_icon_flame_2";
                    upDateStringPrefs("GalleryCard2Flg", 4, 9);
                    ctrlTalk(703, true);
                }

                // Hides the overlay if it is showing when a card is given.
                if (GC_GameManager.goOverRay.activeSelf == true)
                {
                    GC_GameManager.goOverRay.SetActive(false);
                }
                break;
            default: break;
        }
    }

    /// <summary>
    /// 会話時のカード食事イベント処理
    /// </summary>
    protected override void chkEvent()
    {
        // Removes the card object created by ctrlGetCard and clears the reference that
        // resetSerchOpt tests.
        if (goCardItem != null)
        {
            Destroy(goCardItem);
            goCardItem = null;
        }
    }

}
