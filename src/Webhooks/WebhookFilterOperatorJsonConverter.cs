/*
 * Reads and writes WebhookFilterOperator as a JSON string, mapping JSON null to the default value
 * and back.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Webhooks;

internal class WebhookFilterOperatorJsonConverter : JsonConverter<WebhookFilterOperator>
{
    public override WebhookFilterOperator Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var value = reader.GetString();
        return value is null ? default : (WebhookFilterOperator)value;
    }

    public override void Write(Utf8JsonWriter writer, WebhookFilterOperator value, JsonSerializerOptions options)
    {
        if (value == default)
        {
            writer.WriteNullValue();
            return;
        }

        var strValue = value.ToString();
        // The naming policy also reshapes the value: with camelCase, StringIn is written as
        // "stringIn", and Read still maps that to StringIn because the lookup ignores case.
        var convertedName = options.PropertyNamingPolicy?.ConvertName(strValue) ?? strValue;
        writer.WriteStringValue(convertedName);
    }
}
