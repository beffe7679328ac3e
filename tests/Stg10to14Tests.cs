/*
 * Plays Stg10 through Stg14 from typed command scripts. Checks the printed talk rows, shows and
 * sounds, the scene each run ends in, and the prefs it saves. Long routes are ';'-separated
 * constants that Play.Scene splits, and a test chains several in order, each picking up where the
 * last left the scene. Prefs given after the commands are written to the fresh prefs file before
 * the scene opens, so a run can start as if earlier stages or endings had been played.
 */
using System.Linq;
using Xunit;

public class Stg10to14Tests {
	/// <summary>
	/// Joins n taps with ';' so they can follow a route in one string; n of 0 gives an empty
	/// string, which splits to one empty command that Command skips.
	/// </summary>
	static string taps(int n) {
		return string.Join(";", Play.Times(n, "tap"));
	}

	// Stg10 from Hondenmae: item18 on the tansu, dial 1-3-5, item34 into the statue, its key item25 on the door, up to 私は……
	const string STG10KEYTODOOR = "send openFooterMenu Search;send setBgCollider HondenmaeBoard;click batu;tap;"
		+ "click Haidennai;send openFooterMenu Search;send setBgCollider KatasiroName;click batu;tap;"
		+ "send setBgCollider ZmTansu;send openFooterMenu File;click item18icon(Clone);send setBgCollider TansuMigi;tap;"
		+ "send setDaiyaruNum 1;send setDaiyaruNum 2;send setDaiyaruNum 2;send setDaiyaruNum 2;"
		+ "send setDaiyaruNum 3;send setDaiyaruNum 3;send setDaiyaruNum 3;send setDaiyaruNum 3;send setDaiyaruNum 3;"
		+ "send setBgCollider Higanbana;click batu;tap;click ZmBgCancel;"
		+ "click Hondenmae;send openFooterMenu Search;send setBgCollider ZmSekizouMigi;send openFooterMenu File;click item34icon(Clone);"
		+ "send setBgCollider bg_hondennai_zmSekizouMigiCol;send setBgCollider Sekizou_key;click batu;tap;"
		+ "click ZmBgCancel;send openFooterMenu File;click item25icon(Clone);send setBgCollider Tobira;"
		+ "tap;tap;tap;tap;tap;tap;tap;tap;tap;tap";

	// Stg10 answer 4 and the talk up to the battle with Yotsume-gami
	const string STG10TOBATTLE = "click Ans4;tap;tap;tap";

	// Stg10 from the start: Kuro ???, Shiro お守り, Imigo 鈴 (item29), item30 + item29 = item31, the rock, the higan garden's mirror (item32)
	const string STG10MIRROR = "tap;tap;click Haidennai;send setCharaTap 04;click Talk3;tap;"
		+ "click Hondenmae;send setCharaTap 05;click Talk4;tap;"
		+ "click Torii;send setCharaTap 40;click Talk2;tap;tap;click batu;tap;"
		+ "send openFooterMenu File;click item30icon(Clone);click item30icon(Clone);click item29icon(Clone);click batu;tap;"
		+ "click Massya;send openFooterMenu Search;send setBgCollider Massya_IwaKubomi;send openFooterMenu File;click item31icon(Clone);"
		+ "send setBgCollider Massya_kubomi;tap;tap;tap;tap;tap;"
		+ "send setBgCollider Massya_Iwa_Broken;tap;"
		+ "send openFooterMenu Search;send setBgCollider ZmOhaka;tap;tap;send setBgCollider kagami;click batu;tap;"
		+ "click ZmBgCancel;click Hondenmae";

	// Stg11/Stg13: both topics of 06 and of 03, then of 40, and 40's さようなら up to 神社から出ますか？
	const string SAYOUNARA = "click Tyouzusya;send setCharaTap 06;click Talk1;tap;send setCharaTap 06;click Talk2;tap;"
		+ "click Sandou;send setCharaTap 03;click Talk1;tap;send setCharaTap 03;click Talk2;tap;"
		+ "click Torii;send setCharaTap 40;click Talk1;tap;send setCharaTap 40;click Talk2;tap;"
		+ "send setCharaTap 40;click Talk3;tap";

	// Stg14: the opening, the battle won with item33, and the talks after it
	const string STG14WIN = "tap;tap;tap;tap;tap;send openFooterMenu File;click item33icon(Clone);send setBgCollider YotumegamiBattle;"
		+ "tap;tap;tap;tap;tap;tap;tap;tap;tap;tap;tap;tap;tap;tap;tap";

