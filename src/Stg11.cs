/*
 * Runs one stage of a point-and-click scene built on StgBase. StartStg reads saved PlayerPrefs
 * flags to choose the starting items, the places the player can reach and whether an archive item
 * can appear, then registers the stage's sounds and schedules the first talk. The setObjOpteBgN
 * overrides adjust background N, setBgCollider reacts to taps on scene objects, and setCharaTap
 * with the talk-menu methods handles the characters "03", "06" and "40". setEndTalkOption chains
 * talks, fades and endings by talk number. Progress is kept in shared fields such as the
 * per-character talk status strings, the dial counters and bEndFooterMenuLock, and many steps run
 * as timed coroutines started by name.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;
using MyLib;

public class Stg11 : StgBase {

	/// <summary>
	/// Set in StartStg when PlayerPrefs "KagamiGet" is "1"; it puts item32 into the starting items.
	/// </summary>
	private bool bStg10KagamiGet;
	/// <summary>
	/// Set in StartStg when PlayerPrefs "IwaBroken" is "1"; it removes item30 from the starting
	/// items, adds the extra move target and swaps Iwa for Iwa2 on background 6.
	/// </summary>
	private bool bStg10IwaBroken;
	/// <summary>
	/// Becomes true in chkEvent once all three characters' talk statuses reach their finished
	/// values; chkComment for "40" reads it to show the comment marker again.
	/// </summary>
	private bool bSayounaraTalk;
	/// <summary>
	/// White overlay created by setBottomObj in the white fade coroutines and destroyed by
	/// scWhiteFadeInOut when its fade finishes.
	/// </summary>
	private GameObject goWhiteFade;

	/// <summary>
	/// True when both index 2 and index 5 of the saved "EndingFlg" string are "1"; it gates the
	/// Archive05 object and the branch to talk 614 in setQuestionAns.
	/// </summary>
	private bool bED36Comp;

	//-------------------------------
	//Method
	//-------------------------------

	protected override void AwakeStg () {} 

	/// <summary>
	/// Must run before any background is shown, because the flags it reads decide the item list,
	/// the move list and what the setObjOpteBg overrides show.
	/// </summary>
	protected override void StartStg () {
		if (PlayerPrefs.GetString("KagamiGet") == "1") {
			this.bStg10KagamiGet = true;
		}
		if (PlayerPrefs.GetString("IwaBroken") == "1") {
			this.bStg10IwaBroken = true;
		}
		// The substring checks need at least six characters in the saved string; a shorter value
		// makes Substring throw ArgumentOutOfRangeException.
		string strEndingFlg = PlayerPrefs.GetString("EndingFlg");
		if (strEndingFlg.Substring(5, 1) == "1" && strEndingFlg.Substring(2, 1) == "1") {
			this.bED36Comp = true;
		}
		// The stage starts on background 1, which is why setObjBaseBg1 and setObjOpteBg1 are
		// called directly below instead of through the normal move path.
		this.iNowBg = 1;
		
		// item17 is always in the starting items, item30 only while the rock is unbroken, and
		// item32 only after the mirror was obtained. For example, with IwaBroken "1" and KagamiGet
		// "1" the list becomes item17 and item32.
		listStrItem.Add("item17");
		if (!this.bStg10IwaBroken) {
			listStrItem.Add("item30");
		}
		if (this.bStg10KagamiGet) {
			listStrItem.Add("item32");
		}

		setObjBaseBg1();
		setObjOpteBg1();		
		
		listGoMovePossiblePlace.AddRange(new GameObject[] {
			GC_GameManager.goTorii,
			GC_GameManager.goTyouzusya,
			GC_GameManager.goSandou,
			GC_GameManager.goRoumon,
			GC_GameManager.goEmakakesyo,
			GC_GameManager.goHaidenmae,
			GC_GameManager.goMassya,
			GC_GameManager.goHaidennai,
			GC_GameManager.goHondenmae,
			GC_GameManager.goHonden
		});
		// Only a broken rock opens the extra move target. It matches the Massya_Iwa_Broken tap,
		// which sends the player to background 11 through scMoveHigan.
		if (this.bStg10IwaBroken) {
			listGoMovePossiblePlace.AddRange(new GameObject[] {
			GC_GameManager.goHigannoniwa});
		}	
		
#region displaySong　AudioManager
		// Every clip used later in this class must be registered here with _SetData before _Play
		// can use it. BGM entries pass true as the last argument and SE entries pass false.
		AudioManager.instance._SetData("huan", enumSoundType.BGM, false, 0.8f, true);
		AudioManager.instance._SetData("tansaku", enumSoundType.BGM, false, 1f, true);
		AudioManager.instance._SetData("yasashi", enumSoundType.BGM, false, 1f, true);
		AudioManager.instance._SetData("higan", enumSoundType.BGM, false, 1f, true);
		AudioManager.instance._SetData("kaisoubgm", enumSoundType.BGM, false, 1f, true);
		AudioManager.instance._SetData("bashi", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("poko", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("start", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("pikon2", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("kaisou", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("pikon", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("shine", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("dash", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("dosa", enumSoundType.SE, false, 1f, false);			
		AudioManager.instance._SetData("heart", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("safebutton", enumSoundType.SE, false, 1f, false);		
		AudioManager.instance._SetData("match", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("hontubo", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("katan", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("damage", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._Play("tansaku");
		// Stores the name of the music that is now playing so that later music changes know which
		// track was playing before.
		this.strBeforBGMName = "tansaku";
#endregion		
		setCsvData();
		setButtonColorGray ();
		// scFirstAction waits 4 seconds and then opens talk 763. The buttons are greyed just
		// before so that the player cannot act during the wait.
		StartCoroutine("scFirstAction");
	}
	protected override void setObjOpteBg1 () {
		this.goBg.transform.FindChild("ZmSekizouMigi").gameObject.GetComponent<UISprite>().spriteName = "bg_hondenmae_sekizou3";
	}
	protected override void setObjOpteBg2 () {

		// The first visit to background 2 greys the buttons and queues talk 301 after a 2 second
		// delay. bFirstShowPlaceBg02 is not changed here.
		if (!this.bFirstShowPlaceBg02) {
			setButtonColorGray ();
			StartCoroutine("scFirstHaidennaiTalk");
		}

		// Archive05 is shown only when three things hold: ending 36 is complete, the item was not
		// taken in this session (bArchiveItem5), and index 8 of the saved "ArchiveItem" string is
		// still "0". ctrlGetArchive updates the same index 8 through upDateStringPrefs.
		string strArchiveSaveData = PlayerPrefs.GetString("ArchiveItem");
		if (this.bED36Comp && !this.bArchiveItem5 && strArchiveSaveData.Substring(8, 1) == "0") {
			this.goBg.transform.FindChild("Archive05").gameObject.SetActive(true);
		}
	}
	protected override void setObjOpteBg3 () {
		this.goBg.transform.FindChild("TansuBoard").gameObject.SetActive(true);
	}
	protected override void setObjOpteBg4 () {
		this.goBg.transform.FindChild("SuzuMigi").gameObject.SetActive(true);
		this.goBg.transform.FindChild("SuzuHidari").gameObject.SetActive(true);
	}
	protected override void setObjOpteBg5 () {
		this.goBg.transform.FindChild("Syokudai").gameObject.SetActive(false);
	}
	protected override void setObjOpteBg6 () {
		this.goBg.transform.FindChild("Rousoku").gameObject.SetActive(false);
		this.goBg.transform.FindChild("Ohagi").gameObject.SetActive(false);
		if (this.bStg10IwaBroken) {
			this.goBg.transform.FindChild("Iwa").gameObject.SetActive(false);
			this.goBg.transform.FindChild("Iwa2").gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Starts the water loop at volume 0.2. Zooming into the basin raises it to 0.7, and
	/// resetBgZmOpt brings it back to 0.2.
	/// </summary>
	protected override void setObjOpteBg7 () {
		AudioManager.instance._Play("water");
		AudioManager.instance.chageVolume("water", 0.2f);
		this.goBg.transform.FindChild("Hisyaku1").gameObject.SetActive(false);
		this.goBg.transform.FindChild("Water").gameObject.SetActive(true);
		this.goBg.transform.FindChild("TyouzuyaKomainuMigi").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_a2";
		this.goBg.transform.FindChild("TyouzuyaKomainuHidari").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_un4";
		// Character "06" stands on background 7. setCharaAllProcess also updates that character's
		// comment marker.
		setCharaAllProcess("06");
	}
	protected override void setObjOpteBg8 () {
		this.goBg.transform.FindChild("Hisyaku2").gameObject.SetActive(false);
		this.goBg.transform.FindChild("Match").gameObject.SetActive(false);
		this.goBg.transform.FindChild("Un_hidarime").gameObject.SetActive(true);
		this.goBg.transform.FindChild("Un_migime").gameObject.SetActive(true);
		// Character "03" stands on background 8.
		setCharaAllProcess("03");
	}
	protected override void setObjOpteBg9 () {
		// The Syuuji card pickup appears only while index 8 of "GalleryCard1Flg" is "0".
		// ctrlGetCard hides the object again and updates that index when the card is taken.
		string strGalleryCard = PlayerPrefs.GetString("GalleryCard1Flg");
		if (strGalleryCard.Substring(8, 1) == "0") {
			this.goBg.transform.FindChild("CardSyuuji1").gameObject.SetActive(true);
		}
		this.goBg.transform.FindChild("Roumon_Memo").gameObject.SetActive(false);
		this.goBg.transform.FindChild("Roumon_MonCol").gameObject.SetActive(true);
		this.goBg.transform.FindChild("Roumon_Mon").gameObject.SetActive(false);

		this.goBg.transform.FindChild("TourouMigi").gameObject.SetActive(true);
		this.goBg.transform.FindChild("TourouHidari").gameObject.SetActive(true);
	}
	protected override void setObjOpteBg10 () {
		this.goBg.transform.FindChild("Turu").gameObject.GetComponent<UISprite>().spriteName = "bg_torii_turu2";
		this.goBg.transform.FindChild("Torii_Yogore").gameObject.SetActive(false);
		this.goBg.transform.FindChild("Toriiue").gameObject.SetActive(false);
		// Character "40" stands on background 10.
		setCharaAllProcess("40");
	}
	/// <summary>
	/// Background 11 has no extra setup; scMoveHigan sets iNowBg to 11 before it calls setObjBg.
	/// </summary>
	protected override void setObjOpteBg11 () {

	}

	/// <summary>
	/// Decides whether a character's comment marker shows from that character's talk status string.
	/// For "03" and "06" the marker hides only when the status is exactly "1100". For "40" it hides
	/// at "1110", and also at "1100" until bSayounaraTalk turns true. For example, "40" at "1100"
	/// stays hidden until chkEvent sees both others at "1100", and then it shows again because the
	/// third menu choice is now offered.
	/// </summary>
	protected override void chkComment (string strTargetCharaNum)
	{
		switch (strTargetCharaNum) {
		case "40":
			if (this.strImigoTalkStatus == "1100" && !this.bSayounaraTalk) {
				GC_GameManager.goComment.SetActive(false);
			}
			else if (this.strImigoTalkStatus == "1110") {
				GC_GameManager.goComment.SetActive(false);
			}
			else {
				GC_GameManager.goComment.SetActive(true);
			}
			break;
			case "03":
			if (this.strTagataTalkStatus != "1100") {
				GC_GameManager.goComment.SetActive(true);
				}
			else {
				GC_GameManager.goComment.SetActive(false);
			}
			break;
			case "06":
				if (this.strKuroSiroTalkStatus != "1100") {
					GC_GameManager.goComment.SetActive(true);
				}
				else {
					GC_GameManager.goComment.SetActive(false);
				}
				break;			
			default:
				break;
		}	
	}

	/// <summary>
	/// Started from setObjOpteBg2 on the first visit to background 2.
	/// </summary>
	private IEnumerator scFirstHaidennaiTalk () {
		yield return new WaitForSeconds(2f);
		ctrlTalk(301, true, true);
	}
	/// <summary>
	/// A general delayed talk: greys the buttons at once, waits fInterVal seconds, then starts talk
	/// iTalkNo.
	/// </summary>
	private IEnumerator scJikansaTalk (int iTalkNo, float fInterVal) {
		setButtonColorGray ();
		yield return new WaitForSeconds(fInterVal);
		ctrlTalk(iTalkNo, true, true);
	}
	private IEnumerator scFirstAction () {
		yield return new WaitForSeconds(4f);
		ctrlTalk(763, true, true);
	}
	/// <summary>
	/// Public coroutine that moves the stage from background 1 to background 2. It plays a 4 second
	/// fade, builds background 2 (including the first-visit talk in setObjOpteBg2), tints haikei1
	/// red and clears the black-screen text. After another 4 seconds it opens talk 1.
	/// </summary>
	public IEnumerator scStartStg () {
		AudioManager.instance._Play("button");
		setBottomObj("Common/FadeInOut4");
		yield return new WaitForSeconds(4f);
		// The tap target sprite is raised to depth 100 before the new background is built.
		GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;
		setObjBaseBg2();
		setObjOpteBg2();
		this.goBg.transform.FindChild("haikei1").gameObject.GetComponent<UISprite>().color = new Color32(253, 177, 177, 255);
		resetBlackScreenText();
		yield return new WaitForSeconds(4f);
		ctrlTalk(1, true, true);
	}

	/// <summary>
	/// Runs when a talk ends, with the finished talk number as the first argument.
	/// scAutoFadeMoveTalk is started every time before the switch. Most cases that lead on to a
	/// fade, a later talk or an ending set bEndFooterMenuLock and grey the buttons first, so
	/// makeTalkMenu and the footer stay shut during the sequence.
	/// </summary>
	protected override void setEndTalkOption (string[] strArrArg) {
		StartCoroutine("scAutoFadeMoveTalk", strArrArg);
		switch (strArrArg[0].ToString()) {
		case "154":
			// Hides the omamori that the Massya_kubomi tap showed on the zoomed rock.
			this.goZmBg.transform.FindChild("omamori").gameObject.SetActive(false);
			break;
		case "324":
			// The chain for Archive05 runs: the tap on archive_05 opens talk 324, its end calls
			// ctrlGetArchive, which opens talk 325, and the end of 325 leads to talk 772.
			ctrlGetArchive(new string[]{ "archive_05" });
			break;
		case "782":
			ctrlTalk(328, true, true);
			// The archive object created in ctrlGetArchive is destroyed here and its reference
			// cleared, so that a later ctrlGetArchive could create a new one.
			Destroy(this.goArchiveItem);
			this.goArchiveItem = null;
			break;

		case "325":
			this.bEndFooterMenuLock = true;
			setButtonColorGray();
			ctrlTalk(772, true, true);
			break;
		case "655":
			this.bEndFooterMenuLock = true;
			setButtonColorGray();
			StartCoroutine("scWhiteFadeInOut", 656);
			break;
		case "681":
			this.bEndFooterMenuLock = true;
			setButtonColorGray();
			// Talk 681 ends the stage with ending 7, and talk 604 below ends it with ending 6. The
			// arguments of scGoToEnding are passed as they stand.
			StartCoroutine(scGoToEnding(7, true));
			break;
		case "632":
			this.bEndFooterMenuLock = true;
			setButtonColorGray();
			ctrlTalk(570, true, true);
			break;

		case "604":
			this.bEndFooterMenuLock = true;
			setButtonColorGray();
			StartCoroutine(scGoToEnding(6, true));
			break;
		case "562":
			this.bEndFooterMenuLock = true;
			setButtonColorGray();
			ctrlTalk(570, true, true);
			break;
		case "577":
			this.bEndFooterMenuLock = true;
			setButtonColorGray();
			StartCoroutine("scWhiteFadeInOut", 578);
			break;
		case "601":
			this.bEndFooterMenuLock = true;
			setButtonColorGray();
			StartCoroutine("scWhiteLowFadeInOut", 602);
			break;
		}
	}

	/// <summary>
	/// Fades a white overlay in to full opacity over 2 seconds, then plays the same tween backwards
	/// with an 8 second duration. After that it destroys the overlay and starts talk iTalkNo. Depth
	/// 5000 keeps the overlay above the other UI sprites.
	/// </summary>
	private IEnumerator scWhiteFadeInOut (int iTalkNo) {
		setBottomObj("Common/FadeOutWhiteDepthLow", ref this.goWhiteFade);
		this.goWhiteFade.GetComponent<UISprite>().depth = 5000;
		this.twaTmp = this.goWhiteFade.GetComponent<TweenAlpha>();
		this.twaTmp.duration = 2f;
		this.twaTmp.from = 0f;
		this.twaTmp.to = 1f;
		yield return new WaitForSeconds(2f);
		// duration is set after PlayReverse, and the wait after it lasts 8 seconds, which matches
		// the new duration.
		this.twaTmp.PlayReverse();
		this.twaTmp.duration = 8f;
		yield return new WaitForSeconds(8f);
		Destroy (this.goWhiteFade);
		this.goWhiteFade = null;
		ctrlTalk(iTalkNo, true, true);
	}
	/// <summary>
	/// Unlike scWhiteFadeInOut, this coroutine keeps the overlay alive; it only waits 3 seconds and
	/// then starts the talk.
	/// </summary>
	private IEnumerator scWhiteLowFadeInOut (int iTalkNo) {
		setBottomObj("Common/FadeOutWhiteDepthLow", ref this.goWhiteFade);
		yield return new WaitForSeconds(3f);
		ctrlTalk(iTalkNo, true, true);
	}
	/// <summary>
	/// Swaps background sprite haikei1 for haikei2 after 3 seconds.
	/// </summary>
	private IEnumerator scBg02Blood () {

		yield return new WaitForSeconds(3f);
		this.goBg.transform.FindChild("haikei1").gameObject.SetActive(false);
		this.goBg.transform.FindChild("haikei2").gameObject.SetActive(true);
	}
	/// <summary>
	/// Plays the memo combining sequence with input blocked. It shows one still, swaps items item20
	/// to item23 for item24 after 2 seconds, layers a second still, and replaces the first still
	/// after 2.5 seconds. After another 2 seconds it removes the overlay and opens talk 867.
	/// </summary>
	private IEnumerator scStartMemoGousei () {
		this.bEndFooterMenuLock = true;
		GC_GameManager.goAllNotActive.SetActive(true);
		setButtonColorGray ();
		setStill("item_higanmemo5");
		yield return new WaitForSeconds(2f);
		// List.Remove returns false when an item is missing, so this step also works if some of
		// the four memo pieces are absent.
		this.listStrItem.Remove("item20");
		this.listStrItem.Remove("item21");
		this.listStrItem.Remove("item22");
		this.listStrItem.Remove("item23");
		this.listStrItem.Add("item24");
		setMiddleObj("Still/item_higanmemo6", ref this.goStillEvent);
		yield return new WaitForSeconds(2.5f);
		Destroy(this.goStill);
		this.goStill = null;
		setStill("item_higanmemo7");
		yield return new WaitForSeconds(2f);
		Destroy(goStillEvent);
		goStillEvent = null;
		ctrlTalk(867, true, true);			
	}
	/// <summary>
	/// Runs the tween group tagged "TargetTwp" for 2 seconds with input blocked, then hands off to
	/// scLotteryGimmikOmikuji with the argument 10.
	/// </summary>
	private IEnumerator scStartOmikuji () {
		setButtonColorGray();
		GC_GameManager.goAllNotActive.SetActive(true);
		MyMethod.setTweenPTag("TargetTwp");
		yield return new WaitForSeconds(2f);
		MyMethod.stopTweenPTag("TargetTwp");
		StartCoroutine("scLotteryGimmikOmikuji", 10);
	}

	/// <summary>
	/// Handles taps on scene objects and zoomed backgrounds, but only while the search menu is
	/// open; otherwise it does nothing. A common pattern: tapping an object name calls setBgZm with
	/// a sprite name, and tapping that zoomed background (whose name is the sprite name) plays the
	/// button sound and starts a talk.
	/// </summary>
	protected override void setBgCollider (string[] strArrArgs) {
		if (!this.bSearchMenuOpen) {
			return;
		}
		switch (strArrArgs[0].ToString()) {
			case "Toriiue":
				break;
			case "ZmHidariHasira":
				setBgZm("bg_torii_zmhashira_hidari");
				break;
			case "bg_torii_zmhashira_hidari":
				AudioManager.instance._Play("button");
				ctrlTalk(498, true, true);
				break;
			case "ZmMigiHasira":
				setBgZm("bg_torii_zmhashira_migi");
				this.goZmBg.transform.FindChild("tuta").gameObject.SetActive(false);
				break;
			case "bg_torii_zmhashira_migi":
				AudioManager.instance._Play("button");
				ctrlTalk(490, true, true);
				break;
			case "ZmKanban":
				setBgZm("bg_torii_zmkanban");
				this.goZmBg.transform.FindChild("medamaCol").gameObject.SetActive(true);
				this.goZmBg.transform.FindChild("yuraiCol").gameObject.SetActive(true);
				this.goZmBg.transform.FindChild("yotumegami").gameObject.SetActive(false);
				// After this zoom the colliders of medamaCol and yuraiCol handle taps, because the
				// collider of the zoomed background itself is turned off.
				this.goZmBg.transform.GetComponent<BoxCollider>().enabled = false;
				break;
			case "Singaku":
				AudioManager.instance._Play("button");
				ctrlTalk(482, true, true);
				break;
			case "yuraiCol":
				AudioManager.instance._Play("button");
				ctrlTalk(514, true, true);
				break;
			case "annaizuCol":
				AudioManager.instance._Play("button");
				ctrlTalk(526, true, true);
				break;
			case "KomainuHidari":
				setBgZm("bg_sandou_zmun");
				this.goZmBg.transform.FindChild("Un_memoue").gameObject.SetActive(false);
				this.goZmBg.transform.FindChild("Migime").gameObject.SetActive(true);
				this.goZmBg.transform.FindChild("Hidarime").gameObject.SetActive(true);
				break;
			case "KomainuMigi":
				setBgZm("bg_sandou_zma");
				this.goZmBg.transform.FindChild("kuti").gameObject.SetActive(false);
				break;
			case "Zma_match":
				this.goBg.transform.FindChild("Match").gameObject.SetActive(false);
				break;
			case "bg_sandou_zmun":
				AudioManager.instance._Play("button");
				ctrlTalk(45, true, true);
				break;
			case "bg_sandou_zma":
				AudioManager.instance._Play("button");
				ctrlTalk(34, true, true);
				break;
			case "Sahou":
				setBgZm("bg_tyouzuya_zmtukaikata");
				break;
			case "bg_tyouzuya_zmtukaikata":
				AudioManager.instance._Play("button");
				ctrlTalk(17, true, true);
				break;
			// The water is only made louder when it is already playing. setTyouzuZmWater then
			// plays it again and shows the water sprite, so the zoom always has sound.
			case "Tyouzubati":
				if (AudioManager.instance.isPlaySound("water")) {
					AudioManager.instance.chageVolume("water", 0.7f);
				}
				setBgZm("bg_tyouzuya_zmoke");
				this.setTyouzuZmWater();
				this.setTyouzuZmKomainu();
				GC_GameManager.goZmBgCancel.SetActive(true);
				// Shows the cancel button for the zoom and marks the zoom as selected;
				// resetBgZmOpt later brings the water back to 0.2.
				GC_GameManager.bZmBgSelect = true;
				break;
			case "TyouzubatiZm":
				AudioManager.instance._Play("button");
				ctrlTalk(1, true, true);
				break;
		case "Jyaguti":
			AudioManager.instance._Play("button");
			ctrlTalk(9, true, true);
			break;
			case "TourouHidari":
				AudioManager.instance._Play("button");
				this.goBg.transform.FindChild("TourouHidari").gameObject.SetActive(true);
				ctrlTalk(62, true, true);
				break;
			case "TourouMigi":
				AudioManager.instance._Play("button");
				this.goBg.transform.FindChild("TourouMigi").gameObject.SetActive(true);
				ctrlTalk(62, true, true);
				break;
			case "Roumon_kabe":
				AudioManager.instance._Play("button");
				ctrlTalk(70, true, true);
				break;
			case "Roumon_MonCol":
				AudioManager.instance._Play("button");
				ctrlTalk(54, true, true);
				break;
			case "SuzuMigi":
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
				AudioManager.instance._Play("button");
				ctrlTalk(103, true, true);
				break;
			// Trades item13 for item12. The icon is found by the name Unity gives to instantiated
			// copies, the "(Clone)" suffix, so the icon must have been created from a prefab named
			// item13icon.
			case "goen":
				AudioManager.instance._Play("button");
				ctrlGetItem(new string[] { "item12" });
				this.listStrItem.Remove("item13");
				Destroy(GameObject.Find("item13icon(Clone)"));
				break;
			case "Haidenmae_saisenbako":
				AudioManager.instance._Play("button");
				ctrlTalk(87, true, true);
				break;
		case "Higanmemo1":
			ctrlGetItem(new string[] {"item20"});
			break;
		case "Massya_Torii":
			AudioManager.instance._Play("button");
			ctrlTalk(112, true, true);
			break;
		case "Massya_Iwa":
			AudioManager.instance._Play("button");
			ctrlTalk(120, true, true);
			break;
		case "Massya_IwaKubomi":
			setBgZm("bg_massya_zmIwa");
			break;
		case "Massya_kubomi":
			// The outcome depends on the item selected in the file menu. item30 shows the omamori
			// and opens talk 150; any other selection, or none, opens talk 139.
			if (strSelectItemName == "item30") {
				AudioManager.instance._Play("button");
				this.goZmBg.transform.FindChild("omamori").gameObject.SetActive(true);
				ctrlTalk(150, true, true);
			}
			else {
				AudioManager.instance._Play("button");
				ctrlTalk(139, true, true);
			}
			break;
		case "Massya_Iwa_Broken":
			// Reached only when the broken rock object is present, which setObjOpteBg6 arranges
			// when bStg10IwaBroken is true.
			StartCoroutine("scMoveHigan");
			break;
		case "bg_massya_zmIwa":
			AudioManager.instance._Play("button");
			ctrlTalk(351, true, true);
			break;
		case "Emakakejyo_ZmEma":
			AudioManager.instance._Play("button");
			ctrlTalk(221, true, true);
			break;
		case "Emakakejyo_ZmOmikuji":
			setBgZm("bg_emakakejyo_zmOmikuji_tyuusen");
			break;
		case "bg_emakakejyo_zmOmikuji":
			AudioManager.instance._Play("button");
			ctrlTalk(230, true, true);
			break;
		case "ZmE":
			setBgZm("bg_haidennai_zme");
			break;
		case "bg_haidennai_zme":
			AudioManager.instance._Play("button");
			ctrlTalk(241, true, true);
			break;
		case "ZmTakatuki":
			setBgZm("bg_haidennai_zmtakatuki");
			break;
		case "bg_haidennai_zmtakatuki":
			// A one-way switch: the sprite changes from takatuki1 to takatuki2, and later taps on
			// takatuki2 do nothing.
			if (this.goZmBg.GetComponent<UISprite>().spriteName == "bg_haidennai_zmtakatuki1") {
				AudioManager.instance._Play("button");
				this.goZmBg.GetComponent<UISprite>().spriteName = "bg_haidennai_zmtakatuki2";
			}
			break;
		// The left dials show 9, 5, 9 and cannot be tapped. The right dials show 1, 3, 5 and their
		// colliders are also turned off here.
		case "ZmTansu":
			setBgZm("bg_haidennai_zmtansu");
			this.goZmBg.transform.FindChild("numberLeft1").GetComponent<UISprite>().spriteName = "number9";
			this.goZmBg.transform.FindChild("numberLeft2").GetComponent<UISprite>().spriteName = "number5";
			this.goZmBg.transform.FindChild("numberLeft3").GetComponent<UISprite>().spriteName = "number9";
			this.goZmBg.transform.FindChild("numberLeft1").GetComponent<BoxCollider>().enabled = false;
			this.goZmBg.transform.FindChild("numberLeft2").GetComponent<BoxCollider>().enabled = false;
			this.goZmBg.transform.FindChild("numberLeft3").GetComponent<BoxCollider>().enabled = false;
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
			break;
		case "Candle":
			break;
		case "TansuMigi":
			AudioManager.instance._Play("katan");
			this.goZmBg.transform.FindChild("TansuMigiNaka").gameObject.SetActive(true);
			break;
		case "TansuHidari":
			AudioManager.instance._Play("katan");
			this.goZmBg.transform.FindChild("TansuHidariNaka").gameObject.SetActive(true);
			break;
		case "HondenmaeBoard":
			ctrlGetItem(new string[] {"item18"});
			break;
		case "Tobira":
			AudioManager.instance._Play("button");
			moveView(new string[] {"2"});
			break;
		case "ZmSekizouHidari":
			setBgZm("bg_hondennai_zmSekizouHidari");
			break;
		case "bg_hondennai_zmSekizouHidariCol":
			AudioManager.instance._Play("button");
			ctrlTalk(291, true, true);
			break;
		case "Higanbana":
			ctrlGetItem(new string[] {"item34"});
			break;
		case "ZmSekizouMigi":
			setBgZm("bg_hondennai_zmSekizouMigi");
			this.goZmBg.transform.FindChild("brokenSekizou").gameObject.SetActive(true);
			// The collider sprite is cleared while the broken statue overlay is shown.
			this.goZmBg.transform.FindChild("bg_hondennai_zmSekizouMigiCol").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
			break;
		case "bg_hondennai_zmSekizouMigiCol":
			AudioManager.instance._Play("button");
			ctrlTalk(280, true, true);
			break;
		case "Sekizou_key":
			ctrlGetItem(new string[] {"item25"});
			break;
		case "Higanbanahatake":
			AudioManager.instance._Play("button");
			ctrlTalk(182, true, true);
			break;
		case "ZmIke":
			setBgZm("bg_higannoniwa_zmike");
			break;
		case "ZmOhaka":
			AudioManager.instance._Play("button");
			ctrlTalk(210, true, true);
			break;
		case "bg_higannoniwa_zmike":
			AudioManager.instance._Play("button");
			ctrlTalk(172, true, true);
			break;
		case "kagami":
			ctrlGetItem(new string[] {"item32"});
			break;
		case "isi":
			AudioManager.instance._Play("button");
			ctrlTalk(201, true, true);
			break;
		case "Gake":
			AudioManager.instance._Play("button");
			ctrlTalk(193, true, true);
			break;
		// Removes every object tagged "Archive" before the talk starts, so the pickup cannot be
		// tapped twice.
		case "archive_05":
			MyMethod.setDestroyTag("Archive");
			AudioManager.instance._Play("button");
			ctrlTalk(324, true, true);
			break;
		}
	}
	/// <summary>
	/// Moves to background 11. iNowBg is set before the fade so that setObjBg builds background 11.
	/// A standing character is cleared first. The search menu is closed after the 3 second fade and
	/// before the new background is built.
	/// </summary>
	private IEnumerator scMoveHigan () {
		AudioManager.instance._Play("walk");
		this.iNowBg = 11;
		if (this.bCharaStandBg) {
			resetStandChara();
			this.bCharaStandBg = false;
		}
		setBottomObj("Common/FadeInOut3", ref this.goFadeInOut);
		yield return new WaitForSeconds(3f);
		if (this.bSearchMenuOpen) {
			closeFooterMenu(new string[]{"Search", string.Empty});
		}
		setObjBg();
		GC_GameManager.goFooter.SetActive(true);
	}
	/// <summary>
	/// Uses item34 on the right statue. The item leaves the list and its icon is destroyed, the
	/// statue glows, and the key appears after 1 second; tapping the key (Sekizou_key) gives
	/// item25.
	/// </summary>
	private IEnumerator scStartSekizouInKey () {
		this.goZmBg.transform.FindChild("higanbana").gameObject.SetActive(true);
		this.goZmBg.transform.FindChild("bg_hondennai_zmSekizouMigiCol").gameObject.GetComponent<TweenAlpha>().enabled = true;
		this.goZmBg.transform.FindChild("SekizouHikaru").gameObject.SetActive(true);
		this.listStrItem.Remove("item34");
		Destroy(GameObject.Find("item34icon(Clone)"));
		this.goZmBg.transform.FindChild("brokenSekizou").gameObject.SetActive(true);
		yield return new WaitForSeconds(1f);
		this.goZmBg.transform.FindChild("key").gameObject.SetActive(true);
	}
	/// <summary>
	/// Uses item16 to clean the four-eyes sign on the torii with input blocked. After the 2 second
	/// fade it opens the colliders on the sign, hides the torii dirt on the main background,
	/// unblocks input and opens talk 658.
	/// </summary>
	private IEnumerator scYogoreFuku () {
		GC_GameManager.goAllNotActive.SetActive(true);
		this.goZmBg.transform.FindChild("yotumegami").gameObject.GetComponent<TweenAlpha>().enabled = true;
		this.listStrItem.Remove("item16");
		Destroy(GameObject.Find("item16icon(Clone)"));
		yield return new WaitForSeconds(2f);
		this.goZmBg.transform.FindChild("medamaCol").gameObject.SetActive(true);
		this.goZmBg.transform.FindChild("yuraiCol").gameObject.SetActive(true); 
		this.goZmBg.transform.FindChild("yotumegami").gameObject.SetActive(false);
		this.goBg.transform.FindChild("Torii_Yogore").gameObject.SetActive(false);
		GC_GameManager.goAllNotActive.SetActive(false);
		ctrlTalk(658, true, true);
	}

	private bool chkSuzuGimik (string strEyeStatus) {
		return false;
	}
	/// <summary>
	/// Swings one of the two bells with a 2 second TweenPosition and then stops it. For "migi", a
	/// tap while that tween is still enabled is ignored. For "hidari" the tween is restarted by
	/// turning it off and on again. Any other name skips both branches and only clears the
	/// temporaries and unblocks input.
	/// </summary>
	private IEnumerator scStartSuzuGimik (string strSuzuName) {
		AudioManager.instance._Play("hontubo");
		this.twpTmp = this.goBg.transform.FindChild("SuzuMigi").gameObject.GetComponent<TweenPosition>();		
		this.twpTmp2 = this.goBg.transform.FindChild("SuzuHidari").gameObject.GetComponent<TweenPosition>();
		if (strSuzuName == "migi") {
			if (this.twpTmp.enabled) {
				yield break;
			}
			this.twpTmp.ResetToBeginning();
			this.twpTmp.enabled = true;
			yield return new WaitForSeconds(2f);
			// The component is fetched again before it is disabled, because twpTmp is a shared
			// field that another run of this coroutine could have overwritten during the wait.
			this.twpTmp = this.goBg.transform.FindChild("SuzuMigi").gameObject.GetComponent<TweenPosition>();
			this.twpTmp.enabled = false;
		}
		else if (strSuzuName == "hidari") {
			this.twpTmp2.ResetToBeginning();
			this.twpTmp2.enabled = false;
			this.twpTmp2.enabled = true;
			yield return new WaitForSeconds(2f);
			this.twpTmp2 = this.goBg.transform.FindChild("SuzuHidari").gameObject.GetComponent<TweenPosition>();
			this.twpTmp2.enabled = false;
		}
		tmpNull();
		GC_GameManager.goAllNotActive.SetActive(false);
	}

	/// <summary>
	/// Puts the zoomed basin guardians in the same sprites that setObjOpteBg7 uses on the main
	/// background and turns off their colliders.
	/// </summary>
	private void setTyouzuZmKomainu () {
		this.goZmBg.transform.FindChild("KomainuZmMigi").GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_a2";
		this.goZmBg.transform.FindChild("KomainuZmHidari").GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_un4";
		this.goZmBg.transform.FindChild("KomainuZmMigi").GetComponent<BoxCollider>().enabled = false;
		this.goZmBg.transform.FindChild("KomainuZmHidari").GetComponent<BoxCollider>().enabled = false;
	}		
	private void setTyouzuZmWater () {
		AudioManager.instance._Play("water");
		this.goZmBg.transform.FindChild("ZmWater").gameObject.SetActive(true);
		this.goZmBg.transform.FindChild("ZmWater").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_water3";
	}

	/// <summary>
	/// Picks the talk for giving a character the wrong item. Unknown numbers start no talk.
	/// </summary>
	private void setItemWrongTalk(string strCharaNum) {
		switch (strCharaNum) {
		case "03":
			ctrlTalk(708, true, true);
			break;
		case "40":
			ctrlTalk(692, true, true);
			break;
		case "06":
			ctrlTalk(718, true, true);
			break;
		}
	}
	/// <summary>
	/// Returns false in this stage, so setCharaTap always goes on to the wrong-item talk.
	/// </summary>
	private bool setItemToChara (string strCharaNum) {

		return false;
	}

	/// <summary>
	/// Handles a tap on a character. With the file menu open and no item selected it returns at
	/// once. With an item selected it tries the item, falls back to the wrong-item talk, and
	/// records the character. The next tap on a standing character resets the stand pose and the
	/// flags. Otherwise it opens the talk menu.
	/// </summary>
	protected override void setCharaTap(string[] strCharaNum) {
		if (this.bFileMenuOpen) {
			if (this.strSelectItemName == string.Empty || this.strSelectItemName == null) {
				return;
			}
		}
		if (this.bFileMenuOpen && this.strSelectItemName != string.Empty) {
			AudioManager.instance._Play("button");
			if (setItemToChara(strCharaNum[0])) {
				return;
			}
			setItemWrongTalk(strCharaNum[0]);
			this.bItemWrongTalking = true;
			this.strTalkingChara = strCharaNum[0].ToString();
		}
		else if (this.bCharaStandBg && this.bItemWrongTalking) {
			setCharaAllProcess(strCharaNum[0]);
			this.bItemWrongTalking = false;
			this.bDestroyZmItemTalking = false;
		}
		else {
			makeTalkMenu(strCharaNum[0]);
		}
	}
	/// <summary>
	/// Builds the talk menu for one character, unless the end-of-stage lock is set. The mask at
	/// depth 83 sits behind the menu. strTalkingChara is recorded last, after the choices and check
	/// marks are in place.
	/// </summary>
	private void makeTalkMenu (string strCharaNum) {
		
		if (this.bEndFooterMenuLock) {
			return;
		}
		AudioManager.instance._Play("button");
		setBottomObj("Common/TalkMenu", ref this.goTalkMenu);
		GC_GameManager.goMask.SetActive(true);
		GC_GameManager.goMask.GetComponent<UISprite>().depth = 83;
		// A character who is already standing and talking is reset and placed again with the
		// tapped character.
		if (this.bCharaStandBg && this.bTalkingChara) {
			resetStandChara();
			setStandChara(strCharaNum);
		}
		this.bTalkingChara = true;
		GC_GameManager.goFooter.SetActive(false);
		switch (strCharaNum) {
		case "06":
			makeQuestion("06");
			setChkOn("06");
			break;
		case "40":
			makeQuestion("40");
			setChkOn("40");
			break;
		case "03":
			makeQuestion("03");
			setChkOn("03");
			break;
		}
		
		this.strTalkingChara = strCharaNum.ToString();
	}
	/// <summary>
	/// Fills the Talk1 and Talk2 buttons, and for "40" possibly Talk3, with labels and binds each
	/// to setTalkMenuSelect with arguments of the form {choice index, character number}. chkComment
	/// runs first so the marker matches the current status.
	/// </summary>
	private void makeQuestion (string strCharaName) {
		switch (strCharaName) {
		case "40":
			chkComment("40");
			this.goTmp = this.goTalkMenu.transform.FindChild ("Talk1").gameObject;
			this.goTmp2 = this.goTalkMenu.transform.FindChild ("Talk2").gameObject;
			this.goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
			this.goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);
			this.goTmp.transform.FindChild ("uilTalk").gameObject.GetComponent<UILabel> ().text = "四ツ目神";
			this.goTmp2.transform.FindChild ("uilTalk").gameObject.GetComponent<UILabel> ().text = "ありがとう";
			MyMethod.setBm (ref this.goTmp, "setTalkMenuSelect", MyDT.EnumBtnTarget.SceneManager, new string[]{ "1", strCharaName }, false);
			MyMethod.setBm (ref this.goTmp2, "setTalkMenuSelect", MyDT.EnumBtnTarget.SceneManager, new string[]{ "2", strCharaName }, false);
			// The third choice for "40" needs the same condition that chkEvent uses to set
			// bSayounaraTalk: "40" at "1100" or "1110", and both "06" and "03" at "1100".
			if (this.strImigoTalkStatus == "1100" || this.strImigoTalkStatus == "1110") {
				if (this.strKuroSiroTalkStatus == "1100" && this.strTagataTalkStatus == "1100") {
					this.goTmp3 = this.goTalkMenu.transform.FindChild ("Talk3").gameObject;
					this.goTalkMenu.transform.FindChild("Talk3").gameObject.SetActive(true);
					this.goTmp3.transform.FindChild ("uilTalk").gameObject.GetComponent<UILabel> ().text = "さようなら";
					MyMethod.setBm (ref this.goTmp3, "setTalkMenuSelect", MyDT.EnumBtnTarget.SceneManager, new string[]{ "3", strCharaName }, false);
				}
			}
			break;
		case "03":
			chkComment("03");
			this.goTmp = this.goTalkMenu.transform.FindChild ("Talk1").gameObject;
			this.goTmp2 = this.goTalkMenu.transform.FindChild ("Talk2").gameObject;
			this.goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
			this.goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);
			this.goTmp.transform.FindChild ("uilTalk").gameObject.GetComponent<UILabel> ().text = "手助けをしてくれて……";
			this.goTmp2.transform.FindChild ("uilTalk").gameObject.GetComponent<UILabel> ().text = "イミゴ";
			MyMethod.setBm (ref this.goTmp, "setTalkMenuSelect", MyDT.EnumBtnTarget.SceneManager, new string[]{ "1", strCharaName }, false);
			MyMethod.setBm (ref this.goTmp2, "setTalkMenuSelect", MyDT.EnumBtnTarget.SceneManager, new string[]{ "2", strCharaName }, false);
			break;
		case "06":
			chkComment ("06");
			this.goTmp = this.goTalkMenu.transform.FindChild ("Talk1").gameObject;
			this.goTmp2 = this.goTalkMenu.transform.FindChild ("Talk2").gameObject;
			this.goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
			this.goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);
			this.goTmp.transform.FindChild ("uilTalk").gameObject.GetComponent<UILabel> ().text = "クロちゃん";
			this.goTmp2.transform.FindChild ("uilTalk").gameObject.GetComponent<UILabel> ().text = "シロちゃん";
			MyMethod.setBm (ref this.goTmp, "setTalkMenuSelect", MyDT.EnumBtnTarget.SceneManager, new string[]{ "1", strCharaName }, false);
			MyMethod.setBm (ref this.goTmp2, "setTalkMenuSelect", MyDT.EnumBtnTarget.SceneManager, new string[]{ "2", strCharaName }, false);
			break;
		}
	}

	/// <summary>
	/// Each character of a status string is one flag; a "1" at position i ticks the check box of
	/// choice i+1. For example, "1100" ticks Talk1 and Talk2. The status strings need at least as
	/// many characters as the positions read here.
	/// </summary>
	private void setChkOn (string strCharaName) {
		switch (strCharaName) {
		case "40":
			if (this.strImigoTalkStatus.Substring(0, 1) == "1") {
				this.goTmp.transform.FindChild ("chk").gameObject.SetActive (true);
			}
			if (this.strImigoTalkStatus.Substring(1, 1) == "1") {
				this.goTmp2.transform.FindChild ("chk").gameObject.SetActive (true);
			}
			if (this.strImigoTalkStatus.Substring(2, 1) == "1") {
				this.goTmp3.transform.FindChild ("chk").gameObject.SetActive (true);
			}
			break;
		case "03":
			if (this.strTagataTalkStatus.Substring(0, 1) == "1") {
				this.goTmp.transform.FindChild ("chk").gameObject.SetActive (true);
			}
			if (this.strTagataTalkStatus.Substring(1, 1) == "1") {
				this.goTmp2.transform.FindChild ("chk").gameObject.SetActive (true);
			}
			if (this.strTagataTalkStatus.Substring(2, 1) == "1") {
				this.goTmp3.transform.FindChild ("chk").gameObject.SetActive (true);
			}
			if (this.strTagataTalkStatus.Substring(3, 1) == "1") {
				this.goTmp4.transform.FindChild ("chk").gameObject.SetActive (true);
			}
			break;
		case "06":
			if (this.strKuroSiroTalkStatus.Substring(0, 1) == "1") {
				this.goTmp.transform.FindChild ("chk").gameObject.SetActive (true);
			}
			if (this.strKuroSiroTalkStatus.Substring(1, 1) == "1") {
				this.goTmp2.transform.FindChild ("chk").gameObject.SetActive (true);
			}
			if (this.strKuroSiroTalkStatus.Substring(2, 1) == "1") {
				this.goTmp3.transform.FindChild ("chk").gameObject.SetActive (true);
			}
			if (this.strKuroSiroTalkStatus.Substring(3, 1) == "1") {
				this.goTmp4.transform.FindChild ("chk").gameObject.SetActive (true);
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// The switch has no stage-specific cases. Afterwards the Reset button of whichever menu
	/// (search or file) was in use is rebound to closeFooterMenu with "SoundOn".
	/// </summary>
	protected override void destroyZmItemTalkOpt (string[] strArrArgs) {
		switch (strArrArgs[0].ToString()) {
		default:
			break;
		}
		if (this.bSearchModeTalking) {
			this.goTmp2 = GC_GameManager.goSearchMenu.transform.FindChild("Reset").gameObject;
			MyMethod.setBm(ref this.goTmp2, "closeFooterMenu", MyDT.EnumBtnTarget.SceneManager, new string[]{"Search", "SoundOn"}, false);
		}
		else if (this.bFileModeTalking) {
			this.goTmp2 = GC_GameManager.goFileMenu.transform.FindChild("Reset").gameObject;
			MyMethod.setBm(ref this.goTmp2, "closeFooterMenu", MyDT.EnumBtnTarget.SceneManager, new string[]{"File", "SoundOn"}, false);
		}
	}
	/// <summary>
	/// Closes the talk menu and brings back the footer. It starts the talk for the chosen {index,
	/// character} pair and updates that character's status with setStatusChage, passing the choice
	/// index. Choice "3" is handled only for "40", matching makeQuestion.
	/// </summary>
	protected override void setTalkMenuSelect (string[] strArrArgs) {
		AudioManager.instance._Play("button");
		Destroy(this.goTalkMenu);
		this.goTalkMenu = null;
		GC_GameManager.goFooter.SetActive(true);
		switch (strArrArgs[0].ToString()) {
		case "1":
			if (strArrArgs[1].ToString() == "40") {
				ctrlTalk(383, true, true);
				this.strImigoTalkStatus = setStatusChage(this.strImigoTalkStatus, 1);
			}
			else if (strArrArgs[1].ToString() == "03") {
				ctrlTalk(437, true, true);
				this.strTagataTalkStatus = setStatusChage(this.strTagataTalkStatus, 1);
			}
			else if (strArrArgs[1].ToString() == "06") {
				ctrlTalk(339, true, true);
				this.strKuroSiroTalkStatus = setStatusChage(this.strKuroSiroTalkStatus, 1);
			}
			break;
		case "2":
			if (strArrArgs[1].ToString() == "40") {
				ctrlTalk(408, true, true);
				this.strImigoTalkStatus = setStatusChage(this.strImigoTalkStatus, 2);
			}
			else if (strArrArgs[1].ToString() == "03") {
				ctrlTalk(457, true, true);
				this.strTagataTalkStatus = setStatusChage(this.strTagataTalkStatus, 2);
			}
			else if (strArrArgs[1].ToString() == "06") {
				ctrlTalk(361, true, true);
				this.strKuroSiroTalkStatus = setStatusChage(this.strKuroSiroTalkStatus, 2);
			}
			break;
		case "3":
			if (strArrArgs[1].ToString() == "40") {
				ctrlTalk(732, true, true);
				this.strImigoTalkStatus = setStatusChage(this.strImigoTalkStatus, 3);
			}
			break;

		}
	}
	
	/// <summary>
	/// Called when a zoom is reset. The three dial counters go back to 0 and the water goes back to
	/// the 0.2 volume that setObjOpteBg7 uses.
	/// </summary>
	protected override void resetBgZmOpt () {
		this.iDaiyaruCounterOne = 0;
		this.iDaiyaruCounterTwo = 0;
		this.iDaiyaruCounterThree = 0;
		setWaterVolume (0.2f);
	}
	
	/// <summary>
	/// Answers a full-screen question. It highlights the chosen answer for 1 second with input
	/// blocked, removes the question menu and hides the talk window, then chooses the next talk by
	/// comparing the question label text with two fixed strings. Answers other than "3" or "4", or
	/// any other label text, start no talk.
	/// </summary>
	private IEnumerator setQuestionAns (string[] strArrArgs) {
		AudioManager.instance._Play("button");
		this.goQuestionMenu.transform.FindChild("Ans" + strArrArgs[0].ToString()).gameObject.GetComponent<TweenColor>().enabled = true;
		GC_GameManager.goAllNotActive.SetActive(true);
		yield return new WaitForSeconds(1f);
		GC_GameManager.goAllNotActive.SetActive(false);
		Destroy(this.goQuestionMenu);
		this.goQuestionMenu = null;
		GC_GameManager.C_TalkObj.goParrent.SetActive(false);
		switch (GC_GameManager.uilFullLabel.text) {
			case "神社から出ますか？":
				if (strArrArgs[0].ToString() == "3") {
					string strArchiveSaveDataTmp = PlayerPrefs.GetString("ArchiveItem");
					// Answer 3 leads to talk 614 only when ending 36 is complete and index 8 of
					// "ArchiveItem" is "1"; otherwise it leads to talk 558.
					if (this.bED36Comp && strArchiveSaveDataTmp.Substring(8, 1) == "1") {
						ctrlTalk(614, true, true);
						yield break;
					}
					else {
						ctrlTalk(558, true, true);
					}
				}
				else if (strArrArgs[0].ToString() == "4") {
					ctrlTalk(545, true, true);
				}
				break;
			case "私には……":
				if (strArrArgs[0].ToString() == "3") {
					ctrlTalk(630, true, true);
				}
				else if (strArrArgs[0].ToString() == "4") {
					ctrlTalk(642, true, true);
				}
				break;
		}
	}

	/// <summary>
	/// Turns one dial of the tansu lock by one step, wrapping 9 to 0 (9 plus one gives 10, which is
	/// reset to 0), and shows the matching number sprite. The combination is checked only after
	/// each of the three dials has been turned at least once. The lock opens at dial 1 = 1, dial 2
	/// = 3 and dial 3 = 5; for example, one press on dial 1, three on dial 2 and five on dial 3
	/// from zero opens it.
	/// </summary>
	public void setDaiyaruNum (string[] strArrArgs) {
		AudioManager.instance._Play("safebutton");
		switch (strArrArgs[0].ToString()) {
		case "3":
			this.iDaiyaruCounterThree++;
			if (this.iDaiyaruCounterThree == 10) {
				this.iDaiyaruCounterThree = 0;
			}
			this.goZmBg.transform.FindChild("numberRight3").GetComponent<UISprite>().spriteName = "number" + this.iDaiyaruCounterThree.ToString();
			this.bDaiyaruThree = true;
			break;
		case "2":
			this.iDaiyaruCounterTwo++;
			if (this.iDaiyaruCounterTwo == 10) {
				this.iDaiyaruCounterTwo = 0;
			}
			this.goZmBg.transform.FindChild("numberRight2").GetComponent<UISprite>().spriteName = "number" + this.iDaiyaruCounterTwo.ToString();
			this.bDaiyaruTwo = true;
			break;
		case "1":
			this.iDaiyaruCounterOne++;
			if (this.iDaiyaruCounterOne == 10) {
				this.iDaiyaruCounterOne = 0;
			}
			this.goZmBg.transform.FindChild("numberRight1").GetComponent<UISprite>().spriteName = "number" + this.iDaiyaruCounterOne.ToString();
			this.bDaiyaruOne = true;
			break;
		}
		// The bDaiyaru flags are set on the first press of each dial and are not cleared anywhere
		// in this class.
		if (!this.bDaiyaruThree || !this.bDaiyaruTwo || !this.bDaiyaruOne) {
			return;
		}
		if (this.iDaiyaruCounterOne == 1 && this.iDaiyaruCounterTwo == 3 && this.iDaiyaruCounterThree == 5) {
			StartCoroutine("scDaiyaruLockOpen");
		}
	}

	/// <summary>
	/// Blocks input for 0.5 seconds while the lock sound plays, then opens the right drawer, shows
	/// the Higanbana pickup and records bDaiyaruLockOpen.
	/// </summary>
	private IEnumerator scDaiyaruLockOpen () {
		GC_GameManager.goAllNotActive.SetActive(true);
		AudioManager.instance._Play("keyopen");
		yield return new WaitForSeconds(0.5f);
		this.goZmBg.transform.FindChild("TansuMigiNaka").gameObject.SetActive(true);
		this.goZmBg.transform.FindChild("Higanbana").gameObject.SetActive(true);
		this.bDaiyaruLockOpen = true;
		GC_GameManager.goAllNotActive.SetActive(false);
	}
	/// <summary>
	/// Blocks input, plays the lock sound and opens talk 631 after half a second.
	/// </summary>
	private IEnumerator scSuzuGimikKiajyo () {
		GC_GameManager.goAllNotActive.SetActive(true);
		AudioManager.instance._Play("keyopen");
		yield return new WaitForSeconds(0.5f);
		ctrlTalk(631, true, true);
	}

	/// <summary>
	/// Order matters: the old standing character is cleared before the new one is placed, and the
	/// comment marker is updated for the new one.
	/// </summary>
	protected override void setCharaAllProcess (string strCharaNum) {
		resetStandChara();
		setStandChara(strCharaNum);
		chkComment(strCharaNum);
	}

	/// <summary>
	/// Combines items: dropping the selected item29 onto item30 removes both icons, the zoomed item
	/// and both list entries, then gives item31. All item icons are then destroyed and the item box
	/// is rebuilt. Any other pair does nothing.
	/// </summary>
	protected override void setItemGousei (string[] strArrArgs) {
		if (this.strSelectItemName == string.Empty) {
			return;
		}
		switch (strArrArgs[0].ToString()) {	
		case "item30":
			if (this.strSelectItemName == "item29") {
				AudioManager.instance._Play("get");
				Destroy(GameObject.Find("item30icon(Clone)"));
				Destroy(GameObject.Find("item29icon(Clone)"));
				Destroy(GameObject.Find("ZmItem_item30(Clone)"));
				this.listStrItem.Remove("item29");
				this.listStrItem.Remove("item30");
				GC_GameManager.bZmItemSelect = false;
				ctrlGetItem(new string[] { "item31" });
				MyMethod.setDestroyTag("ItemIcon");
				setItemBox();
			}
			break;
		}
	}
	
	/// <summary>
	/// Grants the archive_05 item once per session, guarded by bArchiveItem5. It opens talk 325,
	/// hides the overlay if it is shown and creates the archive object. It marks the archive as new
	/// and updates the "ArchiveItem" save string with upDateStringPrefs(8, 14).
	/// </summary>
	protected override void ctrlGetArchive (string[] strTargetArchiveItem) {
		switch (strTargetArchiveItem[0]) {
		case "archive_05":
			if (this.bArchiveItem5) {
				return;
			}
			ctrlTalk(325, true ,true);
			if (GC_GameManager.goOverRay.activeSelf) {
				GC_GameManager.goOverRay.SetActive(false);
			}
			setMiddleObj("Archive/archive_05", ref this.goArchiveItem);
			PlayerPrefs.SetString("ArchiveNew", "1");
			upDateStringPrefs("ArchiveItem", 8, 14);
			this.bArchiveItem5 = true;
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Removes any card object left from ctrlGetCard, then sets bSayounaraTalk once the talk
	/// statuses reach the state that makeQuestion uses to offer the third choice for "40".
	/// </summary>
	protected override void chkEvent () {
		if (this.goCardItem != null) {
			Destroy(this.goCardItem);
			this.goCardItem = null;
		}
		if (this.strImigoTalkStatus == "1100" || this.strImigoTalkStatus == "1110") {
			if (this.strKuroSiroTalkStatus == "1100" && this.strTagataTalkStatus == "1100") {
				if (!this.bSayounaraTalk) {
					this.bSayounaraTalk = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Sends a "Gallery_GetCard" analytics event with the card name as key and the second argument
	/// as value, so the array needs two entries. For card_syuji it shows the card each time until
	/// bCardItem9 is set. Only when the second argument is "1" does it mark the card as taken,
	/// update "GalleryCard1Flg" and hide the pickup on background 9.
	/// </summary>
	protected override void ctrlGetCard (string[] strTargetCardItem) {
		string strAnalytics = "Gallery_GetCard";
		Dictionary<string, object> eventParam = new Dictionary<string, object>();
		eventParam.Add(strTargetCardItem[0], strTargetCardItem[1]);
		Analytics.CustomEvent(strAnalytics, eventParam);
		AudioManager.instance._Play("start");
		switch (strTargetCardItem[0]) {
		case "card_syuji":
			if (this.bCardItem9) {
				return;
			}
			setMiddleObj("Card/card_syuji", ref this.goCardItem);
			PlayerPrefs.SetString("GalleryNew", "1");
			if (strTargetCardItem[1] == "1") {
				this.bCardItem9 = true;
				upDateStringPrefs("GalleryCard1Flg", 8, 9);
				ctrlTalk(789, true, true);
				this.goBg.transform.FindChild("CardSyuuji1").gameObject.SetActive(false);
			}
			if (GC_GameManager.goOverRay.activeSelf) {
				GC_GameManager.goOverRay.SetActive(false);
			}
			break;
		default:
			break;
		}
	}
}
