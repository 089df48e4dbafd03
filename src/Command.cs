/*
 * Holds one name and value pair produced by GameHelper.CommandParser and converts the value text
 * on demand, giving false or zero when it does not parse.
 */
using UnityEngine;

public struct Command {
	public string command;
	public string value;

	public Command(string command, string value) {
		this.command = command;
		this.value = value;
	}

	public bool GetValueBool() {
		return GameHelper.ToBool(value);
	}

	public int GetValueInt32() {
		return GameHelper.ToInt(value);
	}

	public float GetValueSingle() {
		return GameHelper.ToFloat(value);
	}
}
