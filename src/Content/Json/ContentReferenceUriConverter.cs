/*
 * Reads and writes a ContentReference as its cms:// string. An empty string reads as Empty, and
 * text that TryParse refuses throws a JsonException that quotes the text.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content.Json;

/// <summary>
/// Converts a <see cref="ContentReference"/> to and from a JSON string in the <c>cms://content</c> format.
/// </summary>
internal class ContentReferenceUriConverter : JsonConverter<ContentReference>
{
    /// <inheritdoc />
    public override ContentReference Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var value = reader.GetString()!;
        if (!ContentReference.TryParse(value, out var reference))
        {
            throw new JsonException($"The provided string '{value}' does not represent a valid content reference.");
        }

        return reference;
    }

    /// <summary>
    /// Writes ToString, which gives an empty string for Empty.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, ContentReference value, JsonSerializerOptions options)
    {
        writer.WriteStringValue(value.ToString());
    }
}
