// Stands in for MiniJSON (the jsonDecode/jsonEncode version bundled with Prime31 plug-ins) and the Facebook.MiniJSON namespace; System.Text.Json does the parsing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class MiniJSON
{
	static bool lastDecode = true;

	/// <summary>
	/// Objects become Dictionary&lt;string, object&gt;, arrays ArrayList, numbers double; null when the text is not JSON.
	/// </summary>
	public static object jsonDecode(string json)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				lastDecode = true;
				return FromElement(doc.RootElement);
			}
		}
		catch (Exception)
		{
			lastDecode = false;
			return null;
		}
	}

	public static string jsonEncode(object json)
	{
		MemoryStream stream = new MemoryStream();
		using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
		{
			Write(writer, json);
		}
		return Encoding.UTF8.GetString(stream.ToArray());
	}

	public static bool lastDecodeSuccessful()
	{
		return lastDecode;
	}

	static object FromElement(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Dictionary<string, object> obj = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject())
					obj[p.Name] = FromElement(p.Value);
				return obj;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(FromElement(item));
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}

	static void Write(Utf8JsonWriter writer, object value)
	{
		if (value == null)
			writer.WriteNullValue();
		else if (value is string)
			writer.WriteStringValue((string)value);
		else if (value is bool)
			writer.WriteBooleanValue((bool)value);
		else if (value is IDictionary)
		{
			writer.WriteStartObject();
			foreach (DictionaryEntry entry in (IDictionary)value)
			{
				writer.WritePropertyName(entry.Key.ToString());
				Write(writer, entry.Value);
			}
			writer.WriteEndObject();
		}
		else if (value is IList)
		{
			writer.WriteStartArray();
			foreach (object item in (IList)value)
				Write(writer, item);
			writer.WriteEndArray();
		}
		else if (value is float)
			writer.WriteNumberValue((float)value);
		else
			writer.WriteNumberValue(Convert.ToDouble(value));
	}
}

namespace Facebook.MiniJSON
{
	/// <summary>
	/// Empty in this stub, unlike the Facebook SDK's Json class, which has Serialize and
	/// Deserialize methods.
	/// </summary>
	internal static class Json
	{
	}
}
