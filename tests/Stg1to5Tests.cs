/*
 * Drives whole stages through Play.Scene with scripted player input and checks the text log it
 * returns and the prefs left afterwards. Each command string is a semicolon-separated run of tap,
 * a click on a named object, or a send of a message with arguments. Assertions that join two or
 * more lines with \n check that those log lines come back adjacent and in that order, not merely
 * that each appears somewhere.
 */
using System.Text.RegularExpressions;
using Xunit;

public class Stg1to5Tests {
	/// <summary>
	/// Wraps the full command string in a one-element array, so splitting it into single commands
	/// is left to Play.Scene.
	/// </summary>
	static string play(string strScene, string strCommands) {
		return Play.Scene(strScene, new[] { strCommands });
	}

	/// <summary>
	/// Counts literal occurrences. Regex.Escape keeps the brackets in a line such as "[show]
	/// Card/card_imigo" from being read as a character class, which would match any one of s, h, o
	/// or w. Matches never overlap.
	/// </summary>
	static int count(string strOut, string strLine) {
		return Regex.Matches(strOut, Regex.Escape(strLine)).Count;
	}

	[Fact]
	public void Stg1PlaysTheRoomSearchAndQuestionsToResult() {
		// Taps advance whatever talk the previous input started, and each click AnsN answers the
		// question that is showing at that point.
		string strOut = play("Stg1", "tap;tap;tap;tap;tap;tap;send openFooterMenu Search;"
			+ "send setBgCollider Tukue;tap;send setBgCollider Syouji;tap;send setBgCollider Syasin;tap;tap;tap;"
			+ "send setBgCollider Kamidana;send setBgCollider bg_room_zmkamidana;tap;click ZmBgCancel;"
			+ "send setBgCollider Kakejiku;tap;tap;tap;click Ans4;tap;click Ans3;tap;"
			+ "send openFooterMenu Search;send setBgCollider Roumon_Tobira;tap;click Ans4;tap;tap");
		// The archive image must be shown directly after talk 55, not just somewhere in the run.
		Assert.Contains("[Talk] Stg1 55\n[show] Archive/archive_03", strOut);
		Assert.Contains("[Talk] Stg1 409\n[Talk] Stg1 73", strOut);
		Assert.Contains("[show] Bg/bg23\n[Talk] Stg1 154", strOut);
		Assert.Contains("[Talk] どうしよう……", strOut);
		Assert.Contains("[Talk] Stg1 402", strOut);
		Assert.Contains("[end] Load -> Result", strOut);
		// Both prefs are read after the scene ends, so these checks compare the saved values as
		// exact strings.
		Assert.Equal("1", Play.Pref("Stg1Voice"));
		Assert.Equal("00100000000000", Play.Pref("ArchiveItem"));
	}

	[Fact]
	public void Stg2PlaysThePurificationToResult() {
		string strOut = play("Stg2", "tap;tap;send ctrlGetCard card_mai 1;tap;"
			+ "click Sandou;send openFooterMenu Search;send setBgCollider Hisyaku2;click batu;tap;"
			+ "click Tyouzusya;send openFooterMenu Search;send openFooterMenu File;click item1icon(Clone);"
			+ "send setBgCollider Hisyaku1;click item1icon(Clone);click batu;tap;"
			+ "send setBgCollider Tyouzubati;send setBgCollider KomainuZmMigi;"
			+ "send setBgCollider KomainuZmHidari;send setBgCollider KomainuZmHidari;send setBgCollider KomainuZmHidari;tap;"
			+ "click item3icon(Clone);send setBgCollider TyouzubatiZm;tap;click Ans1;tap;"
			+ "send setBgCollider TyouzubatiZm;tap;click Ans4;tap;click Ans3;tap;click Ans4;tap;click Ans2;tap;click Ans1;tap;tap");
		Assert.Contains("[show] Card/card_mai\n[Talk] Stg2 398", strOut);
		Assert.Contains("[show] Item/ZmItem_item2\n[show] Item/ZmItem_item3", strOut);
		Assert.Contains("[Talk] Stg2 380", strOut);
		Assert.Contains("[Talk] Stg2 347\n[Talk] Stg2 292", strOut);
		Assert.Contains("[Talk] Stg2 360\n[Talk] Stg2 368", strOut);
		Assert.Contains("[end] Load -> Result", strOut);
		Assert.Equal("100000000", Play.Pref("GalleryCard1Flg"));
	}

