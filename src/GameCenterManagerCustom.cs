/*
 * Keeps one persistent object that routes leaderboard and achievement calls to GameCenterManager
 * and to the GooglePlayConnection and GooglePlayManager singletons. Awake makes the first instance
 * the static instance, initialises GameCenterManager and keeps it across scene loads, while later
 * copies destroy themselves. Scores and achievements are chosen by index into inspector-set or
 * built-in ID arrays, and indices past an array's end are logged instead of sent. A static helper
 * extracts achievement names from an Android resource file into a text file in the format of the
 * ID table.
 */
using UnityEngine;
using System.IO;

public class GameCenterManagerCustom : MonoBehaviour{
	static GameCenterManagerCustom instance_ = null;

	/// <summary>
	/// Start sets this to 0 for a Japanese system language and 1 for any other; no shown code reads
	/// it.
	/// </summary>
	private int mLanguege = 0;

	/// <summary>
	/// The Android and iOS arrays are paired by index, because SubmitLeaderBoard sends the same
	/// index to both, so entry n in each must name the same board.
	/// </summary>
	public string[] ANDROID_LEADERBOARD_ID;

	public string[] IOS_LEADERBOARD_ID;

	/// <summary>
	/// Order matters to ReportAchievement(int): indices 0-29 are star totals in steps of 9 (9 to
	/// 270), 30-57 are mission play counts and 58-79 are endless clears, so index 30 reports the
	/// five-missions entry.
	/// </summary>
	private string[] ACHIEVEMENT_ID = new string[]{
		"strikegate.Get.9.mission.stars",
		"strikegate.Get.18.mission.stars",
		"strikegate.Get.27.mission.stars",
		"strikegate.Get.36.mission.stars",
		"strikegate.Get.45.mission.stars",
		"strikegate.Get.54.mission.stars",
		"strikegate.Get.63.mission.stars",
		"strikegate.Get.72.mission.stars",
		"strikegate.Get.81.mission.stars",
		"strikegate.Get.90.mission.stars",
		"strikegate.Get.99.mission.stars",
		"strikegate.Get.108.mission.stars",
		"strikegate.Get.117.mission.stars",
		"strikegate.Get.126.mission.stars",
		"strikegate.Get.135.mission.stars",
		"strikegate.Get.144.mission.stars",
		"strikegate.Get.153.mission.stars",
		"strikegate.Get.162.mission.stars",
		"strikegate.Get.171.mission.stars",
		"strikegate.Get.180.mission.stars",
		"strikegate.Get.189.mission.stars",
		"strikegate.Get.198.mission.stars",
		"strikegate.Get.207.mission.stars",
		"strikegate.Get.216.mission.stars",
		"strikegate.Get.225.mission.stars",
		"strikegate.Get.234.mission.stars",
		"strikegate.Get.243.mission.stars",
		"strikegate.Get.252.mission.stars",
		"strikegate.Get.261.mission.stars",
		"strikegate.Get.270.mission.stars",
		"strikegate.Play.5.missions",
		"strikegate.Play.10.missions",
		"strikegate.Play.15.missions",
		"strikegate.Play.20.missions",
		"strikegate.Play.30.missions",
		"strikegate.Play.40.missions",
		"strikegate.Play.50.missions",
		"strikegate.Play.60.missions",
		"strikegate.Play.70.missions",
		"strikegate.Play.80.missions",
		"strikegate.Play.90.missions",
		"strikegate.Play.100.missions",
		"strikegate.Play.120.missions",
		"strikegate.Play.140.missions",
		"strikegate.Play.160.missions",
		"strikegate.Play.180.missions",
		"strikegate.Play.200.missions",
		"strikegate.Play.250.missions",
		"strikegate.Play.300.missions",
		"strikegate.Play.350.missions",
		"strikegate.Play.400.missions",
		"strikegate.Play.450.missions",
		"strikegate.Play.500.missions",
		"strikegate.Play.600.missions",
		"strikegate.Play.700.missions",
		"strikegate.Play.800.missions",
		"strikegate.Play.900.missions",
		"strikegate.Play.1000.missions",
		"strikegate.Clear.3.endless",
		"strikegate.Clear.5.endless",
		"strikegate.Clear.7.endless",
		"strikegate.Clear.10.endless",
		"strikegate.Clear.15.endless",
		"strikegate.Clear.20.endless",
		"strikegate.Clear.25.endless",
		"strikegate.Clear.30.endless",
		"strikegate.Clear.35.endless",
		"strikegate.Clear.40.endless",
		"strikegate.Clear.45.endless",
		"strikegate.Clear.50.endless",
		"strikegate.Clear.55.endless",
		"strikegate.Clear.60.endless",
		"strikegate.Clear.65.endless",
		"strikegate.Clear.70.endless",
		"strikegate.Clear.75.endless",
		"strikegate.Clear.80.endless",
		"strikegate.Clear.85.endless",
		"strikegate.Clear.90.endless",
		"strikegate.Clear.95.endless",
		"strikegate.Clear.100.endless",
	};
	private static string[] CHECK_STRING;

