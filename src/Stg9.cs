/*
 * Runs one stage of a scene-based adventure as a subclass of StgBase. On start it copies two saved
 * PlayerPrefs flags into GC_GameManager, sets up the starting background, the places the player
 * can move to and the sound clips, then plays an opening black-screen text sequence before talk 1.
 * The overrides that receive a talk number in their array's first element choose follow-up talks,
 * endings or the result screen. setQuestionAns builds GC_GameManager.strChoiceName from a surname
 * pick and a given-name pick, and sets bNameQuestion when the full name matches one value; talk 61
 * then uses that flag to choose between ending 2 and talk 68.
 */
using UnityEngine;
using System.Collections;

public class Stg9 : StgBase {

    bool bDemoFlg = false;                                      //デモフラグ
    bool bHandBookAns = false;                                  //不思議なことお助け帖で答えが得られている
    bool bScTroiKusaGimik = false;                              //参道　草取＆灯篭ギミック
    string strSuzuGimikAns;                                     //鈴　ギミック答え
    /// <summary>
    /// Set only by setQuestionAns when the confirmed name equals "佐原 真依", and read when talk 61
    /// ends.
    /// </summary>
    bool bNameQuestion = false;                                 //名前クイズ

    override protected void AwakeStg() {
        
    }
    override protected void StartStg() {
        // Any stored value other than "1" leaves the static flag as it was, so a flag already true
        // in GC_GameManager stays true.
        if (PlayerPrefs.GetString("soredemoSiritai") == "1") {
            GC_GameManager.bStg7SoredemoSiritai = true;
        }
        if (PlayerPrefs.GetString("Stg1Voice") == "1") {
            GC_GameManager.bStg1Voice = true;
        }

        listStrItem.Add("item17");

        // Must agree with setObjBaseBg3 and setObjOpteBg3 below, which build the objects for that
        // same background.
        iNowBg = 3;                                                         //初期背景に注意!!

        setObjBaseBg3();
        setObjOpteBg3();

        
        setButtonColorGray();
        bMoveInPossible = true;
        // Nine locations are registered here, and bMoveInPossible is set just before so movement
        // is enabled once they are listed.
        listGoMovePossiblePlace.AddRange(new GameObject[] {             //移動する場所のオブジェクトを格納
            GC_GameManager.goTorii, GC_GameManager.goTyouzusya, GC_GameManager.goSandou, GC_GameManager.goRoumon,
            GC_GameManager.goEmakakesyo, GC_GameManager.goHaidenmae, GC_GameManager.goMassya, GC_GameManager.goHaidennai,
            GC_GameManager.goHondenmae
        });

        //**オーディオマネージャー**
        //BGMセット
        AudioManager.instance._SetData("tansaku", enumSoundType.BGM, false, 1f, true);      //Hall_in/探索/
        // The BGM entries pass true as the last argument, and every SE entry below passes false.
        AudioManager.instance._SetData("no", enumSoundType.BGM, false, 1f, true);           //Stg9_Open/の字/
        AudioManager.instance._SetData("kowai", enumSoundType.BGM, false, 1f, true);        //Stg9_Open/怖い/
        AudioManager.instance._SetData("higan", enumSoundType.BGM, false, 1f, true);        //StgStart/彼岸/

        //SE
        AudioManager.instance._SetData("shine", enumSoundType.SE, false, 1f, false);        //光る/
        AudioManager.instance._SetData("walk", enumSoundType.SE, false, 1f, false);        //Stg1/歩く/
        AudioManager.instance._SetData("kaisou", enumSoundType.SE, false, 1f, false);        //回想/
        AudioManager.instance._SetData("dash", enumSoundType.SE, false, 1f, false);           //Stg1/ダッシュ/
        AudioManager.instance._SetData("bashi", enumSoundType.SE, false, 1f, false);        //コマ参道/バシ/
        AudioManager.instance._SetData("pikon", enumSoundType.SE, false, 1f, false);        //Stg7/ぴこ／
        AudioManager.instance._SetData("pikon2", enumSoundType.SE, false, 1f, false);        //Stg7/ぴこ２／
        AudioManager.instance._SetData("dosa", enumSoundType.SE, false, 1f, false);        //コマ参道/ドサッ草取る/
        AudioManager.instance._SetData("pera", enumSoundType.SE, false, 1f, false);        //メニュ/ペラ/
        AudioManager.instance._SetData("katan", enumSoundType.SE, false, 1f, false);        //Stg1/かたん/
        AudioManager.instance._SetData("heart", enumSoundType.SE, false, 1f, false);        //Stg1/ハート/
        AudioManager.instance._SetData("safebutton", enumSoundType.SE, false, 1f, false);        //暗証ボタン/
        AudioManager.instance._SetData("keyopen", enumSoundType.SE, false, 1f, false);        //鍵/開く/
        AudioManager.instance._SetData("match", enumSoundType.SE, false, 1f, false);        //コマ参道/マッチ/
        AudioManager.instance._SetData("gako", enumSoundType.SE, false, 1f, false);        //コマ参道/ガコッ/
        AudioManager.instance._SetData("hontubo", enumSoundType.SE, false, 1f, false);        //コマ参道/本卓/
        AudioManager.instance._SetData("zaku", enumSoundType.SE, false, 1f, false);        //コマ参道/ザクッ/

        //開始時BGM再生
        AudioManager.instance._Play("higan");
        // Records the track just started, so the stage keeps the name of the BGM currently
        // playing.
        strBeforBGMName = "higan";
        //**オーディオマネージャー**

        setCsvData();

        
        // Started by string name, which lets Unity's StopCoroutine(string) stop it by the same
        // name.
        StartCoroutine("scFirstAction");
    }

