/*
 * Holds persistent stage-clear and area-unlock flags plus session-only selection state, created
 * lazily by the data getter. Init builds fresh objects and Load replaces the flag arrays from
 * PlayerPrefsFast, padding short ones; Save writes both arrays back and flushes. TempData maps the
 * selected slot in StageNumArray to a stage, an area and whether a next button applies.
 */
using UnityEngine;

[System.Serializable]
//シリアライズで保存
public class SaveLoad{
	/// <summary>
	/// 90 equals 10 areas of 9 stages; selectedArea and nextButton rely on this layout.
	/// </summary>
	public const int StageCount = 90;	//ステージの総数
	public const int StagePerArea = 9;	//エリアごとのステージ数
	public const int AreaCount = 10;	//エリア総数
	
	protected static SaveLoad _data = null;
	
	public static SaveLoad data{
		get {
			// Init assigns _data before calling Load, so Load's own data reads do not re-enter
			// Init.
			if( _data == null ){
				Init();
                Debug.Log("Instance");
            }
			return _data;
		}
	}
	[System.Serializable]
	public class StageData{
		public bool[] stageClearFlag;
		//ステージ開放状態
		public bool[] areaReleaseFlag;		//エリア開放状態

        public StageData(){
			stageClearFlag = new bool[StageCount];		//ステージ開放状態
			areaReleaseFlag = new bool[AreaCount];		//エリア開放状態
		}
	}
    public StageData stageData;
    [System.Serializable]
    public class TempData
    {
		public int shotType;	//ショット切り替え用
		public bool productionSkip;	//演出スキップ制御

		//Stage格納用配列
		public int[] StageNumArray;	
		
		public int selectedArrayNum;	//現在選択中のステージが入った配列ナンバー
		
		public TempData()
        {
			shotType = 0;	//ショット切り替え用
			productionSkip = false;	//演出スキップ制御
			StageNumArray = new int[SaveLoad.StageCount];//ステージを格納する配列
			selectedArrayNum = 0;
			
		}
		
		
        public int selectedStage
        {
			get{
                Debug.Log("SelectedArrayNum" + selectedArrayNum);
                return StageNumArray [selectedArrayNum];
			}
		}
		
		public int selectedArea
		{
			get{
				// Slot 20 gives area 2, since 20 / 9 rounds down in integer division.
				return selectedArrayNum/StagePerArea;
			}
			
		}

		//今のエリアのアンロック状況と次エリアのアンロック状況の共有する事によって進むボタンの表示非表示を分ける
		public bool nextAreaUnlock {
			get{
                Debug.Log("selectedArea::" + selectedArea);
				// Area 9 is the last, and the short-circuit stops it indexing areaReleaseFlag[10].
				return (selectedArea < AreaCount - 1) && SaveLoad.data.stageData.areaReleaseFlag[selectedArea+1];      //9だとアサートで落とされる
			}
		}

		
		public bool nextButton
		{
			get{
				// Slot 16 is not an area's last stage, so it returns true; slot 17 is (17 % 9 =
				// 8), so it depends on the next area's unlock.
				if( (selectedArrayNum % StagePerArea) != StagePerArea-1 ){
				    return true;
			    }
			    return nextAreaUnlock;
			}
		}
		
	}
    public TempData tempData;


	public static void Init(){
        _data = new SaveLoad();
		_data.stageData = new StageData();
		_data.tempData = new TempData();
		Load ();
	}

	public static void Load()
    {

        Debug.Log ("Load");
        data.stageData.stageClearFlag = PlayerPrefsFast.GetBoolArray ("StageStatus");//ステージフラグを更新
		// Short arrays are copied into new ones padded with false; a longer stage array is kept,
		// while a longer area array is trimmed to AreaCount.
		if(data.stageData.stageClearFlag.Length < StageCount){
			bool[] temp = new bool[StageCount];
			System.Array.Copy(data.stageData.stageClearFlag,temp,data.stageData.stageClearFlag.Length);
			data.stageData.stageClearFlag = temp;
		}
		data.stageData.areaReleaseFlag = PlayerPrefsFast.GetBoolArray ("AreaStatus");//エリアフラグを更新
		if(data.stageData.areaReleaseFlag.Length < AreaCount){
			bool[] temp = new bool[AreaCount];
			System.Array.Copy(data.stageData.areaReleaseFlag,temp,data.stageData.areaReleaseFlag.Length);
			data.stageData.areaReleaseFlag = temp;
		}
		else if(data.stageData.areaReleaseFlag.Length > AreaCount){
			bool[] temp = new bool[AreaCount];
			System.Array.Copy(data.stageData.areaReleaseFlag,temp,AreaCount);
			data.stageData.areaReleaseFlag = temp;
		}
	}
	
	public static void Save()
    {
        Debug.Log ("Save");
		// Only the flag arrays are stored; tempData lasts for the session only.
		PlayerPrefsFast.SetBoolArray ("AreaStatus", data.stageData.areaReleaseFlag);
		PlayerPrefsFast.SetBoolArray ("StageStatus", data.stageData.stageClearFlag);
		PlayerPrefsFast.Flush ();
	}
}
