/*
 * Writes or deletes a PlayerPrefs entry for key according to valueType, reading only the value
 * field that matches the chosen type.
 */
using UnityEngine;

public class ActionSetPlayerPrefs : IAction
{
	public enum ValueType {floatValue, intValue, stringValue, boolValue, deleteKey, deleteAll};
	public string key;
	public ValueType valueType;
	public float floatValue;
	public int intValue;
	public string stringValue;
	public bool boolValue;

	public override void Do()
	{
		switch(valueType)
		{
			case ValueType.floatValue:
			PlayerPrefs.SetFloat(key, floatValue);
			break;

			case ValueType.intValue:
			PlayerPrefs.SetInt(key, intValue);
			break;

			case ValueType.stringValue:
			PlayerPrefs.SetString(key, stringValue);
			break;

			// Booleans are stored as ints, 1 for true and 0 for false, so readers must use GetInt.
			case ValueType.boolValue:
			if (boolValue == true)
			{
				PlayerPrefs.SetInt(key, 1);
			}
			else
			{
				PlayerPrefs.SetInt(key, 0);
			}
			break;

			case ValueType.deleteKey:
			PlayerPrefs.DeleteKey(key);
			break;

			// This clears every stored key, not just key.
			case ValueType.deleteAll:
			PlayerPrefs.DeleteAll();
			break;
		}
	}
}
