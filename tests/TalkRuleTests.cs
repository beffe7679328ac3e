using System.Linq;
using Xunit;

public class TalkRuleTests {
	[Fact]
	public void QuestionWaitsForItsAnswerAndTheHandlerSeesItsText() {
		// Only the talk lines are compared, with \r removed, so any extra or missing talk fails
		// the test.
		string strOut = Play.Scene("Stg9", new[] { "tap", "tap", "tap", "tap", "click Ans4" });
		// the two taps on the question show nothing; the answer to 苗字は…… starts talk 20
		Assert.Equal(new[] { "[Talk] Stg9 1", "[Talk] 苗字は……", "[Talk] Stg9 20" },
			strOut.Replace("\r", "").Split('\n').Where(s => s.StartsWith("[Talk]")));
	}

	[Fact]
	public void EndHandlerThatStartsATalkKeepsIt() {
		// the end of 61 starts 68 (right name): the taps go on through 68
		string strOut = Play.Scene("Stg9", new[] { "tap", "tap", "click Ans4", "tap", "click Ans2", "tap", "click Ans3", "tap", "tap", "tap", "tap" },
			"Stg1Voice", "1", "soredemoSiritai", "1").Replace("\r", "");
		// The next test sends the same commands without the two prefs and stops at 77.
		Assert.Contains("[Talk] Stg9 61\n[Talk] Stg9 68\n[Talk] Stg9 77\n[Talk] Stg9 87", strOut);
	}

	[Fact]
	public void ChkEndingFlgTrueStopsTheTalk() {
		// no flags from Stg1 and Stg7: row 77 goes to ending 3 and row 87 never shows
		string strOut = Play.Scene("Stg9", new[] { "tap", "tap", "click Ans4", "tap", "click Ans2", "tap", "click Ans3", "tap", "tap", "tap", "tap" }).Replace("\r", "");
		Assert.Contains("[Talk] Stg9 77\n[show] Common/FadeInOut4", strOut);
		Assert.DoesNotContain("Stg9 87", strOut);
		Assert.Contains("[end] Load -> ED3", strOut);
		Assert.Equal("001000000000", Play.Pref("EndingFlg"));
	}
}
