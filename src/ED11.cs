/*
 * Runs ending stage 11 as a StgBase subclass. StartStg registers and starts audio, then
 * scFirstAction opens talk 1 after a delay. Talk-end and next-talk hooks branch on the talk id
 * string: talk 8 leads through scStartStg and scStartStg2 into talk 11, and talk 55 plays the
 * ending-title sequence. The coroutines share the inherited goStillEvent and goOpeningText slots,
 * each destroying and nulling the object before it is replaced.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ED11 : StgBase
{
    private bool bFirstTalk = false;            //最初のトーク用
    private GameObject goEndingTitle = null;    // EP名出す

    /// <summary>
    /// When non-null, destroyed and cleared at the end of every talk in setEndTalkOption.
    /// </summary>
    private GameObject goGrayScreen = null;


    protected override void AwakeStg()
	{
    }

    protected override void StartStg()
	{
        //初期値
        iNowBg = 11;

        //BGM初期登録
        AudioManager.instance._SetData("higan", enumSoundType.BGM, false, 1f, true);
        AudioManager.instance._SetData("kaisoubgm", enumSoundType.BGM, false, 1f, true);

        //SE初期登録
        AudioManager.instance._SetData("pan", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("start", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("shine", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("baby", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("kaisou", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("openhonden", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("pikon", enumSoundType.SE, false, 1f, false);

        //BGM読み込み
        AudioManager.instance._Play("higan");
        //過去ＢＧＭ名
        strBeforBGMName = "higan";
        //リンク設定
        setEDCsvData();
        //色替えボタン
        setButtonColorGray();

        // Talk 1 opens 4 seconds after the stage starts, without blocking StartStg.
        StartCoroutine("scFirstAction");
	}

    protected override void setObjOpteBg11()
    {
        // FindChild returns null if the child name is missing, so a renamed child would throw
        // here.
        goBg.transform.FindChild("haikei1").gameObject.SetActive(false);
        goBg.transform.FindChild("haikei2").gameObject.SetActive(true);
    }

    //スタートして少し待って最初のトーク
    IEnumerator scFirstAction()
    {
        yield return new WaitForSeconds(4f);
        ctrlTalk(1, true, true);
    }

    //スタート画面
    public IEnumerator scStartStg()
    {
        // The fade starts at once; one second later the opening text is removed, and one second
        // after that the black-screen text runs for 5 seconds with the name scStartStg2 passed on.
        AudioManager.instance._Play("button");
        GC_GameManager.goTap.SetActive(false);
        setBottomObj("Common/FadeInOut1");
        yield return new WaitForSeconds(1f);
        Destroy(goOpeningText);
        goOpeningText = null;
        yield return new WaitForSeconds(1f);
        StartCoroutine(scBlackScreenText("よつめのたましい", "ときをもどしたまえともうすことを", "きこしめせと　かしこみかしこみもうす", 5f, "scStartStg2",string.Empty));
    }

    //スタート画面
    public IEnumerator scStartStg2()
    {
        AudioManager.instance._Play("button");
        setBottomObj("Common/FadeInOut2");
        GC_GameManager.goTap.SetActive(false);
        yield return new WaitForSeconds(2f);

        // The still object is destroyed before setBottomObj reuses the same goStillEvent slot.
        Destroy(goStillEvent);
        goStillEvent = null;
        GC_GameManager.goBlackScreen.SetActive(true);
        setButtonColorGray();
        Destroy(goOpeningText);
        goOpeningText = null;
        // Depth 100 keeps the tap sprite drawn above lower-depth NGUI widgets.
        GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;
        resetBlackScreenText();
        yield return new WaitForSeconds(2f);
        // Talk 11 starts four seconds after this coroutine begins, followed by a white fade-out
        // that is stored in goStillEvent.
        ctrlTalk(11, true, true);
        setBottomObj("Common/FadeOutWhiteDepthLow", ref goStillEvent);
 
    }

    protected override void setEndTalkOption(string[] strArrArg)
    {
        // Runs after every talk, before the id check, so specific ids add to the automatic fade
        // rather than replacing it.
        StartCoroutine("scAutoFadeMoveTalk", strArrArg);

        if (goGrayScreen != null)
        {
            Destroy(goGrayScreen);
            goGrayScreen = null;
        }
            
        // The first element is the talk id, so the array must not be empty.
        switch(strArrArg[0].ToString())
        {
            case "8":
                StartCoroutine(scBlackScreenText("うつしみのみにもこころにも","つみというつみあらじと",string.Empty, 3f, "scStartStg",string.Empty));
                break;

            case "55":
                StartCoroutine("scEndingTitleShow");
                break;
        }
    }
    //最後の画像演出
    IEnumerator scShowStill()
    {
        // Takes 12 seconds in total: a 3-second fade, a black background at depth 30 with a
        // 3-second hold, then the still with a 6-second hold before the title.
        setBottomObj("Common/FadeInOut3");
        yield return new WaitForSeconds(3f);
        setBottomObj("Common/BlackBg", ref goStillEvent);
        goStillEvent.GetComponent<UISprite>().depth = 30;
        yield return new WaitForSeconds(3f);
        AudioManager.instance._Play("start");
        setStill("still_31");
        yield return new WaitForSeconds(6f);
        StartCoroutine("scEndingTitleShow");
    }

    //エンディング名表示演出
    IEnumerator scEndingTitleShow()
    {
        //再生中はバックログ等操作できないようにする
        AppManager.instance.bEndingFlg = false;
        Destroy(goArchiveItem);
        goArchiveItem = null;
        // The title sprite gets its name "ending11" 3 seconds in, and it only becomes visible 0.9
        // seconds later with the flash and decorations.
        setBottomObj("Common/EndingTitle", ref goEndingTitle);

        yield return new WaitForSeconds(3f);

        goEndingTitle.transform.FindChild("Circle").gameObject.SetActive(true);
        goEndingTitle.transform.FindChild("Title").gameObject.GetComponent<UISprite>().spriteName = "ending11";


        yield return new WaitForSeconds(0.9f);
        goEndingTitle.transform.FindChild("FlashOne").gameObject.SetActive(true);
        goEndingTitle.transform.FindChild("Circle2").gameObject.SetActive(true);
        goEndingTitle.transform.FindChild("Title").gameObject.SetActive(true);
        goEndingTitle.transform.FindChild("higanbana").gameObject.SetActive(true);
        goEndingTitle.transform.FindChild("monsyou").gameObject.SetActive(true);
    }



    //目の状況確認　スズに対してのみ適用　true 右　false 左
    bool chkSuzuGimik(string strEyeStatus)
    {
        return false;
    }

    bool setItemToChara(string strCharaNum)
    {
        return false;
    }

    protected override void setCharaAllProcess(string strCharaNum)
    {
            //キャラスタンドのリセット
            resetStandChara();
            //キャラスタンド表示
            setStandChara(strCharaNum);

        //キャラセリフキーワードチェック
        chkComment(strCharaNum);
    }


    protected override void setNextTalkOpt(string[] iTalkNo)
    {
        // Talk 5 reveals the archive1 child on goStill; talk 50 puts a gray screen into
        // goStillEvent.
        switch(iTalkNo[0].ToString())
        {
            case "5":
                goStill.transform.FindChild("archive1").gameObject.SetActive(true);
                break;

            //黄昏と改装の隙間、CGをブラックで隠す処理
            case "50":
                setBottomObj("Common/GrayScreen",ref goStillEvent);
                break;
        }
    }

    //フラッシュバックからのー戻る
    IEnumerator scStartBlackTalk(int iTalk)
    {
        // Uses the same 3-second fade and black background as scShowStill, but at depth 60, and
        // resumes talk iTalk after 6 seconds.
        setBottomObj("Common/FadeInOut3");
        yield return new WaitForSeconds(3f);
        setBottomObj("Common/BlackBg", ref goStillEvent);
        goStillEvent.GetComponent<UISprite>().depth = 60;
        yield return new WaitForSeconds(3f);
        ctrlTalk(iTalk, true, true);
    }


    void setEndingTitleAfter() {
        // Leaves the ending by loading the "Title" scene.
        nextScene("Title");
    }
}
