/*
 * Runs one shrine stage as a subclass of StgBase: StartStg reads saved progress from PlayerPrefs
 * strings by character position, fills the starting item list and the places the player can move
 * to, registers the BGM and SE clips, starts "tansaku" and schedules the opening talk. The base
 * class then calls back into the overrides here: setObjOpteBgN when background N is built,
 * setBgCollider for taps on named colliders while the search menu is open, setCharaTap and
 * setTalkMenuSelect for the talk menu, and setEndTalkOption when a talk ends. Progress with the
 * three characters "40", "03" and "06" is kept in four-character '0'/'1' strings
 * (strImigoTalkStatus, strTagataTalkStatus, strKuroSiroTalkStatus), which chkComment,
 * makeQuestion, setChkOn and chkEvent read. Most timed steps are coroutines started by name with
 * base.StartCoroutine; they wait a fixed number of seconds and then open a numbered talk through
 * ctrlTalk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Purchasing.Security;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;

/// <summary>
/// Stage controller for stage 13; state not declared at the bottom of the class is inherited from
/// StgBase.
/// </summary>
public class Stg13 : StgBase
{
	/// <summary>
	/// Nothing stage-specific happens at Awake; all setup waits for StartStg.
	/// </summary>
	protected override void AwakeStg()
	{
	}

	/// <summary>
	/// Order matters here: the flags read from PlayerPrefs must be set before the first background
	/// is built, and every clip must be registered before "tansaku" is played.
	/// </summary>
	protected override void StartStg()
	{
		// The saved string needs at least 14 characters, since Substring(13, 1) throws on a
		// shorter one. A '1' at index 13 later switches the pond zoom talk from 303 to 756.
		string strArchiveItem = PlayerPrefs.GetString("ArchiveItem");
		if (strArchiveItem.Substring(13, 1) == "1")
		{
			this.bArchiveItem7 = true;
		}
		// A '1' at index 7 or index 8 sets bED89Comp, which lets setObjOpteBg2 show the Oonusa
		// object. The string must have at least 9 characters for Substring(8, 1).
		string strEndingFlg = PlayerPrefs.GetString("EndingFlg");
		if (strEndingFlg.Substring(7, 1) == "1" || strEndingFlg.Substring(8, 1) == "1")
		{
			this.bED89Comp = true;
		}
		// The stage starts on background 1, so the two setObj calls below build that background
		// and its stage-specific options.
		this.iNowBg = 1;
		// These three item names make up the starting inventory; later steps remove or add names
		// in listStrItem and destroy the matching "(Clone)" icons.
		this.listStrItem.Add("item17");
		this.listStrItem.Add("item32");
		this.listStrItem.Add("item24");
		this.setObjBaseBg1();
		this.setObjOpteBg1();
		// These are the eleven places the move menu offers in this stage.
		this.listGoMovePossiblePlace.AddRange(new GameObject[]
		{
			this.GC_GameManager.goTorii,
			this.GC_GameManager.goTyouzusya,
			this.GC_GameManager.goSandou,
			this.GC_GameManager.goRoumon,
			this.GC_GameManager.goEmakakesyo,
			this.GC_GameManager.goHaidenmae,
			this.GC_GameManager.goMassya,
			this.GC_GameManager.goHaidennai,
			this.GC_GameManager.goHondenmae,
			this.GC_GameManager.goHonden,
			this.GC_GameManager.goHigannoniwa
		});
		// Clips are registered through _SetData before any _Play with the same name; the first six
		// are registered as BGM and the rest as SE.
		AudioManager.instance._SetData("higan", enumSoundType.BGM, false, 1f, true);
		AudioManager.instance._SetData("yasashi", enumSoundType.BGM, false, 1f, true);
		AudioManager.instance._SetData("kaisoubgm", enumSoundType.BGM, false, 1f, true);
		AudioManager.instance._SetData("archive", enumSoundType.BGM, false, 1f, true);
		AudioManager.instance._SetData("huan", enumSoundType.BGM, false, 1f, true);
		AudioManager.instance._SetData("tansaku", enumSoundType.BGM, false, 1f, true);
		AudioManager.instance._SetData("oonusa", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("poko", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("pikon", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("shine", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("dash", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("tyun", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("dosa", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("bashi", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("safebutton", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("match", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("hontubo", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("katan", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._SetData("damage", enumSoundType.SE, false, 1f, false);
		AudioManager.instance._Play("tansaku");
		// strBeforBGMName records the BGM that is playing now, which is "tansaku" at stage start.
		this.strBeforBGMName = "tansaku";
		this.setCsvData();
		this.setButtonColorGray();
		// Started by name, so it can also be stopped by name; after 4 s it opens talk 1.
		base.StartCoroutine("scFirstAction");
	}

	/// <summary>
	/// On background 1 only the right stone statue's sprite changes.
	/// </summary>
	protected override void setObjOpteBg1()
	{
		this.goBg.transform.FindChild("ZmSekizouMigi").gameObject.GetComponent<UISprite>().spriteName = "bg_hondenmae_sekizou3";
	}

	/// <summary>
	/// On the first visit (bFirstShowPlaceBg02 false) buttons are grayed and talk 46 opens after 2
	/// s. Oonusa is shown only when an ending flag was saved and item28 has not been taken; the
	/// Oonusa tap case sets bItem28Get, so later rebuilds leave it hidden.
	/// </summary>
	protected override void setObjOpteBg2()
	{
		if (!this.bFirstShowPlaceBg02)
		{
			this.setButtonColorGray();
			base.StartCoroutine("scFirstHaidennaiTalk");
		}
		if (this.bED89Comp && !this.bItem28Get)
		{
			this.goBg.transform.FindChild("Oonusa").gameObject.SetActive(true);
		}
	}

	protected override void setObjOpteBg3()
	{
		this.goBg.transform.FindChild("TansuBoard").gameObject.SetActive(true);
	}

	protected override void setObjOpteBg4()
	{
		this.goBg.transform.FindChild("SuzuMigi").gameObject.SetActive(true);
		this.goBg.transform.FindChild("SuzuHidari").gameObject.SetActive(true);
	}

	protected override void setObjOpteBg5()
	{
		this.goBg.transform.FindChild("Syokudai").gameObject.SetActive(false);
	}

	protected override void setObjOpteBg6()
	{
		this.goBg.transform.FindChild("Rousoku").gameObject.SetActive(false);
		this.goBg.transform.FindChild("Ohagi").gameObject.SetActive(false);
		this.goBg.transform.FindChild("Iwa").gameObject.SetActive(false);
		this.goBg.transform.FindChild("Iwa2").gameObject.SetActive(true);
	}

	/// <summary>
	/// Water is started at volume 0.2. The Tyouzubati zoom raises it to 0.7 and resetBgZmOpt sets
	/// it back to 0.2 when the zoom closes. Character "06" is then stood on this background.
	/// </summary>
	protected override void setObjOpteBg7()
	{
		AudioManager.instance._Play("water");
		AudioManager.instance.chageVolume("water", 0.2f);
		this.goBg.transform.FindChild("Hisyaku1").gameObject.SetActive(false);
		this.goBg.transform.FindChild("Water").gameObject.SetActive(true);
		// These sprite names match the ones setTyouzuZmKomainu puts on the zoomed view, so both
		// views show the same statues.
		this.goBg.transform.FindChild("TyouzuyaKomainuMigi").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_a2";
		this.goBg.transform.FindChild("TyouzuyaKomainuHidari").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_un4";
		this.setCharaAllProcess("06");
	}

	/// <summary>
	/// Background 8 hides two objects, shows two eye objects and stands character "03".
	/// </summary>
	protected override void setObjOpteBg8()
	{
		this.goBg.transform.FindChild("Hisyaku2").gameObject.SetActive(false);
		this.goBg.transform.FindChild("Match").gameObject.SetActive(false);
		this.goBg.transform.FindChild("Un_hidarime").gameObject.SetActive(true);
		this.goBg.transform.FindChild("Un_migime").gameObject.SetActive(true);
		this.setCharaAllProcess("03");
	}

	protected override void setObjOpteBg9()
	{
		this.goBg.transform.FindChild("Roumon_Memo").gameObject.SetActive(false);
		this.goBg.transform.FindChild("Roumon_MonCol").gameObject.SetActive(true);
		this.goBg.transform.FindChild("Roumon_Mon").gameObject.SetActive(false);
		this.goBg.transform.FindChild("TourouMigi").gameObject.SetActive(true);
		this.goBg.transform.FindChild("TourouHidari").gameObject.SetActive(true);
	}

	/// <summary>
	/// Background 10 swaps the vine sprite, hides the dirt and top objects and stands character
	/// "40".
	/// </summary>
	protected override void setObjOpteBg10()
	{
		this.goBg.transform.FindChild("Turu").gameObject.GetComponent<UISprite>().spriteName = "bg_torii_turu2";
		this.goBg.transform.FindChild("Torii_Yogore").gameObject.SetActive(false);
		this.goBg.transform.FindChild("Toriiue").gameObject.SetActive(false);
		this.setCharaAllProcess("40");
	}

	/// <summary>
	/// The first-visit talk 277 is skipped when strImigoTalkStatus is exactly "1110".
	/// </summary>
	protected override void setObjOpteBg11()
	{
		if (!this.bFirstShowPlaceBg11 && this.strImigoTalkStatus != "1110")
		{
			this.setButtonColorGray();
			base.StartCoroutine("scFirstHiganTalk");
		}
	}

	/// <summary>
	/// Decides whether the comment marker (goComment) shows over a character. For "06" and "03" it
	/// is hidden once their status is "1100" and shown for any other value. For "40" it is hidden
	/// at "1100" until bSayounaraTalk becomes true, and always hidden at "1110". Null and unknown
	/// numbers leave the marker as it is. Example: Imigo status "1100" with bSayounaraTalk true
	/// falls to the last branch and shows the marker, because the third menu option is now
	/// available.
	/// </summary>
	protected override void chkComment(string strTargetCharaNum)
	{
		if (strTargetCharaNum != null)
		{
			if (!(strTargetCharaNum == "40"))
			{
				if (!(strTargetCharaNum == "03"))
				{
					if (strTargetCharaNum == "06")
					{
						if (this.strKuroSiroTalkStatus != "1100")
						{
							GC_GameManager.goComment.SetActive(true);
							return;
						}
						GC_GameManager.goComment.SetActive(false);
					}
				}
				else if (this.strTagataTalkStatus != "1100")
				{
					GC_GameManager.goComment.SetActive(true);
				}
				else
				{
					GC_GameManager.goComment.SetActive(false);
				}
			}
			else if (this.strImigoTalkStatus == "1100" && !this.bSayounaraTalk)
			{
				GC_GameManager.goComment.SetActive(false);
				return;
			}
			else if (this.strImigoTalkStatus == "1110")
			{
				GC_GameManager.goComment.SetActive(false);
				return;
			}
			else
			{
				GC_GameManager.goComment.SetActive(true);
				return;
			}
		}
	}

	/// <summary>
	/// Waits 2 s so the background is in view before talk 46 opens.
	/// </summary>
	private IEnumerator scFirstHaidennaiTalk()
	{
		yield return new WaitForSeconds(2);
		this.ctrlTalk(46, true, true);
		yield break;
	}

	private IEnumerator scFirstHiganTalk()
	{
		yield return new WaitForSeconds(2);
		this.ctrlTalk(277, true, true);
		yield break;
	}

	/// <summary>
	/// Grays the buttons before the wait so the player cannot act during the delay, then opens the
	/// given talk.
	/// </summary>
	private IEnumerator scJikansaTalk(int iTalkNo, float fInterVal)
	{
		this.setButtonColorGray();
		yield return new WaitForSeconds(fInterVal);
		this.ctrlTalk(iTalkNo, true, true);
		yield break;
	}

	private IEnumerator scFirstAction()
	{
		yield return new WaitForSeconds(4);
		this.ctrlTalk(1, true, true);
		yield break;
	}

	/// <summary>
	/// Fades in, builds background 2 after 4 s and tints haikei1 with a fixed Color32. If this is
	/// the first visit to background 2, setObjOpteBg2 schedules talk 46 at 2 s, ahead of the talk 1
	/// this coroutine opens 4 s later.
	/// </summary>
	public IEnumerator scStartStg()
	{
		base.setBottomObj("Common/FadeInOut4");
		yield return new WaitForSeconds(4);
		// goTap is raised to depth 100 so it draws above the background built next.
		this.GC_GameManager.goTap.GetComponent<UISprite>().depth = 100;
		this.setObjBaseBg2();
		this.setObjOpteBg2();
		this.goBg.transform.FindChild("haikei1").gameObject.GetComponent<UISprite>().color = new Color32(253, 177, 177, 255);
		this.resetBlackScreenText();
		yield return new WaitForSeconds(4);
		this.ctrlTalk(1, true, true);
		yield break;
	}

	/// <summary>
	/// scAutoFadeMoveTalk is started for every talk that ends. After that, only four talk numbers
	/// get a follow-up: 635 opens 636 after a white fade; 680 opens 688 and 638 opens 646, both
	/// after a fade to black; and 824 starts scGoToResult. The first three also set
	/// bEndFooterMenuLock, which makes makeTalkMenu refuse to open.
	/// </summary>
	protected override void setEndTalkOption(string[] strArrArg)
	{
		base.StartCoroutine("scAutoFadeMoveTalk", strArrArg);
		string strTalkNo = strArrArg[0].ToString();
		if (strTalkNo != null)
		{
			if (!(strTalkNo == "635"))
			{
				if (!(strTalkNo == "680"))
				{
					if (!(strTalkNo == "638"))
					{
						if (strTalkNo == "824")
						{
							base.StartCoroutine("scGoToResult");
						}
					}
					else
					{
						this.bEndFooterMenuLock = true;
						this.setButtonColorGray();
						base.StartCoroutine("scStart638Talk", 646);
					}
				}
				else
				{
					this.bEndFooterMenuLock = true;
					this.setButtonColorGray();
					base.StartCoroutine("scStart688Talk", 688);
				}
			}
			else
			{
				this.bEndFooterMenuLock = true;
				this.setButtonColorGray();
				base.StartCoroutine("scStartTalk", 636);
			}
		}
	}

	/// <summary>
	/// Fades for 3 s, puts a black background into goStillEvent, then waits another 3 s before the
	/// talk, 6 s in all. scStart688Talk follows the same steps.
	/// </summary>
	private IEnumerator scStart638Talk(int iTalk)
	{
		base.setBottomObj("Common/FadeInOut3");
		yield return new WaitForSeconds(3);
		base.setBottomObj("Common/BlackBg", ref this.goStillEvent);
		yield return new WaitForSeconds(3);
		this.ctrlTalk(iTalk, true, true);
		yield break;
	}

	private IEnumerator scStart688Talk(int iTalk)
	{
		base.setBottomObj("Common/FadeInOut3");
		yield return new WaitForSeconds(3);
		base.setBottomObj("Common/BlackBg", ref this.goStillEvent);
		yield return new WaitForSeconds(3);
		this.ctrlTalk(iTalk, true, true);
		yield break;
	}

	/// <summary>
	/// Both waits are 3 s, so the talk opens 6 s after the white fade object is placed in
	/// goFadeInOut.
	/// </summary>
	private IEnumerator scStartTalk(int iTalk)
	{
		base.setBottomObj("Common/FadeOutWhiteDepthLow", ref this.goFadeInOut);
		yield return new WaitForSeconds(3);
		yield return new WaitForSeconds(3);
		this.ctrlTalk(iTalk, true, true);
		yield break;
	}

	/// <summary>
	/// The fade is put at depth 5000 so it draws above the rest of the UI. Its alpha tweens from 0
	/// to 1 over 2 s, then plays in reverse; duration is set to 8 right after PlayReverse, and the
	/// 8 s wait matches it. goWhiteFade is destroyed and nulled before the talk, so a later call
	/// creates a new one.
	/// </summary>
	private IEnumerator scWhiteFadeInOut(int iTalkNo)
	{
		base.setBottomObj("Common/FadeOutWhiteDepthLow", ref this.goWhiteFade);
		this.goWhiteFade.GetComponent<UISprite>().depth = 5000;
		this.twaTmp = this.goWhiteFade.GetComponent<TweenAlpha>();
		this.twaTmp.duration = 2f;
		this.twaTmp.from = 0f;
		this.twaTmp.to = 1f;
		yield return new WaitForSeconds(2);
		this.twaTmp.PlayReverse();
		this.twaTmp.duration = 8f;
		yield return new WaitForSeconds(8);
		UnityEngine.Object.Destroy(this.goWhiteFade);
		this.goWhiteFade = null;
		this.ctrlTalk(iTalkNo, true, true);
		yield break;
	}

	/// <summary>
	/// Unlike scWhiteFadeInOut, this leaves the fade object in goWhiteFade and only waits 3 s
	/// before the talk.
	/// </summary>
	private IEnumerator scWhiteLowFadeInOut(int iTalkNo)
	{
		base.setBottomObj("Common/FadeOutWhiteDepthLow", ref this.goWhiteFade);
		yield return new WaitForSeconds(3);
		this.ctrlTalk(iTalkNo, true, true);
		yield break;
	}

	/// <summary>
	/// After 3 s the background image haikei1 is replaced by haikei2.
	/// </summary>
	private IEnumerator scBg02Blood()
	{
		yield return new WaitForSeconds(3);
		this.goBg.transform.FindChild("haikei1").gameObject.SetActive(false);
		this.goBg.transform.FindChild("haikei2").gameObject.SetActive(true);
		yield break;
	}

	/// <summary>
	/// Taps are ignored unless the search menu is open. Each case is keyed by the tapped collider's
	/// name. Names such as "ZmKanban" open a zoom through setBgZm with a zoom sprite name, and the
	/// same zoom name arriving later stands for a tap on the open zoom, which plays "button" and
	/// opens a talk. Cases that break, such as "Toriiue", reach the end with no effect.
	/// </summary>
	protected override void setBgCollider(string[] strArrArgs)
	{
		if (!this.bSearchMenuOpen)
		{
			return;
		}
		switch (strArrArgs[0].ToString())
		{
		case "Toriiue":
			break;
		case "ZmHidariHasira":
			this.setBgZm("bg_torii_zmhashira_hidari");
			return;
		case "bg_torii_zmhashira_hidari":
			AudioManager.instance._Play("button");
			this.ctrlTalk(534, true, true);
			return;
		// The vine child in the right pillar zoom is hidden.
		case "ZmMigiHasira":
			this.setBgZm("bg_torii_zmhashira_migi");
			this.goZmBg.transform.FindChild("tuta").gameObject.SetActive(false);
			return;
		case "bg_torii_zmhashira_migi":
			AudioManager.instance._Play("button");
			this.ctrlTalk(526, true, true);
			return;
		// Shows the two child colliders, hides yotumegami and turns off the zoom root's own
		// BoxCollider, so taps land on children such as yuraiCol.
		case "ZmKanban":
			this.setBgZm("bg_torii_zmkanban");
			this.goZmBg.transform.FindChild("medamaCol").gameObject.SetActive(true);
			this.goZmBg.transform.FindChild("yuraiCol").gameObject.SetActive(true);
			this.goZmBg.transform.FindChild("yotumegami").gameObject.SetActive(false);
			this.goZmBg.transform.GetComponent<BoxCollider>().enabled = false;
			return;
		case "Singaku":
			AudioManager.instance._Play("button");
			this.ctrlTalk(518, true, true);
			return;
		case "yuraiCol":
			AudioManager.instance._Play("button");
			this.ctrlTalk(550, true, true);
			return;
		case "annaizuCol":
			AudioManager.instance._Play("button");
			this.ctrlTalk(562, true, true);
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
		// Hides the match object on the main background, not on the zoom.
		case "Zma_match":
			this.goBg.transform.FindChild("Match").gameObject.SetActive(false);
			return;
		case "bg_sandou_zmun":
			AudioManager.instance._Play("button");
			this.ctrlTalk(152, true, true);
			return;
		case "bg_sandou_zma":
			AudioManager.instance._Play("button");
			this.ctrlTalk(141, true, true);
			return;
		case "Sahou":
			this.setBgZm("bg_tyouzuya_zmtukaikata");
			return;
		case "bg_tyouzuya_zmtukaikata":
			AudioManager.instance._Play("button");
			this.ctrlTalk(124, true, true);
			return;
		// The volume is raised only if water is already playing, and the check runs before
		// setTyouzuZmWater plays the clip again. The cancel button and bZmBgSelect are set by hand
		// for this zoom.
		case "Tyouzubati":
			if (AudioManager.instance.isPlaySound("water"))
			{
				AudioManager.instance.chageVolume("water", 0.7f);
			}
			this.setBgZm("bg_tyouzuya_zmoke");
			this.setTyouzuZmWater();
			this.setTyouzuZmKomainu();
			this.GC_GameManager.goZmBgCancel.SetActive(true);
			this.GC_GameManager.bZmBgSelect = true;
			return;
		case "TyouzubatiZm":
			AudioManager.instance._Play("button");
			this.ctrlTalk(108, true, true);
			return;
		case "Jyaguti":
			AudioManager.instance._Play("button");
			this.ctrlTalk(116, true, true);
			return;
		// Both lanterns open the same talk 169.
		case "TourouHidari":
			AudioManager.instance._Play("button");
			this.goBg.transform.FindChild("TourouHidari").gameObject.SetActive(true);
			this.ctrlTalk(169, true, true);
			return;
		case "TourouMigi":
			AudioManager.instance._Play("button");
			this.goBg.transform.FindChild("TourouMigi").gameObject.SetActive(true);
			this.ctrlTalk(169, true, true);
			return;
		case "Roumon_kabe":
			AudioManager.instance._Play("button");
			this.ctrlTalk(177, true, true);
			return;
		case "Roumon_MonCol":
			AudioManager.instance._Play("button");
			this.ctrlTalk(161, true, true);
			return;
		// Each bell starts the same coroutine with its side name.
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
		// With item32 selected and index 7 of GalleryCard1Flg still '0', kagamiUse is shown
		// instead of a talk. Index 7 is the one ctrlGetCard sets for "card_souichi", so after that
		// card is taken this tap opens talk 208. The saved string needs at least 8 characters.
		case "Hidenmae_saisenbakosita":
		{
			AudioManager.instance._Play("button");
			string strGalleryFlg = PlayerPrefs.GetString("GalleryCard1Flg");
			if (this.strSelectItemName == "item32" && strGalleryFlg.Substring(7, 1) == "0")
			{
				this.goZmBg.transform.FindChild("kagamiUse").gameObject.SetActive(true);
				return;
			}
			this.ctrlTalk(208, true, true);
			return;
		}
		case "Haidenmae_saisenbako":
			AudioManager.instance._Play("button");
			this.ctrlTalk(194, true, true);
			return;
		case "Higanmemo1":
			this.ctrlGetItem(new string[]
			{
				"item20"
			});
			return;
		case "Massya_Torii":
			AudioManager.instance._Play("button");
			this.ctrlTalk(217, true, true);
			return;
		case "Massya_Iwa":
			AudioManager.instance._Play("button");
			this.ctrlTalk(120, true, true);
			return;
		case "Massya_IwaKubomi":
			this.setBgZm("bg_massya_zmIwa");
			return;
		// The selected item decides the outcome: item30 shows the omamori and opens talk 150,
		// anything else opens talk 139.
		case "Massya_kubomi":
			if (this.strSelectItemName == "item30")
			{
				AudioManager.instance._Play("button");
				this.goZmBg.transform.FindChild("omamori").gameObject.SetActive(true);
				this.ctrlTalk(150, true, true);
				return;
			}
			AudioManager.instance._Play("button");
			this.ctrlTalk(139, true, true);
			return;
		// Moving to background 11 is done by the coroutine, which sets iNowBg before the fade.
		case "Massya_Iwa_Broken":
			base.StartCoroutine("scMoveHigan");
			return;
		case "bg_massya_zmIwa":
			AudioManager.instance._Play("button");
			this.ctrlTalk(351, true, true);
			return;
		case "Emakakejyo_ZmEma":
			AudioManager.instance._Play("button");
			this.ctrlTalk(226, true, true);
			return;
		case "Emakakejyo_ZmOmikuji":
			this.setBgZm("bg_emakakejyo_zmOmikuji_tyuusen");
			return;
		case "bg_emakakejyo_zmOmikuji":
			AudioManager.instance._Play("button");
			this.ctrlTalk(235, true, true);
			return;
		case "ZmE":
			this.setBgZm("bg_haidennai_zme");
			return;
		case "bg_haidennai_zme":
			AudioManager.instance._Play("button");
			this.ctrlTalk(246, true, true);
			return;
		case "ZmTakatuki":
			this.setBgZm("bg_haidennai_zmtakatuki");
			return;
		// Only the first sprite state reacts: it is swapped to "...2" once, and later taps break
		// with no effect.
		case "bg_haidennai_zmtakatuki":
			if (this.goZmBg.GetComponent<UISprite>().spriteName == "bg_haidennai_zmtakatuki1")
			{
				AudioManager.instance._Play("button");
				this.goZmBg.GetComponent<UISprite>().spriteName = "bg_haidennai_zmtakatuki2";
				return;
			}
			break;
		// The left digits are fixed at 9, 5, 9 and cannot be tapped. The right dials are shown at
		// 1, 3, 5 with their colliders off, which is the same combination setDaiyaruNum checks
		// for.
		case "ZmTansu":
			this.setBgZm("bg_haidennai_zmtansu");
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
			return;
		// Opening a drawer plays "katan" and shows its inner object; nothing is given here.
		case "TansuMigi":
			AudioManager.instance._Play("katan");
			this.goZmBg.transform.FindChild("TansuMigiNaka").gameObject.SetActive(true);
			return;
		case "TansuHidari":
			AudioManager.instance._Play("katan");
			this.goZmBg.transform.FindChild("TansuHidariNaka").gameObject.SetActive(true);
			return;
		// The door moves the view with argument "2" through moveView.
		case "Tobira":
			AudioManager.instance._Play("button");
			this.moveView(new string[]
			{
				"2"
			});
			return;
		case "ZmSekizouHidari":
			this.setBgZm("bg_hondennai_zmSekizouHidari");
			return;
		case "bg_hondennai_zmSekizouHidariCol":
			AudioManager.instance._Play("button");
			this.ctrlTalk(34, true, true);
			return;
		// Opening this zoom shows the broken statue and sets the collider child's sprite name to
		// string.Empty.
		case "ZmSekizouMigi":
			this.setBgZm("bg_hondennai_zmSekizouMigi");
			this.goZmBg.transform.FindChild("brokenSekizou").gameObject.SetActive(true);
			this.goZmBg.transform.FindChild("bg_hondennai_zmSekizouMigiCol").gameObject.GetComponent<UISprite>().spriteName = string.Empty;
			return;
		case "bg_hondennai_zmSekizouMigiCol":
			AudioManager.instance._Play("button");
			this.ctrlTalk(23, true, true);
			return;
		// Gives item28 and saves "item28get" as "1". bItem28Get keeps setObjOpteBg2 from showing
		// Oonusa again.
		case "Oonusa":
			this.ctrlGetItem(new string[]
			{
				"item28"
			});
			PlayerPrefs.SetString("item28get", "1");
			this.bItem28Get = true;
			return;
		case "Higanbanahatake":
			AudioManager.instance._Play("button");
			this.ctrlTalk(313, true, true);
			return;
		case "ZmIke":
			this.setBgZm("bg_higannoniwa_zmike");
			return;
		// The mirror in the grave zoom is hidden. When the mayuko card has not been taken this
		// session and index 6 of GalleryCard1Flg is '0', the soil cover is shown and the card is
		// hidden. "CardOnTuti" later fades the cover and shows the card. Otherwise the zoom keeps
		// its default children.
		case "ZmOhaka":
		{
			AudioManager.instance._Play("button");
			this.setBgZm("bg_higannoniwa_zmhaka");
			this.goZmBg.transform.FindChild("kagami").gameObject.SetActive(false);
			string strGalleryFlg = PlayerPrefs.GetString("GalleryCard1Flg");
			if (!this.bCardItem7 && strGalleryFlg.Substring(6, 1) == "0")
			{
				this.goZmBg.transform.FindChild("CardTuti").gameObject.SetActive(true);
				this.goZmBg.transform.FindChild("CardMayuko1").gameObject.SetActive(false);
				return;
			}
			break;
		}
		// Index 13 of the saved "ArchiveItem" string, read into bArchiveItem7 in StartStg, selects
		// talk 756; without it the tap opens talk 303.
		case "bg_higannoniwa_zmike":
			AudioManager.instance._Play("button");
			if (this.bArchiveItem7)
			{
				this.ctrlTalk(756, true, true);
				return;
			}
			this.ctrlTalk(303, true, true);
			return;
		case "kagami":
			this.ctrlGetItem(new string[]
			{
				"item32"
			});
			return;
		case "isi":
			AudioManager.instance._Play("button");
			this.ctrlTalk(330, true, true);
			return;
		case "Gake":
			AudioManager.instance._Play("button");
			this.ctrlTalk(322, true, true);
			return;
		// Objects tagged "Archive" are destroyed through MyLib before talk 324 opens.
		case "archive_05":
			MyLib.MyMethod.setDestroyTag("Archive");
			AudioManager.instance._Play("button");
			this.ctrlTalk(324, true, true);
			return;
		// The cover's fade is started and its collider turned off, so the card underneath becomes
		// the tap target.
		case "CardOnTuti":
			this.goZmBg.transform.FindChild("CardTuti").gameObject.GetComponent<TweenAlpha>().enabled = true;
			this.goZmBg.transform.FindChild("CardTuti").gameObject.GetComponent<BoxCollider>().enabled = false;
			this.goZmBg.transform.FindChild("CardMayuko1").gameObject.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// iNowBg is set to 11 before the 3 s fade, so setObjBg afterwards builds background 11 and
	/// runs setObjOpteBg11. A standing character is cleared first, and an open search menu is
	/// closed with an empty second argument before the footer is shown again.
	/// </summary>
	private IEnumerator scMoveHigan()
	{
		AudioManager.instance._Play("walk");
		this.iNowBg = 11;
		if (this.bCharaStandBg)
		{
			this.resetStandChara();
			this.bCharaStandBg = false;
		}
		this.setBottomObj("Common/FadeInOut3", ref this.goFadeInOut);
		yield return new WaitForSeconds(3);
		if (this.bSearchMenuOpen)
		{
			this.closeFooterMenu(new string[]
			{
				"Search",
				string.Empty
			});
		}
		this.setObjBg();
		this.GC_GameManager.goFooter.SetActive(true);
		yield break;
	}

	/// <summary>
	/// item34 is used up by removing it from listStrItem and destroying its icon clone. The key
	/// appears 1 s after the glow starts.
	/// </summary>
	private IEnumerator scStartSekizouInKey()
	{
		this.goZmBg.transform.FindChild("higanbana").gameObject.SetActive(true);
		this.goZmBg.transform.FindChild("bg_hondennai_zmSekizouMigiCol").gameObject.GetComponent<TweenAlpha>().enabled = true;
		this.goZmBg.transform.FindChild("SekizouHikaru").gameObject.SetActive(true);
		this.listStrItem.Remove("item34");
		UnityEngine.Object.Destroy(GameObject.Find("item34icon(Clone)"));
		this.goZmBg.transform.FindChild("brokenSekizou").gameObject.SetActive(true);
		yield return new WaitForSeconds(1);
		this.goZmBg.transform.FindChild("key").gameObject.SetActive(true);
		yield break;
	}

	/// <summary>
	/// goAllNotActive blocks input for the full 2 s. item16 is used up, the dirt on the main
	/// background's torii is removed, input is unblocked and talk 658 opens.
	/// </summary>
	private IEnumerator scYogoreFuku()
	{
		this.GC_GameManager.goAllNotActive.SetActive(true);
		this.goZmBg.transform.FindChild("yotumegami").gameObject.GetComponent<TweenAlpha>().enabled = true;
		this.listStrItem.Remove("item16");
		UnityEngine.Object.Destroy(GameObject.Find("item16icon(Clone)"));
		yield return new WaitForSeconds(2);
		this.goZmBg.transform.FindChild("medamaCol").gameObject.SetActive(true);
		this.goZmBg.transform.FindChild("yuraiCol").gameObject.SetActive(true);
		this.goZmBg.transform.FindChild("yotumegami").gameObject.SetActive(false);
		this.goBg.transform.FindChild("Torii_Yogore").gameObject.SetActive(false);
		this.GC_GameManager.goAllNotActive.SetActive(false);
		this.ctrlTalk(658, true, true);
		yield break;
	}

	private bool chkSuzuGimik(string strEyeStatus)
	{
		return false;
	}

	/// <summary>
	/// For "migi", a running tween makes the coroutine return at once, so repeated taps do not
	/// restart it, and that early exit also skips tmpNull. For "hidari", the tween is reset and
	/// toggled off then on, so each tap restarts it. After 2 s the tween is fetched again and
	/// stopped, then input is unblocked.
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
			yield return new WaitForSeconds(2);
			this.twpTmp = this.goBg.transform.FindChild("SuzuMigi").gameObject.GetComponent<TweenPosition>();
			this.twpTmp.enabled = false;
		}
		else if (strSuzuName == "hidari")
		{
			this.twpTmp2.ResetToBeginning();
			this.twpTmp2.enabled = false;
			this.twpTmp2.enabled = true;
			yield return new WaitForSeconds(2);
			this.twpTmp2 = this.goBg.transform.FindChild("SuzuHidari").gameObject.GetComponent<TweenPosition>();
			this.twpTmp2.enabled = false;
		}
		this.tmpNull();
		this.GC_GameManager.goAllNotActive.SetActive(false);
		yield break;
	}

	/// <summary>
	/// The zoomed statues use the sprites set on the main background in setObjOpteBg7 and cannot be
	/// tapped.
	/// </summary>
	private void setTyouzuZmKomainu()
	{
		this.goZmBg.transform.FindChild("KomainuZmMigi").GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_a2";
		this.goZmBg.transform.FindChild("KomainuZmHidari").GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_un4";
		this.goZmBg.transform.FindChild("KomainuZmMigi").GetComponent<BoxCollider>().enabled = false;
		this.goZmBg.transform.FindChild("KomainuZmHidari").GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// Plays water and shows the zoomed water with a fixed sprite.
	/// </summary>
	private void setTyouzuZmWater()
	{
		AudioManager.instance._Play("water");
		this.goZmBg.transform.FindChild("ZmWater").gameObject.SetActive(true);
		this.goZmBg.transform.FindChild("ZmWater").gameObject.GetComponent<UISprite>().spriteName = "bg_tyouzuya_zmoke_water3";
	}

	/// <summary>
	/// Opens the wrong-item talk for the character: "03" opens 848, "40" opens 832 and "06" opens
	/// 858. Null and other numbers open nothing.
	/// </summary>
	private void setItemWrongTalk(string strCharaNum)
	{
		if (strCharaNum != null)
		{
			if (!(strCharaNum == "03"))
			{
				if (!(strCharaNum == "40"))
				{
					if (strCharaNum == "06")
					{
						this.ctrlTalk(858, true, true);
					}
				}
				else
				{
					this.ctrlTalk(832, true, true);
				}
			}
			else
			{
				this.ctrlTalk(848, true, true);
			}
		}
	}

	private bool setItemToChara(string strCharaNum)
	{
		return false;
	}

	/// <summary>
	/// Does nothing when the file menu is open with no item selected. With the file menu open and
	/// an item selected, a false result from setItemToChara leads to the wrong-item talk, and the
	/// character and bItemWrongTalking are recorded. Otherwise, if that wrong-item talk was the
	/// last one and a character is standing, the tap only stands the character again and clears
	/// both flags. Any other tap opens the talk menu.
	/// </summary>
	protected override void setCharaTap(string[] strCharaNum)
	{
		if (!this.bFileMenuOpen || !(this.strSelectItemName == string.Empty || this.strSelectItemName == null))
		{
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
				if (this.bCharaStandBg && this.bItemWrongTalking)
				{
					this.setCharaAllProcess(strCharaNum[0]);
					this.bItemWrongTalking = false;
					this.bDestroyZmItemTalking = false;
					return;
				}
				this.makeTalkMenu(strCharaNum[0]);
			}
		}
	}

	/// <summary>
	/// bEndFooterMenuLock, set on the ending routes, blocks the menu entirely. The mask goes to
	/// depth 83 under the menu and the footer is hidden until setTalkMenuSelect shows it again. If
	/// a talk is already running with a standing character, that character is replaced first.
	/// </summary>
	private void makeTalkMenu(string strCharaNum)
	{
		if (this.bEndFooterMenuLock)
		{
			return;
		}
		AudioManager.instance._Play("button");
		base.setBottomObj("Common/TalkMenu", ref this.goTalkMenu);
		this.GC_GameManager.goMask.SetActive(true);
		this.GC_GameManager.goMask.GetComponent<UISprite>().depth = 83;
		if (this.bCharaStandBg && this.bTalkingChara)
		{
			this.resetStandChara();
			this.setStandChara(strCharaNum);
		}
		this.bTalkingChara = true;
		this.GC_GameManager.goFooter.SetActive(false);
		if (strCharaNum != null)
		{
			if (!(strCharaNum == "06"))
			{
				if (!(strCharaNum == "40"))
				{
					if (strCharaNum == "03")
					{
						this.makeQuestion("03");
						this.setChkOn("03");
					}
				}
				else
				{
					this.makeQuestion("40");
					this.setChkOn("40");
				}
			}
			else
			{
				this.makeQuestion("06");
				this.setChkOn("06");
			}
		}
		this.strTalkingChara = strCharaNum.ToString();
	}

	/// <summary>
	/// Fills the menu for one character. Talk1 and Talk2 are each given a literal label and wired
	/// to setTalkMenuSelect with ["1" or "2", character]. They are also kept in goTmp and goTmp2
	/// for setChkOn. Chara "40" also runs the check for a third option.
	/// </summary>
	private void makeQuestion(string strCharaName)
	{
		if (strCharaName != null)
		{
			if (!(strCharaName == "40"))
			{
				if (!(strCharaName == "03"))
				{
					if (strCharaName == "06")
					{
						this.chkComment("06");
						this.goTmp = this.goTalkMenu.transform.FindChild("Talk1").gameObject;
						this.goTmp2 = this.goTalkMenu.transform.FindChild("Talk2").gameObject;
						this.goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
						this.goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);
						this.goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "クロちゃん";
						this.goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "シロちゃん";
						MyLib.MyMethod.setBm(ref this.goTmp, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[]
						{
							"1",
							strCharaName
						}, false);
						MyLib.MyMethod.setBm(ref this.goTmp2, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[]
						{
							"2",
							strCharaName
						}, false);
					}
				}
				else
				{
					this.chkComment("03");
					this.goTmp = this.goTalkMenu.transform.FindChild("Talk1").gameObject;
					this.goTmp2 = this.goTalkMenu.transform.FindChild("Talk2").gameObject;
					this.goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
					this.goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);
					this.goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "手助けをしてくれて……";
					this.goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "悠真";
					MyLib.MyMethod.setBm(ref this.goTmp, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[]
					{
						"1",
						strCharaName
					}, false);
					MyLib.MyMethod.setBm(ref this.goTmp2, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[]
					{
						"2",
						strCharaName
					}, false);
				}
			}
			else
			{
				this.chkComment("40");
				this.goTmp = this.goTalkMenu.transform.FindChild("Talk1").gameObject;
				this.goTmp2 = this.goTalkMenu.transform.FindChild("Talk2").gameObject;
				this.goTalkMenu.transform.FindChild("Talk1").gameObject.SetActive(true);
				this.goTalkMenu.transform.FindChild("Talk2").gameObject.SetActive(true);
				this.goTmp.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "四ツ目神";
				this.goTmp2.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "ありがとう";
				MyLib.MyMethod.setBm(ref this.goTmp, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[]
				{
					"1",
					strCharaName
				}, false);
				MyLib.MyMethod.setBm(ref this.goTmp2, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[]
				{
					"2",
					strCharaName
				}, false);
				// Talk3 appears only when Imigo is at "1100" or "1110" and both other statuses are
				// "1100". Example: "1100", "1100", "1100" gives three options; "1100", "1000",
				// "1100" gives two.
				if (this.strImigoTalkStatus == "1100" || this.strImigoTalkStatus == "1110")
				{
					if (this.strKuroSiroTalkStatus == "1100" && this.strTagataTalkStatus == "1100")
					{
						this.goTmp3 = this.goTalkMenu.transform.FindChild("Talk3").gameObject;
						this.goTalkMenu.transform.FindChild("Talk3").gameObject.SetActive(true);
						this.goTmp3.transform.FindChild("uilTalk").gameObject.GetComponent<UILabel>().text = "さようなら";
						MyLib.MyMethod.setBm(ref this.goTmp3, "setTalkMenuSelect", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[]
						{
							"3",
							strCharaName
						}, false);
					}
				}
			}
		}
	}

	/// <summary>
	/// A '1' at position i of the character's status string turns on the check mark of menu entry
	/// i+1. For "40" only the first three positions are read. Each status string must be long
	/// enough for the positions read.
	/// </summary>
	private void setChkOn(string strCharaName)
	{
		if (strCharaName != null)
		{
			if (!(strCharaName == "40"))
			{
				if (!(strCharaName == "03"))
				{
					if (strCharaName == "06")
					{
						if (this.strKuroSiroTalkStatus.Substring(0, 1) == "1")
						{
							this.goTmp.transform.FindChild("chk").gameObject.SetActive(true);
						}
						if (this.strKuroSiroTalkStatus.Substring(1, 1) == "1")
						{
							this.goTmp2.transform.FindChild("chk").gameObject.SetActive(true);
						}
						if (this.strKuroSiroTalkStatus.Substring(2, 1) == "1")
						{
							this.goTmp3.transform.FindChild("chk").gameObject.SetActive(true);
						}
						if (this.strKuroSiroTalkStatus.Substring(3, 1) == "1")
						{
							this.goTmp4.transform.FindChild("chk").gameObject.SetActive(true);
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
	/// Opens the closing talk for a used zoom item: item28 opens 80, item33 opens 96. It then
	/// rewires the Reset button of the open menu to closeFooterMenu with "SoundOn". Search mode is
	/// checked first, so if both mode flags are set only the search menu is rewired.
	/// </summary>
	protected override void destroyZmItemTalkOpt(string[] strArrArgs)
	{
		string strItemName = strArrArgs[0].ToString();
		if (strItemName != null)
		{
			if (!(strItemName == "item28"))
			{
				if (strItemName == "item33")
				{
					this.ctrlTalk(96, true, true);
				}
			}
			else
			{
				this.ctrlTalk(80, true, true);
			}
		}
		if (this.bSearchModeTalking)
		{
			this.goTmp2 = this.GC_GameManager.goSearchMenu.transform.FindChild("Reset").gameObject;
			MyLib.MyMethod.setBm(ref this.goTmp2, "closeFooterMenu", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[]
			{
				"Search",
				"SoundOn"
			}, false);
			return;
		}
		if (this.bFileModeTalking)
		{
			this.goTmp2 = this.GC_GameManager.goFileMenu.transform.FindChild("Reset").gameObject;
			MyLib.MyMethod.setBm(ref this.goTmp2, "closeFooterMenu", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[]
			{
				"File",
				"SoundOn"
			}, false);
		}
	}

	/// <summary>
	/// The menu object is destroyed and nulled before the talk so a new one can be made later.
	/// Option and character choose the talk; for example, option 2 on "40" opens talk 431. The
	/// status string is then replaced with setStatusChage(status, option). Option 3 exists only for
	/// "40".
	/// </summary>
	protected override void setTalkMenuSelect(string[] strArrArgs)
	{
		AudioManager.instance._Play("button");
		UnityEngine.Object.Destroy(this.goTalkMenu);
		this.goTalkMenu = null;
		this.GC_GameManager.goFooter.SetActive(true);
		string strSelect = strArrArgs[0].ToString();
		if (strSelect != null)
		{
			if (!(strSelect == "1"))
			{
				if (!(strSelect == "2"))
				{
					if (strSelect == "3")
					{
						if (strArrArgs[1].ToString() == "40")
						{
							this.ctrlTalk(875, true, true);
							this.strImigoTalkStatus = this.setStatusChage(this.strImigoTalkStatus, 3);
						}
					}
				}
				else if (strArrArgs[1].ToString() == "40")
				{
					this.ctrlTalk(431, true, true);
					this.strImigoTalkStatus = this.setStatusChage(this.strImigoTalkStatus, 2);
				}
				else if (strArrArgs[1].ToString() == "03")
				{
					this.ctrlTalk(479, true, true);
					this.strTagataTalkStatus = this.setStatusChage(this.strTagataTalkStatus, 2);
				}
				else if (strArrArgs[1].ToString() == "06")
				{
					this.ctrlTalk(381, true, true);
					this.strKuroSiroTalkStatus = this.setStatusChage(this.strKuroSiroTalkStatus, 2);
				}
			}
			else if (strArrArgs[1].ToString() == "40")
			{
				this.ctrlTalk(397, true, true);
				this.strImigoTalkStatus = this.setStatusChage(this.strImigoTalkStatus, 1);
			}
			else if (strArrArgs[1].ToString() == "03")
			{
				this.ctrlTalk(456, true, true);
				this.strTagataTalkStatus = this.setStatusChage(this.strTagataTalkStatus, 1);
			}
			else if (strArrArgs[1].ToString() == "06")
			{
				this.ctrlTalk(364, true, true);
				this.strKuroSiroTalkStatus = this.setStatusChage(this.strKuroSiroTalkStatus, 1);
			}
		}
	}

	/// <summary>
	/// When a zoom closes, all three dial counters go back to 0 and the water goes back to the 0.2
	/// level set in setObjOpteBg7.
	/// </summary>
	protected override void resetBgZmOpt()
	{
		this.iDaiyaruCounterOne = 0;
		this.iDaiyaruCounterTwo = 0;
		this.iDaiyaruCounterThree = 0;
		this.setWaterVolume(0.2f);
	}

	/// <summary>
	/// The chosen answer is highlighted for 1 s with input blocked, then the question menu is
	/// destroyed and the talk window hidden. The next step is chosen by comparing the question text
	/// in uilFullLabel with fixed strings, so it must match exactly. The two "私は" questions differ
	/// only in how many "…" characters they end with. Only answers "3" and "4" lead anywhere; other
	/// answers just close the menu.
	/// </summary>
	private IEnumerator setQuestionAns(string[] strArrArgs)
	{
		AudioManager.instance._Play("button");
		this.goQuestionMenu.transform.FindChild("Ans" + strArrArgs[0].ToString()).gameObject.GetComponent<TweenColor>().enabled = true;
		this.GC_GameManager.goAllNotActive.SetActive(true);
		yield return new WaitForSeconds(1);
		this.GC_GameManager.goAllNotActive.SetActive(false);
		UnityEngine.Object.Destroy(this.goQuestionMenu);
		this.goQuestionMenu = null;
		this.GC_GameManager.C_TalkObj.goParrent.SetActive(false);
		string strQuestion = this.GC_GameManager.uilFullLabel.text;
		if (strQuestion != null)
		{
			if (!(strQuestion == "神社から出ますか？"))
			{
				if (!(strQuestion == "私は……"))
				{
					// Both answers close an open zoom first, then open talk 776 or 767.
					if (strQuestion == "私は………")
					{
						if (strArrArgs[0].ToString() == "3")
						{
							if (this.goZmBg != null)
							{
								this.resetBgZm();
							}
							this.ctrlTalk(776, true, true);
						}
						else if (strArrArgs[0].ToString() == "4")
						{
							if (this.goZmBg != null)
							{
								this.resetBgZm();
							}
							this.ctrlTalk(767, true, true);
						}
					}
				}
				else if (strArrArgs[0].ToString() == "3")
				{
					// These answers lock the footer and start the ending coroutine directly,
					// passing 9 for answer "3" and 8 for answer "4".
					this.bEndFooterMenuLock = true;
					this.setButtonColorGray();
					base.StartCoroutine(this.scGoToEnding(9, true));
				}
				else if (strArrArgs[0].ToString() == "4")
				{
					this.bEndFooterMenuLock = true;
					this.setButtonColorGray();
					base.StartCoroutine(this.scGoToEnding(8, true));
				}
			}
			else if (strArrArgs[0].ToString() == "3")
			{
				this.ctrlTalk(595, true, true);
			}
			else if (strArrArgs[0].ToString() == "4")
			{
				this.ctrlTalk(582, true, true);
			}
		}
		yield break;
	}

	/// <summary>
	/// Each press moves one dial forward and wraps 9 back to 0. It updates that dial's sprite to
	/// "number" plus the value and marks the dial as touched. The lock opens once all three dials
	/// have been touched and read 1, 3, 5. Example: from 0, one press on dial 1, three on dial 2
	/// and five on dial 3 give 1, 3, 5 and start scDaiyaruLockOpen.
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
			if (this.bDaiyaruThree && this.bDaiyaruTwo && this.bDaiyaruOne && this.iDaiyaruCounterOne == 1 && this.iDaiyaruCounterTwo == 3 && this.iDaiyaruCounterThree == 5)
			{
				base.StartCoroutine("scDaiyaruLockOpen");
			}
		}
	}

	/// <summary>
	/// Input is blocked for the 0.5 s "keyopen" sound. The drawer and flower are then shown,
	/// bDaiyaruLockOpen is set and input is unblocked.
	/// </summary>
	private IEnumerator scDaiyaruLockOpen()
	{
		this.GC_GameManager.goAllNotActive.SetActive(true);
		AudioManager.instance._Play("keyopen");
		yield return new WaitForSeconds(0.5f);
		this.goZmBg.transform.FindChild("TansuMigiNaka").gameObject.SetActive(true);
		this.goZmBg.transform.FindChild("Higanbana").gameObject.SetActive(true);
		this.bDaiyaruLockOpen = true;
		this.GC_GameManager.goAllNotActive.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Blocks input and opens talk 631 after 0.5 s; it does not clear goAllNotActive itself.
	/// </summary>
	private IEnumerator scSuzuGimikKiajyo()
	{
		this.GC_GameManager.goAllNotActive.SetActive(true);
		AudioManager.instance._Play("keyopen");
		yield return new WaitForSeconds(0.5f);
		this.ctrlTalk(631, true, true);
		yield break;
	}

	/// <summary>
	/// The old character is cleared before the new one is stood, and the comment marker is set for
	/// the new one.
	/// </summary>
	protected override void setCharaAllProcess(string strCharaNum)
	{
		this.resetStandChara();
		this.setStandChara(strCharaNum);
		this.chkComment(strCharaNum);
	}

	/// <summary>
	/// Only one combination is handled: item28 selected and used on item17. An empty selection
	/// returns at once.
	/// </summary>
	protected override void setItemGousei(string[] strArrArgs)
	{
		if (this.strSelectItemName == string.Empty)
		{
			return;
		}
		if (strArrArgs[0].ToString() == "item17" && this.strSelectItemName == "item28")
		{
			base.StartCoroutine("scItem17Gousei");
		}
	}

	/// <summary>
	/// Input is blocked during the 2 s effect. item17 is removed from the icons, the zoom and
	/// listStrItem, and both selection flags are cleared before item33 is given. The list change
	/// comes before setItemBox, so the rebuilt box no longer holds item17. "item33get" is saved as
	/// "1".
	/// </summary>
	private IEnumerator scItem17Gousei()
	{
		this.GC_GameManager.goAllNotActive.SetActive(true);
		this.setEffect("f");
		this.goEffect.GetComponent<TweenAlpha>().duration = 2f;
		AudioManager.instance._Play("oonusa");
		yield return new WaitForSeconds(2);
		AudioManager.instance._Play("get");
		UnityEngine.Object.Destroy(GameObject.Find("item17icon(Clone)"));
		UnityEngine.Object.Destroy(GameObject.Find("ZmItem_item17(Clone)"));
		this.listStrItem.Remove("item17");
		this.GC_GameManager.bZmItemSelect = false;
		this.GC_GameManager.bItemSelect = false;
		this.ctrlGetItem(new string[]
		{
			"item33"
		});
		MyLib.MyMethod.setDestroyTag("ItemIcon");
		PlayerPrefs.SetString("item33get", "1");
		this.setItemBox();
		this.GC_GameManager.goAllNotActive.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Any card shown by ctrlGetCard is destroyed here. bSayounaraTalk is set once, when all three
	/// statuses reach their final values, and chkComment then shows the marker for "40" again.
	/// </summary>
	protected override void chkEvent()
	{
		if (this.goCardItem != null)
		{
			UnityEngine.Object.Destroy(this.goCardItem);
			this.goCardItem = null;
		}
		if ((this.strImigoTalkStatus == "1100" || this.strImigoTalkStatus == "1110") && this.strKuroSiroTalkStatus == "1100" && this.strTagataTalkStatus == "1100" && !this.bSayounaraTalk)
		{
			this.bSayounaraTalk = true;
		}
	}

	/// <summary>
	/// Sends the "Gallery_GetCard" analytics event with one entry, card name to the second
	/// argument, then plays "start". A card already taken this session returns without being shown.
	/// Otherwise it is shown in goCardItem and GalleryNew is saved as "1". When the second argument
	/// is "1", the card is marked taken, its GalleryCard1Flg position is updated through
	/// upDateStringPrefs (6 for mayuko, 7 for souichi), its talk opens and its zoom objects are
	/// hidden.
	/// </summary>
	protected override void ctrlGetCard(string[] strTargetCardItem)
	{
		string eventName = "Gallery_GetCard";
		Dictionary<string, object> eventParam = new Dictionary<string, object>();
		eventParam.Add(strTargetCardItem[0], strTargetCardItem[1]);
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventParam);
		AudioManager.instance._Play("start");
		string strCardName = strTargetCardItem[0];
		if (strCardName != null)
		{
			if (!(strCardName == "card_souichi"))
			{
				if (strCardName == "card_mayuko")
				{
					if (this.bCardItem7)
					{
						return;
					}
					base.setMiddleObj("Card/card_mayuko", ref this.goCardItem);
					PlayerPrefs.SetString("GalleryNew", "1");
					if (strTargetCardItem[1] == "1")
					{
						this.bCardItem7 = true;
						this.upDateStringPrefs("GalleryCard1Flg", 6, 9);
						this.ctrlTalk(900, true, true);
						this.goZmBg.transform.FindChild("CardTuti").gameObject.SetActive(false);
						this.goZmBg.transform.FindChild("CardMayuko1").gameObject.SetActive(false);
					}
					if (this.GC_GameManager.goOverRay.activeSelf)
					{
						this.GC_GameManager.goOverRay.SetActive(false);
					}
				}
			}
			else
			{
				if (this.bCardItem8)
				{
					return;
				}
				base.setMiddleObj("Card/card_souichi", ref this.goCardItem);
				PlayerPrefs.SetString("GalleryNew", "1");
				if (strTargetCardItem[1] == "1")
				{
					this.bCardItem8 = true;
					this.upDateStringPrefs("GalleryCard1Flg", 7, 9);
					this.ctrlTalk(911, true, true);
					this.goZmBg.transform.FindChild("kagamiUse").gameObject.SetActive(false);
				}
				if (this.GC_GameManager.goOverRay.activeSelf)
				{
					this.GC_GameManager.goOverRay.SetActive(false);
				}
			}
		}
	}

	private bool bFirstTalk;

	private bool bStg10KagamiGet;

	private bool bStg10IwaBroken;

	/// <summary>
	/// Set once by chkEvent when every talk status is final, and read by chkComment for character
	/// "40".
	/// </summary>
	private bool bSayounaraTalk;

	/// <summary>
	/// Fade object used by the white fade coroutines; scWhiteFadeInOut destroys it and sets it back
	/// to null.
	/// </summary>
	private GameObject goWhiteFade;

	/// <summary>
	/// Set in StartStg from index 7 or 8 of the saved "EndingFlg"; it lets the Oonusa object appear
	/// on background 2.
	/// </summary>
	private bool bED89Comp;
}
