/*
 * Holds one JSONObject set through SetJsonData and lets subclasses read its fields by key, each
 * getter passing straight to the matching JSONObject method. Parse is a separate hook for
 * subclasses to override, and the base version stores nothing.
 */
using System.Text;
using UnityEngine;

public class JSONData
{
	protected JSONObject jsonData;

	public JSONData ()
	{
	
	}

	/// <summary>
	/// Keeps the reference as given, and every later getter reads from it.
	/// </summary>
	public void SetJsonData(JSONObject data)
	{
		jsonData = data;
	}


	#region GetData

	/// <summary>
	/// The scalar getters use jsonData without a null check, so SetJsonData must be called before
	/// any of them.
	/// </summary>
	protected string _getStringData(string key)
	{
		return jsonData.GetString(key);
	}

	protected int _getIntegerData(string key)
	{
		return jsonData.GetInt(key);
	}

	protected bool _getBoolData(string key)
	{
		return jsonData.GetBoolean(key);
	}

	protected long _getLongData(string key)
	{
		return jsonData.GetLong(key);
	}

	protected float _getFloatData(string key)
	{
		return jsonData.GetFloat(key);
	}

	protected short _getShortData(string key){
		return jsonData.GetShort (key);
	}

	protected JSONObject _getObjectData(string key)
	{
		return jsonData.GetJSONObject(key);
	}

	/// <summary>
	/// The array getters instead return null while no data has been set.
	/// </summary>
	protected JSONObject[] _getObjectArrayData(string key)
	{
		if (jsonData == null) {
			return null;
		} else {
			return jsonData.GetJSONArray(key);
		}
	}

	protected int[] _getIntArrayData(string key)
	{
		if (jsonData == null) {
			return null;
		} else {
			return jsonData.GetIntArray(key);
		}
	}

	protected long[] _getLongArrayData(string key)
	{
		if (jsonData == null) {
			return null;
		} else {
			return jsonData.GetLongArray(key);
		}
	}

	protected bool[] _getBooleanArrayData(string key)
	{
		if (jsonData == null) {
			return null;
		} else {
			return jsonData.GetBooleanArray(key);
		}
	}

	protected double[] _getDoubleArrayData(string key)
	{
		if (jsonData == null) {
			return null;
		} else {
			return jsonData.GetDoubleArray(key);
		}
	}

	#endregion GetData

	/// <summary>
	/// Ignores reader, leaves jsonData unchanged and reports success.
	/// </summary>
	public virtual bool Parse(JSONObject reader)
	{
		return true;
	}
}
