/*
 * Keeps game-wide settings and progress as static members backed by PlayerPrefs: store product
 * IDs, the current mission, level and vehicle selection, sound and music flags, per-mission level
 * unlocks, cash and vehicle ownership. The selection fields live only in memory, so
 * SelectedMission must be set before unlock counts are read or written.
 */
using UnityEngine;

public class Constant : MonoBehaviour
{
	public static string SKU_Remove_ads = "remove_ads";
	public static string SKU_Product_1 = "pd_1";
	public static string SKU_Product_2 = "pd_2";
	public static string SKU_Product_3 = "pd_3";
	public static string SKU_Product_5 = "special_offer";

	public static int SelectedMission = 1;
	public static int SelectedLevel = 1;
	public static int SelectedVehicle = 1;

	public static bool IsSoundOn()
	{
		// A stored 0 means on, so a key that was never saved also reads as on.
		if(PlayerPrefs.GetInt("IsSoundOn") == 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public static bool IsMusicOn()
	{
		if(PlayerPrefs.GetInt("IsMusicOn") == 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public static void Initialize()
	{
		if(!PlayerPrefs.HasKey("TotalLevelsUnlock_1"))
		{
			PlayerPrefs.SetInt("TotalLevelsUnlock_1" , 1);
			PlayerPrefs.SetInt("TotalLevelsUnlock_2" , 1);
			PlayerPrefs.SetInt("TotalLevelsUnlock_3" , 1);
		}
	}

	public static int GetTotalLevelsUnlock()
	{
		Initialize();

		// Each mission has its own key, so mission 2 reads "TotalLevelsUnlock_2". Initialize seeds
		// only missions 1 to 3, and any other mission falls back to 1.
		return PlayerPrefs.GetInt("TotalLevelsUnlock_" + SelectedMission , 1);
	}

	public static void SetTotalLevelsUnlock()
	{
		// Only clearing the highest unlocked level unlocks the next, and the count stops at 10.
		if(SelectedLevel == GetTotalLevelsUnlock())
		{
			int val = GetTotalLevelsUnlock() + 1;
			if(val<=10)
			{
				PlayerPrefs.SetInt("TotalLevelsUnlock_" + SelectedMission , val);
			}
		}
	}


	public static int GetTotalCash()
	{
		return PlayerPrefs.GetInt("TotalCash");
	}

	public static void AddCash(int amount)
	{
		PlayerPrefs.SetInt("TotalCash" , GetTotalCash() + amount);
	}

	public static void ConsumeCash(int newCount)
	{
		int tCash = GetTotalCash();
		int newTCash = tCash - newCount;

		// For example, 50 cash minus 80 is stored as 0, not -30.
		if(newTCash>=0)
		{
			PlayerPrefs.SetInt("TotalCash" , newTCash);
		}
		else
		{
			PlayerPrefs.SetInt("TotalCash" , 0);
		}

	}

	public static void InitVehicle()
	{
		if(!PlayerPrefs.HasKey("Vehicle_1"))
		{
			// A 0 means owned, so vehicle 1 starts owned and vehicles 2 to 4 start locked.
			PlayerPrefs.SetInt("Vehicle_1" , 0);
			PlayerPrefs.SetInt("Vehicle_2" , 1);
			PlayerPrefs.SetInt("Vehicle_3" , 1);
			PlayerPrefs.SetInt("Vehicle_4" , 1);

			print("init vehicle");
		}
	}

	public static bool CheckVehiclePurchased(int index)
	{
		if(PlayerPrefs.GetInt("Vehicle_" + index) == 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
}
