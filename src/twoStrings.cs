/*
 * Describes one field of a details form: its display label, database field name, initial value,
 * field type, verify index, password mask character and maximum length.
 */
using UnityEngine;

[System.Serializable]
public class twoStrings : System.Object
{
	public string _label; // the label for this field
	public string _field; // the label for the field in the database
	public string _value; // the value for this field when initializing
	
	public eFieldType _fieldType = eFieldType.Normal; // custom field type for this form
	public int _verify = -1; // is there a field to verify this one with?
	public string _passwordChar; // Character to use for passwords fields	
	public int _length = 15; // max length of this field

}