	[Fact]
	public void Stg10PlaysTalk1042ToResultAsBranch11() {
		// Runs two opening taps, the key route, answer 4 and the battle talk, then item27 on the
		// battle, with seven taps to play the talk out.
		string strOut = Play.Scene("Stg10", Play.Commands("tap;tap", STG10KEYTODOOR, STG10TOBATTLE,
			"click item27icon(Clone);send setBgCollider YotumegamiBattle;" + taps(7)));
		Assert.Contains("[sound] keyopen", strOut);
		Assert.Contains("[show] Item/ZmItem_item25", strOut);
		Assert.Contains("[Talk] Stg10 924\n[Talk] Stg10 925", strOut);
		Assert.Contains("[show] Common/YotumeBattle", strOut);
		Assert.Contains("[sound] battle\n[Talk] Stg10 1011", strOut);
		Assert.Contains("[Talk] Stg10 1020\n[sound] zyobutu", strOut);
		Assert.Contains("[Talk] Stg10 1042\n[show] Common/FadeInOut4", strOut);
		Assert.Contains("[end] Load -> Result", strOut);
		// The branch is saved as text; KagamiGet reads "" because the mirror route was not played
		// and GetString defaults to "" for a missing key.
		Assert.Equal("11", Play.Pref("BunkiStg"));
		Assert.Equal("1", Play.Pref("Stg11Clear"));
		Assert.Equal("", Play.Pref("KagamiGet"));
	}

	[Fact]
	public void Stg10PlaysTalk1059ToResultAsBranch12() {
		// endings 3, 5, 6 and 7 seen: Kuro's ??? opens the way to the bell
		string strOut = Play.Scene("Stg10", Play.Commands(STG10MIRROR, STG10KEYTODOOR, STG10TOBATTLE,
			"send openFooterMenu File;click item32icon(Clone);send setBgCollider YotumegamiBattle;" + taps(4)), "EndingFlg", "001011100000");
		// Three shows print back to back before row 202 when the bell is combined.
		Assert.Contains("[show] Item/ZmItem_item31\n[show] Item/item17icon\n[show] Item/item31icon\n[Talk] Stg10 202", strOut);
		Assert.Contains("[Talk] Stg10 365\n[Talk] Stg10 366", strOut);
		Assert.Contains("[show] Bg/bg11\n[Talk] Stg10 376", strOut);
		Assert.Contains("[show] Item/ZmItem_item32", strOut);
		Assert.Contains("[Talk] Stg10 1051", strOut);
		Assert.Contains("[Talk] Stg10 1059\n[show] Common/FadeInOut4", strOut);
		Assert.Contains("[end] Load -> Result", strOut);
		Assert.Equal("12", Play.Pref("BunkiStg"));
		Assert.Equal("1", Play.Pref("KagamiGet"));
		Assert.Equal("1", Play.Pref("IwaBroken"));
	}

	[Fact]
	public void Stg10LosesTheBattleAndTalk1003GoesToEnding5() {
		// five hands, one every 2 s, then the loss: its talk shows again
		string strOut = Play.Scene("Stg10", Play.Commands("tap;tap", STG10KEYTODOOR, STG10TOBATTLE, "wait 12;tap;tap;tap;tap"));
		// Splitting on the marker gives one more piece than there are matches, so Length - 1
		// counts the shows.
		Assert.Equal(5, strOut.Split("[show] Effect/vqrf").Length - 1);
		Assert.Contains("[show] Common/NoUseItemMask\n[Talk] Stg10 976", strOut);
		Assert.Contains("[Talk] Stg10 1003\n[show] Common/FadeInOut4", strOut);
		Assert.Contains("[end] Load -> ED5", strOut);
		// On a fresh prefs file the only '1' is index 4, which is ending 5.
		Assert.Equal("000010000000", Play.Pref("EndingFlg"));
	}

	[Fact]
	public void Stg10AnswerGoesToEnding4() {
		// Answer 3 alone ends the run at ED4; no battle is played.
		string strOut = Play.Scene("Stg10", Play.Commands("tap;tap", STG10KEYTODOOR, "click Ans3"));
		Assert.Contains("[Talk] Stg10 939\n[Talk] 私は……", strOut);
		Assert.Contains("[end] Load -> ED4", strOut);
		Assert.Equal("000100000000", Play.Pref("EndingFlg"));
	}