	// Use this for initialization
	void Awake(){
		// The first object to wake becomes the shared instance and runs GameCenterManager.init
		// once; duplicates from reloaded scenes are destroyed so init never runs twice.
		if(null == instance_){
			instance_ = this;
			GameCenterManager.init();
			DontDestroyOnLoad(gameObject);
		}else{
			Destroy(gameObject);
		}
	}

	void Start(){
		if(Application.systemLanguage.ToString() == "Japanese"){
			mLanguege = 0;
		}else{
			mLanguege = 1;
		}
	}

	public static GameCenterManagerCustom instance{
		get{
			return instance_;
		}
	}

	public void Connect(){
		Singleton<GooglePlayConnection>.instance.connect();
	}
	public void DisConnect(){
		Singleton<GooglePlayConnection>.instance.disconnect();
	}
	
	public bool IsConnect(){
		// All three Show methods check this first and do nothing while disconnected.
		return GooglePlayConnection.CheckState();
	}

	public void ShowAchivement(){
		if(IsConnect()){
			GameCenterManager.showAchievements();
		}else{
		}
	}
	
	public void ShowLeaderBoard(){
		if(IsConnect()){
			Singleton<GooglePlayManager>.instance.showLeaderBoardsUI();
		}else{
		}
	}
	/// <summary>
	/// The index is used without a length check, so it must be valid for ANDROID_LEADERBOARD_ID.
	/// </summary>
	public void ShowLeaderBoard(int _idIndex){
		if(IsConnect()){
			Singleton<GooglePlayManager>.instance.showLeaderBoardById(ANDROID_LEADERBOARD_ID[_idIndex]);
		}else{
		}
	}

	/// <summary>
	/// Sends to both platforms without a connection check; each array is bounds-checked separately,
	/// so a board missing on one platform still reaches the other.
	/// </summary>
	public void SubmitLeaderBoard(int _idIndex,int _score){
		if(_idIndex < IOS_LEADERBOARD_ID.Length){
			GameCenterManager.reportScore(_score,IOS_LEADERBOARD_ID[_idIndex]);
		}else{
			Debug.Log("Nothing LeaderBoard");
		}
		if(_idIndex < ANDROID_LEADERBOARD_ID.Length){
			Singleton<GooglePlayManager>.instance.submitScoreById(ANDROID_LEADERBOARD_ID[_idIndex],_score);
		}else{
			Debug.Log("Nothing LeaderBoard");
		}
	}

	public void ReportAchievement(int _idIndex){
		if(_idIndex < ACHIEVEMENT_ID.Length){
			GameCenterManager.registerAchievement(ACHIEVEMENT_ID[_idIndex]);
		}else{
			Debug.Log("Nothing Achievement");
		}
	}
	/// <summary>
	/// Passes the name through as given, without looking it up in ACHIEVEMENT_ID.
	/// </summary>
	public void ReportAchievement(string _achievementName){
		GameCenterManager.registerAchievement(_achievementName);
	}

	/// <summary>
	/// Splitting on the double quote turns an XML attribute value into its own piece.
	/// </summary>
	private static string[] KUGIRI_STR = new string[]
	{
		"\"",
	};
	private static string[] lineParts;
	/// <summary>
	/// Reads ids.xml, splits it into lines and each line on double quotes with empty pieces
	/// dropped, then writes every piece containing "achievement_" as a quoted, comma-ended line.
	/// For example name="achievement_x" yields the line "achievement_x", ready to paste into a
	/// string array.
	/// </summary>
	public static void OutPutAchievementString(){
		string path  = Application.dataPath+"/Plugins/Android/res/values/ids.xml";
		string[] allText = System.IO.File.ReadAllText(path).Split('\n');
		path  = Application.dataPath+"/Manager/GoogleManager/achievementdata.txt";
		StreamWriter writer = new StreamWriter(path);
		for(int i = 0; i < allText.Length; i++){
			lineParts = allText[i].Split(KUGIRI_STR, System.StringSplitOptions.RemoveEmptyEntries);
			for(int j = 0; j < lineParts.Length; j++){
				if(lineParts[j].IndexOf("achievement_")  >= 0){
					writer.WriteLine("\""+lineParts[j]+"\",");
				}
			}
		}
		// Flush writes buffered text before Close releases the file.
		writer.Flush();
		writer.Close();
	}
}
