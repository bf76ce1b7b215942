/*
 * Keeps, for the whole session, the scene chosen to play next, plus sprite sets and price series
 * that are looked up by name. Awake keeps the first instance and initializes each sprite set once.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataStore : MonoBehaviour {
	public static DataStore instance;
	public string selectedScene;
	public List<SpriteSetData> visualUpgrades;
	public List<IntSeriesData> priceList;

	void Awake() 
	{
		if (instance == null) 
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			visualUpgrades.ForEach((SpriteSetData t) => { t.InitializeDictionary(); });
		}
		else 
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Returns null when no set has setName, but a missing partName in a found set throws from the
	/// dictionary indexer.
	/// </summary>
	public Sprite GetSprite(string setName, string partName) 
	{
		SpriteSetData setData = visualUpgrades.Find(t => t.setName == setName);
		if (setData == null) {
			return null;
		}
		return setData.partsD[partName];
	}

	/// <summary>
	/// Returns -1 for an unknown series. Otherwise itemLevel indexes numbers directly, so level 0
	/// is the first price and a level past the end throws.
	/// </summary>
	public int GetPrice(string itemName, int itemLevel) 
	{
		IntSeriesData priceData = priceList.Find(t => t.seriesName == itemName);
		if (priceData == null) {
			return -1;
		}
		return priceData.numbers[itemLevel];
	}
}
