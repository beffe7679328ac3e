/*
 * Plays stages 6 to 9 to their ends through Play.Scene, building each input list with
 * Play.Commands from several command pieces. This lets a shared prefix, such as the Stg6 route up
 * to its question or the Stg9 right-name answers, be reused across tests. String pairs after the
 * commands pass pref names with their values, for example Stg1Voice and soredemoSiritai as "1",
 * the same values that the Stg1 and Stg7 runs assert they leave. Branch tests compare the log and
 * the saved EndingFlg string to check which ending a choice reaches.
 */
using System.Linq;
using Xunit;

public class Stg6to9Tests {
	// Stg6: item11 → item13 → 5円(item12) → ねじ(item10), オハギ(item9) to Kuro/Shiro, up to the question 私は……
	const string STG6TOQUESTION = "tap;tap;click Emakakesyo;send openFooterMenu Search;send setBgCollider Emakakejyo_Syokudai;click batu;tap;"
		+ "click Massya;tap;send openFooterMenu Search;send setBgCollider Massya_Ohagi;click batu;tap;"
		+ "send openFooterMenu File;click item11icon(Clone);send setBgCollider Massya_Rousoku;click batu;tap;send closeFooterMenu File;"
		+ "click Haidenmae;send openFooterMenu Search;send setBgCollider ZmSaisenBako;send openFooterMenu File;click item13icon(Clone);"
		+ "send setBgCollider Hidenmae_saisenbakosita;send setBgCollider goen;click batu;tap;click ZmBgCancel;send closeFooterMenu File;"
		+ "click Emakakesyo;send openFooterMenu Search;send setBgCollider Emakakejyo_ZmOmikuji;send openFooterMenu File;click item12icon(Clone);"
		+ "send setBgCollider Emakakejyo_neji;tap;tap;click batu;click ZmBgCancel;send closeFooterMenu File;"
		+ "click Tyouzusya;tap;tap;send setCharaTap 06;click Talk2;tap;send openFooterMenu File;click item9icon(Clone);send setCharaTap 06;tap";

	// Stg9: 苗字 佐原, 名前 真依, あってる
	const string STG9RIGHTNAME = "tap;tap;click Ans4;tap;click Ans2;tap;click Ans3";

	[Fact]
	public void Stg6PlaysEyeGimmickToResult() {
		// The eye sequence is built from "00010110": each 0 becomes a send to Un_Hidarime and each
		// 1 a send to Un_Migime. This gives Hidari, Hidari, Hidari, Migi, Hidari, Migi, Migi,
		// Hidari, followed by three taps.
		string strOut = Play.Scene("Stg6", Play.Commands(STG6TOQUESTION, "click Ans4;tap;click Ans4;tap;tap;click batu;send closeFooterMenu File;"
			+ "click Sandou;send openFooterMenu Search;send setBgCollider KomainuHidari;send openFooterMenu File;"
			+ "click item14icon(Clone);send setBgCollider Un_Me;tap;click item10icon(Clone);send setBgCollider Un_Me;tap",
			string.Concat("00010110".Select(c => c == '0' ? "send setBgCollider Un_Hidarime;" : "send setBgCollider Un_Migime;")) + "tap;tap;tap"));
		Assert.Contains("[Talk] 私は………", strOut);
		Assert.Contains("[show] Item/ZmItem_item14", strOut);
		Assert.Contains("[Talk] Stg6 341", strOut);
		Assert.Contains("[Talk] Stg6 349", strOut);
		// The sound and the three talks must appear as one unbroken run of lines.
		Assert.Contains("[sound] keyopen\n[Talk] Stg6 660\n[Talk] Stg6 662\n[Talk] Stg6 664", strOut);
		Assert.Contains("[end] Load -> Result", strOut);
	}

	[Fact]
	public void Stg6AnswerGoesToEnding1() {
		// Answering Ans3 straight after the shared prefix, instead of the Ans4 that the full run
		// uses, ends at ED1 and saves its flag.
		string strOut = Play.Scene("Stg6", Play.Commands(STG6TOQUESTION, "click Ans3"));
		Assert.Contains("[Talk] Stg6 548\n[Talk] 私は……", strOut);
		Assert.Contains("[end] Load -> ED1", strOut);
		Assert.Equal("100000000000", Play.Pref("EndingFlg"));
	}

	[Fact]
	public void Stg7PlaysOmikujiCardAndQuestionToResult() {
		// the first draw of seed 14 is the winning lot (talk 417, card_kuro 2)
		UnityEngine.Random.InitState(14);
		// InitState runs before Play.Scene, so the seeded sequence is in place before the Omikuji
		// spot draws. The trailing pair passes EndingFlg as twelve 1s, the same length as the
		// EndingFlg strings asserted elsewhere.
		string strOut = Play.Scene("Stg7", Play.Commands("tap;tap;send setCharaTap 40;click Talk3;tap;click Ans4;tap;"
			+ "click Haidennai;send ctrlGetCard card_kuro 1;tap;"
			+ "click Emakakesyo;send openFooterMenu Search;send setBgCollider Emakakejyo_ZmOmikuji;send setBgCollider bg_emakakejyo_zmOmikuji;tap;tap;tap;tap;click ZmBgCancel;"
			+ "click Roumon;send openFooterMenu Search;send setBgCollider stg7Ans;tap;tap;click batu;"
			+ "click Haidennai;send openFooterMenu File;click item19icon(Clone);send setCharaTap 03;tap;tap"), "EndingFlg", "111111111111");
		Assert.Contains("[Talk] それって……", strOut);
		Assert.Equal("1", Play.Pref("soredemoSiritai"));
		Assert.Contains("[Talk] Stg7 416\n[sound] zyara\n[Talk] Stg7 417", strOut);
		// The analytics line logs card_kuro=2 directly after talk 426, and afterwards both gallery
		// strings hold the same single 1.
		Assert.Contains("[Talk] Stg7 426\n[analytics] Gallery_GetCard_Relese card_kuro=2", strOut);
		Assert.Equal("000100000", Play.Pref("GalleryCard1Flg"));
		Assert.Equal("000100000", Play.Pref("GalleryCard2Flg"));
		Assert.Contains("[Talk] Stg7 713", strOut);
		Assert.Contains("[Talk] Stg7 735", strOut);
		Assert.Contains("[end] Load -> Result", strOut);
	}

