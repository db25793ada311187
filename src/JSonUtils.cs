using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using SimpleJSON;

/// <summary>
/// Reads and writes objects as JSON by their field names. An object also keeps the JSON entries it
/// has no field for (read by Deserialize or written by SetValue); they win over its fields when read.
/// </summary>
public static class JSonUtils
{
	private static ConditionalWeakTable<object, JSONObject> _entries = new ConditionalWeakTable<object, JSONObject>();

	private static FieldInfo Field(Type type, string key)
	{
		BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		for (; type != null; type = type.BaseType)
		{
			FieldInfo field = type.GetField(key, flags) ?? type.GetField("_" + key, flags);
			if (field != null)
			{
				return field;
			}
		}
		return null;
	}

	/// <summary>
	/// Sets the field named key (or _key); a null value (a missing entry) keeps the field as it is.
	/// </summary>
	public static void Set(object target, string key, object value)
	{
		FieldInfo field = Field(target.GetType(), key);
		if (value != null)
		{
			field.SetValue(target, value is JSONNode ? FromNode((JSONNode)value, field.FieldType) : value);
		}
	}

	public static void SetValue(object target, string key, string value)
	{
		_entries.GetOrCreateValue(target)[key] = new JSONData(value);
	}

	public static JSONNode GetValue(object target, string key)
	{
		return ToNode(target)[key] ?? new JSONData(string.Empty);
	}

	public static string ToJSON(this object target, int indent)
	{
		return ToNode(target).ToString(indent);
	}

	public static T Deserialize<T>(this JSONNode json)
	{
		return (T)FromNode(json, typeof(T));
	}

	private static JSONNode ToNode(object value)
	{
		if (value is Enum)
		{
			return new JSONData(value.ToString());
		}
		if (value is int)
		{
			return new JSONData((int)value);
		}
		if (value is float)
		{
			return new JSONData((float)value);
		}
		JSONObject json = new JSONObject();
		foreach (FieldInfo field in value.GetType().GetFields())
		{
			json.Add(field.Name, ToNode(field.GetValue(value)));
		}
		JSONObject entries;
		if (_entries.TryGetValue(value, out entries))
		{
			foreach (string key in entries.Keys)
			{
				json.Add(key, entries[key]);
			}
		}
		return json;
	}

	private static object FromNode(JSONNode node, Type type)
	{
		if (type == typeof(int))
		{
			return node.AsInt;
		}
		if (type == typeof(float))
		{
			return node.AsFloat;
		}
		if (type == typeof(string))
		{
			return node.Value;
		}
		if (type.IsEnum)
		{
			return Enum.Parse(type, node.Value, true);
		}
		if (type.IsArray)
		{
			Array array = Array.CreateInstance(type.GetElementType(), node.Count);
			for (int i = 0; i < node.Count; i++)
			{
				array.SetValue(FromNode(node[i], type.GetElementType()), i);
			}
			return array;
		}
		object target = Activator.CreateInstance(type);
		JSONObject json = node.AsObject;
		foreach (string key in json.Keys)
		{
			FieldInfo field = Field(type, key);
			if (field != null)
			{
				field.SetValue(target, FromNode(json[key], field.FieldType));
			}
			else
			{
				_entries.GetOrCreateValue(target)[key] = json[key];
			}
		}
		return target;
	}
}
