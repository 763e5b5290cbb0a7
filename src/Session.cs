/*
 * Keeps typed values under string keys in one static Hashtable that lasts for the whole process.
 * Each typed Set/Get pair goes through the generic Set and Get helpers. The overloads that take a
 * default store it on the first read, so later reads return the stored value.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public static class Session {
	private static Hashtable table = new Hashtable();
	/// <summary>
	/// Replaces the value for an existing key or adds a new one; all types share the same key
	/// space.
	/// </summary>
	static void Set<T>(string key, T value) {
		if (table.ContainsKey(key)) {
			table[key] = null;
			table[key] = value;
		} else {
			table.Add(key, value);
		}
	}

	static T Get<T>(string key) {
		if (table.ContainsKey(key)) {
			// The cast throws if the stored value has another type, e.g. GetFloat on a key written
			// by SetInt.
			return (T)table[key];
		}
		
		return default(T);
	}

	public static void ShowTable() {
		string str="ShowTable Session\n";
		foreach(string _key in table.Keys) {
			str+="\n"+_key + " -> "+ table[_key];
		}
		Debug.Log(str);
	}
	public static void SetInt(string key, int value ) {
		// Ints are stored shifted by this constant, and GetInt subtracts it again: SetInt("a", 5)
		// stores 912915762. Unchecked wraparound keeps the round trip exact. A missing key makes
		// GetInt return 0 minus the constant.
		Set<int>(key, value+912915757);
	}

	public static int GetInt(string key) {
		return Get<int>(key)-912915757;
	}

	public static int GetInt(string key, int value){
		if(!table.ContainsKey(key)) {
			SetInt(key, value);
		}	
		return GetInt(key);
	}

	public static void SetFloat(string key, float value ) {
		Set<float>(key, value);
	}

	public static float GetFloat(string key) {
		return Get<float>(key);
	}

	public static float GetFloat(string key, float value){
	    if(!table.ContainsKey(key)) {
            SetFloat(key, value);
        }    
        return GetFloat(key);
    }
    
    public static void SetString(string key, string value ) {
        Set<string>(key, value);
    }

    public static string GetString(string key) {
        return Get<string>(key);
    }

    public static string GetString(string key, string value){
        if(!table.ContainsKey(key)) {
            SetString(key, value);
        }    
        return GetString(key);
    }
    
    public static void SetBoolean(string key, bool value ) {
        Set<bool>(key, value);
    }

    public static bool GetBoolean(string key) {
        return Get<bool>(key);
    }

    public static bool GetBoolean(string key, bool value){
        if(!table.ContainsKey(key)) {
            SetBoolean(key, value);
        }    
        return GetBoolean(key);
    }

	public static void AllDelete()
	{
		table.Clear();
	}

	public static void Delete(string key)
	{
		table.Remove(key);
	}
}
