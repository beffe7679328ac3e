/*
 * Builds the scene's whole UI in code at Awake and keeps each piece in a public field, so scene
 * scripts can show, hide or wire it by field rather than by lookup. Place buttons hang under one
 * MoveMap object, and the talk window and full-screen label hang under TalkCommon. The bools and
 * strChoiceName are plain shared state that the scenes read and write.
 */
using UnityEngine;

/// <summary>
/// The scene's UI: the tap catcher, screens, footer and menus, the talk window and the place buttons,
/// with the flags the scenes share.
/// </summary>
public class GC_GameManager : MonoBehaviour {
	public GameObject goTap, goAllNotActive, goOverRay, goBlackScreen, goFade, goMask, goComment, goFullBody;
	public GameObject goFooter, goSearchMenu, goFileMenu, goZmBgCancel, goTalkCommon;
	public GameObject goTorii, goTyouzusya, goSandou, goRoumon, goEmakakesyo, goHaidenmae;
	public GameObject goMassya, goHaidennai, goHondenmae, goHonden, goHigannoniwa;
	public C_TalkObj C_TalkObj;
	public UILabel uilFullLabel, UilPlaceNameRabel;
	public bool bItemSelect, bZmItemSelect, bZmBgSelect;
	public bool bStg1Voice, bStg7SoredemoSiritai;
	public string strChoiceName = string.Empty;

	/// <summary>
	/// Each object gets a UISprite, so spriteName can be set on any of them, and is parented to
	/// this manager unless trParent is given; its name is how GameObject.Find, and so the player's
	/// click command, reaches it.
	/// </summary>
	GameObject setUiObj(string strName, bool bActive, Transform trParent = null) {
		GameObject go = new GameObject(strName);
		go.transform.SetParent(trParent ?? transform);
		go.AddComponent<UISprite>();
		go.SetActive(bActive);
		return go;
	}

	void Awake() {
		// The tap command clicks the object named Tap, so a tap lands only while a scene has it
		// shown.
		goTap = setUiObj("Tap", false);
		// While this is shown, ScenePlayer refuses every tap, click and send.
		goAllNotActive = setUiObj("AllNotActive", false);
		goOverRay = setUiObj("OverRay", false);
		goBlackScreen = setUiObj("BlackScreen", false);
		goFade = setUiObj("Fade", false);
		goMask = setUiObj("Mask", false);
		goComment = setUiObj("Comment", false);
		goFullBody = setUiObj("FullBody", false);
		goZmBgCancel = setUiObj("ZmBgCancel", false);
		goFooter = setUiObj("Footer", true);
		goSearchMenu = setUiObj("SearchMenu", false);
		setUiObj("SearchText", true, goSearchMenu.transform).GetComponent<UISprite>().spriteName = "search_text";
		// Both menus hold a child named Reset, so a click on Reset reaches the button of whichever
		// menu is open.
		setUiObj("Reset", true, goSearchMenu.transform);
		goFileMenu = setUiObj("FileMenu", false);
		setUiObj("Reset", true, goFileMenu.transform);

		GameObject goMoveMap = setUiObj("MoveMap", true);
		goTorii = setUiObj("Torii", true, goMoveMap.transform);
		goTyouzusya = setUiObj("Tyouzusya", true, goMoveMap.transform);
		goSandou = setUiObj("Sandou", true, goMoveMap.transform);
		goRoumon = setUiObj("Roumon", true, goMoveMap.transform);
		goEmakakesyo = setUiObj("Emakakesyo", true, goMoveMap.transform);
		goHaidenmae = setUiObj("Haidenmae", true, goMoveMap.transform);
		goMassya = setUiObj("Massya", true, goMoveMap.transform);
		goHaidennai = setUiObj("Haidennai", true, goMoveMap.transform);
		goHondenmae = setUiObj("Hondenmae", true, goMoveMap.transform);
		goHonden = setUiObj("Honden", true, goMoveMap.transform);
		goHigannoniwa = setUiObj("Higannoniwa", true, goMoveMap.transform);
		UilPlaceNameRabel = setUiObj("PlaceName", true).AddComponent<UILabel>();

		goTalkCommon = setUiObj("TalkCommon", true);
		//無効のオブジェクトではAwakeが遅れる：有効なうちに付けてから隠す
		C_TalkObj = setUiObj("TalkWindow", true, goTalkCommon.transform).AddComponent<C_TalkObj>();
		// setTalk shows the window again.
		C_TalkObj.goParrent.SetActive(false);
		uilFullLabel = setUiObj("FullLabel", false, goTalkCommon.transform).AddComponent<UILabel>();
	}
}
