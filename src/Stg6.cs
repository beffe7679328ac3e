/*
 * Runs one stage of a point-and-click game as a subclass of StgBase, whose virtual hooks it
 * overrides to react to taps on background colliders, characters, items and talk menus. StartStg
 * builds the first background, registers sounds, fills the inventory and move list, and then
 * starts an opening talk after a delay. Progress lives in private bool flags, in inherited item
 * flags such as bItem10Get, and in the inherited per-character talk status strings. Each
 * setObjOpteBgN restores a background from those flags whenever that view is built. Puzzle
 * coroutines raise GC_GameManager.goAllNotActive while tweens run and clear it once the result is
 * applied.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;
using MyLib;

/// <summary>
/// Inherited scratch fields such as goTmp to goTmp4, twpTmp and twpTmp2 are shared by several
/// methods here, so a value set by one method (makeQuestion, for example) is what the next method
/// (setChkOn) reads.
/// </summary>
public class Stg6 : StgBase
{
    private string bImigoTalkStatus;
    /// <summary>
    /// Digits collected by chkKomainuEyeGimik, one per eye tap. resetBgZmOpt empties it.
    /// </summary>
    private string strEyeGimikAns;
    /// <summary>
    /// Set by scEyeGimikKiajyo once the eye sequence matches. setObjOpteBg8 reads it to show
    /// Makimono each time that background is rebuilt.
    /// </summary>
    private bool bEyeGimik;
    private bool bTourouAkariMigi;
    private bool bItem13Use;
    /// <summary>
    /// Set when item9 has been given to character "06". It unlocks that character's third talk
    /// topic and changes when chkComment hides the comment marker.
    /// </summary>
    private bool bItem9Use;
    /// <summary>
    /// Guards Emakakejyo_neji so scNejiKaijyo can run only once.
    /// </summary>
    private bool bNejiGimik;
    /// <summary>
    /// bUnMigime and bUnHidarime record which eye has been placed through Un_Me. The eye buttons
    /// are enabled only when both are true.
    /// </summary>
    private bool bUnMigime;
    private bool bUnHidarime;

    protected override void AwakeStg()
    {

    }

    protected override void StartStg()
    {
        // Sets the current background index before the Bg4 setup calls that follow.
        iNowBg = 4;
        
        // item30 is the starting inventory item. Massya_kubomi later checks whether it is the
        // selected item.
        listStrItem.Add("item30");

        setObjBaseBg4();
        setObjOpteBg4();

        // These are the places the player can move to on this stage.
        listGoMovePossiblePlace.AddRange(new GameObject[]{
            GC_GameManager.goTorii,
            GC_GameManager.goTyouzusya,
            GC_GameManager.goSandou,
            GC_GameManager.goRoumon,
            GC_GameManager.goEmakakesyo,
            GC_GameManager.goHaidenmae,
            GC_GameManager.goMassya            
        });

        // Registers each clip before it is played. Both BGM tracks pass true as the last argument,
        // and every SE passes false.
        AudioManager.instance._SetData("youki", enumSoundType.BGM, false, 1f, true);
        AudioManager.instance._SetData("tansaku", enumSoundType.BGM, false, 1, true);
        AudioManager.instance._SetData("bashi", enumSoundType.SE, false, 1, false);
        AudioManager.instance._SetData("dosa", enumSoundType.SE, false, 1, false);
        AudioManager.instance._SetData("goto", enumSoundType.SE, false, 1, false);
        AudioManager.instance._SetData("pikon", enumSoundType.SE, false, 1, false);
        AudioManager.instance._SetData("katan", enumSoundType.SE, false, 1, false);
        AudioManager.instance._SetData("don", enumSoundType.SE, false, 1, false);
        AudioManager.instance._SetData("damage", enumSoundType.SE, false, 1, false);
        AudioManager.instance._SetData("suzu", enumSoundType.SE, false, 1, false);
        AudioManager.instance._SetData("onaka", enumSoundType.SE, false, 1, false);
        AudioManager.instance._SetData("safebutton", enumSoundType.SE, false, 1, false);
        AudioManager.instance._SetData("keyopen", enumSoundType.SE, false, 1, false);
        AudioManager.instance._SetData("match", enumSoundType.SE, false, 1, false);
        AudioManager.instance._SetData("gako", enumSoundType.SE, false, 1, false);
        AudioManager.instance._SetData("hontubo", enumSoundType.SE, false, 1, false);

        // Only "tansaku" starts here. strBeforBGMName records it as the current track for later
        // BGM switching.
        AudioManager.instance._Play("tansaku");

        strBeforBGMName = "tansaku";
        setCsvData();

        // Buttons stay gray until scFirstAction's talk runs, four seconds later.
        setButtonColorGray();

        // Started by name, so it can also be stopped by name through StopCoroutine(string).
        StartCoroutine("scFirstAction");

    }

    protected override void setObjOpteBg4()
    {
        //Bgの初期化
        if (bFirstShowPlaceBg04)
        {
            setCharaAllProcess("40");
        }
        // Both bells are always enabled, so scStartSuzuGimik can find their TweenPosition
        // components.
        goBg.transform.FindChild("SuzuMigi").gameObject.SetActive(true);
        goBg.transform.FindChild("SuzuHidari").gameObject.SetActive(true);
    }

    protected override void setObjOpteBg5()
    {

        // Once item11 is held, the Syokudai object stays hidden so it cannot be collected again.
        if (bItem11Get)
        {
            goBg.transform.FindChild("Syokudai").gameObject.SetActive(false);
        }

        // PlayerPrefs.GetString returns an empty string when the key is missing. The Substring
        // below needs at least three characters or it throws.
        string strGalleryCard1Flg = PlayerPrefs.GetString("GalleryCard1Flg");

        // CardTagata1 appears only if the card has not been taken this run and character 2 of the
        // saved gallery string is "0". ctrlGetCard updates that same position when the card is
        // collected.
        if (!bCardItem3)
        {
            if (strGalleryCard1Flg.Substring(2, 1) == "0")
            {
                goBg.transform.FindChild("CardTagata1").gameObject.SetActive(true);
            }
        }
    }
    protected override void setObjOpteBg6()
    {
        // Hides Rousoku and Ohagi once item13 or item9 has been obtained, so a revisit matches the
        // inventory.
        if (bItem13Get)
        {
            goBg.transform.FindChild("Rousoku").gameObject.SetActive(false);
        }

        if (bItem9Get)
        {
            goBg.transform.FindChild("Ohagi").gameObject.SetActive(false);
        }

        // Until the place has been visited once, a delayed talk 40 runs three seconds after the
        // view appears.
        if (!bFirstShowPlaceBg06)
        {
            StartCoroutine(scJikansaTalk(40, 3.0f));
        }
    }

    protected override void setObjOpteBg7()
    {
        // The water loop plays quietly at 0.2 here. Tyouzubati raises it to 0.7 while zoomed, and
        // resetBgZmOpt drops it back to 0.2.
        AudioManager.instance._Play("water");
        AudioManager.instance.chageVolume("water", 0.2f);

        goBg.transform.FindChild("Hisyaku1").gameObject.SetActive(false);
        goBg.transform.FindChild("Water").gameObject.SetActive(true);

        // Swaps both statue sprites for fixed variants on this background. setTyouzuZmKomainu does
        // the same in the zoomed view.
        goBg.transform.FindChild("TyouzuyaKomainuMigi").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_a2";
        goBg.transform.FindChild("TyouzuyaKomainuHidari").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_un4";

        // On a first visit flag, character "06" is placed directly. Otherwise talk 245 runs after
        // three seconds.
        if (bFirstShowPlaceBg07)
        {
            setCharaAllProcess("06");
        }
        else if (!bFirstShowPlaceBg07)
        {
            StartCoroutine(scJikansaTalk(245, 3.0f));
        }
    }
    protected override void setObjOpteBg8()
    {
        goBg.transform.FindChild("Hisyaku2").gameObject.SetActive(false);
        goBg.transform.FindChild("Match").gameObject.SetActive(false);

        // Restores puzzle results on rebuild: the scroll after the eye puzzle, and each statue eye
        // already placed.
        if (bEyeGimik)
        {
            goBg.transform.FindChild("Makimono").gameObject.SetActive(true);
        }

        if (bUnHidarime)
        {
            goBg.transform.FindChild("Un_hidarime").gameObject.SetActive(true);
        }
        if (bUnMigime)
        {
            goBg.transform.FindChild("Un_migime").gameObject.SetActive(true);
        }

    }

    protected override void setObjOpteBg9()
    {
        // Swaps the gate sprite for its collider version and shows both lanterns. These become the
        // Roumon_MonCol, TourouMigi and TourouHidari targets in setBgCollider.
        goBg.transform.FindChild("Roumon_Memo").gameObject.SetActive(false);
        goBg.transform.FindChild("Roumon_Mon").gameObject.SetActive(false);
       goBg.transform.FindChild("Roumon_MonCol").gameObject.SetActive(true);
       goBg.transform.FindChild("TourouMigi").gameObject.SetActive(true);
       goBg.transform.FindChild("TourouHidari").gameObject.SetActive(true);

       setCharaAllProcess("03");


    }

    protected override void setObjOpteBg10()
    {
        
           
        
    }

    /// <summary>
    /// Hides GC_GameManager.goComment once every topic for the character has been heard. Otherwise
    /// it shows it. Each status string holds one flag character per topic, with topic 1 at position
    /// 0, as setChkOn reads them.
    /// </summary>
    protected override void chkComment(string strTargetCharaNum)
    {
        switch (strTargetCharaNum)
        {
            case "40":
                // Character "40" has two topics, so "1100" means both have been read.
                if (strImigoTalkStatus == "1100")
                {
                    GC_GameManager.goComment.SetActive(false);
                }
                else
                {
                    GC_GameManager.goComment.SetActive(true);
                }
                break;
            case "03":
                // Character "03" has four topics, all of which must read "1".
                if (strTagataTalkStatus == "1111")
                {
                    GC_GameManager.goComment.SetActive(false);
                }
                else
                {
                    GC_GameManager.goComment.SetActive(true);
                }
                break;
            case "06":
                // Character "06" offers a third topic only after item9 is used. So "1100" counts
                // as finished only while bItem9Use is false, and "1110" is needed after that.
                if (strKuroSiroTalkStatus == "1100" && !bItem9Use)
                {
                    GC_GameManager.goComment.SetActive(false);
                }
                else if (strKuroSiroTalkStatus == "1110")
                {
                    GC_GameManager.goComment.SetActive(false);
                }
                else
                {
                    GC_GameManager.goComment.SetActive(true);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Grays the buttons at once, then starts talk iTalkNo after fInterVal seconds. For example,
    /// (40, 3.0f) starts talk 40 three seconds later.
    /// </summary>
    IEnumerator scJikansaTalk(int iTalkNo,float fInterVal)
    {
        setButtonColorGray();
        yield return new WaitForSeconds(fInterVal);
        ctrlTalk(iTalkNo);

    }

    IEnumerator scFirstAction()
    {


        // Waits out the opening before talk 722 starts.
        yield return new WaitForSeconds(4.0f);

        ctrlTalk(722);
    }



    /// <summary>
    /// Plays the button sound and a fade. After four seconds it rebuilds the view as Bg2, puts the
    /// tap layer at depth 100, tints haikei1 and clears the black-screen text. Talk 1 starts after
    /// another four seconds.
    /// </summary>
    public IEnumerator scStartStg()
    {
        AudioManager.instance._Play("button");


        setBottomObj("Common/FadeInOut4");

        yield return new WaitForSeconds(4.0f);



        GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;

        setObjBaseBg2();
        setObjOpteBg2();

        goBg.transform.FindChild("haikei1").gameObject.GetComponent<UISprite>().color = new Color32(253, 177, 177, 255);

        resetBlackScreenText();

        yield return new WaitForSeconds(4.0f);

        ctrlTalk(1);
    }

    /// <summary>
    /// Receives the finished talk's id in strArrArg[0]. It always starts scAutoFadeMoveTalk with
    /// the same array, then runs any extra action tied to that id.
    /// </summary>
    protected override void setEndTalkOption(string[] strArrArg)
    {
        StartCoroutine("scAutoFadeMoveTalk", strArrArg);




        switch (strArrArg[0].ToString())
        {
            case "96":
                // Hides the omamori that Massya_kubomi showed in the zoom view.
                goZmBg.transform.FindChild("omamori").gameObject.SetActive(false);
                break;
            case "270":
                setCharaAllProcess("06");
                break;
            case "335":
                // Talks 335 and 664 both end in scGoToResult.
                StartCoroutine("scGoToResult");
                break;
            case "624":
                AudioManager.instance._Play("get");
                // Gives item14: the get sound, the zoomed item view, the inventory entry and the
                // flag. The zoomed view's "batu" child is then bound to destroyZmItem so that it
                // closes the view.
                GC_ItemManager.setZmItem("item14");

                listStrItem.Add("item14");

                bItem14Get = true;

                GC_GameManager.goComment.SetActive(true);

                goTmp = GC_ItemManager.goZmItem.transform.FindChild("batu").gameObject;
                MyLib.MyMethod.setBm(ref goTmp, "destroyZmItem", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { });
                
                break;
            case "186":
                // bItem10Get guards the gift, so running talk 186 again does not add a second
                // item10.
                if (!bItem10Get)
                {
                    AudioManager.instance._Play("get");
                    GC_ItemManager.setZmItem("item10");

                    listStrItem.Add("item10");

                    bItem10Get = true;

                    GC_GameManager.goComment.SetActive(true);

                    goTmp = GC_ItemManager.goZmItem.transform.FindChild("batu").gameObject;
                    MyLib.MyMethod.setBm(ref goTmp, "destroyZmItem", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { });


                }
              
                break;
            case "664":
                StartCoroutine("scGoToResult");
                break;
            case "741":
                // Ending talk 741 places character "40" and sets the flag that setObjOpteBg4
                // checks on later rebuilds.
                setCharaAllProcess("40");
                bFirstShowPlaceBg04 = true;
                break;
            default:
                break;
        }
        
    }


    /// <summary>
    /// Handles taps on background objects. strArrArgs[0] is the tapped object's name. Many targets
    /// come in pairs: the object name calls setBgZm with a sprite name, and the case with that same
    /// sprite name runs a talk when the zoomed view itself is tapped.
    /// </summary>
    protected override void setBgCollider(string[] strArrArgs)
    {
        
        // Taps do nothing unless the search menu is open.
        if (!bSearchMenuOpen)
        {
            return;
        }

        switch (strArrArgs[0].ToString())
        {
            case "Toriiue":
                AudioManager.instance._Play("button");
                ctrlTalk(205);
                break;
            case "ZmHidariHasira":
                setBgZm("bg_torii_zmhashira_hidari");
                break;
            case "bg_torii_zmhashira_hidari":
                AudioManager.instance._Play("button");
                ctrlTalk(229);
                break;
            case "ZmMigiHasira":
                setBgZm("bg_torii_zmhashira_migi");
                break;
            case "bg_torii_zmhashira_migi":
                AudioManager.instance._Play("button");
                ctrlTalk(221);
                break;
            case "ZmKanban":
                setBgZm("bg_torii_zmkanban");
                break;
            case "bg_torii_zmkanban":
                AudioManager.instance._Play("button");
                ctrlTalk(238);
                break;
            case "Singaku":
                AudioManager.instance._Play("button");
                ctrlTalk(213);
                break;
            case "annaizuCol":
                AudioManager.instance._Play("button");
                ctrlTalk(235);
                break;
            case "KomainuHidari":
                // When the statue zoom opens, it hides Un_memoue and re-shows any eyes already
                // placed. Once both eyes are in, Un_Me is shown and both eye objects get working
                // colliders and button color, so the eye sequence can be entered.
                setBgZm("bg_sandou_zmun");
                goZmBg.transform.FindChild("Un_memoue").gameObject.SetActive(false);
                if (bUnMigime)
                {
                    goZmBg.transform.FindChild("Migime").gameObject.SetActive(true);
                }
                if (bUnHidarime)
                {
                    goZmBg.transform.FindChild("Hidarime").gameObject.SetActive(true);
                }
                if (bUnMigime && bUnHidarime)
                {
                    goZmBg.transform.FindChild("Un_Me").gameObject.SetActive(true);
                    goZmBg.transform.FindChild("Migime").gameObject.GetComponent<BoxCollider>().enabled = true;
                    goZmBg.transform.FindChild("Hidarime").gameObject.GetComponent<BoxCollider>().enabled = true;
                    goZmBg.transform.FindChild("Migime").gameObject.GetComponent<UIButtonColor>().enabled = true;
                    goZmBg.transform.FindChild("Hidarime").gameObject.GetComponent<UIButtonColor>().enabled = true;
                    
               
                }
                break;
            case "KomainuMigi":
                setBgZm("bg_sandou_zma");
                goZmBg.transform.FindChild("kuti").gameObject.SetActive(false);

                break;
            // Un_memoue, Zma_migime and Zma_hidarime are matched on purpose so they do nothing.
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
                ctrlTalk(315);
                break;
            case "bg_sandou_zma":
                AudioManager.instance._Play("button");
                ctrlTalk(303);
                break;
            case "Sahou":
                setBgZm("bg_tyouzuya_zmtukaikata");
                break;
            case "bg_tyouzuya_zmtukaikata":
                AudioManager.instance._Play("button");
                ctrlTalk(294);
                break;
            case "Tyouzubati":
                // The volume changes only if the water loop is already playing. setTyouzuZmWater
                // then calls _Play("water") again.
                if (AudioManager.instance.isPlaySound("water"))
                {
                    AudioManager.instance.chageVolume("water", 0.7f);
                }
                setBgZm("bg_tyouzuya_zmoke");
                setTyouzuZmWater();
                setTyouzuZmKomainu();
                 // Shows the zoom cancel button and sets bZmBgSelect for this zoom, which the
                 // other zooms here do not do.
                 GC_GameManager.goZmBgCancel.SetActive(true);
                GC_GameManager.bZmBgSelect = true;

                break;
            case "TyouzubatiZm":
                 AudioManager.instance._Play("button");
                ctrlTalk(278);
                break;
            case "Jyaguti":
                AudioManager.instance._Play("button");
                ctrlTalk(286);
                break;
            case "TourouHidari":
                AudioManager.instance._Play("button");
                // Both lanterns lead to the same talk 370.
                goBg.transform.FindChild("TourouHidari").gameObject.SetActive(true);
                ctrlTalk(370);
                break;
            case "TourouMigi":
                AudioManager.instance._Play("button");
                goBg.transform.FindChild("TourouMigi").gameObject.SetActive(true);
                ctrlTalk(370);
                break;
            case "Roumon_kabe":
                AudioManager.instance._Play("button");
                ctrlTalk(378);
                break;
            case "Roumon_MonCol":
                AudioManager.instance._Play("button");
                ctrlTalk(358);
                break;
            case "SuzuMigi":
                // The bell name is passed as the single argument to the string-named coroutine.
                StartCoroutine("scStartSuzuGimik", "migi");

                break;
            case "SuzuHidari":
                StartCoroutine("scStartSuzuGimik", "hidari");
                break;
            case "ZmSaisenBako":
                AudioManager.instance._Play("button");
                setBgZm("bg_haidenmae_zmsaisenbako");
                break;
            case "Hidenmae_saisenbakosita":
                // Only item13 selected reveals the lit version of the spot and goen. Any other
                // selection, or none, gives talk 14.
                if (strSelectItemName == "item13")
                {
                    AudioManager.instance._Play("get");

                    goZmBg.transform.FindChild("saisenbakositaakarui").gameObject.SetActive(true);
                    goZmBg.transform.FindChild("goen").gameObject.SetActive(true);
                    goZmBg.transform.FindChild("saisenbakosita").gameObject.SetActive(false);
                }
                else
                {
                    AudioManager.instance._Play("button");
                    ctrlTalk(14);
                }
                break;
            case "goen":
                // Gives item12 in exchange for item13. The list entry and the icon clone are both
                // removed.
                ctrlGetItem("item12");
                listStrItem.Remove("item13");
                Destroy(GameObject.Find("item13icon(Clone)"));
                break;
            case "Haidenmae_saisenbako":
                AudioManager.instance._Play("button");
                ctrlTalk(1);
                break;
            case "Massya_Torii":
                AudioManager.instance._Play("button");
                ctrlTalk(57);
                break;
            case "Massya_IwaKubomi":
                setBgZm("bg_massya_zmIwa");
                break;
            case "Massya_Iwa":
                AudioManager.instance._Play("button");
                ctrlTalk(70);
                break;
            case "Massya_kubomi":
                // With item30 selected, shows the omamori in the zoom before talk 92. It is hidden
                // again when talk 96 ends.
                if (strSelectItemName == "item30")
                {
                    AudioManager.instance._Play("button");

                    goZmBg.transform.FindChild("omamori").gameObject.SetActive(true);
                    ctrlTalk(92);
                }
                else
                {
                    AudioManager.instance._Play("button");
                    ctrlTalk(81);
                }
                break;
            case "Massya_Ohagi":
                ctrlGetItem("item9");
                // Collects item9 and destroys objects tagged "Item1".
                MyMethod.setDestroyTag("Item1");
                break;
            case "bg_massya_zmIwa":
                AudioManager.instance._Play("button");
                ctrlTalk(70);
                break;
            case "Massya_Rousoku":
                AudioManager.instance._Play("button");
                // Trades the selected item11 for item13. Without it, talk 118 runs instead.
                if (strSelectItemName == "item11")
                {
                    listStrItem.Remove("item11");
                    Destroy(GameObject.Find("item11icon(Clone)"));

                    ctrlGetItem("item13");
                }
                else
                {
                    ctrlTalk(118);
                }
                break;
            case "Emakakejyo_ZmEma":
                setBgZm("bg_emakakejyo_zmEmaHint");
                break;
            case "bg_emakakejyo_zmEmaHint":
                AudioManager.instance._Play("button");
                ctrlTalk(143);
                break;
            case "Emakakejyo_ZmOmikuji":
                setBgZm("bg_emakakejyo_zmOmikuji");
                // Once item10 is held, the lid and the screw stay hidden in this zoom. The zoomed
                // view then gives talk 708 instead of 155.
                if (bItem10Get)
                {
                    goZmBg.transform.FindChild("futa").gameObject.SetActive(false);
                    goZmBg.transform.FindChild("neji").gameObject.SetActive(false);

                }
                break;
            case "bg_emakakejyo_zmOmikuji":
                AudioManager.instance._Play("button");
                if (!bItem10Get)
                {
                    ctrlTalk(155);
                }
                else if (bItem10Get)
                {
                    ctrlTalk(708);
                }
                break;
            case "Emakakejyo_Syokudai":
                ctrlGetItem("item11");
                break;
            case "Emakakejyo_neji":
                // Needs item12 selected, and bNejiGimik stops a second run.
                if (strSelectItemName == "item12" && !bNejiGimik)
                {
                    StartCoroutine("scNejiKaijyo");

                }
                break;

            case "Un_Me":
                // item14 fills the migi eye and item10 fills the hidari eye. Each one updates both
                // the zoom and the base background, uses up the item, refreshes the item box and
                // runs its talk. The both-eyes check repeats the KomainuHidari unlock, so the
                // puzzle is live at once.
                if (strSelectItemName == "item14")
                {
                    goZmBg.transform.FindChild("Migime").gameObject.SetActive(true);
                    goBg.transform.FindChild("Un_migime").gameObject.SetActive(true);
                    bUnMigime = true;

                    listStrItem.Remove("item14");
                    setItemBox();
                    ctrlTalk(341);

                    if (bUnMigime && bUnHidarime)
                    {
                        goZmBg.transform.FindChild("Un_Me").gameObject.SetActive(true);
                        goZmBg.transform.FindChild("Migime").gameObject.GetComponent<BoxCollider>().enabled = true;
                        goZmBg.transform.FindChild("Hidarime").gameObject.GetComponent<BoxCollider>().enabled = true;
                        goZmBg.transform.FindChild("Migime").gameObject.GetComponent<UIButtonColor>().enabled = true;
                        goZmBg.transform.FindChild("Hidarime").gameObject.GetComponent<UIButtonColor>().enabled = true;
                        
                    }
                }
                else if (strSelectItemName == "item10")
                {
                    goZmBg.transform.FindChild("Hidarime").gameObject.SetActive(true);
                    goBg.transform.FindChild("Un_hidarime").gameObject.SetActive(true);
                    bUnHidarime = true;

                    listStrItem.Remove("item10");
                    setItemBox();
                    ctrlTalk(349);

                    if (bUnMigime && bUnHidarime)
                    {
                        goZmBg.transform.FindChild("Un_Me").gameObject.SetActive(true);
                        goZmBg.transform.FindChild("Migime").gameObject.GetComponent<BoxCollider>().enabled = true;
                        goZmBg.transform.FindChild("Hidarime").gameObject.GetComponent<BoxCollider>().enabled = true;
                        goZmBg.transform.FindChild("Migime").gameObject.GetComponent<UIButtonColor>().enabled = true;
                        goZmBg.transform.FindChild("Hidarime").gameObject.GetComponent<UIButtonColor>().enabled = true;
                    }

                }
                break;
            case "Un_Hidarime":
                // Un_Hidarime and Un_Migime feed one digit each into chkKomainuEyeGimik.
                chkKomainuEyeGimik("hidari");
                break;
            case "Un_Migime":
                chkKomainuEyeGimik("migi");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Swings one bell for two seconds with its TweenPosition, then stops it and releases the
    /// global input blocker.
    /// </summary>
    IEnumerator scStartSuzuGimik(string strSuzuName)
    {
        AudioManager.instance._Play("hontubo");
        twpTmp = goBg.transform.FindChild("SuzuMigi").gameObject.GetComponent<TweenPosition>();
        twpTmp2 = goBg.transform.FindChild("SuzuHidari").gameObject.GetComponent<TweenPosition>();

        if (strSuzuName == "migi")
        {
            // A migi tap while its tween is still enabled leaves at once, so tmpNull and the
            // blocker reset below do not run.
            if (twpTmp.enabled)
            {
                yield break;
            }
            else
            {
                // ResetToBeginning rewinds the tween and enabling it starts the swing. The tween
                // is fetched again after the wait, because the shared field may have been
                // reassigned in between.
                twpTmp.ResetToBeginning();
                twpTmp.enabled = true;

                yield return new WaitForSeconds(2.0f);

                twpTmp = goBg.transform.FindChild("SuzuMigi").gameObject.GetComponent<TweenPosition>();
                twpTmp.enabled = false;
            }
        }
        else if (strSuzuName == "hidari")
        {
            // The hidari bell has no running check. Turning the component off and on again
            // restarts it even in the middle of a swing.
            twpTmp2.ResetToBeginning();
            twpTmp2.enabled = false;
            twpTmp2.enabled = true;

            yield return new WaitForSeconds(2.0f);

            twpTmp2 = goBg.transform.FindChild("SuzuHidari").gameObject.GetComponent<TweenPosition>();
            twpTmp2.enabled = false;


        }

        // Clears the shared temporary references before lifting the input block.
        tmpNull();

        GC_GameManager.goAllNotActive.SetActive(false);

    }


    /// <summary>
    /// Blocks input and plays the screw's rotate and fade tweens. After two seconds it removes the
    /// lid, uses up item12, refreshes the item box and starts talk 179. bNejiGimik is set before
    /// input is released.
    /// </summary>
    IEnumerator scNejiKaijyo()
    {
        AudioManager.instance._Play("get");

        GC_GameManager.goAllNotActive.SetActive(true);
        goZmBg.transform.FindChild("neji").GetComponent<TweenRotation>().enabled = true;
        goZmBg.transform.FindChild("neji").GetComponent<TweenAlpha>().enabled = true;
        
        yield return new WaitForSeconds(2.0f);
        goZmBg.transform.FindChild("futa").gameObject.SetActive(false);
        listStrItem.Remove("item12");
        setItemBox();

        ctrlTalk(179);
        bNejiGimik = true;
        GC_GameManager.goAllNotActive.SetActive(false);

    }

    /// <summary>
    /// Blocks input, and after one second plays the sound and hides Roumon_Mon. After another
    /// second it starts talk 298 and releases input.
    /// </summary>
    IEnumerator scOpenRoumon()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        AudioManager.instance._Play("gako");
        goBg.transform.FindChild("Roumon_Mon").gameObject.SetActive(false);

        yield return new WaitForSeconds(1.0f);

        ctrlTalk(298);



        GC_GameManager.goAllNotActive.SetActive(false);
    }

    /// <summary>
    /// Sets both statues in the basin zoom to fixed sprites and turns off their colliders, so they
    /// cannot be tapped in this view.
    /// </summary>
    private void setTyouzuZmKomainu()
    {
        goZmBg.transform.FindChild("KomainuZmMigi").GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_a2";
        goZmBg.transform.FindChild("KomainuZmHidari").GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_un4";
        goZmBg.transform.FindChild("KomainuZmMigi").GetComponent<BoxCollider>().enabled = false;
        goZmBg.transform.FindChild("KomainuZmHidari").GetComponent<BoxCollider>().enabled = false;
    }
    /// <summary>
    /// Starts the water sound and shows the zoomed water with its sprite.
    /// </summary>
    private void setTyouzuZmWater()
    {
        AudioManager.instance._Play("water");

        goZmBg.transform.FindChild("ZmWater").gameObject.SetActive(true);
        goZmBg.transform.FindChild("ZmWater").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_water3";

    }
    /// <summary>
    /// Picks the wrong-item talk for each character. Any other character id gets no talk.
    /// </summary>
    private void setItemWrongTalk(string strCharaNum)
    {
        switch (strCharaNum)
        {
            case "40":
                ctrlTalk(673);
                break;
            case "03":
                ctrlTalk(683);
                break;
            case "06":
                ctrlTalk(696);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns true only when item9 is given to character "06" after that character's second topic
    /// flag (position 1) is "1". In that case it runs talk 548, marks item9 as used and removes it
    /// from the list and the icon. Every other pairing returns false, and setCharaTap then plays
    /// the wrong-item talk.
    /// </summary>
    private bool setItemToChara(string strCharaNum)
    {
        if (strCharaNum == "06" && strSelectItemName == "item9")
        {
            if (strKuroSiroTalkStatus.Substring(1, 1) == "1")
            {

                ctrlTalk(548);
                bItem9Use = true;
                listStrItem.Remove("item9");

                Destroy(GameObject.Find("item9icon(Clone)"));

                return true;
            }
        }

        return false;
    }


    protected override void setCharaTap(string[] strCharaNum)
    {
        // When the file menu is open but no item is selected, the tap is ignored.
        if (bFileMenuOpen)
        {
            if (strSelectItemName == string.Empty||strSelectItemName==null)
            {
                return;
            }                
        }
        
        // When the file menu is open with an item selected, the tap offers that item to the
        // character.
        if (bFileMenuOpen && strSelectItemName != string.Empty)
        {
            AudioManager.instance._Play("button");
            if (setItemToChara(strCharaNum[0]))
            {
                return;
            }
            else
            {
                setItemWrongTalk(strCharaNum[0]);
                // Records that a wrong-item talk is running and with which character. The next
                // tap, while a character stands on screen, resets through setCharaAllProcess.
                bItemWrongTalking = true;
                strTalkingChara = strCharaNum[0];

            }
        }
        else
        {
            if (bCharaStandBg && bItemWrongTalking)
            {
                setCharaAllProcess(strCharaNum[0]);
                bItemWrongTalking = false;
                bDestroyZmItemTalking = false;
            }
            else
            {
                AudioManager.instance._Play("button");


                // Opens the talk menu and raises the mask to depth 83 so it sits behind the menu.
                setBottomObj("Common/TalkMenu", ref goTalkMenu);

                GC_GameManager.goMask.SetActive(true);

                GC_GameManager.goMask.GetComponent<UISprite>().depth = 83;

                if (bCharaStandBg)
                {
                    // When another character was already talking on a standing background, the
                    // standing sprite is replaced with the tapped one.
                    if (bTalkingChara)
                    {
                        resetStandChara();
                        setStandChara(strCharaNum[0]);
                    }

                }



                bTalkingChara = true;
                GC_GameManager.goFooter.SetActive(false);
                // makeQuestion must run first, because it sets goTmp to goTmp4 and setChkOn writes
                // check marks into those objects.
                makeQuestion(strCharaNum[0]);

                setChkOn(strCharaNum[0]);
                strTalkingChara = strCharaNum[0];
            }
        }
    }

    /// <summary>
    /// Combines items in the zoomed item view: strArrArgs[0] is the zoomed item and
    /// strSelectItemName is the item applied to it. item4 with item5, in either order, gives item6.
    /// item7 gives item8 whatever non-empty item is selected.
    /// </summary>
    protected override void setItemGousei(string[] strArrArgs)
    {
        if (strSelectItemName == string.Empty)
        {
            return;
        }

        switch (strArrArgs[0].ToString())
        {
            case "item4":
                if (strSelectItemName == "item5")
                {
                    AudioManager.instance._Play("get");

                    Destroy(GameObject.Find("item4icon(Clone)"));
                    Destroy(GameObject.Find("item5icon(Clone)"));

                    // Both icons are removed, but only the zoomed view of the item in
                    // strArrArgs[0] is destroyed.
                    Destroy(GameObject.Find("ZmItem_item4(Clone)"));

                    listStrItem.Remove("item4");
                    listStrItem.Remove("item5");

                    GC_GameManager.bZmItemSelect = false;
                    GC_GameManager.bItemSelect = false;

                    ctrlGetItem("item6");

                    // Destroys all objects tagged "ItemIcon" before setItemBox rebuilds the box
                    // from listStrItem.
                    MyMethod.setDestroyTag("ItemIcon");

                    GC_GameManager.bItemSelect = false;
                    setItemBox();
                }
                break;
            case "item5":
                if (strSelectItemName == "item4")
                {
                    AudioManager.instance._Play("get");
                    Destroy(GameObject.Find("item4icon(Clone)"));
                    Destroy(GameObject.Find("item5icon(Clone)"));

                    Destroy(GameObject.Find("ZmItem_item5(Clone)"));
                    listStrItem.Remove("item4");
                    listStrItem.Remove("item5");
                    GC_GameManager.bZmItemSelect = false;

                    ctrlGetItem("item6");

                    MyMethod.setDestroyTag("ItemIcon");

                    GC_GameManager.bItemSelect = false;
                    setItemBox();



                }
                break;
            case "item7":
                AudioManager.instance._Play("match");

                Destroy(GameObject.Find("item7icon(Clone)"));
                Destroy(GameObject.Find("ZmItem_item7(Clone)"));
                listStrItem.Remove("item7");
                GC_GameManager.bZmItemSelect = false;

                ctrlGetItem("item8");

                MyMethod.setDestroyTag("ItemIcon");

                GC_GameManager.bItemSelect = false;
                setItemBox();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Plays the talk tied to the item whose zoomed view was closed. It then rebinds the open
    /// menu's Reset button to closeFooterMenu with that menu's name and "SoundOn".
    /// </summary>
    protected override void destroyZmItemTalkOpt(string[] strArrArgs)
    {
        switch (strArrArgs[0].ToString())
        {
            case "item9":
                ctrlTalk(104);
                break;
            case "item12":
                ctrlTalk(28);
                break;
            case "item11":
                ctrlTalk(194);
                break;
            case "item13":
                ctrlTalk(129);
                break;
            default:
                break;
        }

        if (bSearchModeTalking)
        {
            goTmp2 = GC_GameManager.goSearchMenu.transform.FindChild("Reset").gameObject;
            MyMethod.setBm(ref goTmp2, "closeFooterMenu", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "Search", "SoundOn" });
        }
        else if (bFileModeTalking)
        {
            goTmp2 = GC_GameManager.goFileMenu.transform.FindChild("Reset").gameObject;
            MyMethod.setBm(ref goTmp2, "closeFooterMenu", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "File", "SoundOn" });
        }
    }

    /// <summary>
    /// Closes the talk menu and shows the footer again. strArrArgs[0] is the topic number and
    /// strArrArgs[1] the character id, as bound in makeQuestion. Each branch starts that topic's
    /// talk and records the topic through setStatusChage.
    /// </summary>
    protected override void setTalkMenuSelect(string[] strArrArgs)
    {
        AudioManager.instance._Play("button");

        Destroy(goTalkMenu);

        goTalkMenu = null;
        GC_GameManager.goFooter.SetActive(true);

        switch (strArrArgs[0].ToString())
        {
            case "1":
                if (strArrArgs[1].ToString() == "40")
                {
                    ctrlTalk(388);
                    strImigoTalkStatus = setStatusChage(strImigoTalkStatus, 1);
                }
                else if (strArrArgs[1].ToString() == "03")
                {
                    ctrlTalk(425);
                    strTagataTalkStatus = setStatusChage(strTagataTalkStatus, 1);
                }
                else if (strArrArgs[1].ToString() == "06")
                {
                    ctrlTalk(509);
                    strKuroSiroTalkStatus = setStatusChage(strKuroSiroTalkStatus, 1);
                }
                break;
            case "2":
                if (strArrArgs[1].ToString() == "40")
                {
                    ctrlTalk(409);
                    strImigoTalkStatus = setStatusChage(strImigoTalkStatus, 2);
                }
                else if (strArrArgs[1].ToString() == "03")
                {
                    ctrlTalk(443);
                    strTagataTalkStatus = setStatusChage(strTagataTalkStatus, 2);
                }
                else if (strArrArgs[1].ToString() == "06")
                {
                    ctrlTalk(530);
                    strKuroSiroTalkStatus = setStatusChage(strKuroSiroTalkStatus, 2);
                }
                break;
            case "3":
                // Topics 3 and 4 exist only for the characters that makeQuestion gives a third or
                // fourth button.
                if (strArrArgs[1].ToString() == "03")
                {
                    ctrlTalk(467);
                    strTagataTalkStatus = setStatusChage(strTagataTalkStatus, 3);
                }
                else if (strArrArgs[1].ToString() == "06")
                {
                    ctrlTalk(633);
                    strKuroSiroTalkStatus = setStatusChage(strKuroSiroTalkStatus, 3);
                }
                break;
            case "4":
                if (strArrArgs[1].ToString() == "03")
                {
                    ctrlTalk(491);
                    strTagataTalkStatus = setStatusChage(strTagataTalkStatus, 4);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Plays a button sound and appends "1" for migi or "0" for hidari. The check runs only when
    /// exactly eight digits are collected. Only a match starts the unlock, and a mismatch leaves
    /// the string as it is until resetBgZmOpt clears it.
    /// </summary>
    private void chkKomainuEyeGimik(string strEyeStatus)
    {
        AudioManager.instance._Play("safebutton");

        if (strEyeStatus == "migi")
        {
            strEyeGimikAns = strEyeGimikAns + "1";
        }
        else if (strEyeStatus == "hidari")
        {
            strEyeGimikAns = strEyeGimikAns + "0";
        }

        if (strEyeGimikAns.Length == 8)
        {
            //0が左目
           
          
            if (strEyeGimikAns == "00010110")
            {

        

                // Shows Makimono on the base background right away. setObjOpteBg8 restores it
                // later through bEyeGimik.
                StartCoroutine("scEyeGimikKiajyo");
                goBg.transform.FindChild("Makimono").gameObject.SetActive(true);
            }
            
        }
    }

    /// <summary>
    /// Sets bEyeGimik at once, then blocks input for one second. It then replaces the statue's
    /// mouth with the scroll in the zoom and starts talk 660. setNextTalkOpt hides the scroll again
    /// when talk 662 comes up.
    /// </summary>
    private IEnumerator scEyeGimikKiajyo()
    {
        AudioManager.instance._Play("keyopen");
        GC_GameManager.goAllNotActive.SetActive(true);
        bEyeGimik = true;
        yield return new WaitForSeconds(1.0f);
        goZmBg.transform.FindChild("kuti").gameObject.SetActive(false);
        goZmBg.transform.FindChild("makimono").gameObject.SetActive(true);
        ctrlTalk(660);
        GC_GameManager.goAllNotActive.SetActive(false);

    }


    /// <summary>
    /// Runs when a zoom view is reset. It empties the partial eye sequence and puts the water
    /// volume back to 0.2.
    /// </summary>
    protected override void resetBgZmOpt()
    {
        if (strEyeGimikAns != string.Empty)
        {
            strEyeGimikAns = string.Empty;
        }
        setWaterVolume(0.2f);
    }

    /// <summary>
    /// Flashes the chosen answer's TweenColor while input is blocked for one second. It then
    /// destroys the question menu, hides the talk parent, and picks the result by matching the
    /// question text in uilFullLabel. The two recognised texts differ only in the number of
    /// trailing dots.
    /// </summary>
    private IEnumerator setQuestionAns(string[] strArrArgs)
    {
        AudioManager.instance._Play("button");
        
       
        goQuestionMenu.transform.FindChild("Ans" + strArrArgs[0].ToString()).gameObject.GetComponent<TweenColor>().enabled = true;

        GC_GameManager.goAllNotActive.SetActive(true);
        yield return new WaitForSeconds(1);
        GC_GameManager.goAllNotActive.SetActive(false);

        Destroy(goQuestionMenu);
        goQuestionMenu = null;
        GC_GameManager.C_TalkObj.goParrent.SetActive(false);
        
        switch (GC_GameManager.uilFullLabel.text)
        {
            case "私は……"://Stage6
                // Answer "3" to either question starts scGoToEnding(1, true), and answer "4"
                // starts that question's own talk. Any other answer only closes the menu.
                if (strArrArgs[0].ToString() == "3")
                {
                    StartCoroutine(scGoToEnding(1, true));
                    
                }
                else if (strArrArgs[0].ToString() == "4")
                {
                    ctrlTalk(571);
                }
                break;

            case "私は………":
                if (strArrArgs[0].ToString() == "3")
                {
                    StartCoroutine(scGoToEnding(1, true));
                    
                }
                else if (strArrArgs[0].ToString() == "4")
                {
                    ctrlTalk(598);
                }
                break;
            default:
                break;
        }
    }

    protected override void setNextTalkOpt(string[] iTalkNo)
    {
        switch (iTalkNo[0].ToString())
        {
            case "662":
                goZmBg.transform.FindChild("makimono").gameObject.SetActive(false);
                break;
        }
    }


    /// <summary>
    /// Fills the talk menu for the tapped character. It sets the comment marker, enables one Talk
    /// button per topic, labels it, and binds it to setTalkMenuSelect with {topic number, character
    /// id}. It leaves the buttons in goTmp to goTmp4 for setChkOn.
    /// </summary>
    private void makeQuestion(string strCharaName)
    {
     
            switch (strCharaName)
            {
                case "40":
                    chkComment("40");
                    goTmp = goTalkMenu.transform.FindChild("Talk1").gameObject;
                    goTmp2 = goTalkMenu.transform.FindChild("Talk2").gameObject;

                    goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
                    goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);

                    goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "タガタさんについて";
                    goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "巻物について";

                    MyMethod.setBm(ref goTmp, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "1", strCharaName });
                    MyMethod.setBm(ref goTmp2, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "2", strCharaName });

                    break;
                case "03":
                    chkComment("03");
                    goTmp = goTalkMenu.transform.FindChild("Talk1").gameObject;
                    goTmp2 = goTalkMenu.transform.FindChild("Talk2").gameObject;
                    goTmp3 = goTalkMenu.transform.FindChild("Talk3").gameObject;
                    goTmp4 = goTalkMenu.transform.FindChild("Talk4").gameObject;

                    goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
                    goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);
                    goTalkMenu.transform.FindChild("Talk3").gameObject.SetActive(true);
                    goTalkMenu.transform.FindChild("Talk4").gameObject.SetActive(true);
                    goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "巻物について";
                    goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "イミゴについて";
                    goTmp3.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "タガタについて";
                    goTmp4.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "名前について";


                    MyMethod.setBm(ref goTmp, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "1", strCharaName });
                    MyMethod.setBm(ref goTmp2, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "2", strCharaName });
                    MyMethod.setBm(ref goTmp3, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "3", strCharaName });
                    MyMethod.setBm(ref goTmp4, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "4", strCharaName });

                    break;
                case "06":
                    chkComment("06");
                    goTmp = goTalkMenu.transform.FindChild("Talk1").gameObject;
                    goTmp2 = goTalkMenu.transform.FindChild("Talk2").gameObject;


                    goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
                    goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);

                    goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "クロとシロについて";
                    goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "お母さんについて";


                    MyMethod.setBm(ref goTmp, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "1", strCharaName });
                    MyMethod.setBm(ref goTmp2, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "2", strCharaName });

                    // The third topic appears only after item9 has been given. Its check mark is
                    // set here, because setChkOn reads only the first two flags for "06".
                    if (bItem9Use)
                    {

                        goTmp3 = goTalkMenu.transform.FindChild("Talk3").gameObject;
                        goTalkMenu.transform.FindChild("Talk3").gameObject.SetActive(true);
                        goTmp3.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "オハギについて";


                        MyMethod.setBm(ref goTmp3, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[] { "3", strCharaName });

                        if (strKuroSiroTalkStatus.Substring(2, 1) == "1")
                        {
                            goTmp3.transform.FindChild("chk").gameObject.SetActive(true);
                        }
                    }



                    break;
                default:
                    break;
            }
        
    }

    /// <summary>
    /// Shows the check mark on each topic button whose flag character is "1", reading the buttons
    /// that makeQuestion put in goTmp to goTmp4. For example, "1011" for "03" marks Talk1, Talk3
    /// and Talk4.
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
                if (strTagataTalkStatus.Substring(3, 1) == "1")
                {
                    goTmp4.transform.FindChild("chk").gameObject.SetActive(true);
                }
                break;
            case "06":
                if (strKuroSiroTalkStatus.Substring(0, 1) == "1")
                {
                    goTmp.transform.FindChild("chk").gameObject.SetActive(true);
                }

                if (strKuroSiroTalkStatus.Substring(1, 1) == "1")
                {
                    goTmp2.transform.FindChild("chk").gameObject.SetActive(true);
                }

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sends an analytics event whose single parameter uses the card id as key and
    /// strTargetCardItem[1] as value. It then handles the card itself.
    /// </summary>
    protected override void ctrlGetCard(string[] strTargetCardItem)
    {

        string eventName = "Gallery_GetCard";

        Dictionary<string, object> eventParam = new Dictionary<string, object>();
        eventParam.Add(strTargetCardItem[0], strTargetCardItem[1]);
        Analytics.CustomEvent(eventName, eventParam);

        AudioManager.instance._Play("start");

        switch (strTargetCardItem[0])
        {
            case "card_tagata":
                // The card is shown and GalleryNew is set only while bCardItem3 is false. The
                // saved flag, bCardItem3 and talk 745 follow only when the second argument is "1".
                if (!bCardItem3)
                {
                    setMiddleObj("Card/card_tagata", ref goCardItem);
                    PlayerPrefs.SetString("GalleryNew", "1");

                    if (strTargetCardItem[1] == "1")
                    {
                        bCardItem3 = true;
                        // Passes 2, the same position that setObjOpteBg5 checks before showing
                        // CardTagata1.
                        upDateStringPrefs("GalleryCard1Flg", 2, 9);
                        ctrlTalk(745);
                    }
                    if (GC_GameManager.goOverRay.activeSelf)
                    {
                        GC_GameManager.goOverRay.SetActive(false);
                    }

                    // Removes the tapped card from the background so it cannot be collected again.
                    goBg.transform.FindChild("CardTagata1").gameObject.SetActive(false);
                }
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Destroys the shown card object, if any, and nulls the field so later checks see it as gone.
    /// </summary>
    protected override void chkEvent()
    {
        if (goCardItem != null)
        {
            Destroy(goCardItem);
            goCardItem = null;
        }
    }

}