    override protected void setObjOpteBg3() {
    }

    /// <summary>
    /// Background 10 state: hides the Torii_Yogore child and swaps the Turu sprite to its second
    /// image.
    /// </summary>
    override protected void setObjOpteBg10() {
        goBg.transform.FindChild("Torii_Yogore").gameObject.SetActive(false);

        goBg.transform.FindChild("Turu").gameObject.GetComponent<UISprite>().spriteName = "bg_torii_turu2";
    }

    /// <summary>
    /// Grays the buttons first, so during the fInterVal-second wait the controls look inactive;
    /// only then is talk iTalkNo opened.
    /// </summary>
    IEnumerator scJikansaTalk(int iTalkNo, float fInterVal) {
        setButtonColorGray();
        yield return new WaitForSeconds(fInterVal);
        ctrlTalk(iTalkNo, true, true);
    }

    IEnumerator scFirstAction() {
        GC_GameManager.goBlackScreen.SetActive(true);                               //ブラックスクリーンのみ
        yield return new WaitForSeconds(2f);
        // The text coroutine gets three lines, 6f and the name "scStartStg", which matches the
        // public coroutine defined below.
        StartCoroutine(scBlackScreenText("“此岸帰り”", "一、形代を二つ用意し、片方に名を記し息を三度吹きかける", "ニ、名を記した形代は彼岸へ、迷い子は無地の形代を口にくわえ、門から此岸へ", 6f, "scStartStg", string.Empty));
        // StartCoroutine runs the text coroutine up to its first yield before this line, so
        // goAllNotActive is turned off after that coroutine has begun.
        GC_GameManager.goAllNotActive.SetActive(false);
    }

    /// <summary>
    /// Takes about eight seconds in total: a 4-second fade, removal of goOpeningText and the
    /// black-screen text, another 4 seconds, then talk 1.
    /// </summary>
    public IEnumerator scStartStg() {
        AudioManager.instance._Play("button");
        // Depth 100 draws the tap sprite in front of the fade and the opening text.
        GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;                //タップを前に
        setBottomObj("Common/FadeInOut4");
        yield return new WaitForSeconds(4f);

        Destroy(goOpeningText);
        goOpeningText = null;
        resetBlackScreenText();
        yield return new WaitForSeconds(4f);
        ctrlTalk(1, true, true);
    }

    override protected void setEndTalkOption(string[] strArrArg) {
        //オート用
        StartCoroutine("scAutoFadeMoveTalk", strArrArg);

        switch (strArrArg[0].ToString()) {
            //心理描写
            case "61":                          //心理描写
                // When talk 61 ends, a wrong or unconfirmed name (false) leads to ending 2, and a
                // confirmed match leads to talk 68.
                if (!bNameQuestion) {
                    StartCoroutine(scGoToEnding(2, true));    //エンディング2
                } else if(bNameQuestion) {
                    ctrlTalk(68, true, true);
                }
                break;
            case "171":                         //誠々
                // Talk 171 goes to the result screen instead of an ending.
                StartCoroutine("scGoToResult");     //選択肢      
                break;
            case "183":                         //金元良
                StartCoroutine(scGoToEnding(3, true));    //エンディング3
                break;
        }
    }

