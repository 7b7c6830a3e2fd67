/*
 * Reads and writes any string enum as a JSON string, mapping JSON null to the default value and
 * back. Text enters through the enum's explicit conversion, so a defined value of any casing comes
 * back in its defined spelling and unknown text is kept as given.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Services.TypeConversion;

/// <summary>
/// Converts a string enum to and from a JSON string.
/// </summary>
/// <typeparam name="TEnum">The string enum type to convert.</typeparam>
internal class StringEnumJsonConverter<TEnum> : JsonConverter<TEnum>
    where TEnum : struct, IStringEnum<TEnum>
{
    /// <inheritdoc />
    public override TEnum Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var value = reader.GetString();
        return value is null ? default : (TEnum)value;
    }

    /// <inheritdoc />
    public override void Write(Utf8JsonWriter writer, TEnum value, JsonSerializerOptions options)
    {
        if (value == default)
        {
            writer.WriteNullValue();
            return;
        }

        var strValue = value.ToString()!;
        // The naming policy also reshapes the value, as it does for WebhookFilterOperator: with
        // camelCase an unknown "Owner" is written as "owner".
        var convertedName = options.PropertyNamingPolicy?.ConvertName(strValue) ?? strValue;
        writer.WriteStringValue(convertedName);
    }
}
