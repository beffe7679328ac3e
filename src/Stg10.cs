/*
 * Runs one game stage from its scene setup to its exits. StartStg fills the starting inventory,
 * the places the player can move to, the sound list and the talk data, then begins the opening
 * talk. The base class then calls back into the rest of the class: setObjOpteBgN rebuilds a
 * background when it is shown, setBgCollider and setCharaTap handle taps, and setEndTalkOption and
 * setNextTalkOpt react to talk numbers. The coroutines run timed sequences, and most of them block
 * input with goAllNotActive while they run. Progress lives in boolean fields, per-character
 * talk-status strings and a few PlayerPrefs keys, and setObjOpteBgN reads those back whenever a
 * background is rebuilt.
 */
using MyLib;
using MyLib.MyDT;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class Stg10 : StgBase
{
    /// <summary>
    /// Set when talk 4 ends. After that, setObjOpteBg1 places character "05" each time background 1
    /// is rebuilt.
    /// </summary>
    private bool bFirstTalk;

    /// <summary>
    /// Becomes true when item18 is used on TansuMigi. It shows the board on the tansu background
    /// and Karasu or ToriiKarasu on backgrounds 4, 5 and 10. It also makes the right-hand dial
    /// visible in the ZmTansu zoom.
    /// </summary>
    private bool bTansuOnBoard;

    /// <summary>
    /// Counts every call to setHiganmemoTalk, whichever of item20 to item23 triggered it. The nth
    /// call picks the nth talk, and calls past the fourth play nothing.
    /// </summary>
    private int iHiganmemoTalkCounter;

    /// <summary>
    /// Set at the start of scStartSekizouInKey. From then on, setObjOpteBg1 and the ZmSekizouMigi
    /// zoom draw the broken statue, and they show the key until item25 is taken.
    /// </summary>
    private bool bScStartSekizouInKey;

    /// <summary>
    /// Number of Hand objects shown in the battle, from 0 to 5. It rises on each timed hit and on
    /// each wrong item. Reaching 5 makes the next timer tick start the loss sequence.
    /// </summary>
    private int iHandCounter;

    /// <summary>
    /// Timer ticks since the last hand appeared. setBattleEffect resets it to 1, so a value of 3
    /// means two ticks have passed since the last hit.
    /// </summary>
    private int iBattleCounter;

    /// <summary>
    /// Set true when a wrong item is used in the battle and false when item27 is used.
    /// </summary>
    private bool bFalseItemForBattle;

    /// <summary>
    /// Battle overlay created when talk 961 ends. Its child objects Hand1 to Hand5 are turned on by
    /// setBattleEffect. Several talk handlers and initYotumegamiBattle destroy it and set it back
    /// to null.
    /// </summary>
    private GameObject goYotumegamiBattle;

    /// <summary>
    /// White fade overlay shared by several sequences. Talk 359 or 1012 creates it, scIwaBroken
    /// reverses it, scZyoubutu recreates it, and talk 1016 destroys it.
    /// </summary>
    private GameObject goWhiteFade;

    /// <summary>
    /// Set only at the end of scIwaBroken. It makes setObjOpteBg6 show Iwa2 instead of Iwa. It also
    /// keeps initPrefsDefult from clearing the IwaBroken pref.
    /// </summary>
    private bool bIwaBroken;

    /// <summary>
    /// Stays false until scMoveHigan has finished once. While false, that move greys the buttons
    /// and plays talk 376.
    /// </summary>
    private bool bScMoveHigan;

    private GameObject goParticleWhite;

    /// <summary>
    /// Seconds counted by startImigoCardCount while the ZmIke zoom is open. resetBgZmOpt sets it
    /// back to 0 when it cancels the timer.
    /// </summary>
    private int iImigoCardCount;

    /// <summary>
    /// Unlocked by choosing option 3 for character "04". It adds option 4 to character "05"'s menu
    /// and changes when chkComment hides "05"'s marker.
    /// </summary>
    private bool bKuroHatenaTalk;

    /// <summary>
    /// Unlocked by choosing option 4 for character "05". It adds option 2 to character "40"'s menu.
    /// </summary>
    private bool bSiroOmamoriTalk;

    /// <summary>
    /// Unlocked by choosing option 3 for character "03". It adds a fourth option to that same
    /// character's menu.
    /// </summary>
    private bool bHondennituiteTalk;

    private bool bMemoGousei;

    /// <summary>
    /// True when the EndingFlg pref has "1" at character positions 2, 4, 5 and 6. It adds a third
    /// option to character "04"'s menu.
    /// </summary>
    private bool bED3567Comp;

    protected override void AwakeStg()
    {
    }

    protected override void StartStg()
    {
        // Background 1 is the starting scene. The inventory starts with item30 and item17, and
        // both are needed before the item combinations and placements below can work.
        this.iNowBg = 1;
        this.listStrItem.Add("item30");
        this.listStrItem.Add("item17");
        // Substring(6, 1) requires the stored string to be at least 7 characters long, or it
        // throws ArgumentOutOfRangeException. All four positions must hold "1"; for example,
        // "0010111" has "1" at indices 2, 4, 5 and 6 and sets the flag.
        string strEndingFlg = PlayerPrefs.GetString("EndingFlg");
        if (strEndingFlg.Substring(6, 1) == "1" && strEndingFlg.Substring(5, 1) == "1" && strEndingFlg.Substring(4, 1) == "1" && strEndingFlg.Substring(2, 1) == "1")
        {
            this.bED3567Comp = true;
        }
        // The base and optional objects for background 1 are built before the buttons are greyed.
        // They stay grey until the opening talk takes over.
        this.setObjBaseBg1();
        this.setObjOpteBg1();
        this.setButtonColorGray();
        // These are the places the player can move to at the start. scMoveHigan later adds
        // goHigannoniwa.
        this.listGoMovePossiblePlace.AddRange(new GameObject[]
        {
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
        // Every sound this stage plays by name is registered here, as BGM or SE, before the first
        // _Play.
        AudioManager.instance._SetData("tansaku", enumSoundType.BGM, false, 1f, true);
        AudioManager.instance._SetData("huan", enumSoundType.BGM, false, 0.8f, true);
        AudioManager.instance._SetData("higan", enumSoundType.BGM, false, 1f, true);
        AudioManager.instance._SetData("wahu", enumSoundType.BGM, false, 1f, true);
        AudioManager.instance._SetData("kowai", enumSoundType.BGM, false, 1f, true);
        AudioManager.instance._SetData("kinpaku", enumSoundType.BGM, false, 1f, true);
        AudioManager.instance._SetData("gogogo", enumSoundType.BGM, false, 1f, true);
        AudioManager.instance._SetData("battle", enumSoundType.BGM, false, 1f, false);
        AudioManager.instance._SetData("kaisoubgm", enumSoundType.BGM, false, 1f, true);
        AudioManager.instance._SetData("zyobutu", enumSoundType.BGM, false, 1f, false);
        AudioManager.instance._SetData("doorclose", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("suzu", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("pikon", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("karasu", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("shine", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("break", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("bashi", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("keyopen", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("openhonden", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("kaisou", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("pikon2", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("baby", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("warai", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("asobou", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("pan", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("dosa", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("nageru", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("heart", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("dash", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("damage", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("safebutton", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("match", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("hontubo", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("katan", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("damage", enumSoundType.SE, false, 1f, false);
        // strBeforBGMName records the current background music so scStartSekizouInKey can restart
        // it after _ALLSoundStop.
        AudioManager.instance._Play("tansaku");
        this.strBeforBGMName = "tansaku";
        // The talk data is loaded before scFirstAction, which opens talk 1 after a 4 second delay.
        this.setCsvData();
        base.StartCoroutine("scFirstAction");
    }

    /// <summary>
    /// Adds the state-dependent objects to background 1. Character "05" stands here after the first
    /// talk, and the board stays until item18 is taken. The broken statue and its key appear once
    /// the statue sequence has run.
    /// </summary>
    protected override void setObjOpteBg1()
    {
        if (this.bFirstTalk)
        {
            this.setCharaAllProcess("05");
        }
        if (!this.bItem18Get)
        {
            this.goBg.transform.FindChild("HondenmaeBoard").gameObject.SetActive(true);
        }
        if (this.bScStartSekizouInKey)
        {
            this.goBg.transform.FindChild("ZmSekizouMigi").gameObject.GetComponent<UISprite>().spriteName = "bg_hondenmae_sekizou3";
            if (!this.bItem25Get)
            {
                this.goBg.transform.FindChild("SekizouKey").gameObject.SetActive(true);
            }
        }
        string strChkCard1 = PlayerPrefs.GetString("GalleryCard1Flg");
        string strChkCard2 = PlayerPrefs.GetString("GalleryCard2Flg");
        // CardSyuji2 appears only when GalleryCard1Flg has "1" at index 8, GalleryCard2Flg still
        // has "0" there, and bEndingComp is set. It also needs AppManager's hour to be 23 or at
        // most 1; for example, hour 0 shows it and hour 22 does not.
        if (strChkCard1.Substring(8, 1) == "1" && strChkCard2.Substring(8, 1) == "0" && this.bEndingComp)
        {
            if (AppManager.instance.iHour >= 23 || AppManager.instance.iHour <= 1)
            {
                this.goBg.transform.FindChild("CardSyuji2").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Background 3 holds character "04". It shows the board once it is on the tansu, and the
    /// KatasiroName pickup until item27 is taken.
    /// </summary>
    protected override void setObjOpteBg3()
    {
        this.setCharaAllProcess("04");
        if (this.bTansuOnBoard)
        {
            this.goBg.transform.FindChild("TansuBoard").gameObject.SetActive(true);
        }
        if (!this.bItem27Get)
        {
            this.goBg.transform.FindChild("KatasiroName").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Both Suzu objects on background 4 are always made active, because setBgCollider starts
    /// scStartSuzuGimik from their taps. Character "03" is placed last.
    /// </summary>
    protected override void setObjOpteBg4()
    {
        this.goBg.transform.FindChild("SuzuMigi").gameObject.SetActive(true);
        this.goBg.transform.FindChild("SuzuHidari").gameObject.SetActive(true);
        if (this.bTansuOnBoard)
        {
            this.goBg.transform.FindChild("Karasu").gameObject.SetActive(true);
        }
        this.setCharaAllProcess("03");
    }

    /// <summary>
    /// Background 5 shows EmaHint under the same gallery and ending condition that lets
    /// Emakakejyo_ZmEma open the hint zoom.
    /// </summary>
    protected override void setObjOpteBg5()
    {
        this.goBg.transform.FindChild("Syokudai").gameObject.SetActive(false);
        if (this.bTansuOnBoard)
        {
            this.goBg.transform.FindChild("Karasu").gameObject.SetActive(true);
        }
        string strChkCard1 = PlayerPrefs.GetString("GalleryCard1Flg");
        string strChkCard2 = PlayerPrefs.GetString("GalleryCard2Flg");
        if (strChkCard1.Substring(8, 1) == "1" && strChkCard2.Substring(8, 1) == "0" && this.bEndingComp)
        {
            this.goBg.transform.FindChild("EmaHint").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Higanmemo1 is shown until item20 is taken. Iwa is swapped for Iwa2 once bIwaBroken is set,
    /// so the broken state survives a rebuild.
    /// </summary>
    protected override void setObjOpteBg6()
    {
        this.goBg.transform.FindChild("Rousoku").gameObject.SetActive(false);
        this.goBg.transform.FindChild("Ohagi").gameObject.SetActive(false);
        if (!this.bItem20Get)
        {
            this.goBg.transform.FindChild("Higanmemo1").gameObject.SetActive(true);
        }
        if (this.bIwaBroken)
        {
            this.goBg.transform.FindChild("Iwa").gameObject.SetActive(false);
            this.goBg.transform.FindChild("Iwa2").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The water loop starts at volume 0.2. The Tyouzubati zoom raises it to 0.7, and resetBgZmOpt
    /// lowers it again through setWaterVolume.
    /// </summary>
    protected override void setObjOpteBg7()
    {
        AudioManager.instance._Play("water");
        AudioManager.instance.chageVolume("water", 0.2f);
        this.goBg.transform.FindChild("Hisyaku1").gameObject.SetActive(false);
        this.goBg.transform.FindChild("Water").gameObject.SetActive(true);
        if (!this.bItem22Get)
        {
            this.goBg.transform.FindChild("Higanmemo3").gameObject.SetActive(true);
        }
        this.goBg.transform.FindChild("TyouzuyaKomainuMigi").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_a2";
        this.goBg.transform.FindChild("TyouzuyaKomainuHidari").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_un4";
    }

    /// <summary>
    /// Background 8 hides Hisyaku2 and Match, shows both Un eye objects, and shows Higanmemo2 until
    /// item21 is taken.
    /// </summary>
    protected override void setObjOpteBg8()
    {
        this.goBg.transform.FindChild("Hisyaku2").gameObject.SetActive(false);
        this.goBg.transform.FindChild("Match").gameObject.SetActive(false);
        this.goBg.transform.FindChild("Un_hidarime").gameObject.SetActive(true);
        this.goBg.transform.FindChild("Un_migime").gameObject.SetActive(true);
        if (!this.bItem21Get)
        {
            this.goBg.transform.FindChild("Higanmemo2").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Background 9 turns on the Tourou and Roumon_MonCol objects that setBgCollider answers.
    /// Higanmemo4 stays visible until item23 is taken.
    /// </summary>
    protected override void setObjOpteBg9()
    {
        this.goBg.transform.FindChild("Roumon_Memo").gameObject.SetActive(false);
        this.goBg.transform.FindChild("Roumon_Mon").gameObject.SetActive(false);
        this.goBg.transform.FindChild("TourouMigi").gameObject.SetActive(true);
        this.goBg.transform.FindChild("TourouHidari").gameObject.SetActive(true);
        this.goBg.transform.FindChild("Roumon_MonCol").gameObject.SetActive(true);
        if (!this.bItem23Get)
        {
            this.goBg.transform.FindChild("Higanmemo4").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Background 10 changes the Turu sprite and hides the dirt objects. It shows ToriiKarasu once
    /// the board is on the tansu and places character "40".
    /// </summary>
    protected override void setObjOpteBg10()
    {
        this.goBg.transform.FindChild("Turu").gameObject.GetComponent<UISprite>().spriteName = "bg_torii_turu2";
        this.goBg.transform.FindChild("Torii_Yogore").gameObject.SetActive(false);
        this.goBg.transform.FindChild("Toriiue").gameObject.SetActive(false);
        if (this.bTansuOnBoard)
        {
            this.goBg.transform.FindChild("ToriiKarasu").gameObject.SetActive(true);
        }
        this.setCharaAllProcess("40");
    }

    /// <summary>
    /// Turns GC_GameManager.goComment off once every option currently in that character's menu has
    /// been chosen. A status string holds one character per option, and setChkOn reads character i
    /// as option i+1.
    /// </summary>
    protected override void chkComment(string strTargetCharaNum)
    {
        switch (strTargetCharaNum)
        {
            // Character "40" shows option 1, plus option 2 only with bSiroOmamoriTalk. So "1000"
            // hides the marker while option 2 is locked, and "1100" hides it in both cases.
            case "40":
                if (this.strImigoTalkStatus == "1000" && !this.bSiroOmamoriTalk)
                {
                    GC_GameManager.goComment.SetActive(false);
                    return;
                }
                if (this.strImigoTalkStatus == "1100")
                {
                    GC_GameManager.goComment.SetActive(false);
                    return;
                }
                GC_GameManager.goComment.SetActive(true);
                return;
            // Character "03" hides its marker only at "1111". Its fourth option appears only after
            // option 3 has been chosen, so all four must be selected.
            case "03":
                if (this.strTagataTalkStatus != "1111")
                {
                    GC_GameManager.goComment.SetActive(true);
                    return;
                }
                GC_GameManager.goComment.SetActive(false);
                return;
            // Character "04" has a third option only when bED3567Comp is set. Without it, "1100"
            // already counts as complete; with it, "1110" is needed.
            case "04":
                if (this.strKuroTalkStatus == "1100" && !this.bED3567Comp)
                {
                    GC_GameManager.goComment.SetActive(false);
                    return;
                }
                if (this.strKuroTalkStatus == "1110")
                {
                    GC_GameManager.goComment.SetActive(false);
                    return;
                }
                GC_GameManager.goComment.SetActive(true);
                return;
            // Character "05" has a fourth option only after bKuroHatenaTalk. "1110" hides the
            // marker while option 4 is locked, and "1111" hides it in both cases.
            case "05":
                if (this.strSiroTalkStatus == "1110" && !this.bKuroHatenaTalk)
                {
                    GC_GameManager.goComment.SetActive(false);
                    return;
                }
                if (this.strSiroTalkStatus == "1111")
                {
                    GC_GameManager.goComment.SetActive(false);
                    return;
                }
                GC_GameManager.goComment.SetActive(true);
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Greys the buttons, waits fInterVal seconds and then opens talk iTalkNo.
    /// </summary>
    private IEnumerator scJikansaTalk(int iTalkNo, float fInterVal)
    {
        this.setButtonColorGray();
        yield return new WaitForSeconds(fInterVal);
        this.ctrlTalk(iTalkNo, true, true);
        yield break;
    }

    /// <summary>
    /// The 4 second wait lets the stage's opening visuals settle before talk 1 starts.
    /// </summary>
    private IEnumerator scFirstAction()
    {
        yield return new WaitForSeconds(4f);
        this.ctrlTalk(1, true, true);
        yield break;
    }

    /// <summary>
    /// Plays the button sound and runs the 4 second FadeInOut4 overlay. While the screen is covered
    /// it raises goTap to depth 100, switches to background 2 and tints haikei1 to RGBA (253, 177,
    /// 177, 255). The black-screen text is reset before talk 1 begins 4 seconds later.
    /// </summary>
    public IEnumerator scStartStg()
    {
        AudioManager.instance._Play("button");
        this.setBottomObj("Common/FadeInOut4");
        yield return new WaitForSeconds(4f);
        GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;
        this.setObjBaseBg2();
        this.setObjOpteBg2();
        this.goBg.transform.FindChild("haikei1").gameObject.GetComponent<UISprite>().color = new Color32(253, 177, 177, 255);
        this.resetBlackScreenText();
        yield return new WaitForSeconds(4f);
        this.ctrlTalk(1, true, true);
        yield break;
    }

    /// <summary>
    /// Called when a talk ends, with the ending talk's number in strArrArg[0]. scAutoFadeMoveTalk
    /// is started for every number before the switch, so the cases below add to it rather than
    /// replace it.
    /// </summary>
    protected override void setEndTalkOption(string[] strArrArg)
    {
        base.StartCoroutine("scAutoFadeMoveTalk", strArrArg);
        switch (strArrArg[0].ToString())
        {
            case "4":
                this.setCharaAllProcess("05");
                this.bFirstTalk = true;
                return;
            // Item29 is granted only the first time talk 192 ends. The footer menu is also locked
            // and the buttons greyed so the pickup display is not interrupted.
            case "192":
                if (!this.bItem29Get)
                {
                    this.ctrlGetItem(new string[]
                    {
                        "item29"
                    });
                    this.bEndFooterMenuLock = true;
                    this.setButtonColorGray();
                }
                return;
            case "347":
                this.goZmBg.transform.FindChild("omamori").gameObject.SetActive(false);
                return;
            // Talk 1157 is the last of the memo talks, and it starts the sequence that merges
            // item20 to item23 into item24.
            case "1157":
                base.StartCoroutine("scStartMemoGousei");
                return;
            case "924":
                base.StartCoroutine("scBg02Blood");
                return;
            // Starts the battle. The overlay and still are created, all sound stops, the search
            // label switches to the battle sprite and the battle music plays. bResetBtnOff is set,
            // and the first startYotumegamiBattle tick runs at once.
            case "961":
                this.setMiddleObj("Common/YotumeBattle", ref this.goYotumegamiBattle);
                this.setMiddleObj("Still/yotumegami", ref this.goStillEvent);
                AudioManager.instance._ALLSoundStop();
                GC_GameManager.goSearchMenu.transform.FindChild("SearchText").gameObject.GetComponent<UISprite>().spriteName = "battle_text";
                this.setBGM("battle");
                this.bResetBtnOff = true;
                this.startYotumegamiBattle();
                return;
            case "979":
                this.setBottomObj("Common/FadeOutDepthLow");
                this.ctrlTalk(986, true, true);
                return;
            case "1012":
                this.setBottomObj("Common/FadeOutWhiteDepthLow", ref this.goWhiteFade);
                this.ctrlTalk(1013, true, true);
                return;
            // Leaves through ending 5. initPrefsDefult runs first, so the IwaBroken and KagamiGet
            // prefs are cleared unless they were earned this time.
            case "1003":
                this.bEndFooterMenuLock = true;
                this.initPrefsDefult();
                base.StartCoroutine(base.scGoToEnding(5, true));
                return;
            // The battle still and overlay are destroyed first, because scZyoubutu creates its own
            // goStillEvent into the same field.
            case "1020":
                if (this.goStillEvent != null)
                {
                    UnityEngine.Object.Destroy(this.goStillEvent);
                    this.goStillEvent = null;
                }
                if (this.goYotumegamiBattle != null)
                {
                    UnityEngine.Object.Destroy(this.goYotumegamiBattle);
                    this.goYotumegamiBattle = null;
                }
                base.StartCoroutine("scZyoubutu");
                return;
            // This exit stores BunkiStg "11" and Stg11Clear "1". The other result exit, talk 1059,
            // stores BunkiStg "12" and no clear flag.
            case "1042":
                this.bEndFooterMenuLock = true;
                base.StartCoroutine("scGoToResult");
                this.initPrefsDefult();
                PlayerPrefs.SetString("BunkiStg", "11");
                PlayerPrefs.SetString("Stg11Clear", "1");
                return;
            // Same cleanup as talk 1020, then the result screen with BunkiStg "12".
            case "1059":
                if (this.goStillEvent != null)
                {
                    UnityEngine.Object.Destroy(this.goStillEvent);
                    this.goStillEvent = null;
                }
                if (this.goYotumegamiBattle != null)
                {
                    UnityEngine.Object.Destroy(this.goYotumegamiBattle);
                    this.goYotumegamiBattle = null;
                }
                this.bEndFooterMenuLock = true;
                base.StartCoroutine("scGoToResult");
                this.initPrefsDefult();
                PlayerPrefs.SetString("BunkiStg", "12");
                return;
            // Locks the footer and greys the buttons while scIwaBroken swaps the rock and closes
            // the zoom.
            case "365":
                this.bEndFooterMenuLock = true;
                base.StartCoroutine("scIwaBroken");
                this.setButtonColorGray();
                return;
            case "435":
                this.setBgZm("bg_higannoniwa_zmhaka");
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Empties the IwaBroken and KagamiGet prefs when the matching event has not happened this
    /// time. Every ending and result exit calls it before leaving.
    /// </summary>
    private void initPrefsDefult()
    {
        if (!this.bIwaBroken)
        {
            PlayerPrefs.SetString("IwaBroken", string.Empty);
        }
        if (!this.bItem32Get)
        {
            PlayerPrefs.SetString("KagamiGet", string.Empty);
        }
    }

    /// <summary>
    /// Same fade and timing as scStartStg, without changing the background; talk 938 starts after
    /// the two 4 second waits.
    /// </summary>
    private IEnumerator scBlackTalk()
    {
        this.setBottomObj("Common/FadeInOut4");
        yield return new WaitForSeconds(4f);
        GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;
        this.resetBlackScreenText();
        yield return new WaitForSeconds(4f);
        this.ctrlTalk(938, true, true);
        yield break;
    }

    /// <summary>
    /// Saves IwaBroken right away, swaps Iwa for Iwa2 and closes the zoom view with its cancel
    /// button and overlay. resetBgZmOpt is then called, as other zoom closes do. The white fade
    /// made at talk 359 is played in reverse, and after 4 seconds it is destroyed. Only after that
    /// are talk 366 and bIwaBroken set.
    /// </summary>
    private IEnumerator scIwaBroken()
    {
        PlayerPrefs.SetString("IwaBroken", "1");
        this.goBg.transform.FindChild("Iwa").gameObject.SetActive(false);
        this.goBg.transform.FindChild("Iwa2").gameObject.SetActive(true);
        UnityEngine.Object.Destroy(this.goZmBg);
        this.goZmBg = null;
        GC_GameManager.goZmBgCancel.SetActive(false);
        GC_GameManager.goOverRay.SetActive(false);
        GC_GameManager.bZmBgSelect = false;
        this.resetBgZmOpt();
        if (this.goWhiteFade != null)
        {
            this.twaTmp = this.goWhiteFade.GetComponent<TweenAlpha>();
            this.twaTmp.PlayReverse();
        }
        yield return new WaitForSeconds(4f);
        UnityEngine.Object.Destroy(this.goWhiteFade);
        this.goWhiteFade = null;
        this.ctrlTalk(366, true, true);
        this.bIwaBroken = true;
        yield break;
    }

    /// <summary>
    /// Locks input and plays a 30 second white fade from alpha 0 to 1 at depth 5000, above the
    /// still and particles. While the screen is fully white, background 2 is rebuilt and the still
    /// and particles are removed. The fade is then reversed, and after a 4 second wait talk 1021
    /// follows.
    /// </summary>
    private IEnumerator scZyoubutu()
    {
        this.setButtonColorGray();
        this.setBGM("zyobutu");
        this.bEndFooterMenuLock = true;
        GC_GameManager.goAllNotActive.SetActive(true);
        this.setMiddleObj("Still/still_20", ref this.goStillEvent);
        // The still begins fully visible by setting its alpha tween to start at 1.
        this.goStillEvent.GetComponent<TweenAlpha>().from = 1f;
        this.setBottomObj("Common/FadeOutWhiteDepthLow", ref this.goWhiteFade);
        this.goWhiteFade.GetComponent<UISprite>().depth = 5000;
        this.twaTmp = this.goWhiteFade.GetComponent<TweenAlpha>();
        this.twaTmp.duration = 30f;
        this.twaTmp.from = 0f;
        this.twaTmp.to = 1f;
        this.setBottomObj("Common/ParticleWhite", ref this.goParticleWhite);
        // Waits for the whole 30 second fade-in, so the background swap happens only once the
        // screen is fully white.
        yield return new WaitForSeconds(30f);
        UnityEngine.Object.Destroy(this.goBg);
        this.goBg = null;
        this.iNowBg = 2;
        this.setObjBg();
        UnityEngine.Object.Destroy(this.goParticleWhite);
        this.goParticleWhite = null;
        UnityEngine.Object.Destroy(this.goStillEvent);
        this.goStillEvent = null;
        this.twaTmp.PlayReverse();
        this.twaTmp.duration = 4f;
        yield return new WaitForSeconds(4f);
        UnityEngine.Object.Destroy(this.goWhiteFade);
        this.goWhiteFade = null;
        GC_GameManager.goAllNotActive.SetActive(false);
        this.ctrlTalk(1021, true, true);
        this.tmpNull();
        yield break;
    }

    /// <summary>
    /// Battle timer, which re-schedules itself through Invoke every second. Each tick counts up
    /// iBattleCounter, and when it reaches 3 a hand is added. Once five hands are shown, the next
    /// tick starts the loss sequence and no further tick is scheduled.
    /// </summary>
    private void startYotumegamiBattle()
    {
        this.iBattleCounter++;
        if (this.iHandCounter >= 5)
        {
            if (this.bFalseItemForBattle)
            {
                base.StartCoroutine("scLoseYotumeBattle");
            }
            else
            {
                base.StartCoroutine("scLoseYotumeBattle");
                base.CancelInvoke();
            }
        }
        else
        {
            // Trace from 0: ticks at 0 s and 1 s make the counter 1 and 2, and the tick at 2 s
            // makes it 3 and shows Hand1. setBattleEffect then resets it to 1, so Hand2 appears at
            // 4 s and Hand5 at 10 s. The loss starts on the tick at 11 s.
            if (this.iBattleCounter == 3)
            {
                this.setBattleEffect();
            }
            base.CancelInvoke();
            base.Invoke("startYotumegamiBattle", 1f);
        }
    }

    /// <summary>
    /// Closes any open talk and card, then shows the NoUseItemMask overlay for 10 seconds. After
    /// that it tears the battle down and opens talk 976.
    /// </summary>
    private IEnumerator scLoseYotumeBattle()
    {
        if (GC_GameManager.goTalkCommon.activeSelf)
        {
            GC_GameManager.goTalkCommon.SetActive(false);
        }
        if (this.goCardItem != null)
        {
            UnityEngine.Object.Destroy(this.goCardItem);
            this.goCardItem = null;
        }
        this.setBottomObj("Common/NoUseItemMask", ref this.goStill);
        yield return new WaitForSeconds(10f);
        this.initYotumegamiBattle();
        this.ctrlTalk(976, true, true);
        yield break;
    }

    /// <summary>
    /// CancelInvoke stops the battle timer, along with any other Invoke on this component, before
    /// the battle objects are destroyed.
    /// </summary>
    private void initYotumegamiBattle()
    {
        base.CancelInvoke();
        UnityEngine.Object.Destroy(this.goStillEvent);
        this.goStillEvent = null;
        UnityEngine.Object.Destroy(this.goYotumegamiBattle);
        this.goYotumegamiBattle = null;
    }

    /// <summary>
    /// Shows the next hand, plays the effect and damage sound, and restarts the tick count at 1.
    /// The counter is increased before the check, so a call when five hands are already up only
    /// raises it past 5 and shows nothing.
    /// </summary>
    private void setBattleEffect()
    {
        this.iHandCounter++;
        if (this.iHandCounter > 5)
        {
            return;
        }
        this.goYotumegamiBattle.transform.FindChild("Hand" + this.iHandCounter).gameObject.SetActive(true);
        this.setEffect("vqrf");
        AudioManager.instance._Play("damage");
        this.iBattleCounter = 1;
    }

    /// <summary>
    /// Replaces haikei1 with haikei2 three seconds after talk 924 ends.
    /// </summary>
    private IEnumerator scBg02Blood()
    {
        yield return new WaitForSeconds(3f);
        this.goBg.transform.FindChild("haikei1").gameObject.SetActive(false);
        this.goBg.transform.FindChild("haikei2").gameObject.SetActive(true);
        yield break;
    }

    /// <summary>
    /// Locks input and shows the memo stills in sequence. After 2 seconds, item20 to item23 are
    /// removed and item24 is added. After a further 6.5 seconds, the flag is set, the still is
    /// cleared and talk 867 opens.
    /// </summary>
    private IEnumerator scStartMemoGousei()
    {
        this.bEndFooterMenuLock = true;
        GC_GameManager.goAllNotActive.SetActive(true);
        this.setButtonColorGray();
        this.setStill("item_higanmemo5");
        yield return new WaitForSeconds(2f);
        this.listStrItem.Remove("item20");
        this.listStrItem.Remove("item21");
        this.listStrItem.Remove("item22");
        this.listStrItem.Remove("item23");
        this.listStrItem.Add("item24");
        this.setMiddleObj("Still/item_higanmemo6", ref this.goStillEvent);
        AudioManager.instance._Play("shine");
        yield return new WaitForSeconds(2.5f);
        UnityEngine.Object.Destroy(this.goStill);
        this.goStill = null;
        this.setStill("item_higanmemo7");
        yield return new WaitForSeconds(4f);
        this.bMemoGousei = true;
        UnityEngine.Object.Destroy(this.goStillEvent);
        this.goStillEvent = null;
        this.ctrlTalk(867, true, true);
        yield break;
    }

    /// <summary>
    /// Greys the buttons, runs the TargetTwp position tweens for 2 seconds, then starts
    /// scLotteryGimmikOmikuji with argument 10.
    /// </summary>
    private IEnumerator scStartOmikuji()
    {
        this.setButtonColorGray();
        GC_GameManager.goAllNotActive.SetActive(true);
        MyMethod.setTweenPTag("TargetTwp");
        yield return new WaitForSeconds(2f);
        MyMethod.stopTweenPTag("TargetTwp");
        base.StartCoroutine("scLotteryGimmikOmikuji", 10);
        yield break;
    }

    /// <summary>
    /// Handles a tap on a named background or zoom object, with the object's name in strArrArgs[0].
    /// Names that start with "Zm" or describe a spot usually open a zoom through setBgZm. The
    /// zoom's own name then handles taps on the zoom background.
    /// </summary>
    protected override void setBgCollider(string[] strArrArgs)
    {
        // Taps are ignored unless the search menu is open.
        if (!this.bSearchMenuOpen)
        {
            return;
        }
        switch (strArrArgs[0].ToString())
        {
            case "ToriiKarasu":
                AudioManager.instance._Play("button");
                this.ctrlTalk(105, true, true);
                return;
            case "Toriiue":
                AudioManager.instance._Play("button");
                this.ctrlTalk(139, true, true);
                return;
            case "ZmHidariHasira":
                this.setBgZm("bg_torii_zmhashira_hidari");
                return;
            case "bg_torii_zmhashira_hidari":
                AudioManager.instance._Play("button");
                this.ctrlTalk(147, true, true);
                return;
            case "ZmMigiHasira":
                this.setBgZm("bg_torii_zmhashira_migi");
                this.goZmBg.transform.FindChild("tuta").gameObject.SetActive(false);
                return;
            case "bg_torii_zmhashira_migi":
                AudioManager.instance._Play("button");
                this.ctrlTalk(139, true, true);
                return;
            // The zoomed sign shows its two tap areas and hides yotumegami. Turning off the zoom's
            // own BoxCollider stops taps on the zoom background from reaching the
            // bg_torii_zmkanban name.
            case "ZmKanban":
                this.setBgZm("bg_torii_zmkanban");
                this.goZmBg.transform.FindChild("medamaCol").gameObject.SetActive(true);
                this.goZmBg.transform.FindChild("yuraiCol").gameObject.SetActive(true);
                this.goZmBg.transform.FindChild("yotumegami").gameObject.SetActive(false);
                this.goZmBg.transform.GetComponent<BoxCollider>().enabled = false;
                return;
            case "Singaku":
                AudioManager.instance._Play("button");
                this.ctrlTalk(131, true, true);
                return;
            case "yuraiCol":
                AudioManager.instance._Play("button");
                this.ctrlTalk(162, true, true);
                return;
            case "annaizuCol":
                AudioManager.instance._Play("button");
                this.ctrlTalk(174, true, true);
                return;
            case "Higanmemo2":
                this.ctrlGetItem(new string[]
                {
                    "item21"
                });
                return;
            case "KomainuHidari":
                this.setBgZm("bg_sandou_zmun");
                this.goZmBg.transform.FindChild("Un_memoue").gameObject.SetActive(false);
                this.goZmBg.transform.FindChild("Migime").gameObject.SetActive(true);
                this.goZmBg.transform.FindChild("Hidarime").gameObject.SetActive(true);
                return;
            case "KomainuMigi":
                this.setBgZm("bg_sandou_zma");
                this.goZmBg.transform.FindChild("kuti").gameObject.SetActive(false);
                return;
            case "Zma_match":
                this.goBg.transform.FindChild("Match").gameObject.SetActive(false);
                return;
            case "bg_sandou_zmun":
                AudioManager.instance._Play("button");
                this.ctrlTalk(247, true, true);
                return;
            case "bg_sandou_zma":
                AudioManager.instance._Play("button");
                this.ctrlTalk(239, true, true);
                return;
            case "Higanmemo3":
                this.ctrlGetItem(new string[]
                {
                    "item22"
                });
                return;
            case "Sahou":
                this.setBgZm("bg_tyouzuya_zmtukaikata");
                return;
            case "bg_tyouzuya_zmtukaikata":
                AudioManager.instance._Play("button");
                this.ctrlTalk(230, true, true);
                return;
            // The water gets louder while this zoom is open, and resetBgZmOpt brings it back to
            // 0.2. The cancel button and bZmBgSelect are set here directly, as the zoom is opened
            // from this case.
            case "Tyouzubati":
                if (AudioManager.instance.isPlaySound("water"))
                {
                    AudioManager.instance.chageVolume("water", 0.7f);
                }
                this.setBgZm("bg_tyouzuya_zmoke");
                this.setTyouzuZmWater();
                this.setTyouzuZmKomainu();
                GC_GameManager.goZmBgCancel.SetActive(true);
                GC_GameManager.bZmBgSelect = true;
                return;
            case "TyouzubatiZm":
                AudioManager.instance._Play("button");
                this.ctrlTalk(214, true, true);
                return;
            case "Jyaguti":
                AudioManager.instance._Play("button");
                this.ctrlTalk(222, true, true);
                return;
            case "Higanmemo4":
                this.ctrlGetItem(new string[]
                {
                    "item23"
                });
                return;
            case "TourouHidari":
                AudioManager.instance._Play("button");
                this.goBg.transform.FindChild("TourouHidari").gameObject.SetActive(true);
                this.ctrlTalk(264, true, true);
                return;
            case "TourouMigi":
                AudioManager.instance._Play("button");
                this.goBg.transform.FindChild("TourouMigi").gameObject.SetActive(true);
                this.ctrlTalk(264, true, true);
                return;
            case "Roumon_kabe":
                AudioManager.instance._Play("button");
                this.ctrlTalk(272, true, true);
                return;
            case "Roumon_MonCol":
                AudioManager.instance._Play("button");
                this.ctrlTalk(256, true, true);
                return;
            case "SuzuMigi":
                base.StartCoroutine("scStartSuzuGimik", "migi");
                return;
            case "SuzuHidari":
                base.StartCoroutine("scStartSuzuGimik", "hidari");
                return;
            case "ZmSaisenBako":
                AudioManager.instance._Play("button");
                this.setBgZm("bg_haidenmae_zmsaisenbako");
                return;
            case "Hidenmae_saisenbakosita":
                AudioManager.instance._Play("button");
                this.ctrlTalk(301, true, true);
                return;
            // Trades item13 for item12: item12 is granted, then item13 leaves the inventory list
            // and its icon clone is destroyed.
            case "goen":
                AudioManager.instance._Play("button");
                this.ctrlGetItem(new string[]
                {
                    "item12"
                });
                this.listStrItem.Remove("item13");
                UnityEngine.Object.Destroy(GameObject.Find("item13icon(Clone)"));
                return;
            case "Haidenmae_saisenbako":
                AudioManager.instance._Play("button");
                this.ctrlTalk(289, true, true);
                return;
            case "HaidenmaeKarasu":
                AudioManager.instance._Play("button");
                this.ctrlTalk(289, true, true);
                return;
            case "Higanmemo1":
                this.ctrlGetItem(new string[]
                {
                    "item20"
                });
                return;
            case "Massya_Torii":
                AudioManager.instance._Play("button");
                this.ctrlTalk(310, true, true);
                return;
            case "Massya_Iwa":
                AudioManager.instance._Play("button");
                this.ctrlTalk(318, true, true);
                return;
            case "Massya_IwaKubomi":
                this.setBgZm("bg_massya_zmIwa");
                return;
            // The result depends on the selected item. Item30 shows the omamori and plays talk
            // 343. Item31 shows both omamori objects, plays talk 355 and is used up. Anything else
            // gets talk 332.
            case "Massya_kubomi":
                if (this.strSelectItemName == "item30")
                {
                    AudioManager.instance._Play("button");
                    this.goZmBg.transform.FindChild("omamori").gameObject.SetActive(true);
                    this.ctrlTalk(343, true, true);
                    return;
                }
                if (this.strSelectItemName == "item31")
                {
                    AudioManager.instance._Play("button");
                    this.goZmBg.transform.FindChild("omamori").gameObject.SetActive(true);
                    this.goZmBg.transform.FindChild("omamori2").gameObject.SetActive(true);
                    this.ctrlTalk(355, true, true);
                    this.listStrItem.Remove("item31");
                    return;
                }
                AudioManager.instance._Play("button");
                this.ctrlTalk(332, true, true);
                return;
            case "Massya_Iwa_Broken":
                base.StartCoroutine("scMoveHigan");
                return;
            case "bg_massya_zmIwa":
                AudioManager.instance._Play("button");
                this.ctrlTalk(351, true, true);
                return;
            // Opens the hint zoom instead of talk 463 only under the same gallery and ending
            // condition that shows EmaHint on background 5.
            case "Emakakejyo_ZmEma":
                AudioManager.instance._Play("button");
                {
                    string strChkCard1 = PlayerPrefs.GetString("GalleryCard1Flg");
                    string strChkCard2 = PlayerPrefs.GetString("GalleryCard2Flg");
                    if (strChkCard1.Substring(8, 1) == "1" && strChkCard2.Substring(8, 1) == "0" && this.bEndingComp)
                    {
                        this.setBgZm("bg_emakakejyo_zmEmaHint");
                        this.goZmBg.GetComponent<UISprite>().spriteName = "bg_ema_zmema_hint";
                    }
                    else
                    {
                        this.ctrlTalk(463, true, true);
                    }
                    return;
                }
            case "Emakakejyo_ZmOmikuji":
                this.setBgZm("bg_emakakejyo_zmOmikuji_tyuusen");
                return;
            case "bg_emakakejyo_zmOmikuji":
                AudioManager.instance._Play("button");
                this.ctrlTalk(480, true, true);
                return;
            case "Karasu":
                AudioManager.instance._Play("button");
                this.ctrlTalk(467, true, true);
                return;
            case "ZmE":
                this.setBgZm("bg_haidennai_zme");
                return;
            case "bg_haidennai_zme":
                AudioManager.instance._Play("button");
                this.ctrlTalk(491, true, true);
                return;
            case "ZmTakatuki":
                this.setBgZm("bg_haidennai_zmtakatuki");
                return;
            // The zoom advances from sprite 1 to sprite 2 once, and later taps do nothing.
            case "bg_haidennai_zmtakatuki":
                if (this.goZmBg.GetComponent<UISprite>().spriteName == "bg_haidennai_zmtakatuki1")
                {
                    AudioManager.instance._Play("button");
                    this.goZmBg.GetComponent<UISprite>().spriteName = "bg_haidennai_zmtakatuki2";
                    return;
                }
                return;
            case "KatasiroName":
                this.ctrlGetItem(new string[]
                {
                    "item27"
                });
                return;
            // The left dial is fixed at 9-5-9 and cannot be tapped. The right dial and board
            // appear only after the board is placed. Once the lock is open, the right dial shows
            // the solved 1-3-5 and its colliders are turned off.
            case "ZmTansu":
                this.setBgZm("bg_haidennai_zmtansu");
                this.goZmBg.transform.FindChild("numberLeft1").GetComponent<UISprite>().spriteName = "number9";
                this.goZmBg.transform.FindChild("numberLeft2").GetComponent<UISprite>().spriteName = "number5";
                this.goZmBg.transform.FindChild("numberLeft3").GetComponent<UISprite>().spriteName = "number9";
                this.goZmBg.transform.FindChild("numberLeft1").GetComponent<BoxCollider>().enabled = false;
                this.goZmBg.transform.FindChild("numberLeft2").GetComponent<BoxCollider>().enabled = false;
                this.goZmBg.transform.FindChild("numberLeft3").GetComponent<BoxCollider>().enabled = false;
                if (this.bTansuOnBoard && !this.bDaiyaruLockOpen)
                {
                    this.goZmBg.transform.FindChild("numberRight1").gameObject.SetActive(true);
                    this.goZmBg.transform.FindChild("numberRight2").gameObject.SetActive(true);
                    this.goZmBg.transform.FindChild("numberRight3").gameObject.SetActive(true);
                    this.goZmBg.transform.FindChild("Board").gameObject.SetActive(true);
                }
                if (this.bTansuOnBoard && this.bDaiyaruLockOpen)
                {
                    this.goZmBg.transform.FindChild("numberRight1").gameObject.SetActive(true);
                    this.goZmBg.transform.FindChild("numberRight2").gameObject.SetActive(true);
                    this.goZmBg.transform.FindChild("numberRight3").gameObject.SetActive(true);
                    this.goZmBg.transform.FindChild("Board").gameObject.SetActive(true);
                    this.goZmBg.transform.FindChild("numberRight1").GetComponent<UISprite>().spriteName = "number1";
                    this.goZmBg.transform.FindChild("numberRight2").GetComponent<UISprite>().spriteName = "number3";
                    this.goZmBg.transform.FindChild("numberRight3").GetComponent<UISprite>().spriteName = "number5";
                    this.goZmBg.transform.FindChild("numberRight1").GetComponent<BoxCollider>().enabled = false;
                    this.goZmBg.transform.FindChild("numberRight2").GetComponent<BoxCollider>().enabled = false;
                    this.goZmBg.transform.FindChild("numberRight3").GetComponent<BoxCollider>().enabled = false;
                    return;
                }
                return;
            // With the lock open, the drawer opens, and it also shows Higanbana until item34 is
            // taken. Before that, selecting item18 places the board, which consumes item18 and
            // opens talk 830. A closed lock with no other item selected gives no response.
            case "TansuMigi":
                if (this.bDaiyaruLockOpen && this.bItem34Get)
                {
                    AudioManager.instance._Play("katan");
                    this.goZmBg.transform.FindChild("TansuMigiNaka").gameObject.SetActive(true);
                    return;
                }
                if (this.bDaiyaruLockOpen && !this.bItem34Get)
                {
                    AudioManager.instance._Play("katan");
                    this.goZmBg.transform.FindChild("TansuMigiNaka").gameObject.SetActive(true);
                    this.goZmBg.transform.FindChild("Higanbana").gameObject.SetActive(true);
                    return;
                }
                if (this.strSelectItemName == "item18")
                {
                    this.bTansuOnBoard = true;
                    this.goBg.transform.FindChild("TansuBoard").gameObject.SetActive(true);
                    this.goZmBg.transform.FindChild("numberRight1").gameObject.SetActive(true);
                    this.goZmBg.transform.FindChild("numberRight2").gameObject.SetActive(true);
                    this.goZmBg.transform.FindChild("numberRight3").gameObject.SetActive(true);
                    this.goZmBg.transform.FindChild("Board").gameObject.SetActive(true);
                    this.listStrItem.Remove("item18");
                    UnityEngine.Object.Destroy(GameObject.Find("item18icon(Clone)"));
                    this.ctrlTalk(830, true, true);
                    return;
                }
                if (!this.bDaiyaruLockOpen && !this.bItem34Get)
                {
                    return;
                }
                AudioManager.instance._Play("button");
                this.ctrlTalk(514, true, true);
                return;
            case "TansuHidari":
                AudioManager.instance._Play("katan");
                this.goZmBg.transform.FindChild("TansuHidariNaka").gameObject.SetActive(true);
                return;
            case "HondenmaeBoard":
                this.ctrlGetItem(new string[]
                {
                    "item18"
                });
                return;
            case "Tobira":
                AudioManager.instance._Play("button");
                if (this.strSelectItemName == "item25")
                {
                    this.ctrlTalk(905, true, true);
                    return;
                }
                this.ctrlTalk(15, true, true);
                return;
            case "ZmSekizouHidari":
                this.setBgZm("bg_hondennai_zmSekizouHidari");
                return;
            case "bg_hondennai_zmSekizouHidariCol":
                AudioManager.instance._Play("button");
                this.ctrlTalk(24, true, true);
                return;
            case "Higanbana":
                this.ctrlGetItem(new string[]
                {
                    "item34"
                });
                return;
            // After the statue sequence the tap area is replaced by the broken statue, and the key
            // is shown until item25 is taken.
            case "ZmSekizouMigi":
                this.setBgZm("bg_hondennai_zmSekizouMigi");
                if (this.bScStartSekizouInKey)
                {
                    this.goZmBg.transform.FindChild("bg_hondennai_zmSekizouMigiCol").gameObject.SetActive(false);
                    this.goZmBg.transform.FindChild("brokenSekizou").gameObject.SetActive(true);
                    if (!this.bItem25Get)
                    {
                        this.goZmBg.transform.FindChild("key").gameObject.SetActive(true);
                    }
                }
                return;
            // Only item34 starts the statue sequence; any other selection gets talk 37.
            case "bg_hondennai_zmSekizouMigiCol":
                AudioManager.instance._Play("button");
                if (this.strSelectItemName == "item34")
                {
                    base.StartCoroutine("scStartSekizouInKey");
                    return;
                }
                this.ctrlTalk(37, true, true);
                return;
            // Hiding SekizouKey on the background right away keeps it from showing again while
            // setObjOpteBg1 rebuilds before bItem25Get is checked.
            case "Sekizou_key":
                this.ctrlGetItem(new string[]
                {
                    "item25"
                });
                this.goBg.transform.FindChild("SekizouKey").gameObject.SetActive(false);
                return;
            // Item taps during the battle. Item32 and item27 stop the timer and lead to separate
            // talks, and item27 also clears bFalseItemForBattle. Item31 can grant a gallery card.
            // Every other item counts as a miss.
            case "YotumegamiBattle":
                if (this.strSelectItemName == string.Empty)
                {
                    return;
                }
                if (this.strSelectItemName == "item32")
                {
                    base.CancelInvoke();
                    this.ctrlTalk(1051, true, true);
                    return;
                }
                if (this.strSelectItemName == "item27")
                {
                    this.bFalseItemForBattle = false;
                    base.CancelInvoke();
                    this.ctrlTalk(1011, true, true);
                    return;
                }
                // When the card condition fails, item31 falls through and counts as a miss, the
                // same as any unlisted item.
                if (this.strSelectItemName == "item31")
                {
                    string strChkCard1 = PlayerPrefs.GetString("GalleryCard1Flg");
                    if (this.bEndingComp && strChkCard1.Substring(6, 1) == "1")
                    {
                        this.ctrlGetCard(new string[]
                        {
                            "card_mayuko",
                            "2"
                        });
                        return;
                    }
                }
                // A miss advances a hand at once and restarts the tick count. A null selection
                // sets the flag but adds no hand.
                this.bFalseItemForBattle = true;
                if (this.strSelectItemName != string.Empty && this.strSelectItemName != null)
                {
                    this.setBattleEffect();
                    return;
                }
                return;
            case "Higanbanahatake":
                AudioManager.instance._Play("button");
                this.ctrlTalk(406, true, true);
                return;
            // When GalleryCard1Flg has "1" at index 1, GalleryCard2Flg has "0" there, and
            // bEndingComp is set, the seconds counter for CardYuma2 starts as soon as the zoom
            // opens.
            case "ZmIke":
                this.setBgZm("bg_higannoniwa_zmike");
                {
                    string strChkCard1 = PlayerPrefs.GetString("GalleryCard1Flg");
                    string strChkCard2 = PlayerPrefs.GetString("GalleryCard2Flg");
                    if (strChkCard1.Substring(1, 1) == "1" && strChkCard2.Substring(1, 1) == "0" && this.bEndingComp)
                    {
                        this.startImigoCardCount();
                    }
                    return;
                }
            // Until item32 is held, the grave only gives talk 434. After that it opens the zoom
            // with the kagami hidden.
            case "ZmOhaka":
                if (!this.bItem32Get)
                {
                    AudioManager.instance._Play("button");
                    this.ctrlTalk(434, true, true);
                    return;
                }
                if (this.bItem32Get)
                {
                    this.setBgZm("bg_higannoniwa_zmhaka");
                    this.goZmBg.transform.FindChild("kagami").gameObject.SetActive(false);
                    return;
                }
                return;
            case "bg_higannoniwa_zmike":
                AudioManager.instance._Play("button");
                {
                    string strChkCard1 = PlayerPrefs.GetString("GalleryCard1Flg");
                    string strChkCard2 = PlayerPrefs.GetString("GalleryCard2Flg");
                    if (strChkCard1.Substring(1, 1) == "1" && strChkCard2.Substring(1, 1) == "0" && this.bEndingComp)
                    {
                        this.ctrlTalk(452, true, true);
                    }
                    else
                    {
                        this.ctrlTalk(396, true, true);
                    }
                    return;
                }
            // KagamiGet is saved right away. initPrefsDefult clears it on exit only if bItem32Get
            // is false.
            case "kagami":
                this.ctrlGetItem(new string[]
                {
                    "item32"
                });
                PlayerPrefs.SetString("KagamiGet", "1");
                return;
            case "isi":
                AudioManager.instance._Play("button");
                this.ctrlTalk(425, true, true);
                return;
            case "Gake":
                AudioManager.instance._Play("button");
                this.ctrlTalk(417, true, true);
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Runs once a second through Invoke while the ZmIke zoom is open. The first call comes when
    /// the zoom opens, so the 15th call, which shows CardYuma2, comes 14 seconds later. Closing the
    /// zoom goes through resetBgZmOpt, which cancels the timer and resets the count.
    /// </summary>
    private void startImigoCardCount()
    {
        this.iImigoCardCount++;
        if (this.iImigoCardCount == 15)
        {
            this.goZmBg.transform.FindChild("CardYuma2").gameObject.SetActive(true);
            base.CancelInvoke();
        }
        base.Invoke("startImigoCardCount", 1f);
    }

    /// <summary>
    /// Moves to background 11 behind a 3 second FadeInOut3. It closes the search menu if open,
    /// rebuilds the background and shows the footer. The first trip also greys the buttons and
    /// plays talk 376 after another 3 seconds.
    /// </summary>
    private IEnumerator scMoveHigan()
    {
        this.listGoMovePossiblePlace.AddRange(new GameObject[]
        {
            GC_GameManager.goHigannoniwa
        });
        if (!this.bScMoveHigan)
        {
            this.setButtonColorGray();
        }
        AudioManager.instance._Play("walk");
        this.iNowBg = 11;
        // Any standing character is removed before the switch, because the new background carries
        // none of its own.
        if (this.bCharaStandBg)
        {
            this.resetStandChara();
            this.bCharaStandBg = false;
        }
        this.setBottomObj("Common/FadeInOut3", ref this.goFadeInOut);
        yield return new WaitForSeconds(3f);
        if (this.bSearchMenuOpen)
        {
            base.closeFooterMenu(new string[]
            {
                "Search",
                string.Empty
            });
        }
        this.setObjBg();
        GC_GameManager.goFooter.SetActive(true);
        yield return new WaitForSeconds(3f);
        if (!this.bScMoveHigan)
        {
            this.ctrlTalk(376, true, true);
        }
        this.bScMoveHigan = true;
        yield break;
    }

    /// <summary>
    /// Statue sequence started by using item34 on the statue. The flag is set at the start so later
    /// rebuilds show the broken statue. Item34 is used up and the selection cleared before the
    /// break effect. The key then appears both in the zoom and on background 1, and the saved music
    /// resumes.
    /// </summary>
    private IEnumerator scStartSekizouInKey()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        AudioManager.instance._ALLSoundStop();
        AudioManager.instance._Play("shine");
        this.bScStartSekizouInKey = true;
        this.goZmBg.transform.FindChild("higanbana").gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        this.goZmBg.transform.FindChild("bg_hondennai_zmSekizouMigiCol").gameObject.GetComponent<TweenAlpha>().enabled = true;
        this.goZmBg.transform.FindChild("SekizouHikaru").gameObject.SetActive(true);
        this.listStrItem.Remove("item34");
        UnityEngine.Object.Destroy(GameObject.Find("item34icon(Clone)"));
        this.setItemBox();
        // The selection is cleared by hand because the selected item was just removed from the
        // inventory.
        this.strSelectItemName = string.Empty;
        GC_GameManager.bItemSelect = false;
        yield return new WaitForSeconds(2f);
        AudioManager.instance._Play("break");
        this.setEffect("f");
        this.goZmBg.transform.FindChild("key").gameObject.SetActive(true);
        this.goZmBg.transform.FindChild("higanbana").gameObject.SetActive(false);
        this.goZmBg.transform.FindChild("brokenSekizou").gameObject.SetActive(true);
        this.goBg.transform.FindChild("ZmSekizouMigi").gameObject.GetComponent<UISprite>().spriteName = "bg_hondenmae_sekizou3";
        this.goBg.transform.FindChild("SekizouKey").gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        AudioManager.instance._Play(this.strBeforBGMName);
        GC_GameManager.goAllNotActive.SetActive(false);
        yield break;
    }

    /// <summary>
    /// Fades yotumegami in the zoom and consumes item16. After 2 seconds it shows the zoom's tap
    /// areas, hides the dirt on the torii and opens talk 658.
    /// </summary>
    private IEnumerator scYogoreFuku()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        this.goZmBg.transform.FindChild("yotumegami").gameObject.GetComponent<TweenAlpha>().enabled = true;
        this.listStrItem.Remove("item16");
        UnityEngine.Object.Destroy(GameObject.Find("item16icon(Clone)"));
        yield return new WaitForSeconds(2f);
        this.goZmBg.transform.FindChild("medamaCol").gameObject.SetActive(true);
        this.goZmBg.transform.FindChild("yuraiCol").gameObject.SetActive(true);
        this.goZmBg.transform.FindChild("yotumegami").gameObject.SetActive(false);
        this.goBg.transform.FindChild("Torii_Yogore").gameObject.SetActive(false);
        GC_GameManager.goAllNotActive.SetActive(false);
        this.ctrlTalk(658, true, true);
        yield break;
    }

    /// <summary>
    /// Plays a TweenPosition on the tapped Suzu object for 2 seconds. The migi side ignores taps
    /// while its tween is running, while the hidari side restarts its tween on every tap. The tween
    /// fields are fetched again after the wait before being turned off.
    /// </summary>
    private IEnumerator scStartSuzuGimik(string strSuzuName)
    {
        AudioManager.instance._Play("hontubo");
        this.twpTmp = this.goBg.transform.FindChild("SuzuMigi").gameObject.GetComponent<TweenPosition>();
        this.twpTmp2 = this.goBg.transform.FindChild("SuzuHidari").gameObject.GetComponent<TweenPosition>();
        if (strSuzuName == "migi")
        {
            if (this.twpTmp.enabled)
            {
                yield break;
            }
            this.twpTmp.ResetToBeginning();
            this.twpTmp.enabled = true;
            yield return new WaitForSeconds(2f);
            this.twpTmp = this.goBg.transform.FindChild("SuzuMigi").gameObject.GetComponent<TweenPosition>();
            this.twpTmp.enabled = false;
        }
        else if (strSuzuName == "hidari")
        {
            this.twpTmp2.ResetToBeginning();
            this.twpTmp2.enabled = false;
            this.twpTmp2.enabled = true;
            yield return new WaitForSeconds(2f);
            this.twpTmp2 = this.goBg.transform.FindChild("SuzuHidari").gameObject.GetComponent<TweenPosition>();
            this.twpTmp2.enabled = false;
        }
        this.tmpNull();
        GC_GameManager.goAllNotActive.SetActive(false);
        yield break;
    }

    /// <summary>
    /// Sets the zoomed komainu to fixed sprites and turns off their colliders, so they cannot be
    /// tapped inside the zoom.
    /// </summary>
    private void setTyouzuZmKomainu()
    {
        this.goZmBg.transform.FindChild("KomainuZmMigi").GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_a2";
        this.goZmBg.transform.FindChild("KomainuZmHidari").GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_un4";
        this.goZmBg.transform.FindChild("KomainuZmMigi").GetComponent<BoxCollider>().enabled = false;
        this.goZmBg.transform.FindChild("KomainuZmHidari").GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Restarts the water sound and shows the zoomed water with a fixed sprite.
    /// </summary>
    private void setTyouzuZmWater()
    {
        AudioManager.instance._Play("water");
        this.goZmBg.transform.FindChild("ZmWater").gameObject.SetActive(true);
        this.goZmBg.transform.FindChild("ZmWater").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_water3";
    }

    /// <summary>
    /// Maps each character to the talk played when an item is given that the character cannot use.
    /// </summary>
    private void setItemWrongTalk(string strCharaNum)
    {
        switch (strCharaNum)
        {
            case "03":
                this.ctrlTalk(1087, true, true);
                return;
            case "04":
                this.ctrlTalk(1162, true, true);
                return;
            case "05":
                this.ctrlTalk(1175, true, true);
                return;
            case "40":
                this.ctrlTalk(1067, true, true);
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Returns false for every character, so any item given to a character is treated as wrong.
    /// </summary>
    private bool setItemToChara(string strCharaNum)
    {
        return false;
    }

    /// <summary>
    /// Handles a tap on a standing character. With the file menu open, no selection does nothing,
    /// and any selected item leads to the wrong-item talk. Otherwise, a tap just after a wrong-item
    /// talk re-places the character, and any other tap opens the talk menu.
    /// </summary>
    protected override void setCharaTap(string[] strCharaNum)
    {
        if (this.bFileMenuOpen && (this.strSelectItemName == string.Empty || this.strSelectItemName == null))
        {
            return;
        }
        if (this.bFileMenuOpen && this.strSelectItemName != string.Empty)
        {
            AudioManager.instance._Play("button");
            if (this.setItemToChara(strCharaNum[0]))
            {
                return;
            }
            this.setItemWrongTalk(strCharaNum[0]);
            this.bItemWrongTalking = true;
            this.strTalkingChara = strCharaNum[0].ToString();
            return;
        }
        else
        {
            // After a wrong-item talk, this tap only restores the character, resets both talking
            // flags and opens no menu.
            if (this.bCharaStandBg && this.bItemWrongTalking)
            {
                this.setCharaAllProcess(strCharaNum[0]);
                this.bItemWrongTalking = false;
                this.bDestroyZmItemTalking = false;
                return;
            }
            this.makeTalkMenu(strCharaNum[0]);
            return;
        }
    }

    /// <summary>
    /// Builds the talk menu over a mask at depth 83 and hides the footer. If a character is already
    /// standing and talking, it is re-placed first. The options are filled by makeQuestion and
    /// their check marks by setChkOn, in that order, because setChkOn reads the goTmp fields that
    /// makeQuestion sets.
    /// </summary>
    private void makeTalkMenu(string strCharaNum)
    {
        if (this.bEndFooterMenuLock)
        {
            return;
        }
        AudioManager.instance._Play("button");
        this.setBottomObj("Common/TalkMenu", ref this.goTalkMenu);
        GC_GameManager.goMask.SetActive(true);
        GC_GameManager.goMask.GetComponent<UISprite>().depth = 83;
        if (this.bCharaStandBg && this.bTalkingChara)
        {
            this.resetStandChara();
            this.setStandChara(strCharaNum);
        }
        this.bTalkingChara = true;
        GC_GameManager.goFooter.SetActive(false);
        switch (strCharaNum)
        {
            case "04":
                this.makeQuestion("04");
                this.setChkOn("04");
                break;
            case "05":
                this.makeQuestion("05");
                this.setChkOn("05");
                break;
            case "40":
                this.makeQuestion("40");
                this.setChkOn("40");
                break;
            case "03":
                this.makeQuestion("03");
                this.setChkOn("03");
                break;
        }
        this.strTalkingChara = strCharaNum.ToString();
    }

    /// <summary>
    /// For each character, it activates the Talk buttons, sets their labels and binds them to
    /// setTalkMenuSelect with the option number and character. The extra option of "04", "05" and
    /// "03" and option 2 of "40" appear only when their unlock flag is set. chkComment is called
    /// first so the marker matches the current status string.
    /// </summary>
    private void makeQuestion(string strCharaName)
    {
        if (strCharaName != null)
        {
            if (!(strCharaName == "40"))
            {
                if (!(strCharaName == "03"))
                {
                    if (!(strCharaName == "04"))
                    {
                        if (strCharaName == "05")
                        {
                            this.chkComment("05");
                            this.goTmp = this.goTalkMenu.transform.FindChild("Talk1").gameObject;
                            this.goTmp2 = this.goTalkMenu.transform.FindChild("Talk2").gameObject;
                            this.goTmp3 = this.goTalkMenu.transform.FindChild("Talk3").gameObject;
                            this.goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
                            this.goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);
                            this.goTalkMenu.transform.FindChild("Talk3").gameObject.SetActive(true);
                            this.goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "お母さん";
                            this.goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "クロ";
                            this.goTmp3.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "扉の奥";
                            MyMethod.setBm(ref this.goTmp, "setTalkMenuSelect", EnumBtnTarget.SceneManager, new string[]
                            {
                                "1",
                                strCharaName
                            }, false);
                            MyMethod.setBm(ref this.goTmp2, "setTalkMenuSelect", EnumBtnTarget.SceneManager, new string[]
                            {
                                "2",
                                strCharaName
                            }, false);
                            MyMethod.setBm(ref this.goTmp3, "setTalkMenuSelect", EnumBtnTarget.SceneManager, new string[]
                            {
                                "3",
                                strCharaName
                            }, false);
                            if (this.bKuroHatenaTalk)
                            {
                                this.goTmp4 = this.goTalkMenu.transform.FindChild("Talk4").gameObject;
                                this.goTalkMenu.transform.FindChild("Talk4").gameObject.SetActive(true);
                                this.goTmp4.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "お守り";
                                MyMethod.setBm(ref this.goTmp4, "setTalkMenuSelect", EnumBtnTarget.SceneManager, new string[]
                                {
                                    "4",
                                    strCharaName
                                }, false);
                            }
                        }
                    }
                    else
                    {
                        this.chkComment("04");
                        this.goTmp = this.goTalkMenu.transform.FindChild("Talk1").gameObject;
                        this.goTmp2 = this.goTalkMenu.transform.FindChild("Talk2").gameObject;
                        this.goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
                        this.goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);
                        this.goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "お母さん";
                        this.goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "シロ";
                        MyMethod.setBm(ref this.goTmp, "setTalkMenuSelect", EnumBtnTarget.SceneManager, new string[]
                        {
                            "1",
                            strCharaName
                        }, false);
                        MyMethod.setBm(ref this.goTmp2, "setTalkMenuSelect", EnumBtnTarget.SceneManager, new string[]
                        {
                            "2",
                            strCharaName
                        }, false);
                        if (this.bED3567Comp)
                        {
                            this.goTmp3 = this.goTalkMenu.transform.FindChild("Talk3").gameObject;
                            this.goTalkMenu.transform.FindChild("Talk3").gameObject.SetActive(true);
                            this.goTmp3.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "???";
                            MyMethod.setBm(ref this.goTmp3, "setTalkMenuSelect", EnumBtnTarget.SceneManager, new string[]
                            {
                                "3",
                                strCharaName
                            }, false);
                        }
                    }
                }
                else
                {
                    this.chkComment("03");
                    this.goTmp = this.goTalkMenu.transform.FindChild("Talk1").gameObject;
                    this.goTmp2 = this.goTalkMenu.transform.FindChild("Talk2").gameObject;
                    this.goTmp3 = this.goTalkMenu.transform.FindChild("Talk3").gameObject;
                    this.goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
                    this.goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);
                    this.goTalkMenu.transform.FindChild("Talk3").gameObject.SetActive(true);
                    this.goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "本殿のカギ";
                    this.goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "四ツ目神";
                    this.goTmp3.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "本殿について";
                    MyMethod.setBm(ref this.goTmp, "setTalkMenuSelect", EnumBtnTarget.SceneManager, new string[]
                    {
                        "1",
                        strCharaName
                    }, false);
                    MyMethod.setBm(ref this.goTmp2, "setTalkMenuSelect", EnumBtnTarget.SceneManager, new string[]
                    {
                        "2",
                        strCharaName
                    }, false);
                    MyMethod.setBm(ref this.goTmp3, "setTalkMenuSelect", EnumBtnTarget.SceneManager, new string[]
                    {
                        "3",
                        strCharaName
                    }, false);
                    if (this.bHondennituiteTalk)
                    {
                        this.goTmp4 = this.goTalkMenu.transform.FindChild("Talk4").gameObject;
                        this.goTalkMenu.transform.FindChild("Talk4").gameObject.SetActive(true);
                        this.goTmp4.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "イザナミ";
                        MyMethod.setBm(ref this.goTmp4, "setTalkMenuSelect", EnumBtnTarget.SceneManager, new string[]
                        {
                            "4",
                            strCharaName
                        }, false);
                    }
                }
            }
            else
            {
                this.chkComment("40");
                this.goTmp = this.goTalkMenu.transform.FindChild("Talk1").gameObject;
                this.goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
                this.goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "此岸帰り";
                MyMethod.setBm(ref this.goTmp, "setTalkMenuSelect", EnumBtnTarget.SceneManager, new string[]
                {
                    "1",
                    strCharaName
                }, false);
                if (this.bSiroOmamoriTalk)
                {
                    this.goTmp2 = this.goTalkMenu.transform.FindChild("Talk2").gameObject;
                    this.goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);
                    this.goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "鈴";
                    MyMethod.setBm(ref this.goTmp2, "setTalkMenuSelect", EnumBtnTarget.SceneManager, new string[]
                    {
                        "2",
                        strCharaName
                    }, false);
                    return;
                }
                this.goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Turns on the chk mark of option i+1 when character i of that character's status string is
    /// "1". For example, "05" with status "1010" marks options 1 and 3.
    /// </summary>
    private void setChkOn(string strCharaName)
    {
        if (strCharaName != null)
        {
            if (!(strCharaName == "40"))
            {
                if (!(strCharaName == "03"))
                {
                    if (!(strCharaName == "04"))
                    {
                        if (strCharaName == "05")
                        {
                            if (this.strSiroTalkStatus.Substring(0, 1) == "1")
                            {
                                this.goTmp.transform.FindChild("chk").gameObject.SetActive(true);
                            }
                            if (this.strSiroTalkStatus.Substring(1, 1) == "1")
                            {
                                this.goTmp2.transform.FindChild("chk").gameObject.SetActive(true);
                            }
                            if (this.strSiroTalkStatus.Substring(2, 1) == "1")
                            {
                                this.goTmp3.transform.FindChild("chk").gameObject.SetActive(true);
                            }
                            if (this.strSiroTalkStatus.Substring(3, 1) == "1")
                            {
                                this.goTmp4.transform.FindChild("chk").gameObject.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        if (this.strKuroTalkStatus.Substring(0, 1) == "1")
                        {
                            this.goTmp.transform.FindChild("chk").gameObject.SetActive(true);
                        }
                        if (this.strKuroTalkStatus.Substring(1, 1) == "1")
                        {
                            this.goTmp2.transform.FindChild("chk").gameObject.SetActive(true);
                        }
                        if (this.strKuroTalkStatus.Substring(2, 1) == "1")
                        {
                            this.goTmp3.transform.FindChild("chk").gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    if (this.strTagataTalkStatus.Substring(0, 1) == "1")
                    {
                        this.goTmp.transform.FindChild("chk").gameObject.SetActive(true);
                    }
                    if (this.strTagataTalkStatus.Substring(1, 1) == "1")
                    {
                        this.goTmp2.transform.FindChild("chk").gameObject.SetActive(true);
                    }
                    if (this.strTagataTalkStatus.Substring(2, 1) == "1")
                    {
                        this.goTmp3.transform.FindChild("chk").gameObject.SetActive(true);
                    }
                    if (this.strTagataTalkStatus.Substring(3, 1) == "1")
                    {
                        this.goTmp4.transform.FindChild("chk").gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                if (this.strImigoTalkStatus.Substring(0, 1) == "1")
                {
                    this.goTmp.transform.FindChild("chk").gameObject.SetActive(true);
                }
                if (this.strImigoTalkStatus.Substring(1, 1) == "1")
                {
                    this.goTmp2.transform.FindChild("chk").gameObject.SetActive(true);
                }
                if (this.strImigoTalkStatus.Substring(2, 1) == "1")
                {
                    this.goTmp3.transform.FindChild("chk").gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Plays the talk for the inspected zoom item. The four memo items share setHiganmemoTalk, so
    /// their talks follow inspection order. The Reset button of the active search or file menu is
    /// then rebound to closeFooterMenu with "SoundOn".
    /// </summary>
    protected override void destroyZmItemTalkOpt(string[] strArrArgs)
    {
        switch (strArrArgs[0].ToString())
        {
            case "item18":
                this.ctrlTalk(1113, true, true);
                break;
            case "item20":
                this.setHiganmemoTalk();
                break;
            case "item21":
                this.setHiganmemoTalk();
                break;
            case "item22":
                this.setHiganmemoTalk();
                break;
            case "item23":
                this.setHiganmemoTalk();
                break;
            case "item34":
                this.ctrlTalk(846, true, true);
                break;
            case "item25":
                this.ctrlTalk(895, true, true);
                break;
            case "item27":
                this.ctrlTalk(822, true, true);
                break;
            case "item29":
                this.ctrlTalk(194, true, true);
                break;
            case "item31":
                this.ctrlTalk(202, true, true);
                break;
            case "item32":
                this.ctrlTalk(437, true, true);
                break;
        }
        if (this.bSearchModeTalking)
        {
            this.goTmp2 = GC_GameManager.goSearchMenu.transform.FindChild("Reset").gameObject;
            MyMethod.setBm(ref this.goTmp2, "closeFooterMenu", EnumBtnTarget.SceneManager, new string[]
            {
                "Search",
                "SoundOn"
            }, false);
            return;
        }
        if (this.bFileModeTalking)
        {
            this.goTmp2 = GC_GameManager.goFileMenu.transform.FindChild("Reset").gameObject;
            MyMethod.setBm(ref this.goTmp2, "closeFooterMenu", EnumBtnTarget.SceneManager, new string[]
            {
                "File",
                "SoundOn"
            }, false);
        }
    }

    /// <summary>
    /// Trace: the first memo inspected plays talk 1123 and the fourth plays talk 1155, whichever
    /// memos they are. Later calls only raise the counter.
    /// </summary>
    private void setHiganmemoTalk()
    {
        this.iHiganmemoTalkCounter++;
        if (this.iHiganmemoTalkCounter > 4)
        {
            return;
        }
        switch (this.iHiganmemoTalkCounter)
        {
            case 1:
                this.ctrlTalk(1123, true, true);
                return;
            case 2:
                this.ctrlTalk(1136, true, true);
                return;
            case 3:
                this.ctrlTalk(1143, true, true);
                return;
            case 4:
                this.ctrlTalk(1155, true, true);
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Closes the talk menu and shows the footer again. It then plays the talk for the option and
    /// character in strArrArgs and passes the option number to setStatusChage for that character's
    /// status string. Options 3 and 4 also set the flags that unlock more options in makeQuestion.
    /// </summary>
    protected override void setTalkMenuSelect(string[] strArrArgs)
    {
        UnityEngine.Object.Destroy(this.goTalkMenu);
        this.goTalkMenu = null;
        GC_GameManager.goFooter.SetActive(true);
        AudioManager.instance._Play("button");
        string strSelect = strArrArgs[0].ToString();
        if (strSelect != null)
        {
            if (!(strSelect == "1"))
            {
                if (!(strSelect == "2"))
                {
                    if (!(strSelect == "3"))
                    {
                        if (strSelect == "4")
                        {
                            if (strArrArgs[1].ToString() == "03")
                            {
                                this.ctrlTalk(637, true, true);
                                this.strTagataTalkStatus = this.setStatusChage(this.strTagataTalkStatus, 4);
                            }
                            else if (strArrArgs[1].ToString() == "05")
                            {
                                this.ctrlTalk(77, true, true);
                                this.strSiroTalkStatus = this.setStatusChage(this.strSiroTalkStatus, 4);
                                this.bSiroOmamoriTalk = true;
                            }
                        }
                    }
                    else if (strArrArgs[1].ToString() == "40")
                    {
                        this.ctrlTalk(392, true, true);
                        this.strImigoTalkStatus = this.setStatusChage(this.strImigoTalkStatus, 3);
                    }
                    else if (strArrArgs[1].ToString() == "03")
                    {
                        this.ctrlTalk(602, true, true);
                        this.strTagataTalkStatus = this.setStatusChage(this.strTagataTalkStatus, 3);
                        this.bHondennituiteTalk = true;
                    }
                    else if (strArrArgs[1].ToString() == "05")
                    {
                        this.ctrlTalk(749, true, true);
                        this.strSiroTalkStatus = this.setStatusChage(this.strSiroTalkStatus, 3);
                    }
                    else if (strArrArgs[1].ToString() == "04")
                    {
                        this.ctrlTalk(51, true, true);
                        this.strKuroTalkStatus = this.setStatusChage(this.strKuroTalkStatus, 3);
                        this.bKuroHatenaTalk = true;
                    }
                }
                else if (strArrArgs[1].ToString() == "40")
                {
                    this.ctrlTalk(183, true, true);
                    this.strImigoTalkStatus = this.setStatusChage(this.strImigoTalkStatus, 2);
                }
                else if (strArrArgs[1].ToString() == "03")
                {
                    this.ctrlTalk(585, true, true);
                    this.strTagataTalkStatus = this.setStatusChage(this.strTagataTalkStatus, 2);
                }
                else if (strArrArgs[1].ToString() == "04")
                {
                    this.ctrlTalk(791, true, true);
                    this.strKuroTalkStatus = this.setStatusChage(this.strKuroTalkStatus, 2);
                }
                else if (strArrArgs[1].ToString() == "05")
                {
                    this.ctrlTalk(727, true, true);
                    this.strSiroTalkStatus = this.setStatusChage(this.strSiroTalkStatus, 2);
                }
            }
            else if (strArrArgs[1].ToString() == "40")
            {
                this.ctrlTalk(530, true, true);
                this.strImigoTalkStatus = this.setStatusChage(this.strImigoTalkStatus, 1);
            }
            else if (strArrArgs[1].ToString() == "03")
            {
                this.ctrlTalk(568, true, true);
                this.strTagataTalkStatus = this.setStatusChage(this.strTagataTalkStatus, 1);
            }
            else if (strArrArgs[1].ToString() == "04")
            {
                this.ctrlTalk(771, true, true);
                this.strKuroTalkStatus = this.setStatusChage(this.strKuroTalkStatus, 1);
            }
            else if (strArrArgs[1].ToString() == "05")
            {
                this.ctrlTalk(705, true, true);
                this.strSiroTalkStatus = this.setStatusChage(this.strSiroTalkStatus, 1);
            }
        }
    }

    /// <summary>
    /// Called when a zoom closes. It zeroes the dial counters and lowers the water to 0.2. It stops
    /// the card counter only if it is running, so other zooms keep the count untouched.
    /// </summary>
    protected override void resetBgZmOpt()
    {
        this.iDaiyaruCounterOne = 0;
        this.iDaiyaruCounterTwo = 0;
        this.iDaiyaruCounterThree = 0;
        this.setWaterVolume(0.2f);
        if (base.IsInvoking("startImigoCardCount"))
        {
            base.CancelInvoke();
            this.iImigoCardCount = 0;
        }
    }

    /// <summary>
    /// Flashes the chosen answer for 1 second with input blocked, then removes the question menu
    /// and the talk box. It acts further only when the full label shows the prompt compared here:
    /// answer 3 ends through ending 4, and answer 4 opens talk 949.
    /// </summary>
    private IEnumerator setQuestionAns(string[] strArrArgs)
    {
        AudioManager.instance._Play("button");
        this.goQuestionMenu.transform.FindChild("Ans" + strArrArgs[0].ToString()).gameObject.GetComponent<TweenColor>().enabled = true;
        GC_GameManager.goAllNotActive.SetActive(true);
        yield return new WaitForSeconds(1f);
        GC_GameManager.goAllNotActive.SetActive(false);
        UnityEngine.Object.Destroy(this.goQuestionMenu);
        this.goQuestionMenu = null;
        GC_GameManager.C_TalkObj.goParrent.SetActive(false);
        if (GC_GameManager.uilFullLabel.text == "私は……")
        {
            if (strArrArgs[0].ToString() == "3")
            {
                this.initPrefsDefult();
                base.StartCoroutine(base.scGoToEnding(4, true));
            }
            else if (strArrArgs[0].ToString() == "4")
            {
                this.ctrlTalk(949, true, true);
            }
        }
        yield break;
    }

    /// <summary>
    /// Each tap turns one right-hand dial digit up by one, wrapping 9 to 0, and shows the matching
    /// number sprite. For example, from 9 one tap gives 0. The lock opens only after every dial has
    /// been touched and they read 1, 3 and 5.
    /// </summary>
    public void setDaiyaruNum(string[] strArrArgs)
    {
        AudioManager.instance._Play("safebutton");
        string strDial = strArrArgs[0].ToString();
        if (strDial != null)
        {
            if (!(strDial == "3"))
            {
                if (!(strDial == "2"))
                {
                    if (strDial == "1")
                    {
                        this.iDaiyaruCounterOne++;
                        if (this.iDaiyaruCounterOne == 10)
                        {
                            this.iDaiyaruCounterOne = 0;
                        }
                        this.goZmBg.transform.FindChild("numberRight1").GetComponent<UISprite>().spriteName = "number" + this.iDaiyaruCounterOne;
                        this.bDaiyaruOne = true;
                    }
                }
                else
                {
                    this.iDaiyaruCounterTwo++;
                    if (this.iDaiyaruCounterTwo == 10)
                    {
                        this.iDaiyaruCounterTwo = 0;
                    }
                    this.goZmBg.transform.FindChild("numberRight2").GetComponent<UISprite>().spriteName = "number" + this.iDaiyaruCounterTwo;
                    this.bDaiyaruTwo = true;
                }
            }
            else
            {
                this.iDaiyaruCounterThree++;
                if (this.iDaiyaruCounterThree == 10)
                {
                    this.iDaiyaruCounterThree = 0;
                }
                this.goZmBg.transform.FindChild("numberRight3").GetComponent<UISprite>().spriteName = "number" + this.iDaiyaruCounterThree;
                this.bDaiyaruThree = true;
            }
        }
        // The bDaiyaru flags require each dial to have been turned at least once, so untouched
        // counters cannot satisfy the check. This check also runs after every tap, including while
        // the lock is already open.
        if (this.bDaiyaruThree && this.bDaiyaruTwo && this.bDaiyaruOne && this.iDaiyaruCounterOne == 1 && this.iDaiyaruCounterTwo == 3 && this.iDaiyaruCounterThree == 5)
        {
            base.StartCoroutine("scDaiyaruLockOpen");
        }
    }

    /// <summary>
    /// Plays the unlock sound, waits half a second, opens the drawer with Higanbana inside and sets
    /// bDaiyaruLockOpen, which TansuMigi and ZmTansu check later.
    /// </summary>
    private IEnumerator scDaiyaruLockOpen()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        AudioManager.instance._Play("keyopen");
        yield return new WaitForSeconds(0.5f);
        this.goZmBg.transform.FindChild("TansuMigiNaka").gameObject.SetActive(true);
        this.goZmBg.transform.FindChild("Higanbana").gameObject.SetActive(true);
        this.bDaiyaruLockOpen = true;
        GC_GameManager.goAllNotActive.SetActive(false);
        yield break;
    }

    /// <summary>
    /// Blocks input, plays the unlock sound and opens talk 631 after half a second, leaving the
    /// block in place.
    /// </summary>
    private IEnumerator scSuzuGimikKiajyo()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        AudioManager.instance._Play("keyopen");
        yield return new WaitForSeconds(0.5f);
        this.ctrlTalk(631, true, true);
        yield break;
    }

    /// <summary>
    /// Standing characters are always replaced rather than added, and the goComment object is
    /// refreshed for the new one.
    /// </summary>
    protected override void setCharaAllProcess(string strCharaNum)
    {
        this.resetStandChara();
        this.setStandChara(strCharaNum);
        this.chkComment(strCharaNum);
    }

    /// <summary>
    /// Runs as a talk advances, with the talk number in iTalkNo[0], and starts visual steps in the
    /// middle of a sequence. Talk 937 shows the black screen at depth 79, under the talk box, and
    /// talk 939 hides it and restores depth 5000. Talk 1052 and talk 1012 both clear the battle
    /// objects.
    /// </summary>
    protected override void setNextTalkOpt(string[] iTalkNo)
    {
        switch (iTalkNo[0].ToString())
        {
            case "359":
                this.setBottomObj("Common/FadeOutWhiteDepthLow", ref this.goWhiteFade);
                return;
            case "918":
                this.goBg.transform.FindChild("haikei1").gameObject.GetComponent<TweenColor>().enabled = true;
                return;
            case "923":
                this.goBg.transform.FindChild("haikei1").gameObject.GetComponent<UISprite>().color = new Color32(0, 0, 0, 255);
                return;
            case "1058":
                this.setBottomObj("Common/FadeOutDepthLow");
                return;
            case "935":
                this.setMiddleObj("Still/YotumeHand", ref this.goStillEvent);
                return;
            case "936":
                UnityEngine.Object.Destroy(this.goStillEvent);
                this.goStillEvent = null;
                return;
            case "937":
                GC_GameManager.goBlackScreen.SetActive(true);
                GC_GameManager.goBlackScreen.GetComponent<UISprite>().depth = 79;
                return;
            case "939":
                GC_GameManager.goBlackScreen.SetActive(false);
                GC_GameManager.goBlackScreen.GetComponent<UISprite>().depth = 5000;
                return;
            case "1016":
                UnityEngine.Object.Destroy(this.goWhiteFade);
                this.goWhiteFade = null;
                return;
            case "357":
                this.goZmBg.transform.FindChild("omamori3").gameObject.SetActive(true);
                return;
            case "959":
                this.setMiddleObj("Still/YotumeHandOne");
                return;
            case "1052":
                UnityEngine.Object.Destroy(this.goStillEvent);
                this.goStillEvent = null;
                UnityEngine.Object.Destroy(this.goYotumegamiBattle);
                this.goYotumegamiBattle = null;
                return;
            case "1012":
                UnityEngine.Object.Destroy(this.goStillEvent);
                this.goStillEvent = null;
                UnityEngine.Object.Destroy(this.goYotumegamiBattle);
                this.goYotumegamiBattle = null;
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Handles combining a selected item with the zoomed item. The only recipe is item29 on item30,
    /// which removes both icons, the zoom and both list entries, grants item31 and rebuilds the
    /// item box. Other pairs return without effect.
    /// </summary>
    protected override void setItemGousei(string[] strArrArgs)
    {
        if (this.strSelectItemName == string.Empty)
        {
            return;
        }
        string strZmItemName = strArrArgs[0].ToString();
        if (strZmItemName != null)
        {
            if (!(strZmItemName == "item30"))
            {
                return;
            }
            if (this.strSelectItemName == "item29")
            {
                AudioManager.instance._Play("get");
                UnityEngine.Object.Destroy(GameObject.Find("item30icon(Clone)"));
                UnityEngine.Object.Destroy(GameObject.Find("item29icon(Clone)"));
                UnityEngine.Object.Destroy(GameObject.Find("ZmItem_item30(Clone)"));
                this.listStrItem.Remove("item29");
                this.listStrItem.Remove("item30");
                GC_GameManager.bZmItemSelect = false;
                GC_GameManager.bItemSelect = false;
                this.ctrlGetItem(new string[]
                {
                    "item31"
                });
                MyMethod.setDestroyTag("ItemIcon");
                this.setItemBox();
            }
        }
    }

    /// <summary>
    /// Shows a gallery card and records it with an Analytics custom event, using the card name as
    /// key and its level as value. Each card is given once, guarded by its bCard2Item flag. For
    /// level "2" it changes the frame sprite, updates GalleryCard2Flg at the same index the show
    /// checks read, plays its talk and hides the tap object.
    /// </summary>
    protected override void ctrlGetCard(string[] strTargetCardItem)
    {
        AudioManager.instance._Play("start");
        string eventName = "Gallery_GetCard_Relese";
        Dictionary<string, object> eventParam = new Dictionary<string, object>();
        // The event is sent before the guard, so a repeat tap still reports even though no card is
        // shown.
        eventParam.Add(strTargetCardItem[0], strTargetCardItem[1]);
        Analytics.CustomEvent(eventName, eventParam);
        switch (strTargetCardItem[0])
        {
            case "card_imigo":
                if (this.bCard2Item2)
                {
                    return;
                }
                this.setMiddleObj("Card/card_imigo", ref this.goCardItem);
                PlayerPrefs.SetString("GalleryNew", "1");
                if (strTargetCardItem[1] == "2")
                {
                    this.bCard2Item2 = true;
                    this.goCardItem.transform.FindChild("number").gameObject.GetComponent<UISprite>().spriteName = "gyallery_icon_flame_2";
                    this.upDateStringPrefs("GalleryCard2Flg", 1, 9);
                    this.ctrlTalk(1184, true, true);
                    this.goZmBg.transform.FindChild("CardYuma2").gameObject.SetActive(false);
                }
                break;
            case "card_mayuko":
                if (this.bCard2Item7)
                {
                    return;
                }
                this.setMiddleObj("Card/card_mayuko", ref this.goCardItem);
                PlayerPrefs.SetString("GalleryNew", "1");
                if (strTargetCardItem[1] == "2")
                {
                    this.bCard2Item7 = true;
                    this.goCardItem.transform.FindChild("number").gameObject.GetComponent<UISprite>().spriteName = "gyallery_icon_flame_2";
                    this.upDateStringPrefs("GalleryCard2Flg", 6, 9);
                    this.ctrlTalk(1187, true, true);
                }
                break;
            case "card_syuji":
                if (this.bCard2Item9)
                {
                    return;
                }
                PlayerPrefs.SetString("GalleryNew", "1");
                this.setMiddleObj("Card/card_syuji", ref this.goCardItem);
                if (strTargetCardItem[1] == "2")
                {
                    this.bCard2Item9 = true;
                    this.goCardItem.transform.FindChild("number").gameObject.GetComponent<UISprite>().spriteName = "gyallery_icon_flame_2";
                    this.upDateStringPrefs("GalleryCard2Flg", 8, 9);
                    this.ctrlTalk(1191, true, true);
                    this.goBg.transform.FindChild("CardSyuji2").gameObject.SetActive(false);
                }
                break;
        }
        // The overlay is hidden only on the path that shows a card, because the guarded returns
        // leave before this point.
        if (GC_GameManager.goOverRay.activeSelf)
        {
            GC_GameManager.goOverRay.SetActive(false);
        }
    }

    /// <summary>
    /// Clears the card shown by ctrlGetCard, if one is still up.
    /// </summary>
    protected override void chkEvent()
    {
        if (this.goCardItem != null)
        {
            UnityEngine.Object.Destroy(this.goCardItem);
            this.goCardItem = null;
        }
    }
}
