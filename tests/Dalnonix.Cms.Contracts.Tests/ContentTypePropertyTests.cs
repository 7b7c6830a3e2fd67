/*
 * Checks content type properties and array items. Ranges, lengths, patterns and enum lists must
 * read, validate and write back. Each case lists every expected error in order. Nested failures
 * are named by path, such as "enum[1].value" or "items.enum[0].value".
 */
using Dalnonix.Cms.Contracts.V1.Content;

namespace Dalnonix.Cms.Contracts.Tests;

public class ContentTypePropertyTests
{
    [Fact]
    public void Property_with_range_and_enum_is_read_validated_and_written()
    {
        var property = Contract.Read<ContentTypeProperty>("""
            {"type":"integer","minimum":1,"maximum":10,"minLength":0,"maxLength":5,
             "enum":[{"value":1,"displayName":"One"},{"value":2,"displayName":"Two"}]}
            """);

        Assert.Empty(Contract.Validate(property));
        Assert.Equal(1, (int)property.Minimum!.Value);
        // Enum values take their CLR type from the property type, so the JSON number 2 on an
        // integer property becomes an int.
        Assert.Equal(typeof(int), property.Enum[1].Value.ValueType);

        var json = Contract.Write(property);
        Assert.StartsWith("{\"type\":\"integer\"", json);
        Assert.Contains("\"minimum\":1,\"maximum\":10,\"enum\":[{\"value\":1,\"displayName\":\"One\"},{\"value\":2,\"displayName\":\"Two\"}]", json);
    }

    [Theory]
    [InlineData("""{"type":"integer","minLength":-1}""", "MinLength: The MinLength field must be an integer greater than, or equal to 0.")]
    [InlineData("""{"type":"integer","minimum":1.5}""", "Minimum: The provided Minimum value '1.5' does not match the data type of the content type property.")]
    [InlineData("""{"type":"float","minimum":1,"maximum":2.5}""")]
    [InlineData("""{"type":"string","pattern":"^[a-z]+$"}""")]
    [InlineData("""{"type":"integer","enum":[{"value":"one","displayName":"One"},{"value":2,"displayName":"Two"}]}""", "enum[0].value: The value 'one' in 'enum[0]' is not valid for type 'integer'.")]
    [InlineData("""{"type":"string","enum":[{"value":"","displayName":"None"}]}""", "enum[0].value: The value '' in 'enum[0]' is not valid for type 'string'.")]
    [InlineData("""{"type":"float","enum":[{"value":1,"displayName":"One"},{"value":1.5,"displayName":"One"}]}""", "enum[1].displayName: The enum field cannot contain duplicate display names.")]
    [InlineData("""{"type":"dateTime","enum":[{"value":"2024-01-01T00:00:00Z","displayName":"A"},{"value":"2024-01-01T00:00:00Z","displayName":"B"}]}""", "enum[1].value: The enum field cannot contain duplicate values.")]
    [InlineData("""{"type":"boolean","enum":[{"value":"true","displayName":"Yes"}]}""", "enum[0].value: The value 'true' in 'enum[0]' is not valid for type 'boolean'.")]
    [InlineData("""{"type":"array","items":{"type":"integer","enum":[{"value":"x","displayName":"X"}]}}""", "items.enum[0].value: The value 'x' in 'items.enum[0]' is not valid for type 'integer'.")]
    [InlineData("""{"type":"component","isRequired":true,"isLocalized":true}""",
        "ContentType: The content type key is required on properties of type 'component'.",
        "IsRequired: The 'isRequired' field cannot be set on properties of type 'component'. Set individual fields on the component type as required instead.",
        "IsLocalized: The 'isLocalized' field cannot be set on properties of type 'component'. Set individual fields on the component type as localized instead.")]
    [InlineData("""{"type":"component","contentType":"hero"}""")]
    public void Property_rules(string json, params string[] errors)
    {
        Assert.Equal(errors, Contract.Errors<ContentTypeProperty>(json));
    }

    [Fact]
    public void Property_pattern_must_be_an_ecmascript_regex()
    {
        var error = Assert.Single(Contract.Errors<ContentTypeProperty>("""{"type":"string","pattern":"(ab"}"""));

        // Only the start of the message is pinned, because the rest of the text comes from the
        // pattern check on the unbalanced "(ab".
        Assert.StartsWith("Pattern: Invalid pattern '(ab'", error);
    }

    /// <summary>
    /// The ArrayItem cases: the message shows 'array' for the input "ARRAY", so the text matched a
    /// defined type that items refuse. Component items need a contentType and use "array items"
    /// wording. "low" does not match the integer type.
    /// </summary>
    [Theory]
    [InlineData("""{"type":"integer","minimum":1,"maximum":5}""")]
    [InlineData("""{"type":"ARRAY"}""", "Type: The Type field does not support the value 'array'.")]
    [InlineData("""{"type":"component"}""", "ContentType: The content type key is required on array items of type 'component'.")]
    [InlineData("""{"type":"integer","minimum":"low"}""", "Minimum: The provided Minimum value 'low' does not match the data type of the content type property.")]
    public void Array_item_rules(string json, params string[] errors)
    {
        Assert.Equal(errors, Contract.Errors<ArrayItem>(json));
    }
}
