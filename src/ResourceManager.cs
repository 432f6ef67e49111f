/*
 * Caches prefabs and sprites loaded from a Resources folder in two dictionaries keyed by asset
 * name, so later lookups skip loading.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourceManager : ClassSingleton<ResourceManager>
{
    private Dictionary<string , GameObject> _cache = new Dictionary<string , GameObject>();
    private Dictionary<string , Sprite> _cacheAtles = new Dictionary<string , Sprite>();
	
    public ResourceManager(){}

    public void Load(string subfolder)
    {
		// Each loaded asset is cast to GameObject, so a folder holding other asset types throws
		// InvalidCastException.
		foreach(GameObject prefab in Resources.LoadAll(subfolder))
		{
			 // Assets with the same name overwrite earlier entries instead of throwing.
			 _cache[prefab.name] = prefab;
        }
    }
 
    public GameObject Get(string key)
	{
		// A key that was never loaded throws KeyNotFoundException.
		return _cache[key];
    }
 
    public void Remove(params string[] keys)
    {
        for (int i = 0 ; i < keys.Length ; ++i)
        {
            string key = keys[i];
            _cache.Remove(key);
        }
    }

    public void RemoveAll()
    {
        // Clears only the prefab cache; sprites stay.
        _cache.Clear();
    }
	
	public void LoadAtles(string subfolder)
    {
		foreach(Sprite prefab in Resources.LoadAll<Sprite>(subfolder))
		{
			 _cacheAtles[prefab.name] = prefab;
        }
    }
 
    public Sprite GetAtles(string key)
	{
		return _cacheAtles[key];
    }
 
    public void RemoveAtles(params string[] keys)
    {
        for (int i = 0 ; i < keys.Length ; ++i)
        {
            string key = keys[i];
            _cacheAtles.Remove(key);
        }
    }
}