	[Fact]
	public void Stg10MemosMakeItem24() {
		string strOut = Play.Scene("Stg10", Play.Commands("tap;tap;click Massya;send openFooterMenu Search;send setBgCollider Higanmemo1;click batu;tap;"
			+ "click Sandou;send openFooterMenu Search;send setBgCollider Higanmemo2;click batu;tap;"
			+ "click Tyouzusya;send openFooterMenu Search;send setBgCollider Higanmemo3;click batu;tap;"
			+ "click Roumon;send openFooterMenu Search;send setBgCollider Higanmemo4;click batu;tap;tap;tap;send openFooterMenu File"));
		// Each memo is taken at its own place and its view closed with batu before moving on; the
		// closing File open lets the box contents end the output.
		Assert.Contains("[Talk] Stg10 1143", strOut);
		Assert.Contains("[Talk] Stg10 1157\n[show] Still/item_higanmemo5", strOut);
		Assert.Contains("[Talk] Stg10 867", strOut);
		// the memos are gone from the box, item24 is in it
		Assert.EndsWith("[show] Item/item30icon\n[show] Item/item17icon\n[show] Item/item24icon\n", strOut);
	}

	[Fact]
	public void Stg11PlaysTalk681ToEnding7WithStg10Saves() {
		// endings 3 and 6 seen and archive 5 owned; Stg10 broke the rock and took the mirror
		string strOut = Play.Scene("Stg11", Play.Commands("tap;send openFooterMenu File;click Reset", SAYOUNARA, "click Ans3;tap;click Ans4;" + taps(6)),
			"EndingFlg", "001001000000", "ArchiveItem", "00000000100000", "KagamiGet", "1", "IwaBroken", "1");
		// With KagamiGet seeded, item32 follows item17 in the box; in the run without it, item30
		// does.
		Assert.Contains("[show] Item/item17icon\n[show] Item/item32icon\n", strOut);
		Assert.Contains("[Talk] Stg11 614\n[Talk] 私には……", strOut);
		Assert.Contains("[Talk] Stg11 655\n[show] Common/FadeOutWhiteDepthLow\n[Talk] Stg11 656", strOut);
		Assert.Contains("[Talk] Stg11 681\n[show] Common/FadeInOut4", strOut);
		Assert.Contains("[end] Load -> ED7", strOut);
		// ED7 sets index 6 on top of the seeded flags: "001001000000" becomes "001001100000".
		Assert.Equal("001001100000", Play.Pref("EndingFlg"));
	}

	[Fact]
	public void Stg11PlaysTalk604ToEnding6() {
		// Answer 3 here leads, after eight taps, through rows 562 to 604 and out to ED6.
		string strOut = Play.Scene("Stg11", Play.Commands("tap;send openFooterMenu File;click Reset", SAYOUNARA, "click Ans3;" + taps(8)));
		Assert.Contains("[show] Item/item17icon\n[show] Item/item30icon\n", strOut);
		Assert.Contains("[Talk] Stg11 732\n[Talk] 神社から出ますか？", strOut);
		Assert.Contains("[Talk] Stg11 562\n[Talk] Stg11 570", strOut);
		Assert.Contains("[Talk] Stg11 601\n[show] Common/FadeOutWhiteDepthLow\n[Talk] Stg11 602", strOut);
		Assert.Contains("[Talk] Stg11 604\n[show] Common/FadeInOut4", strOut);
		Assert.Contains("[end] Load -> ED6", strOut);
	}

	[Fact]
	public void Stg12PlaysTalk286ToResult() {
		// Stg12 has no choices, so 23 taps alone play it to Result.
		string strOut = Play.Scene("Stg12", Play.Times(23, "tap"));
		Assert.Contains("[Talk] Stg12 98", strOut);
		Assert.Contains("[show] Bg/bg40\n[Talk] Stg12 134", strOut);
		Assert.Contains("[sound] arigatou\n[Talk] Stg12 260", strOut);
		Assert.Contains("[Talk] Stg12 286\n[show] Common/FadeInOut4", strOut);
		Assert.Contains("[end] Load -> Result", strOut);
	}

