using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Lives across scenes: the scene to load next, the ending and profile states, the save defaults.</summary>
public class AppManager : MonoBehaviour {
	public static AppManager instance;
	public bool bEndingFlg;
	public bool bProfileFlg;
	public int iHour;
	public string strLoadScene = string.Empty;

	void Awake() {
		instance = this;
		iHour = System.DateTime.Now.Hour;
		//初回起動時のセーブデータ
		setDefaultPrefs("ArchiveItem", 14);
		setDefaultPrefs("GalleryCard1Flg", 9);
		setDefaultPrefs("GalleryCard2Flg", 9);
		setDefaultPrefs("EndingFlg", 12);
	}

	void setDefaultPrefs(string strKey, int iLength) {
		if (!PlayerPrefs.HasKey(strKey)) {
			PlayerPrefs.SetString(strKey, new string('0', iLength));
		}
	}

	public void setMoveScene(string strScene) {
		SceneManager.LoadScene(strScene);
	}
}
