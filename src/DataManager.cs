using UnityEngine;

/// <summary>
/// Saved records (best scores, ranks, bought sets, achievements and settings) kept in PlayerPrefs.
/// Record changes them in memory; SaveData writes them out.
/// </summary>
public static class DataManager
{
	public static void Record(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	/// <summary>
	/// A key never recorded reads 0.
	/// </summary>
	public static int ReadRecord(string key)
	{
		return PlayerPrefs.GetInt(key, 0);
	}

	public static void SaveData()
	{
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Drops every record and saves at once.
	/// </summary>
	public static void ClearData()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}
}