	[Fact]
	public void Stg13PlaysTalk824ToResultWithItem33() {
		// ending 8 seen: the oonusa (item28) in the honden; archive 7 owned: the pond asks 私は………
		string strOut = Play.Scene("Stg13", Play.Commands("tap;click Honden;tap;send openFooterMenu Search;send setBgCollider Oonusa;click batu;tap;"
			+ "send openFooterMenu File;click item17icon(Clone);click item17icon(Clone);click item28icon(Clone);click batu;tap;"
			+ "click Higannoniwa;tap;send openFooterMenu Search;send setBgCollider ZmIke;send setBgCollider bg_higannoniwa_zmike;"
			+ "tap;click Ans3;tap;tap"), "EndingFlg", "000000010000", "ArchiveItem", "00000000000001");
		Assert.Contains("[show] Item/ZmItem_item33\n", strOut);
		Assert.Contains("[Talk] Stg13 756\n[Talk] 私は………", strOut);
		Assert.Contains("[Talk] Stg13 824\n[show] Common/FadeInOut4", strOut);
		Assert.Contains("[end] Load -> Result", strOut);
		// Both items are saved as "1", the value Stg14's tests seed for item33get.
		Assert.Equal("1", Play.Pref("item28get"));
		Assert.Equal("1", Play.Pref("item33get"));
	}

	[Theory]
	[InlineData("3", "ED9", "000000001000")]
	[InlineData("4", "ED8", "000000010000")]
	public void Stg13AnswerGoesToEnding9Or8(string strAns, string strEnding, string strEndingFlg) {
		// The answer is the last command, after the nine taps: 3 gives ED9 with index 8 set, 4
		// gives ED8 with index 7.
		string strOut = Play.Scene("Stg13", Play.Commands("tap", SAYOUNARA, "click Ans3;" + taps(9) + ";click Ans" + strAns));
		Assert.Contains("[Talk] Stg13 875\n[Talk] 神社から出ますか？", strOut);
		Assert.Contains("[Talk] Stg13 635\n[show] Common/FadeOutWhiteDepthLow\n[Talk] Stg13 636", strOut);
		Assert.Contains("[Talk] Stg13 688\n[Talk] 私は……", strOut);
		Assert.Contains("[end] Load -> " + strEnding, strOut);
		Assert.Equal(strEndingFlg, Play.Pref("EndingFlg"));
	}

	[Theory]
	[InlineData("3", "ED11")]
	[InlineData("4", "ED12")]
	public void Stg14PhotoQuestionGoesToEnding11Or12(string strAns, string strEnding) {
		// item33 from Stg13; archives 2 and 6 owned
		string strOut = Play.Scene("Stg14", Play.Commands(STG14WIN, "send setBgCollider ZmIke;send setBgCollider bg_higannoniwa_zmike;tap;click Ans" + strAns),
			"item33get", "1", "ArchiveItem", "01000000000010");
		Assert.Contains("[Talk] Stg14 94\n[show] Common/YotumeBattle", strOut);
		// The sprite prints only while SearchText is on screen, which needs its parent SearchMenu
		// shown.
		Assert.Contains("[sprite] SearchText: search_text\n[Talk] Stg14 110", strOut);
		Assert.Contains("[Talk] Stg14 257\n[show] Common/FadeInOut3.1\n[Talk] Stg14 322", strOut);
		Assert.Contains("[Talk] Stg14 301\n[Talk] どちらの写真を鏡池に浮かべますか？", strOut);
		Assert.Contains("[end] Load -> " + strEnding, strOut);
	}

	[Fact]
	public void Stg14LosesTheBattleToEnding10() {
		// no item33: five hands, one a second, then the loss
		string strOut = Play.Scene("Stg14", Play.Commands("tap;tap;tap;tap;tap;wait 6"));
		Assert.Contains("[sprite] SearchText: battle_text2", strOut);
		Assert.Equal(5, strOut.Split("[show] Effect/vqrf").Length - 1);
		Assert.Contains("[show] Common/NoUseItemMask\n[sprite] SearchText: search_text\n[show] Common/FadeInOut4", strOut);
		Assert.Contains("[end] Load -> ED10", strOut);
		// Index 9 is ending 10.
		Assert.Equal("000000000100", Play.Pref("EndingFlg"));
	}

	[Theory]
	[InlineData("01000000000000", "ED11")]
	[InlineData("00000000000010", "ED12")]
	public void Stg14OnePhotoPicksItsEnding(string strArchive, string strEnding) {
		// one archive: no question, talk 314 goes by archive 2 first
		string strOut = Play.Scene("Stg14", Play.Commands(STG14WIN, "send setBgCollider ZmIke;send setBgCollider bg_higannoniwa_zmike;tap;tap"),
			"item33get", "1", "ArchiveItem", strArchive);
		Assert.Contains("[Talk] Stg14 313\n[Talk] Stg14 314", strOut);
		Assert.Contains("[end] Load -> " + strEnding, strOut);
	}
}
