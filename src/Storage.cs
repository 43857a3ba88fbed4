/*
 * Keeps settings and serialized objects in PlayerPrefs under keys prefixed with
 * Property.SaveVersion(), for example "10001_BGM_ENABLE". Initialize writes default settings on
 * the first run, marks the game as initialized and saves. Save calls PlayerPrefs.Save only once
 * that mark exists. Objects are stored as Base64 of BinaryFormatter output, or as XML text when
 * xmlMode is set.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class Storage
{
	// limits binary deserialization to the requested type and its parts
	private sealed class StorageBinder : SerializationBinder
	{
		private readonly Type allowed;
		
		public StorageBinder(Type allowed)
		{
			this.allowed = allowed;
		}
		
		/// <summary>
		/// Resolves the type named in the stream and throws when that type cannot be found or is
		/// not permitted for the requested root type.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type t = Type.GetType(typeName + ", " + assemblyName);
			if(t == null || !IsAllowed(allowed, t)){
				throw new SerializationException("type not allowed: " + typeName);
			}
			return t;
		}
		
		/// <summary>
		/// Accepts the root itself, primitives, strings, and, recursively, element and generic
		/// argument types. With root int[], both int[] and Int32 pass; with root List&lt;Foo&gt;,
		/// Foo passes.
		/// </summary>
		private static bool IsAllowed(Type root, Type t)
		{
			if(root == t || t.IsPrimitive || t == typeof(string)) return true;
			if(root.HasElementType && IsAllowed(root.GetElementType(), t)) return true;
			if(root.IsGenericType){
				foreach(Type arg in root.GetGenericArguments()){
					if(IsAllowed(arg, t)) return true;
				}
			}
			return false;
		}
	}
	
	public static void Initialize()
	{
		// GetGameInitialize returns true while the GAME_INIT flag is unset, so the defaults are
		// written only on the first run.
		if(GetGameInitialize()){
			
			SetBgmEnable(1);
			SetSEEnable(1);
			SetEnvEnable(1);
			SetHandSet(0);
			SetVibrateEnable(1);
			SetLastTime(DateTime.Now);
			
			// The flag has to be set before Save, since Save returns without writing while the
			// flag is unset.
			SetGameInitialize();
			Save ();
		}
	}
	
	public static object LoadObject(string objName, Type type, bool xmlMode = false)
	{
		// Any exception, whether from decoding, from deserializing or from a rejected type, is
		// caught and null is returned.
		try {
			object obj;
			string xmlText = PlayerPrefs.GetString(Property.SaveVersion() + objName);
			if(!xmlMode){
				byte[] buf = System.Convert.FromBase64String(xmlText);
	            BinaryFormatter binSer = new BinaryFormatter();
	            // With no type, the binary path runs without a binder, so no type check applies.
	            if(type != null) binSer.Binder = new StorageBinder(type);
	            using (var stream = new MemoryStream(buf)) {
	                obj = binSer.Deserialize(stream);
	            }
			}else{
				byte[] buf = System.Text.Encoding.UTF8.GetBytes(xmlText);
				// memorydeserialize
	            using (var stream = new MemoryStream(buf)) {
					// The XML path needs a type; a null type throws here, the exception is caught
					// below, and the method returns null.
					XmlSerializer ser = new XmlSerializer(type);
					obj = ser.Deserialize(XmlReader.Create(stream));
	            }
			}
			
			return obj;
        }catch (Exception ){ 
        	/* do nothing... */ 
        }
        	
		return null;
	}
	
	/// <summary>
	/// Returns true once the text is stored in PlayerPrefs and false on any exception; nothing here
	/// calls PlayerPrefs.Save.
	/// </summary>
	public static bool SaveObject(string objName, object obj, Type type, bool xmlMode = false)
	{
		try {
			string xmlText;
            using (var stream = new MemoryStream() ){
	          	// object serialize memory stream
				if(!xmlMode){
		            BinaryFormatter binSer = new BinaryFormatter();
          			binSer.Serialize(stream,  obj);
            		stream.Flush();
            		stream.Seek(0, SeekOrigin.Begin);
            		Byte[] buf = new Byte[stream.Length];
            		stream.Read(buf, 0, (int)stream.Length);
            		
            		// The bytes are Base64 encoded because the value is stored through
            		// PlayerPrefs.SetString.
            		xmlText = System.Convert.ToBase64String(buf, 0, (int)stream.Length);
				}else{
					XmlSerializer ser = new XmlSerializer(type);
					ser.Serialize( XmlWriter.Create(stream), obj);
            		stream.Flush();
            		stream.Seek(0, SeekOrigin.Begin);
            		Byte[] buf = new Byte[stream.Length];
            		int ret = stream.Read(buf, 0, (int)stream.Length);
            		xmlText =  System.Text.Encoding.UTF8.GetString(buf);
				}
			}
            
			PlayerPrefs.SetString(Property.SaveVersion() + objName, xmlText);
			return true;
        }catch (Exception ){ 
        	/* do nothing... */ 
        }
		return false;
	}


	public static bool SetDeckCardId(int[] cardId, bool xmlMode)
	{
		return SaveObject("DeckCardId", cardId, typeof(int[]), xmlMode);
	}
	public static int[] GetDeckCardId(bool xmlMode)
	{
		return (int[])LoadObject("DeckCardId", typeof(int[]), xmlMode);
	}
	

	public static bool Save()
	{
		// save condition
		if(GetGameInitialize())	return false;
		
		if(Property.debugLog) Debug.Log("!!!!Save!!!!");
		PlayerPrefs.Save ();
		return true;
	}

	public static bool Load ()
	{
		return true;
	}
	
	
	public static void SetGameInitialize()
	{
		if(!GetGameInitialize())	return;
		PlayerPrefs.SetInt(Property.SaveVersion() + "GAME_INIT", 1);
	}
	
	public static bool GetGameInitialize()
	{
		int save = PlayerPrefs.GetInt(Property.SaveVersion() + "GAME_INIT", 0);
		if(save == 0)	return true;
		return false;
	}
	
	
	public static void SetLastTime(DateTime time)
	{
		DateTime lastTime = GetLastTime();
		// Keeps the later of the stored time and the given time, so an earlier time is ignored.
		if(lastTime > time) return;
		PlayerPrefs.SetString(Property.SaveVersion() + "LAST_TIME", time.ToString());
	}
	
	public static DateTime GetLastTime()
	{
		// With no stored value the current time is returned. The text is written and parsed in the
		// current culture's date format.
		string lastTime = PlayerPrefs.GetString(Property.SaveVersion() + "LAST_TIME", DateTime.Now.ToString());
		return DateTime.Parse(lastTime);
	}
	
	// in BGM
	public static bool GetBgmEnable()
	{
		// Only a stored 1 counts as enabled; the default of 1 for a missing key makes the setting
		// enabled until it is set otherwise.
		int save = PlayerPrefs.GetInt(Property.SaveVersion() + "BGM_ENABLE", 1);
		if(save == 1)	return true;
		return false;
	}
	
	public static void SetBgmEnable(int val)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "BGM_ENABLE", val);
	}
	// in env
	public static bool GetEnvEnable()
	{
		int save = PlayerPrefs.GetInt(Property.SaveVersion() + "ENV_ENABLE", 1);
		if(save == 1)	return true;
		return false;
	}
	
	public static void SetEnvEnable(int val)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "ENV_ENABLE", val);
	}
	
	// in se
	public static bool GetSEEnable()
	{
		int save = PlayerPrefs.GetInt(Property.SaveVersion() + "SE_ENABLE", 1);
		if(save == 1)	return true;
		return false;
	}
	
	public static void SetSEEnable(int val)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "SE_ENABLE", val);
	}
	
	// in hand set
	public static bool GetHandSet()
	{
		// Unlike the other settings, this one defaults to 0, so it reads false until it is set to
		// 1.
		int save = PlayerPrefs.GetInt(Property.SaveVersion() + "HAND_SET", 0);
		if(save == 1)	return true;
		return false;
	}
	
	public static void SetHandSet(int val)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "HAND_SET", val);
	}
	
	// in vibrator set
	public static bool GetVibrateEnable()
	{
		int save = PlayerPrefs.GetInt(Property.SaveVersion() + "VIBRATE_ENABLE", 1);
		if(save == 1)	return true;
		return false;
	}
	
	public static void SetVibrateEnable(int val)
	{
		PlayerPrefs.SetInt(Property.SaveVersion() + "VIBRATE_ENABLE", val);
	}
}
