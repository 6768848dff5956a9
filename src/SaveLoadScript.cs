/*
 * Persists one Savedata object with BinaryFormatter in a saves folder under
 * Application.persistentDataPath. Load and Save exchange the full state with a GameplayControl.
 * LoadModels/SaveModels and LoadCircleModels/SaveCircleModels exchange subsets with the
 * ModelsControl or CirclesModelsControl on the same GameObject. Each save writes the whole data
 * object, so a partial save relies on its matching load having filled data first. dataVersion
 * records which fields a file carries and decides what CopyLoadData applies.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveLoadScript : MonoBehaviour
{
	#region Const Fields
	/// <summary>
	/// CopyLoadData applies fields by version, so fields added later need a higher number here
	/// before they are read back.
	/// </summary>
	public const int SAVE_DATA_VERSION = 3;
	#endregion
	#region Serialized Fields
	[SerializeField] private GameplayControl control;
	public Savedata data = new Savedata();
	#endregion
	#region MonoBehaviour
	private void Awake()
	{
	}
	#endregion

	public void LoadModels()
	{
		BinaryFormatter bf = new BinaryFormatter();
        using FileStream file = File.Open(Application.persistentDataPath+ "/saves/SaveData.dat", FileMode.Open);
        // The arrays go to ModelsControl as the same instances held in data, so edits through
        // either side show up in the other.
        data = (Savedata)bf.Deserialize(file);
        file.Close();
		// Записываю данные в другой скрипт
		ModelsControl modelsControl = GetComponent<ModelsControl>();
		modelsControl.modelsUnlocked = data.modelsUnlocked;
		modelsControl.currentModelIndex = data.currentModelIndex;
		modelsControl.gamesPlayed = data.gamesPlayed;
		modelsControl.daysPlayedInARow = data.daysPlayedInARow;
		modelsControl.currentLevel = data.Level;
		modelsControl.soundCanPlay = data.soundCanPlay;
	}
	public void LoadCircleModels()
	{
		BinaryFormatter bf = new BinaryFormatter();
        using FileStream file = File.Open(Application.persistentDataPath+ "/saves/SaveData.dat", FileMode.Open);
        data = (Savedata)bf.Deserialize(file);
        file.Close();
		// Записываю данные в другой скрипт
		CirclesModelsControl circleModelsControl = GetComponent<CirclesModelsControl>();
		circleModelsControl.money = data.money;
		circleModelsControl.circlesUnlocked = data.circleModelsUnlocked;
		circleModelsControl.currentCircleModelIndex = data.currentCircleModelIndex;
		circleModelsControl.soundCanPlay = data.soundCanPlay;
	}
	public void SaveModels()
	{
		// Записываю в сейвдату данные из моделс контрола
		data.currentModelIndex = GetComponent<ModelsControl>().currentModelIndex;
		BinaryFormatter bf = new BinaryFormatter();
        using FileStream file = File.Open(Application.persistentDataPath + "/saves/SaveData.dat", FileMode.Open);
        bf.Serialize(file, data);
        file.Close();
	}
	public void SaveCircleModels()
	{
		// Записываю в сейвдату данные из моделс контрола
		CirclesModelsControl circleModelsControl = GetComponent<CirclesModelsControl>();
		// Copies selection, unlock flags and money back before writing; the remaining fields come
		// from the last load.
		data.currentCircleModelIndex = circleModelsControl.currentCircleModelIndex;
		data.circleModelsUnlocked = circleModelsControl.circlesUnlocked;
		data.money = circleModelsControl.money;
		
		BinaryFormatter bf = new BinaryFormatter();
        using FileStream file = File.Open(Application.persistentDataPath + "/saves/SaveData.dat", FileMode.Open);
        bf.Serialize(file, data);
        file.Close();
	}
	public void Save()
	{
		if(!Directory.Exists(Application.persistentDataPath + "/saves")){
			Directory.CreateDirectory(Application.persistentDataPath + "/saves");
		}
		BinaryFormatter bf = new BinaryFormatter();
        using FileStream file = File.Open(Application.persistentDataPath + "/saves/SaveData.dat", FileMode.Open);
		// CopySaveData fills data from GameplayControl and stamps the current version before it is
		// serialized.
		CopySaveData();
		bf.Serialize(file, data);
		file.Close();
	}
	public void CopySaveData()
	{
		data.dataVersion = SAVE_DATA_VERSION;
        data.Level = control.level;
        data.color = control.color;
        data.soundCanPlay = control.soundCanPlay;
        data.noAds = control.noAds;
        data.bestScore = control.bestScore;
		data.modelsUnlocked = control.modelsUnlocked;
		data.currentModelIndex = control.currentModelIndex;
		data.date = control.date;
		data.daysPlayedInARow = control.daysPlayedInARow;
		data.gamesPlayed = control.gamesPlayed;
		data.circleModelsUnlocked = control.circleModelsUnlocked;
		data.currentCircleModelIndex = control.currentCircleModelIndex;
		data.money = control.money;
		data.lives = control.lives;
	}
	public void Load()
	{
		// An existing file is read and applied to GameplayControl; otherwise a new file is created
		// and seeded with GameplayControl's current values, so the next launch finds a version 3
		// save.
		if(File.Exists(Application.persistentDataPath + "/saves/SaveData.dat")){
			BinaryFormatter bf = new BinaryFormatter();
			using FileStream file = File.Open(Application.persistentDataPath + "/saves/SaveData.dat", FileMode.Open);
			data = (Savedata)bf.Deserialize(file);
			CopyLoadData();
			file.Close();
		}else{
			if(!Directory.Exists(Application.persistentDataPath + "/saves")){
				Directory.CreateDirectory(Application.persistentDataPath + "/saves");
			}
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Create(Application.persistentDataPath + "/saves/SaveData.dat");
			file.Close();
			file = File.Open(Application.persistentDataPath + "/saves/SaveData.dat", FileMode.Open);
			CopySaveData();
			bf.Serialize(file, data);
			file.Close();
		}
	}
	public void CopyLoadData()
	{
        control.level = data.Level;
        // A stored level below 1, such as 0, is raised to 1.
        if(control.level < 1) control.level = 1;
        control.bestScore = data.bestScore;
        control.color = data.color;
        control.soundCanPlay = data.soundCanPlay;
        control.noAds = data.noAds;

        // A version 1 file skips both blocks and GameplayControl keeps its own values for those
        // fields; a version 2 file applies this block but not the circle, money and lives block.
        if(data.dataVersion >= 2){
            control.modelsUnlocked = data.modelsUnlocked;
            control.currentModelIndex = data.currentModelIndex;
            control.date = data.date;
            control.daysPlayedInARow = data.daysPlayedInARow;
            control.gamesPlayed = data.gamesPlayed;
        }
        if(data.dataVersion >= 3){
            control.circleModelsUnlocked = data.circleModelsUnlocked;
            control.currentCircleModelIndex = data.currentCircleModelIndex;
            control.money = data.money;
            control.lives = data.lives;
        }
	}
	/// <summary>
	/// [Serializable] lets BinaryFormatter write every public field below, and this field set is
	/// the file layout shared by all saves and loads.
	/// </summary>
	[Serializable]
	public class Savedata
	{
		public int dataVersion;
        public int Level;
        public int lives;
        public int bestScore;
        public int color;
        public bool soundCanPlay;
        public bool noAds;
        public bool[] modelsUnlocked;
		public bool[] circleModelsUnlocked;
		public int currentModelIndex;
		public int currentCircleModelIndex;
		public int money;
		public DateTime date;
		public int daysPlayedInARow;
		public int gamesPlayed;
	}
}
