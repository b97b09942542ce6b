// Stand-in for MiniJSON (the JSON reader/writer plug-in): decodes to Hashtable/ArrayList/string/double/bool/null and encodes them back, through System.Text.Json.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Json;

public class MiniJSON
{
    /// <summary>
    /// Parses a JSON string: objects become Hashtable, arrays ArrayList, numbers double,
    /// strings string, true/false bool, null null. Returns null if the string is not valid JSON.
    /// </summary>
    public static object jsonDecode(string json)
    {
        if (string.IsNullOrEmpty(json))
            return null;
        json = json.TrimStart('\uFEFF');
        try
        {
            // JsonDocument.Parse keeps its default limit of 64 nesting levels, so deeper input
            // throws and ends as null here, while MiniJSON's own recursive parser has no such
            // fixed depth limit.
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return ToValue(doc.RootElement);
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    /// <summary>
    /// Turns a Hashtable/IDictionary, IList, string, number, bool or null into a JSON string.
    /// Returns null if it holds a value of another kind.
    /// </summary>
    public static string jsonEncode(object json)
    {
        try
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
                {
                    if (!WriteValue(writer, json))
                        return null;
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
        catch (ArgumentException)
        {
            // NaN/Infinity or an invalid string
            return null;
        }
        catch (InvalidOperationException)
        {
            return null;
        }
    }

    static object ToValue(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable table = new Hashtable();
                foreach (JsonProperty property in element.EnumerateObject())
                    table[property.Name] = ToValue(property.Value);
                return table;
            case JsonValueKind.Array:
                ArrayList list = new ArrayList();
                foreach (JsonElement item in element.EnumerateArray())
                    list.Add(ToValue(item));
                return list;
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
                return element.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }

    static bool WriteValue(Utf8JsonWriter writer, object value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
            return true;
        }
        if (value is string s)
        {
            writer.WriteStringValue(s);
            return true;
        }
        if (value is char c)
        {
            writer.WriteStringValue(c.ToString());
            return true;
        }
        if (value is bool b)
        {
            writer.WriteBooleanValue(b);
            return true;
        }
        if (value is IDictionary dictionary)
        {
            writer.WriteStartObject();
            foreach (DictionaryEntry entry in dictionary)
            {
                writer.WritePropertyName(entry.Key.ToString());
                if (!WriteValue(writer, entry.Value))
                    return false;
            }
            writer.WriteEndObject();
            return true;
        }
        if (value is IList list)
        {
            writer.WriteStartArray();
            foreach (object item in list)
            {
                if (!WriteValue(writer, item))
                    return false;
            }
            writer.WriteEndArray();
            return true;
        }
        switch (value)
        {
            case sbyte or byte or short or ushort or int or uint or long:
                writer.WriteNumberValue(Convert.ToInt64(value));
                return true;
            case ulong ul:
                writer.WriteNumberValue(ul);
                return true;
            case float f:
                writer.WriteNumberValue(f);
                return true;
            case double d:
                writer.WriteNumberValue(d);
                return true;
            case decimal m:
                writer.WriteNumberValue(m);
                return true;
        }
        return false;
    }
}
