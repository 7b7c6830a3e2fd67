/*
 * Reads and writes a PropertyMatchedValue as a plain JSON value. A number that fits an int is read
 * as int and any other number as double; a string that reads as a date and time becomes a
 * DateTimeOffset and any other string stays a string; null gives the default value. Writing goes
 * by the held type, so each kind comes back as the JSON token it was read from.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content.Json;

/// <summary>
/// Converts a <see cref="PropertyMatchedValue"/> to and from a JSON number, string or null.
/// </summary>
internal class PropertyMatchedValueJsonConverter : JsonConverter<PropertyMatchedValue>
{
    /// <inheritdoc />
    public override PropertyMatchedValue Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        switch (reader.TokenType)
        {
            case JsonTokenType.Number:
                return reader.TryGetInt32(out var integer) ? (PropertyMatchedValue)integer : reader.GetDouble();
            case JsonTokenType.String:
                return reader.TryGetDateTimeOffset(out var dateTime) ? (PropertyMatchedValue)dateTime : reader.GetString()!;
            case JsonTokenType.Null:
                return default;
            default:
                throw new JsonException($"The JSON token '{reader.TokenType}' cannot be read as a property value.");
        }
    }

    /// <inheritdoc />
    public override void Write(Utf8JsonWriter writer, PropertyMatchedValue value, JsonSerializerOptions options)
    {
        var type = value.ValueType;
        if (type == typeof(int))
        {
            writer.WriteNumberValue((int)value);
        }
        else if (type == typeof(double))
        {
            writer.WriteNumberValue((double)value);
        }
        else if (type == typeof(DateTimeOffset))
        {
            writer.WriteStringValue((DateTimeOffset)value);
        }
        else if (type == typeof(string))
        {
            writer.WriteStringValue((string)value);
        }
        else
        {
            writer.WriteNullValue();
        }
    }
}