	[Fact]
	public void Stg8PlaysDialLockAndBellsToResult() {
		// The dial input is 9 sends of setDaiyaruNum 1, then 5 of 2, then 9 of 3, joined with ;
		// into one piece of 23 sends. It sits between the ZmTansu search and the Tanken spot.
		string strOut = Play.Scene("Stg8", Play.Commands("tap;send openFooterMenu Search;send setBgCollider ZmTansu",
			string.Join(";", Enumerable.Repeat("send setDaiyaruNum 1", 9).Concat(Enumerable.Repeat("send setDaiyaruNum 2", 5)).Concat(Enumerable.Repeat("send setDaiyaruNum 3", 9))),
			"send setBgCollider Tanken;click batu;tap;click ZmBgCancel;click Massya;send ctrlGetCard card_siro 1;tap;"
			+ "click Haidenmae;send setCharaTap 03;click Talk1;tap;click Ans3;tap;send setCharaTap 03;click Talk2;tap;click Ans4;tap;"
			+ "click Torii;send openFooterMenu Search;send setBgCollider ZmMigiHasira;send openFooterMenu File;click item17icon(Clone);"
			+ "send setBgCollider bg_torii_zmhashira_migi;tap;click ZmBgCancel;send closeFooterMenu File;click Haidenmae;send openFooterMenu Search;"
			+ "send setBgCollider SuzuMigi;send setBgCollider SuzuHidari;send setBgCollider SuzuHidari;send setBgCollider SuzuHidari;"
			+ "send setBgCollider SuzuMigi;send setBgCollider SuzuMigi;send setBgCollider SuzuHidari;tap;tap"));
		// The third dial's sprite must change to number9 directly before the keyopen sound.
		Assert.Contains("[sprite] numberLeft3: number9\n[sound] keyopen", strOut);
		Assert.Contains("[show] Item/ZmItem_item17\n[Talk] Stg8 608", strOut);
		Assert.Equal("000010000", Play.Pref("GalleryCard1Flg"));
		Assert.Contains("[Talk] どうしよう……", strOut);
		Assert.Contains("[Talk] Stg8 427", strOut);
		Assert.Contains("[Talk] えっと……", strOut);
		Assert.Contains("[Talk] Stg8 519", strOut);
		Assert.Contains("[Talk] Stg8 619", strOut);
		// After the seven Suzu sends, the keyopen sound must lead straight into talks 631 and 648.
		Assert.Contains("[sound] keyopen\n[Talk] Stg8 631\n[Talk] Stg8 648", strOut);
		Assert.Contains("[end] Load -> Result", strOut);
	}

	[Fact]
	public void Stg9PlaysRightNameToResult() {
		// The right-name prefix followed by Ans3 at the later question reaches Result, with both
		// prefs passed as "1".
		string strOut = Play.Scene("Stg9", Play.Commands(STG9RIGHTNAME, "tap;tap;tap;tap;tap;click Ans3;tap;tap;tap;tap"), "Stg1Voice", "1", "soredemoSiritai", "1");
		// Talk 27 logs the chosen surname and given name after its id, so the answers picked in
		// the prefix show up here.
		Assert.Contains("[Talk] Stg9 27 佐原 真依", strOut);
		Assert.Contains("[Talk] Stg9 100\n[Talk] Stg9 140\n[Talk] Stg9 147\n[Talk] Stg9 171", strOut);
		Assert.Contains("[end] Load -> Result", strOut);
	}

	[Fact]
	public void Stg9PlaysWrongNameToEnding2() {
		// 相良 麻依, no; 早良 麻依, yes
		string strOut = Play.Scene("Stg9", Play.Commands("tap;tap;click Ans1;tap;click Ans1;tap;click Ans4;tap;click Ans3;tap;click Ans1;tap;click Ans3;tap;tap"));
		Assert.Contains("[Talk] Stg9 37\n[Talk] 苗字は………", strOut);
		Assert.Contains("[Talk] Stg9 27 早良 麻依", strOut);
		Assert.Contains("[Talk] Stg9 61", strOut);
		// With a wrong name, the run must never reach talk 68.
		Assert.DoesNotContain("Stg9 68", strOut);
		Assert.Contains("[end] Load -> ED2", strOut);
		Assert.Equal("010000000000", Play.Pref("EndingFlg"));
	}

	[Fact]
	public void Stg9PlaysTalk183ToEnding3() {
		// Uses the same prefix and prefs as the Result run, but Ans4 at the later question goes
		// through talk 183 to ED3.
		string strOut = Play.Scene("Stg9", Play.Commands(STG9RIGHTNAME, "tap;tap;tap;tap;tap;click Ans4;tap;tap"), "Stg1Voice", "1", "soredemoSiritai", "1");
		Assert.Contains("[Talk] Stg9 179\n[Talk] Stg9 183", strOut);
		Assert.Contains("[end] Load -> ED3", strOut);
		// The single 1 sits in a different place from the ED1 and ED2 strings, so each ending test
		// checks the exact string.
		Assert.Equal("001000000000", Play.Pref("EndingFlg"));
	}
}
