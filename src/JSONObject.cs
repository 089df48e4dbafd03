/*
 * A parsed JSON object (the purchase-history text the store plug-in hands over, JSONData's fields),
 * read through typed getters by key. The text is parsed by JsonFx; a missing key or a null value
 * reads as the type's default (0, false, null), and an array getter gives null for a missing key.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class JSONObject
{
	private IDictionary<string, object> mData;

	public JSONObject(string json)
	{
		mData = JsonReader.Deserialize(json) as IDictionary<string, object>;
		if (mData == null)
			mData = new Dictionary<string, object>();
	}

	private JSONObject(IDictionary<string, object> data)
	{
		mData = data;
	}

	private object Get(string key)
	{
		object value;
		return mData.TryGetValue(key, out value) ? value : null;
	}

	public int GetInt(string key) { return Convert.ToInt32(Get(key)); }
	public long GetLong(string key) { return Convert.ToInt64(Get(key)); }
	public short GetShort(string key) { return Convert.ToInt16(Get(key)); }
	public float GetFloat(string key) { return Convert.ToSingle(Get(key)); }
	public bool GetBoolean(string key) { return Convert.ToBoolean(Get(key)); }
	public string GetString(string key) { return Get(key) == null ? null : Convert.ToString(Get(key)); }

	public JSONObject GetJSONObject(string key)
	{
		IDictionary<string, object> data = Get(key) as IDictionary<string, object>;
		return data == null ? null : new JSONObject(data);
	}

	public JSONObject[] GetJSONArray(string key)
	{
		return GetArray(key, item => new JSONObject(item as IDictionary<string, object> ?? new Dictionary<string, object>()));
	}

	public int[] GetIntArray(string key) { return GetArray(key, item => Convert.ToInt32(item)); }
	public long[] GetLongArray(string key) { return GetArray(key, item => Convert.ToInt64(item)); }
	public bool[] GetBooleanArray(string key) { return GetArray(key, item => Convert.ToBoolean(item)); }
	public double[] GetDoubleArray(string key) { return GetArray(key, item => Convert.ToDouble(item)); }

	private T[] GetArray<T>(string key, Func<object, T> convert)
	{
		object[] items = Get(key) as object[];
		return items == null ? null : Array.ConvertAll(items, item => convert(item));
	}
}