    /// <summary>
    /// Swaps both guardian-dog zoom sprites and disables their colliders, so they no longer
    /// register taps after this state is set.
    /// </summary>
    private void setTyouzuZmKomainu() {
        goZmBg.transform.FindChild("KomainuZmMigi").GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_a2";
        goZmBg.transform.FindChild("KomainuZmHidari").GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_un4";
        goZmBg.transform.FindChild("KomainuZmMigi").GetComponent<BoxCollider>().enabled = false;
        goZmBg.transform.FindChild("KomainuZmHidari").GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Shows the ZmWater child, which may have been inactive, and forces its sprite to the third
    /// water image while the sound plays.
    /// </summary>
    private void setTyouzuZmWater() {
        AudioManager.instance._Play("water");

        goZmBg.transform.FindChild("ZmWater").gameObject.SetActive(true);
        goZmBg.transform.FindChild("ZmWater").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_water3";
    }

    private bool setItemToChara(string strCharaNum) {
        return false;
    }

    /// <summary>
    /// strArrArgs[0] is the tapped answer number, and "Ans" plus that number names the menu child
    /// whose color tween is started.
    /// </summary>
    IEnumerator setQuestionAns(string[] strArrArgs) {
        AudioManager.instance._Play("button");
        goQuestionMenu.transform.FindChild("Ans" + strArrArgs[0].ToString()).gameObject.GetComponent<TweenColor>().enabled = true;
        // goAllNotActive stays active for the one-second wait and is deactivated before the menu
        // object is destroyed.
        GC_GameManager.goAllNotActive.SetActive(true);

        yield return new WaitForSeconds(1f);

        GC_GameManager.goAllNotActive.SetActive(false);

        Destroy(goQuestionMenu);
        goQuestionMenu = null;

        GC_GameManager.C_TalkObj.goParrent.SetActive(false);

        // The prompt text currently shown decides how the answer number is read. Example: at
        // "苗字は……" answer 4 sets "佐原", at "名前は……" answer 2 appends " 真依", giving "佐原 真依"; then at
        // "あってるかな？" answer 3 opens talk 50 and sets bNameQuestion.
        switch (GC_GameManager.uilFullLabel.text) {
            case "苗字は……":
                if(strArrArgs[0].ToString() == "3") {
                    GC_GameManager.strChoiceName = "早良";
                } else if(strArrArgs[0].ToString() == "4") {
                    GC_GameManager.strChoiceName = "佐原";
                } else if(strArrArgs[0].ToString() == "2") {
                    GC_GameManager.strChoiceName = "沙原";
                } else if (strArrArgs[0].ToString() == "1") {
                    GC_GameManager.strChoiceName = "相良";
                }

                ctrlTalk(20, true, true);
                break;

            case "名前は……":
                if (strArrArgs[0].ToString() == "3") {
                    // Appends with a leading space to whatever surname is already stored, so the
                    // surname prompt must come first.
                    GC_GameManager.strChoiceName += " 麻衣";
                } else if (strArrArgs[0].ToString() == "4") {
                    GC_GameManager.strChoiceName += " 真衣";
                } else if (strArrArgs[0].ToString() == "2") {
                    GC_GameManager.strChoiceName += " 真依";
                } else if (strArrArgs[0].ToString() == "1") {
                    GC_GameManager.strChoiceName += " 麻依";
                }

                ctrlTalk(27, true, true);
                break;

            // This prompt has a different number of ellipsis characters, so it is matched as a
            // separate string, but it uses the same answer-to-surname mapping and also continues
            // to talk 20.
            case "苗字は………":
                if (strArrArgs[0].ToString() == "3") {
                    GC_GameManager.strChoiceName = "早良";
                } else if (strArrArgs[0].ToString() == "4") {
                    GC_GameManager.strChoiceName = "佐原";
                } else if (strArrArgs[0].ToString() == "2") {
                    GC_GameManager.strChoiceName = "沙原";
                } else if (strArrArgs[0].ToString() == "1") {
                    GC_GameManager.strChoiceName = "相良";
                }

                ctrlTalk(20, true, true);
                break;

            // Answer 3 confirms the name and goes to talk 50, answer 4 goes to talk 37, and
            // answers 1 and 2 start no talk here.
            case "あってるかな？":
                if (strArrArgs[0].ToString() == "3") {
                    ctrlTalk(50, true, true);

                    if(GC_GameManager.strChoiceName == "佐原 真依") {
                        bNameQuestion = true;
                    }
                } else if(strArrArgs[0].ToString() == "4") {
                    ctrlTalk(37, true, true);
                }
                
                break;

            case "私は……":
                if(strArrArgs[0].ToString() == "3") {
                    // Answer 3 leads to talk 100, and answer 4 leads to talk 179.
                    ctrlTalk(100, true, true);
                } else if (strArrArgs[0].ToString() == "4") {
                    ctrlTalk(179, true, true);
                }
                break;
        }
    }

    //エンディングのフラグ設定
    override protected bool chkEndingFlg(string[] strArrArgs) {
        // At talk 77, ending 3 starts if either saved flag is false, and true is returned only in
        // that case; with both flags set, the method returns false.
        if(strArrArgs[0].ToString() == "77") {         //中断
            //フラグ無い
            if (!GC_GameManager.bStg7SoredemoSiritai || !GC_GameManager.bStg1Voice) {
                StartCoroutine(scGoToEnding(3, true));
                return true;
            }
        }

        return false;
    }

    override protected void setNextTalkOpt(string[] iTalkNo) {
        switch (iTalkNo[0].ToString()) {
            // Talks 87 and 140 both set bBgGlayColor and start the background's TweenColor.
            case "87":                          //ミカゲ首だけ
                bBgGlayColor = true;
                goBg.GetComponent<TweenColor>().enabled = true;
                break;

            case "140":                         //狐面タップ       狐面のやつのせいだ
                bBgGlayColor = true;
                goBg.GetComponent<TweenColor>().enabled = true;
                break;

            case "147":                         //クイズ終了後戻る
                // Opaque white removes the tint that the TweenColor left on the background sprite.
                goBg.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
                break;
        }
    }
}
