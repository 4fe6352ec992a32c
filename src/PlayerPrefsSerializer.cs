/*
 * Stores serializable objects in PlayerPrefs as Base64 text of their BinaryFormatter bytes and
 * reads them back. Save and Load go through a pref key, while Encode and Decode only convert
 * between an object and a string. All four share one static formatter, so the
 * handleNonSerializable setting affects every later call.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class PlayerPrefsSerializer
{
	public static BinaryFormatter bf = new BinaryFormatter ();
	
	public static bool handleNonSerializable
	{
		// True chains in a surrogate selector for types that lack serialization support; false
		// removes it, so such types throw again.
		set {
			if (value) {
				bf.SurrogateSelector = new SurrogateSelector ();
				bf.SurrogateSelector.ChainSelector (new CloningExtension.NonSerialiazableTypeSurrogateSelector ());
			} else {
				bf.SurrogateSelector = null;
			}
		}
	}

	public static void Save(string prefKey, System.Object serializableObject)
	{
		MemoryStream ms = new MemoryStream ();
		bf.Serialize (ms, serializableObject);
		string serialized  = System.Convert.ToBase64String (ms.ToArray ());
		PlayerPrefs.SetString (prefKey, serialized);

	}

	public static T Load<T>(string prefKey)
	{
		// A missing key returns default(T), such as null or 0, without touching the formatter.
		if (!PlayerPrefs.HasKey (prefKey))
						return default(T);

		string serialized = PlayerPrefs.GetString (prefKey);
		MemoryStream ms = new MemoryStream (System.Convert.FromBase64String (serialized));
		
		// The cast throws InvalidCastException if the stored object is not a T.
		return (T)bf.Deserialize (ms);
	}

	public static string Encode (System.Object serializableObject) {
		MemoryStream ms = new MemoryStream();
		bf.Serialize(ms, serializableObject);
		return System.Convert.ToBase64String(ms.ToArray());
	}

	public static T Decode<T> (string serialized) {
		MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(serialized));
		return (T)bf.Deserialize(ms);
	}
}
