/*
 * Plays each ending scene with a fixed count of taps, then clicks out of it. Checks the last talk
 * row printed, the title card, the hop through Load to Title, and the ArchiveItem slots the ending
 * saves.
 */
using System.Linq;
using Xunit;

public class EndingTests {
	/// <summary>Taps through the ending, clicks what leaves it, and checks its title card and the way to Title.</summary>
	static string playToTitle(string strScene, int iTaps, params string[] strArrClick) {
		string strOut = Play.Scene(strScene, Play.Times(iTaps, "tap").Concat(strArrClick.Select(s => "click " + s)).ToArray());
		// The card is "ending" plus the number after ED, padded to two digits: ED2 gives ending02,
		// ED11 gives ending11.
		Assert.Contains("[sprite] Title: ending" + strScene.Substring(2).PadLeft(2, '0'), strOut);
		Assert.Contains("[end] Load -> Title", strOut);
		return strOut;
	}

	[Fact]
	public void ED2PlaysToTitle() {
		Assert.Contains("[Talk] ED2 29", playToTitle("ED2", 6, "EndingTitle(Clone)"));
		// ArchiveItem is a string of '0' and '1', fourteen long by AppManager's default; a char is
		// compared, so this checks one slot.
		Assert.Equal('1', Play.Pref("ArchiveItem")[7]);
	}

	[Fact]
	public void ED3PlaysToTitle() {
		Assert.Contains("[Talk] ED3 105", playToTitle("ED3", 11, "EndingTitle(Clone)"));
		Assert.Equal('1', Play.Pref("ArchiveItem")[10]);
	}

	[Fact]
	public void ED4PlaysToTitle() {
		Assert.Contains("[Talk] ED4 42", playToTitle("ED4", 11, "EndingTitle(Clone)"));
		Assert.Equal('1', Play.Pref("ArchiveItem")[4]);
	}

	[Fact]
	public void ED5PlaysToTitle() {
		// row 7 is no end: ED5 has no scStart7Talk
		string strOut = playToTitle("ED5", 4, "EndingTitle(Clone)");
		Assert.Contains("[Talk] ED5 7\n[Talk] ED5 9", strOut);
		Assert.Equal('1', Play.Pref("ArchiveItem")[9]);
	}

	[Fact]
	public void ED6PlaysThroughCreditsToTitle() {
		// Ending(Clone) is clicked instead of EndingTitle(Clone) to leave these scenes, after the
		// credits show.
		Assert.Contains("[show] Common/Ending\n", playToTitle("ED6", 6, "Ending(Clone)"));
		Assert.Equal('1', Play.Pref("ArchiveItem")[6]);
	}

	[Fact]
	public void ED7PlaysToTitle() {
		Assert.Contains("[Talk] ED7 105", playToTitle("ED7", 14, "EndingTitle(Clone)"));
		Assert.Equal('1', Play.Pref("ArchiveItem")[3]);
		Assert.Equal('1', Play.Pref("ArchiveItem")[11]);
	}

	[Fact]
	public void ED8PlaysThroughCreditsToTitle() {
		Assert.Contains("[show] Common/Ending\n", playToTitle("ED8", 6, "Ending(Clone)"));
		Assert.Equal('1', Play.Pref("ArchiveItem")[1]);
		Assert.Equal('1', Play.Pref("ArchiveItem")[13]);
	}

	[Fact]
	public void ED9PlaysThroughCreditsAndReviewToTitle() {
		// Button is clicked before the credits; the run must open a link and save Review as "1".
		string strOut = playToTitle("ED9", 5, "Button", "Ending(Clone)");
		Assert.Contains("[show] Common/Ending\n[show] Common/PopUpReview", strOut);
		Assert.Contains("[open] ", strOut);
		Assert.Equal("1", Play.Pref("Review"));
		Assert.Equal('1', Play.Pref("ArchiveItem")[12]);
		Assert.Equal('1', Play.Pref("ArchiveItem")[13]);
	}

	[Fact]
	public void ED11PlaysToTitle() {
		Assert.Contains("[Talk] ED11 55", playToTitle("ED11", 8, "EndingTitle(Clone)"));
	}

	[Fact]
	public void ED12PlaysThroughCreditsToTitle() {
		// row 55 is no end: the talk goes on to 88 and the still before the credits
		string strOut = playToTitle("ED12", 10, "Ending(Clone)");
		Assert.Contains("[Talk] ED12 55\n[Talk] ED12 62", strOut);
		Assert.Contains("[show] Still/still_33", strOut);
		Assert.Contains("[show] Common/Ending\n", strOut);
	}
}
