/*
 * Keeps best scores, collected totals and location unlocks in a binary file under
 * Application.persistentDataPath and merges them with PlayerPrefs. Start stores the folder in the
 * static root, then either creates a default file when none exists or loads the file into
 * PlayerPrefs. SaveDataToLocalSaves writes PlayerPrefs back to the file. It is static but uses
 * root, so Start must have run first, and it opens with FileMode.Open, so the file must already
 * exist.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class CheckForSavedPlayerData : MonoBehaviour 
{
	private static string root;

	[System.Serializable]
	public class PlayerData 
	{
		public int savannaBestScore;
		public int desertBestScore;
		public int miamiBestScore;
		public int meatTotal;
		public int wingsTotal;
		public int crownTotal;
		public bool isDesertUnlocked = false;
		public bool isMiamiUnlocked = false;
	}

	/// <summary>
	/// Lets deserialization build only PlayerData; any other type name in the file makes BindToType
	/// throw SerializationException instead of loading that type.
	/// </summary>
	private sealed class PlayerDataBinder : System.Runtime.Serialization.SerializationBinder
	{
		public override System.Type BindToType(string assemblyName, string typeName)
		{
			if (typeName == typeof(PlayerData).FullName)
			{
				return typeof(PlayerData);
			}

			throw new System.Runtime.Serialization.SerializationException("Unexpected type in save data: " + typeName);
		}
	}
	
	void Start() 
	{
		DontDestroyOnLoad(gameObject);
		
		root = Application.persistentDataPath;
		
		// IsDesertUnlocked is set to 1 on every start, before the file is read, so the desert
		// shows as unlocked whatever the file holds.
		PlayerPrefs.SetInt("IsDesertUnlocked",1);

		CheckPlayerData();
	}

	private void CheckPlayerData()
	{
		if (!File.Exists(root + "/PlayerSaves.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(root + "/PlayerSaves.dat", FileMode.OpenOrCreate);
			PlayerData data = new PlayerData();
			
			data.savannaBestScore = 0;
			data.desertBestScore = 0;
			data.miamiBestScore = 0;
			data.meatTotal = 0;
			data.wingsTotal = 0;
			data.crownTotal = 0;
			data.isDesertUnlocked = true;
			PlayerPrefs.SetInt("IsDesertUnlocked", 1);
			data.isMiamiUnlocked = false;
			
			bf.Serialize(file, data);
			file.Close();
		}
		else
		{
			LoadDataFromLocalSaves();
		}
	}
	
	// ! СОХРАНЕНИЕ
	public static void SaveDataToLocalSaves()
	{		
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Open(root + "/PlayerSaves.dat", FileMode.Open);
		// data starts with zero scores and false flags. A saved best score is therefore copied
		// only when above zero, so BestScore_Desert 120 becomes desertBestScore 120. An unlock
		// flag is set only when its key exists and equals 1.
		PlayerData data = new PlayerData();

		if (PlayerPrefs.HasKey("BestScore_Jungle"))
		{
			if (PlayerPrefs.GetInt("BestScore_Jungle") > data.savannaBestScore)
			{
				data.savannaBestScore = PlayerPrefs.GetInt("BestScore_Jungle");
			}
		}
		else
		{
			data.savannaBestScore = 0;
		}
		
		if (PlayerPrefs.HasKey("BestScore_Desert"))
		{
			if (PlayerPrefs.GetInt("BestScore_Desert") > data.desertBestScore)
			{
				data.desertBestScore = PlayerPrefs.GetInt("BestScore_Desert");
			}
		}
		else
		{
			data.desertBestScore = 0;
		}
		
		if (PlayerPrefs.HasKey("BestScore_Miami"))
		{
			if (PlayerPrefs.GetInt("BestScore_Miami") > data.miamiBestScore)
			{
				data.miamiBestScore = PlayerPrefs.GetInt("BestScore_Miami");
			}
		}
		else
		{
			data.miamiBestScore = 0;
		}
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so absent totals are saved as 0.
		data.meatTotal = PlayerPrefs.GetInt("TotalMeat");
		data.wingsTotal = PlayerPrefs.GetInt("SavedWingsAttempts");
		data.crownTotal = PlayerPrefs.GetInt("SavedCrownAttempts");

		// ? РАЗБЛОКИРОВКА ЛОКАЦИЙ
		if (PlayerPrefs.HasKey("IsDesertUnlocked") && !data.isDesertUnlocked && PlayerPrefs.GetInt("IsDesertUnlocked") == 1)
		{
			data.isDesertUnlocked = true;
		}

		if (PlayerPrefs.HasKey("IsMiamiUnlocked") && !data.isMiamiUnlocked && PlayerPrefs.GetInt("IsMiamiUnlocked") == 1)
		{
			data.isMiamiUnlocked = true;
		}
		
		bf.Serialize(file, data);
		file.Close();
	}
	
	
	
	// ! ЗАГРУЗКА
	private void LoadDataFromLocalSaves()
	{
		BinaryFormatter bf = new BinaryFormatter();
		bf.Binder = new PlayerDataBinder();
		PlayerData data;
		using (FileStream file = File.Open(root + "/PlayerSaves.dat", FileMode.Open))
		{
			data = (PlayerData)bf.Deserialize(file);
		}


		// Best scores merge by keeping the larger value. A file value of 300 with prefs at 250
		// sets prefs to 300, while prefs at 400 stay as they are; a missing key takes the file
		// value.
		if (PlayerPrefs.HasKey("BestScore_Jungle"))
		{
			if (data.savannaBestScore > PlayerPrefs.GetInt("BestScore_Jungle"))
			{
				PlayerPrefs.SetInt("BestScore_Jungle", data.savannaBestScore);
			}
		}
		else
		{
			PlayerPrefs.SetInt("BestScore_Jungle", data.savannaBestScore);
		}
		
		
		if (PlayerPrefs.HasKey("BestScore_Desert"))
		{
			if (data.desertBestScore > PlayerPrefs.GetInt("BestScore_Desert"))
			{
				PlayerPrefs.SetInt("BestScore_Desert", data.desertBestScore);
			}
		}
		else
		{
			PlayerPrefs.SetInt("BestScore_Desert", data.desertBestScore);
		}
		
		
		if (PlayerPrefs.HasKey("BestScore_Miami"))
		{
			if (data.miamiBestScore > PlayerPrefs.GetInt("BestScore_Miami"))
			{
				PlayerPrefs.SetInt("BestScore_Miami", data.miamiBestScore);
			}
		}
		else
		{
			PlayerPrefs.SetInt("BestScore_Miami", data.miamiBestScore);
		}


		// Totals are copied from the file only when PlayerPrefs has no value, so existing prefs
		// win.
		if (!PlayerPrefs.HasKey("TotalMeat"))
		{
			PlayerPrefs.SetInt("TotalMeat", data.meatTotal);
		}
		
		if (!PlayerPrefs.HasKey("SavedWingsAttempts"))
		{
			PlayerPrefs.SetInt("SavedWingsAttempts", data.wingsTotal);
		}
		
		if (!PlayerPrefs.HasKey("SavedCrownAttempts"))
		{
			PlayerPrefs.SetInt("SavedCrownAttempts", data.crownTotal);
		}



		// ? РАЗБЛОКИРОВКА ЛОКАЦИЙ
		if (!PlayerPrefs.HasKey("IsDesertUnlocked"))
		{
			if (data.isDesertUnlocked)
			{
				PlayerPrefs.SetInt("IsDesertUnlocked", 1);
			}
			else
			{
				PlayerPrefs.SetInt("IsDesertUnlocked", 0);
			}
		}
		else
		{
			if (data.isDesertUnlocked)
			{
				PlayerPrefs.SetInt("IsDesertUnlocked", 1);
			}
		}
		
		if (!PlayerPrefs.HasKey("IsMiamiUnlocked"))
		{
			if (data.isMiamiUnlocked)
			{
				PlayerPrefs.SetInt("IsMiamiUnlocked", 1);
			}
			else
			{
				PlayerPrefs.SetInt("IsMiamiUnlocked", 0);
			}
		}
		else
		{
			if (data.isMiamiUnlocked)
			{
				PlayerPrefs.SetInt("IsMiamiUnlocked", 1);
			}
		}
	}
}
