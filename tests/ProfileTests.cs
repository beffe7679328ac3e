/*
 * Taps each profile episode through and checks that it leaves for Mypage by way of Load with
 * AppManager's profile flag false. Also checks lines showing that its talk, fades and backgrounds
 * come in order.
 */
using Xunit;

public class ProfileTests {
	/// <summary>Taps the episode through; it must leave for Mypage with the profile flag cleared.</summary>
	static string playToMypage(string strScene, int iTap) {
		string strOut = Play.Scene(strScene, Play.Times(iTap, "tap"));
		Assert.Contains("[end] Load -> Mypage", strOut);
		// AppManager.instance is static, so this reads the instance the scene just played made.
		Assert.False(AppManager.instance.bProfileFlg);
		return strOut;
	}

	[Fact]
	public void Profile1PlaysToMypage() {
		string strOut = playToMypage("Profile1", 4);
		// A '\n' inside a match pins two printed lines as adjacent, since Play.Scene strips '\r':
		// here the fade comes between rows 22 and 23.
		Assert.Contains("[Talk] Profile1 22\n[show] Common/FadeOutWhiteDepthLow\n[Talk] Profile1 23", strOut);
		Assert.Contains("[Talk] Profile1 37", strOut);
	}

	[Fact]
	public void Profile2PlaysToMypage() {
		string strOut = playToMypage("Profile2", 3);
		Assert.Contains("[Talk] Profile2 20\n[show] Common/BlackBg", strOut);
		Assert.Contains("[Talk] Profile2 62", strOut);
	}

	[Fact]
	public void Profile3PlaysToMypage() {
		string strOut = playToMypage("Profile3", 2);
		Assert.Contains("[sound] tansaku", strOut);
		Assert.Contains("[Talk] Profile3 35", strOut);
	}

	[Fact]
	public void Profile4PlaysToMypage() {
		string strOut = playToMypage("Profile4", 4);
		Assert.Contains("来週の満月の日、死ぬよ」", strOut);
		Assert.Contains("[show] Bg/bg10\n[Talk] Profile4 2", strOut);
		Assert.Contains("[Talk] Profile4 31", strOut);
	}

	[Fact]
	public void Profile5PlaysToMypage() {
		string strOut = playToMypage("Profile5", 3);
		Assert.Contains("[Talk] Profile5 20\n[show] Common/BlackBg", strOut);
		Assert.Contains("[Talk] Profile5 44", strOut);
	}

	[Fact]
	public void Profile6PlaysToMypage() {
		Assert.Contains("[Talk] Profile6 34", playToMypage("Profile6", 2));
	}

	[Fact]
	public void Profile7PlaysToMypage() {
		Assert.Contains("[Talk] Profile7 27", playToMypage("Profile7", 2));
	}

	[Fact]
	public void Profile8PlaysToMypage() {
		Assert.Contains("[Talk] Profile8 21", playToMypage("Profile8", 2));
	}

	[Fact]
	public void Profile9PlaysToMypage() {
		string strOut = playToMypage("Profile9", 7);
		// [1] and [3] are labels named 1 and 3, printing their new text.
		Assert.Contains("[Talk] Profile9 20\n[show] Common/OpeningText\n[1] 長月のこの世", strOut);
		Assert.Contains("[3] 聞食せと　恐み恐み申す。", strOut);
		Assert.Contains("[Talk] Profile9 44\n[show] Common/FadeOutRedDepthLow", strOut);
		Assert.Contains("[Talk] Profile9 58", strOut);
	}
}
