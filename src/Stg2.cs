/*
 * Runs one shrine stage by overriding StgBase hooks: StartStg registers sounds, builds background
 * 10 and queues the opening talk, and the setObjOpte* methods restore each background's objects
 * from saved flags. Taps reach setBgCollider, which either zooms into a spot with setBgZm and then
 * reacts to a tap on the zoomed image, or moves the hand-basin puzzle forward. Rotating two
 * statues in that zoom to a set pair of states sets bKomainuGimikKiajyo and plays a water
 * animation. Both the statue counters and that flag feed the sprites and talks chosen afterwards.
 * Other hooks handle item combining, character talk menus and gallery cards kept as PlayerPrefs
 * flag strings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class Stg2 : StgBase {

    private string bImigoTalkStatus;
    /// <summary>
    /// Becomes true only in moveTyouzuKomainu when the statue puzzle is solved. It then blocks
    /// further statue moves, shows the water, and changes which talks the basin and faucet give.
    /// </summary>
    private bool bKomainuGimikKiajyo;
    /// <summary>
    /// Counts taps on the zoomed bg_sandou_zmun image while the second gallery card is unlocked but
    /// not yet owned. The card is granted on the third tap and the count goes back to 0.
    /// </summary>
    private int iForCard2GetCouter;
    /// <summary>
    /// Sprite state of the right statue, kept in the range 1 to 4 by moveTyouzuKomainu. Its value
    /// is appended straight to sprite names on both the main background and the zoomed image.
    /// </summary>
    private int iZmKomainuMoveCounterMigi = 1;
    private int iZmKomainuMoveCounterHidari = 1;

    protected override void AwakeStg()
    {

    }

    /// <summary>
    /// Registers every BGM and SE this stage plays before any _Play call can use them. It then
    /// loads CSV data and starts the delayed opening talk.
    /// </summary>
    protected override void StartStg() 
    {
        // Must be set before setObjBaseBg10 so the base class knows which background is current.
        iNowBg = 10;

        listStrItem.Add("Item30");

        setObjBaseBg10();

        setButtonColorGray();
        listGoMovePossiblePlace.AddRange(new GameObject[] { GC_GameManager.goTorii, GC_GameManager.goTyouzusya, GC_GameManager.goSandou });

        AudioManager.instance._SetData("higan", enumSoundType.BGM, false, 1f, true);
        AudioManager.instance._SetData("no", enumSoundType.BGM, false, 1f, true);
        AudioManager.instance._SetData("tansaku", enumSoundType.BGM, false, 1f, true);
        setBGM("higan");

        AudioManager.instance._SetData("pikon", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("bashi", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("don", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("dosa", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("start", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("gako", enumSoundType.SE, false, 1f, false);

        // Loads the talk data before scFirstAction calls ctrlTalk four seconds later.
        setCsvData();

        StartCoroutine("scFirstAction");
    }

    /// <summary>
    /// Rebuilds background 7 when it is shown again. The hand-basin statues are redrawn from the
    /// current counters, so a rotation made in the zoom view stays visible here too.
    /// </summary>
    protected override void setObjOpteBg7()
    {
        if (bItem2Get)
        {
            goBg.transform.FindChild("Hisyaku1").gameObject.SetActive(false);
        }
        // The right statue uses the "a" sprite family and the left uses "un". For example, counter
        // 3 gives "bg_tyouzuya_a3".
        goBg.transform.FindChild("TyouzuyaKomainuMigi").gameObject.GetComponent<UISprite>().
            spriteName = "bg_tyouzuya_a" + iZmKomainuMoveCounterMigi;
        goBg.transform.FindChild("TyouzuyaKomainuHidari").gameObject.GetComponent<UISprite>().
            spriteName = "bg_tyouzuya_un" + iZmKomainuMoveCounterHidari;

        // Once the puzzle is solved, water plays at volume 0.2 whenever this background is
        // entered. Opening the Tyouzubati zoom raises it to 0.7, and resetBgZmOpt lowers it back
        // to 0.2.
        if (bKomainuGimikKiajyo)
        {
            //水の音を鳴らす
            AudioManager.instance._Play("water");
            AudioManager.instance.chageVolume("water", 0.2f);
            //御神水を表示
            goBg.transform.FindChild("Water").gameObject.SetActive(true);
        }
    }

    protected override void setObjOpteBg8()
    {
        if (bItem1Get)
        {
            goBg.transform.FindChild("Hisyaku2").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets up background 10 with character "40". It shows the CardMai1 pickup only if the card has
    /// not been taken this session and the gallery flag string starts with "0".
    /// </summary>
    protected override void setObjOpteBg10()
    {
        setCharaAllProcess("40");
        string strChkCard1 = PlayerPrefs.GetString("GalleryCard1Flg");
        // Substring(0, 1) needs the stored GalleryCard1Flg string to have at least one character
        // already.
        if (!bCardItem1 && strChkCard1.Substring(0, 1) == "0")
        {
            goBg.transform.FindChild("CardMai1").gameObject.SetActive(true);
        }

    }

    //4秒後に第一イベントをおこす関数
    private System.Collections.IEnumerator scFirstAction()
    {
        // Four seconds after StartStg, starts talk 1.
        yield return new WaitForSeconds(4);
        ctrlTalk(1, true, true);
    }

    /// <summary>
    /// スタート画面でスタートボタンを押された時の処理
    /// </summary>
    /// <returns></returns>
    public System.Collections.IEnumerator scStartStg()
    {
        // Entry from the start button. It fades out, swaps to background 2 after four seconds,
        // tints it, and waits another four seconds before talk 1.
        AudioManager.instance._Play("button");

        setBottomObj("Common/FadeInOut4");

        yield return new WaitForSeconds(4);
        // Depth 100 lifts the tap object above the newly built background and fade layers.
        GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;

        setObjBaseBg2();

        setObjOpteBg2();

        //背景を少しだけ薄く
        goBg.transform.FindChild("haikei1").gameObject.GetComponent<UISprite>().color = new Color32(253, 177, 177, 255);

        resetBlackScreenText();

        //ゲームスタートまで少し時間あける
        yield return new WaitForSeconds(4);
        ctrlTalk(1, true, true);
    }

    /// <summary>
    /// Called when a talk ends. It starts the auto fade/move coroutine with the same arguments,
    /// then handles the talk-specific endings.
    /// </summary>
    protected override void setEndTalkOption(string[] strArrArg)
    {
        StartCoroutine("scAutoFadeMoveTalk", strArrArg);

        //会話の終了条件
        switch (strArrArg[0].ToString())
        {
            case "30":
                break;
            //案内図で終了→神社へ誘導
            case "368":
                //神社へ誘導
                StartCoroutine("scGoToResult");
                break;
            case "406":
                break;
        }


        //絵にトリガーがついていたら消す
        if (goStill != null)
        {
            Destroy(goStill);
            goStill = null;
        }

        //フルボディーが付いていて話している最中でなければ
        //消去
        if (GC_GameManager.goFullBody.activeSelf
            && !bTalkingChara
            && !bCharaStandBg)
        {
            // The full-body picture is hidden only when no character talk is running and the
            // character is not shown on a standing background.
            GC_GameManager.goFullBody.SetActive(false);
        }
    }


    /// <summary>
    /// StgBaseのクリックイベント後判定処理。
    /// </summary>
    protected override void chkEvent()
    {
        //存在していたらカードアイテムを消す
        if (goCardItem != null)
        {
            Destroy(goCardItem);
            goCardItem = null;
        }
    }

    /// <summary>
    /// Runs as each talk step advances. Step "77" turns on the background's colour tween.
    /// </summary>
    protected override void setNextTalkOpt(string[] iTalkNo)
    {
        switch (iTalkNo[0].ToString())
        {
            case "77":
                goBg.GetComponent<TweenColor>().enabled = true;
                break;
        }
    }


    /// <summary>
    /// One second in, the still's "op2" child fades from alpha 1 to 0 over 12 seconds.
    /// ResetToBeginning restarts the tween from its start each time this runs.
    /// </summary>
    private System.Collections.IEnumerator scStartCharaEffect()
    {
        yield return new WaitForSeconds(1);
        if (goStill != null)
        {
            twaTmp = goStill.transform.FindChild("op2").
                GetComponent<TweenAlpha>();
            twaTmp.from = 1;
            twaTmp.to = 0;
            twaTmp.duration = 12;
            twaTmp.ResetToBeginning();
            twaTmp.enabled = true;
        }
    }

    /// <summary>
    /// Handles background taps, but only while the search menu is open; otherwise taps are ignored.
    /// </summary>
    protected override void setBgCollider(string[] strArrArgs)
    {
        if (!bSearchMenuOpen) 
        {
            return;
        }

        // Most spots take two taps. The first tap zooms in with setBgZm(spriteName), and a tap on
        // the zoomed image arrives with that sprite name as its key and starts the talk.
        switch (strArrArgs[0].ToString())
        {
            //鳥居の上
            case "Toriiue":
                AudioManager.instance._Play("button");
                ctrlTalk(40, true, true);
                break;
            //左の鳥居の柱
            case "ZmHidariHasira":
                setBgZm("bg_torii_zmhashira_hidari");
                break;
            case "bg_torii_zmhashira_hidari":
                AudioManager.instance._Play("button");
                ctrlTalk(81, true, true);
                break;
            //右の鳥居の柱
            case "ZmMigiHasira":
                setBgZm("bg_torii_zmhashira_migi");
                break;
            case "bg_torii_zmhashira_migi":
                AudioManager.instance._Play("button");
                ctrlTalk(73, true, true);
                break;
            //看板
            case "ZmKanban":
                setBgZm("bg_torii_zmkanban");
                break;
            case "bg_torii_zmkanban":
                AudioManager.instance._Play("button");
                ctrlTalk(95, true, true);
                break;
            //案内図
            case "annaizuCol":
                AudioManager.instance._Play("button");
                ctrlTalk(103, true, true);
                break;
            //ひしゃくを持ってくる
            case "Hisyaku1":
                // Using the picked-up item1 on Hisyaku1 gives item2; any other selection only
                // starts talk 203.
                if (strSelectItemName == "item1")
                {
                    ctrlGetItem(new string[] { "item2" });
                }
                else
                {
                    AudioManager.instance._Play("button");
                    ctrlTalk(203, true, true);
                }
                break;
            //作法説明
            case "Sahou":
                setBgZm("bg_tyouzuya_zmtukaikata");
                break;
            case "bg_tyouzuya_zmtukaikata":
                AudioManager.instance._Play("button");
                ctrlTalk(192, true, true);
                break;
            //ひしゃくを拾う
            case "Hisyaku2":
                ctrlGetItem(new string[] { "item1" });
                break;
            //左こまいぬ
            case "KomainuHidari":
                setBgZm("bg_sandou_zmun");

                // The hint object appears in this zoom only after the first gallery card is
                // unlocked and the ending is complete, so it is reachable only then.
                string strChkCard1 = PlayerPrefs.GetString("GalleryCard1Flg");
                if (strChkCard1.Substring(0, 1) == "1"
                    && bEndingComp)
                {
                    goZmBg.transform.FindChild("hint").gameObject.SetActive(true);
                }
                break;
            //右こまいぬ
            case "KomainuMigi":
                setBgZm("bg_sandou_zma");
                break;
            //柄杓のバケツ
            case "Tyouzubati":
                // The water sound keeps playing across views; here it is made louder for the
                // close-up.
                if (AudioManager.instance.isPlaySound("water"))
                {
                    AudioManager.instance.chageVolume("water", 0.7f);
                }

                setBgZm("bg_tyouzuya_zmoke");
                // Both sync calls must follow setBgZm because they search goZmBg for child
                // objects, which the zoom creates.
                setTyouzuZmKomainu();
                setTyouzuZmWater();

                // Turns on the zoom cancel button and marks that a zoomed background is selected.
                GC_GameManager.goZmBgCancel.SetActive(true);
                GC_GameManager.bZmBgSelect = true;
                break;
            //柄杓のバケツ
            case "TyouzubatiZm":
                // There are three outcomes. Solved with item3 selected gives talk 292, unsolved
                // gives 146, and solved without item3 gives 154.
                if (strSelectItemName == "item3"
                    && bKomainuGimikKiajyo)
                {
                    AudioManager.instance._Play("get");
                    ctrlTalk(292, true, true);
                }
                else if (!bKomainuGimikKiajyo)
                {
                    AudioManager.instance._Play("button");
                    ctrlTalk(146, true, true);
                }
                else if (bKomainuGimikKiajyo)
                {
                    AudioManager.instance._Play("button");
                    ctrlTalk(154, true, true);
                }
                break;
            case "KomainuZmMigi":
                // The tapped statue is looked up by name, and moveTyouzuKomainu switches on that
                // name.
                moveTyouzuKomainu(goZmBg.transform.FindChild(
                    "KomainuZmMigi").gameObject);
                break;
            case "KomainuZmHidari":
                moveTyouzuKomainu(goZmBg.transform.FindChild(
                    "KomainuZmHidari").gameObject);
                break;
            //蛇口
            case "Jyaguti":
                AudioManager.instance._Play("button");
                if (bKomainuGimikKiajyo)
                {
                    ctrlTalk(172, true, true);
                }
                else
                {
                    ctrlTalk(164, true, true);
                }
                break;
            //こまいぬうん
            case "bg_sandou_zmun":
                AudioManager.instance._Play("button");
                string strCard1 = PlayerPrefs.GetString("GalleryCard1Flg");
                string strCard2 = PlayerPrefs.GetString("GalleryCard2Flg");
                // Each flag is read from its first character. The tap counter moves only while
                // card 1 is unlocked, card 2 is not, and the ending is complete. Otherwise the tap
                // gives talk 250.
                if (strCard1.Substring(0, 1) == "1"
                    && strCard2.Substring(0, 1) == "0"
                    && bEndingComp)
                {
                    iForCard2GetCouter++;
                    // Equality with 3 plus the reset to 0 grants the card on every third tap. For
                    // example, taps 1 and 2 do nothing and tap 3 calls ctrlGetCard.
                    if(iForCard2GetCouter == 3)
                    {
                        ctrlGetCard(new string[] { "card_mai", "2" });
                        iForCard2GetCouter = 0;
                    }
                }
                else
                {
                    ctrlTalk(250, true, true);
                }
                break;
            case "bg_sandou_zma":
                AudioManager.instance._Play("button");
                ctrlTalk(229, true, true);
                break;
            case "sandou_zm_un_hint":
                AudioManager.instance._Play("button");
                ctrlTalk(406, true, true);
                break;
            case "Singaku":
                AudioManager.instance._Play("button");
                ctrlTalk(58, true, true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 拡大された写真内の狛犬の状態を現在の状態に遷移させます。
    /// </summary>
    private void setTyouzuZmKomainu()
    {
        goZmBg.transform.FindChild("KomainuZmMigi").GetComponent<UISprite>().
            spriteName = "bg_tyouzuya_zmoke_a" + iZmKomainuMoveCounterMigi.ToString();
        goZmBg.transform.FindChild("KomainuZmHidari").GetComponent<UISprite>().
            spriteName = "bg_tyouzuya_zmoke_un" + iZmKomainuMoveCounterHidari.ToString();

        //もし謎解きが成功していたら狛犬を触れないようにする
        if (bKomainuGimikKiajyo)
        {
            // Disabling the colliders stops taps on the statues once the puzzle is solved.
            goZmBg.transform.FindChild("KomainuZmMigi")
                .GetComponent<BoxCollider>().enabled = false;
            goZmBg.transform.FindChild("KomainuZmHidari")
                .GetComponent<BoxCollider>().enabled = false;

        }

    }

    /// <summary>
    /// 拡大された写真の背景の水を現在の状態に遷移させます。
    /// </summary>
    private void setTyouzuZmWater()
    {

        if (bKomainuGimikKiajyo)
        {
            AudioManager.instance._Play("water");

            goZmBg.transform.FindChild("ZmWater").gameObject.SetActive(true);
            goZmBg.transform.FindChild("ZmWater").
            gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_water3";
        }
    }

    /// <summary>
    /// 拡大された写真内の狛犬を押したときの処理
    /// </summary>
    private void moveTyouzuKomainu(GameObject goTargetKomainu)
    {

        if (bKomainuGimikKiajyo)
        {
            return;
        }
        switch (goTargetKomainu.name)
        {
            //狛犬右
            case "KomainuZmMigi":
                //once昇順
                iZmKomainuMoveCounterMigi += 1;
                // The counter cycles 1→2→3→4→1. For example, at 4 the increment gives 5, which is
                // reset to 1.
                if (iZmKomainuMoveCounterMigi == 5)
                {
                    iZmKomainuMoveCounterMigi = 1;
                }
                AudioManager.instance._Play("gako");
                //拡大された狛犬の方を変更。
                goTargetKomainu.GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_a" + iZmKomainuMoveCounterMigi.ToString();
                //通常の背景の方の狛犬を変更
                goBg.transform.FindChild("TyouzuyaKomainuMigi").gameObject.GetComponent<UISprite>().
                    spriteName = "bg_tyouzuya_a" + iZmKomainuMoveCounterMigi ;
                break;
            //狛犬左
            case "KomainuZmHidari":
                //u昇順
                iZmKomainuMoveCounterHidari += 1;
                if (iZmKomainuMoveCounterHidari == 5)
                {
                    iZmKomainuMoveCounterHidari = 1;
                }
                AudioManager.instance._Play("gako");
                goTargetKomainu.GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_un" + iZmKomainuMoveCounterHidari.ToString();
                goBg.transform.FindChild("TyouzuyaKomainuHidari").gameObject.GetComponent<UISprite>().
                    spriteName = "bg_tyouzuya_un" + iZmKomainuMoveCounterHidari;
                break;
        }

        //想定の状態になれば謎を解いたとみなし狛犬解除
        if (iZmKomainuMoveCounterHidari == 4 &&
            iZmKomainuMoveCounterMigi == 2)
        {
            StartCoroutine("scKomainuKaijyo");
            bKomainuGimikKiajyo = true;
        }
    }

    /// <summary>
    /// Plays the solve animation. It blocks input, shows the water and steps it through frames 2
    /// and 3 at one-second intervals, then starts talk 380.
    /// </summary>
    private System.Collections.IEnumerator scKomainuKaijyo()
    {
        // The blocking overlay is turned on here so statue taps cannot land during the animation.
        GC_GameManager.goAllNotActive.SetActive(true);

        //ドロドロ演出
        yield return new WaitForSeconds(1);
        AudioManager.instance._Play("water");
        goZmBg.transform.FindChild("ZmWater").gameObject.SetActive(true);

        yield return new WaitForSeconds(1);

        goZmBg.transform.FindChild("ZmWater").
            gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_water2";
        yield return new WaitForSeconds(1);

        goZmBg.transform.FindChild("ZmWater").
            gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_water3";
        yield return new WaitForSeconds(1);

        ctrlTalk(380, true, true);

        // Showing the main background's Water object makes it match what setObjOpteBg7 shows
        // later.
        goBg.transform.FindChild("Water").gameObject.SetActive(true);
    }

    /// <summary>
    /// Handles a choice in the question menu. It flashes the chosen answer, blocks input for one
    /// second, removes the menu, then picks the next talk from the question text still shown.
    /// </summary>
    private System.Collections.IEnumerator setQuestionAns(string[] strArrArgs)
    {
        AudioManager.instance._Play("button");

        // The answer object is found as "Ans" plus the chosen number, so arguments from "1" to "4"
        // map to Ans1 to Ans4.
        goQuestionMenu.transform.FindChild("Ans" + strArrArgs[0].ToString()).
            gameObject.GetComponent<TweenColor>().enabled = true;

        GC_GameManager.goAllNotActive.SetActive(true);
        yield return new WaitForSeconds(1);
        GC_GameManager.goAllNotActive.SetActive(false);

        //選択肢のゲームオブジェクトを破棄
        Destroy(goQuestionMenu);
        goQuestionMenu = null;

        //通常の会話ウインドウを非表示
        GC_GameManager.C_TalkObj.goParrent.SetActive(false);

        // Each question label has one correct answer: 4, then 3, 4, 2 and 1. The correct answers
        // lead to talks 303, 314, 324, 335 and 360, and any wrong answer goes to 347. A label text
        // not listed here starts no talk.
        switch (GC_GameManager.uilFullLabel.text)
        {
            case "「えーと……まずどうするんだっけ」":
                if (strArrArgs[0].ToString() == "4")
                {
                    ctrlTalk(303, true, true);
                }
                else
                {
                    ctrlTalk(347, true, true);
                }
                break;
            case "「左手を洗った後は……」":
                if (strArrArgs[0].ToString() == "3")
                {
                    ctrlTalk(314, true, true);
                }
                else
                {
                    ctrlTalk(347, true, true);
                }
                break;
            case "「えーと次に……」":
                if (strArrArgs[0].ToString() == "4")
                {
                    ctrlTalk(324, true, true);
                }
                else
                {
                    ctrlTalk(347, true, true);
                }
                break;
            case "「口をすすいだ後は……」":
                if (strArrArgs[0].ToString() == "2")
                {
                    ctrlTalk(335, true, true);
                }
                else
                {
                    ctrlTalk(347, true, true);
                }
                break;
            case "「最後に……」":
                if (strArrArgs[0].ToString() == "1")
                {
                    ctrlTalk(360, true, true);
                }
                else
                {
                    ctrlTalk(347, true, true);
                }
                break;
        }
    }

    /// <summary>
    /// Handles tapping a character. With the item menu open, a tap with no item selected does
    /// nothing. A tap with an item selected gets a scolding talk. Otherwise the talk menu opens.
    /// </summary>
    protected override void setCharaTap(string[] strCharaNum)
    {
        //アイテム選択中にキャラを押したらおこられる
        if (bFileMenuOpen) 
        {
            // Both the empty and the null case return here, so the next check never sees a null
            // item name while the menu is open.
            if (strSelectItemName == string.Empty ||
                strSelectItemName == null) 
            {
                return;
            }
        }

        if (bFileMenuOpen && strSelectItemName != string.Empty)
        {
            AudioManager.instance._Play("button");
            ctrlTalk(369, true, true);
            // bItemWrongTalking and strTalkingChara let the next tap on a standing character go
            // through setCharaAllProcess instead of opening the menu.
            bItemWrongTalking = true;
            strTalkingChara = strCharaNum[0].ToString();
            return;
        }

        if (bCharaStandBg && bItemWrongTalking)
        {
            setCharaAllProcess(strCharaNum[0]);
            bItemWrongTalking = false;
            return;
        }

        AudioManager.instance._Play("button");

        //トークメニューの読み込み
        setBottomObj("Common/TalkMenu", ref goTalkMenu);
        GC_GameManager.goMask.SetActive(true);
        GC_GameManager.goMask.GetComponent<UISprite>().depth = 83;

        //もし立ち絵会話していたらキャラの切り替えを行う
        if (bCharaStandBg && bTalkingChara)
        {
            resetStandChara();
            setStandChara(strCharaNum[0].ToString());
        }

        bTalkingChara = true;

        GC_GameManager.goFooter.SetActive(false);

        // makeQuestion must run before setChkOn because it stores the row objects in goTmp and
        // goTmp2, which setChkOn reads.
        makeQuestion(strCharaNum[0]);

        setChkOn(strCharaNum[0]);

        strTalkingChara = strCharaNum[0].ToString();
    }

    /// <summary>
    /// Combines items. Only item1 selected onto item2 does anything; it gives item3 in their place.
    /// </summary>
    protected override void setItemGousei(string[] strArrArgs)
    {
        if (strSelectItemName == string.Empty)
        {
            return;
        }
        switch (strArrArgs[0].ToString())
        {
            case "item2":
                if (strSelectItemName == "item1")
                {
                    AudioManager.instance._Play("get");

                    // Removes the icons and the zoomed item2 view before both items leave the
                    // list, so nothing left on screen points to removed items.
                    Destroy(GameObject.Find("item1icon(Clone)"));
                    Destroy(GameObject.Find("item2icon(Clone)"));

                    Destroy(GameObject.Find("ZmItem_item2(Clone)"));

                    listStrItem.Remove("item1");
                    listStrItem.Remove("item2");

                    GC_GameManager.bZmItemSelect = false;
                    GC_GameManager.bItemSelect = false;

                    // The item box is rebuilt only after item3 is added and the old item icons are
                    // cleared by tag.
                    ctrlGetItem(new string[] { "item3" });

                    MyLib.MyMethod.setDestroyTag("ItemIcon");
                    GC_GameManager.bItemSelect = false;
                    setItemBox();
                }
                break;
        }
    }

    /// <summary>
    /// After leaving a zoomed item, starts that item's talk. It then points the search menu's Reset
    /// button back at closeFooterMenu.
    /// </summary>
    protected override void destroyZmItemTalkOpt(string[] strArrArgs)
    {
        switch (strArrArgs[0].ToString())
        {
            //アイテムを拡大して戻った
            case "item1":
                ctrlTalk(272, true, true);
                break;
            case "item2":
                ctrlTalk(218, true, true);
                break;
            case "item3":
                ctrlTalk(284, true, true);
                break;
            default:
                break;
        }

        goTmp2 = GC_GameManager.goSearchMenu.transform.
            FindChild("Reset").gameObject;
        MyLib.MyMethod.setBm(ref goTmp2, "closeFooterMenu", MyLib.MyDT.EnumBtnTarget.SceneManager,
            new string[] { "Search", "SoundOn" }, false);
    }

    /// <summary>
    /// Shows character 40's comment marker unless the talk status string is exactly "1100". Any
    /// other value, including null, shows it.
    /// </summary>
    protected override void chkComment(string strTargetCharaNum)
    {
        switch (strTargetCharaNum)
        {
            case "40":
                if (strImigoTalkStatus != "1100")
                {
                    GC_GameManager.goComment.SetActive(true);
                }
                else
                {
                    GC_GameManager.goComment.SetActive(false);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs when a talk menu row is chosen. It removes the menu and restores the footer. Only rows
    /// 1 and 2 for character 40 start talks and update its status.
    /// </summary>
    protected override void setTalkMenuSelect(string[] strArrArgs)
    {
        AudioManager.instance._Play("button");

        //トークメニューを削除
        Destroy(goTalkMenu);
        goTalkMenu = null;

        GC_GameManager.goFooter.SetActive(true);

        switch (strArrArgs[0].ToString())
        {
            //1行目
            case "1":
                if (strArrArgs[1].ToString() == "40")
                {
                    ctrlTalk(110, true, true);
                    // Row 1 updates status position 1 and row 2 updates position 2. setChkOn later
                    // reads characters 0 and 1 of the same string for the check marks.
                    strImigoTalkStatus = setStatusChage(strImigoTalkStatus, 1);
                }
                break;
            //2行目
            case "2":
                if (strArrArgs[1].ToString() == "40")
                {
                    ctrlTalk(131, true, true);
                    strImigoTalkStatus = setStatusChage(strImigoTalkStatus, 2);
                }
                break;
            //3行目
            case "3":
                break;
            //4行目
            case "4":
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returning from a zoom drops the water back to the 0.2 background level.
    /// </summary>
    protected override void resetBgZmOpt()
    {
        setWaterVolume(0.2f);
    }

    /// <summary>
    /// Fills the talk menu for a character. Only "40" has rows, and each row is bound to
    /// setTalkMenuSelect with its row number and the character number.
    /// </summary>
    private void makeQuestion(string strCharaName)
    {
        switch (strCharaName)
        {
            case "40":
                //いみごの説明が見終わっていたら!マークを削除
                this.chkComment("40");

                //最初は3つあるけど0ってくるから2つ作る。
                goTmp = goTalkMenu.transform.FindChild("Talk1").gameObject;
                goTmp2 = goTalkMenu.transform.FindChild("Talk2").gameObject;

                goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
                goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);

                goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "イミゴについて";
                goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "神社について";

                MyLib.MyMethod.setBm(ref goTmp, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager,
                    new string[] { "1", strCharaName }, false);

                MyLib.MyMethod.setBm(ref goTmp2, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager,
                new string[] { "2", strCharaName }, false);
                break;
        }
    }

    /// <summary>
    /// Shows a check mark on each row whose status character is "1". It relies on goTmp and goTmp2
    /// having been set by makeQuestion just before.
    /// </summary>
    private void setChkOn(string strCharaName)
    {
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
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Grants a gallery card and logs an analytics event keyed by card name with its number. The
    /// event is sent before the check that returns when both cards are already owned.
    /// </summary>
    protected override void ctrlGetCard(string[] strTargetCardItem)
    {
        AudioManager.instance._Play("start");
        string eventName = "Gallery_GetCard";
        Dictionary<string, object> eventParam = new Dictionary<string, object>()
            {{ strTargetCardItem[0], strTargetCardItem[1] }};
        Analytics.CustomEvent(eventName, eventParam);

        switch (strTargetCardItem[0])
        {
            case "card_mai":
                // When both card flags are already set, the method returns before building the
                // card object.
                if (bCardItem1
                    && bCard2Item1)
                {
                    return;
                }
                //カードアイテムを生成
                setMiddleObj("Card/card_mai", ref goCardItem);

                // Marks the gallery as having something new once the card object is created.
                PlayerPrefs.SetString("GalleryNew", "1");

                //カード追加。追加したらそのmaiをoff
                if (strTargetCardItem[1] == "1")
                {
                    // Card 1 also hides its CardMai1 pickup so it does not appear again on this
                    // background.
                    bCardItem1 = true;
                    upDateStringPrefs("GalleryCard1Flg", 0, 9);
                    goBg.transform.FindChild("CardMai1").gameObject.SetActive(false);
                    ctrlTalk(398, true, true);
                }
                else if (strTargetCardItem[1] == "2")
                {
                    // Card 2 reuses the same card prefab and only swaps its number sprite.
                    bCard2Item1 = true;
                    //2回目なのでそれにカードサムネのスプライトを変更
                    goCardItem.transform.FindChild("number").gameObject.
                        GetComponent<UISprite>().spriteName = "gyallery_icon_flame_2";
                    upDateStringPrefs("GalleryCard2Flg", 0, 9);
                    ctrlTalk(402, true, true);
                }
                if (GC_GameManager.goOverRay.activeSelf)
                {
                    GC_GameManager.goOverRay.SetActive(false);
                }
                break;
        }
    }

}
