/*
 * Stores serializable objects in PlayerPrefs. SaveElement writes the object to binary with
 * BinaryFormatter, encodes the bytes as Base64 text and saves it under the given key, and
 * GetElement reverses these steps.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class GameSerializer
{
	
	
	private static GameSerializer instance;
	private GameSerializer ()
	{
		
	}
	
	
	public static GameSerializer Instance {
		get {
			if (instance == null) {
				instance = new GameSerializer ();
			}
			return instance;
		}
	}
	
	
	//save
	public void SaveElement<T> (T element, string name)
	{
		BinaryFormatter bf = new BinaryFormatter ();
		MemoryStream memoryStream = new MemoryStream ();
		bf.Serialize (memoryStream, element);
		
		SaveString (name, System.Convert.ToBase64String (memoryStream.GetBuffer ()));
		
	}
	
	
	
	//return the element
	public T GetElement<T> (string name)
	{
		
		string gameData = PlayerPrefs.GetString (name);
		// A key never saved reads as an empty string, so the caller gets default(T), null for
		// classes, which Economy takes as the cue to create fresh data.
		if (!string.IsNullOrEmpty (gameData)) {
			BinaryFormatter bf = new BinaryFormatter ();
			MemoryStream memoryStream = new MemoryStream (System.Convert.FromBase64String (gameData));
			return (T)bf.Deserialize (memoryStream);
		}
		
		
		return default(T);
		
	}
	
	
	public void SaveString (string key, string valor)
	{
		PlayerPrefs.SetString (key, valor);
	}
	
	public string GetString (string key)
	{
		return PlayerPrefs.GetString (key);
	}
	
}