	[Fact]
	public void Stg3PlaysTheEyePuzzleToResult() {
		string strOut = play("Stg3", "tap;tap;click Torii;send setCharaTap 40;click Talk1;tap;"
			+ "click Roumon;send openFooterMenu Search;send setBgCollider Roumon_Memo;click batu;tap;"
			+ "click Sandou;send openFooterMenu Search;send setBgCollider KomainuHidari;send setBgCollider Un_memoue;click batu;tap;click ZmBgCancel;"
			+ "send openFooterMenu File;click item4icon(Clone);click item4icon(Clone);click item5icon(Clone);click batu;tap;"
			+ "send setBgCollider KomainuMigi;send setBgCollider Zma_hidarime;send setBgCollider Zma_migime;send setBgCollider Zma_hidarime;"
			+ "send setBgCollider Zma_hidarime;send setBgCollider Zma_hidarime;send setBgCollider Zma_migime;send setBgCollider Zma_hidarime;tap;"
			+ "send setBgCollider Zma_match;click batu;tap;click ZmBgCancel;"
			+ "send openFooterMenu File;click item7icon(Clone);click item7icon(Clone);click item6icon(Clone);click batu;tap;"
			+ "click Roumon;send openFooterMenu Search;click item8icon(Clone);send setBgCollider TourouHidari;send setBgCollider TourouMigi;tap;tap");
		Assert.Contains("[uilTalk] 顔の覆いについて\n[uilTalk] タガタについて\n[Talk] Stg3 156", strOut);
		Assert.Contains("[show] Item/ZmItem_item6", strOut);
		Assert.Contains("[sound] keyopen\n[Talk] Stg3 272", strOut);
		Assert.Contains("[sound] match\n[show] Item/ZmItem_item8", strOut);
		Assert.Contains("[sound] gako\n[Talk] Stg3 298\n[Talk] Stg3 335", strOut);
		Assert.Contains("[end] Load -> Result", strOut);
	}

	[Fact]
	public void Stg4PlaysTheRoomAndQuestionsToResult() {
		string strOut = play("Stg4", "tap;click Ans3;tap;tap;send ctrlGetCard card_makoto 1;tap;send openFooterMenu Search;"
			+ "send setBgCollider Tukue;tap;send setBgCollider TV;tap;send setBgCollider Tana;tap;tap;tap;"
			+ "send setBgCollider Makoto;tap;tap;click Ans2;tap;click Ans4;tap;tap");
		Assert.Contains("[show] Bg/bg26", strOut);
		Assert.Contains("[show] Card/card_makoto\n[Talk] Stg4 386", strOut);
		Assert.Contains("[Talk] Stg4 124\n[show] Archive/archive_01", strOut);
		Assert.Contains("[Talk] Stg4 132\n[Talk] Stg4 197", strOut);
		Assert.Contains("[Talk] Stg4 245\n[Talk] 私は…………", strOut);
		Assert.Contains("[Talk] Stg4 366", strOut);
		Assert.Contains("[end] Load -> Result", strOut);
		Assert.Equal("000001000", Play.Pref("GalleryCard1Flg"));
		Assert.Equal("10000000000000", Play.Pref("ArchiveItem"));
	}

	[Fact]
	public void Stg5PlaysTheQuestionToResult() {
		string strOut = play("Stg5", "tap;click Ans3;tap;click Ans4;tap;tap;tap;tap");
		Assert.Contains("[Talk] Stg5 30\n[Talk] ……", strOut);
		Assert.Contains("[Talk] Stg5 46", strOut);
		Assert.Contains("[Talk] Stg5 152", strOut);
		Assert.Contains("[end] Load -> Result", strOut);
	}

	[Fact]
	public void ItemUsedOnASpotStartsItsTalk() {
		//the box holds "Item30"; the spot asks for "item30"
		string strOut = play("Stg4", "tap;click Ans3;tap;tap;send openFooterMenu Search;send openFooterMenu File;"
			+ "click Item30icon(Clone);send setBgCollider Makoto");
		// Talk 373 must appear, and talk 132, which the full Stg4 run logs, must not.
		Assert.Contains("[Talk] Stg4 373", strOut);
		Assert.DoesNotContain("[Talk] Stg4 132", strOut);
	}

	[Fact]
	public void WrongItemOnASpotGivesNothing() {
		string strOut = play("Stg2", "tap;tap;click Tyouzusya;send openFooterMenu Search;send openFooterMenu File;"
			+ "click Item30icon(Clone);send setBgCollider Hisyaku1");
		// In the full Stg2 run, item1 used on Hisyaku1 logs ZmItem_item2. Here Item30 used on
		// Hisyaku1 gives talk 203 and no item2.
		Assert.Contains("[Talk] Stg2 203", strOut);
		Assert.DoesNotContain("ZmItem_item2", strOut);
	}

	[Fact]
	public void MovesOnlyToAPlaceInTheListAndNotWhileTalking() {
		// The first click on Sandou comes while the opening talk is still running, and Roumon is
		// clicked after that talk ends. The checks allow exactly one fade, with talk 30 logged
		// directly before it.
		string strOut = play("Stg2", "click Sandou;tap;tap;click Roumon;click Sandou");
		Assert.Contains("[Talk] Stg2 30\n[show] Common/FadeInOut3\n[show] Bg/bg8", strOut);
		Assert.Equal(1, count(strOut, "Common/FadeInOut3"));
	}

	[Fact]
	public void CardAlreadyOwnedIsNotGivenAgain() {
		// The card is sent twice, once before the tap and once after it. The checks require a
		// single show, a single talk 377 and a single 1 in the gallery string.
		string strOut = play("Stg3", "tap;tap;send openFooterMenu Search;send setBgCollider Tyouzubati;"
			+ "send ctrlGetCard card_imigo 1;tap;send ctrlGetCard card_imigo 1");
		Assert.Equal(1, count(strOut, "[show] Card/card_imigo"));
		Assert.Equal(1, count(strOut, "[Talk] Stg3 377"));
		Assert.Equal("010000000", Play.Pref("GalleryCard1Flg"));
	}
}
