/*
 * Tests individual validation attributes through the contract types that carry them. These cover
 * content keys, locales, key formats, content-source keys, external-source keys with a "graph:"
 * prefix, and the greater-than-or-equal comparison between paired fields. Each case lists every
 * expected error, so an empty list means the JSON must validate.
 */
using Dalnonix.Cms.Contracts.V1.Content;

namespace Dalnonix.Cms.Contracts.Tests;

public class ValidationAttributeTests
{
    /// <summary>
    /// Thirty-two hex digits are accepted in either case and an empty container passes. The
    /// hyphenated GUID form is refused.
    /// </summary>
    [Theory]
    [InlineData("""{"key":"aa3804b8987445a98a890841c844d150","container":"","owner":"AA3804B8987445A98A890841C844D150"}""")]
    [InlineData("""{"key":"aa3804b8-9874-45a9-8a89-0841c844d150","owner":"00000000000000000000000000000000"}""",
        "Key: The Key field must be a content key in UUID (32-bit HEX) format.",
        "Owner: The Owner field must be a content key in UUID (32-bit HEX) format.")]
    public void Content_key_attribute(string json, params string[] errors)
    {
        Assert.Equal(errors, Contract.Errors<ContentNode>(json));
    }

    /// <summary>
    /// An empty locale and a tag with a script subtag such as "zh-Hans-CN" pass, while a single
    /// letter is refused.
    /// </summary>
    [Theory]
    [InlineData("""{"displayName":"A","locale":""}""")]
    [InlineData("""{"displayName":"A","locale":"zh-Hans-CN"}""")]
    [InlineData("""{"displayName":"A","locale":"e"}""", "Locale: The provided locale 'e' is invalid. Locale must be a valid IETF BCP-47 language tag.")]
    public void Locale_attribute(string json, params string[] errors)
    {
        Assert.Equal(errors, Contract.Errors<ContentVersion>(json));
    }

    /// <summary>
    /// A null key format passes, but an empty string and "undefined" are both refused as
    /// unsupported values.
    /// </summary>
    [Theory]
    [InlineData("""{"keyFormat":null}""")]
    [InlineData("""{"keyFormat":"digitsWithHyphens"}""")]
    [InlineData("""{"keyFormat":"undefined"}""", "KeyFormat: The KeyFormat field does not support the value 'undefined'.")]
    [InlineData("""{"keyFormat":""}""", "KeyFormat: The KeyFormat field does not support the value ''.")]
    public void Key_format_attribute(string json, params string[] errors)
    {
        Assert.Equal(errors, Contract.Errors<PropertyMappings>(json));
    }

    /// <summary>
    /// An empty key passes, while "p" fails the two-character minimum and "9products" fails the
    /// first-character rule.
    /// </summary>
    [Theory]
    [InlineData("products")]
    [InlineData("")]
    [InlineData("9products", "Key: The key field must start with a non-numerical character and only contain alphanumerical characters or underscore.")]
    [InlineData("p", "Key: The key field must be a string with a minimum length of 2 characters.")]
    public void Content_source_key_attribute(string key, params string[] errors)
    {
        Assert.Equal(errors, Contract.Errors<ContentSource>($$"""{"key":"{{key}}","displayName":"P","type":"t","sourceKey":"s","sourceType":"st","baseType":"_page"}"""));
    }

    /// <summary>
    /// The length rule applies to the part after "graph:", so "graph:P" and "graph:" fail with the
    /// length message. A name after the prefix that starts with a digit fails the character rule
    /// instead.
    /// </summary>
    [Theory]
    [InlineData("graph:Product")]
    [InlineData("Product", "From: The from field must start with 'graph:'.")]
    [InlineData("graph:9Product", "From: The from field must start with a non-numerical character and only contain alphanumerical characters or underscore.")]
    [InlineData("graph:P", "From: The from field must be a string with a minimum length of 2 characters.")]
    [InlineData("graph:", "From: The from field must be a string with a minimum length of 2 characters.")]
    public void External_source_resource_key_attribute(string from, params string[] errors)
    {
        Assert.Equal(errors, Contract.Errors<ContentTypeBinding>($$"""{"key":"b1","from":"{{from}}","to":"article"}"""));
    }

    /// <summary>
    /// Equal minItems and maxItems pass. Float values compare as numbers, so 4.5 below 5 fails
    /// while 5.5 passes, and dateTime values compare as times. Under "json", the values "high" and
    /// 3 produce no error.
    /// </summary>
    [Theory]
    [InlineData("""{"type":"integer","minItems":2,"maxItems":2,"minLength":1}""")]
    [InlineData("""{"type":"integer","minItems":3,"maxItems":1}""", "MaxItems: The MaxItems field must be greater than or equal to the MinItems field.")]
    [InlineData("""{"type":"float","minimum":5,"maximum":4.5}""", "Maximum: The Maximum field must be greater than or equal to the Minimum field.")]
    [InlineData("""{"type":"float","minimum":5,"maximum":5.5}""")]
    [InlineData("""{"type":"dateTime","minimum":"2024-02-01T00:00:00Z","maximum":"2024-01-01T00:00:00Z"}""", "Maximum: The Maximum field must be greater than or equal to the Minimum field.")]
    [InlineData("""{"type":"json","minimum":"high","maximum":3}""")]
    public void Greater_than_or_equal_attribute_on_properties(string json, params string[] errors)
    {
        Assert.Equal(errors, Contract.Errors<ContentTypeProperty>(json));
    }

    /// <summary>
    /// Offsets are taken into account: 11:00+01:00 is 10:00 UTC, equal to published, so it passes.
    /// 10:30+01:00 is 09:30 UTC, earlier than published, so it fails with the attribute's own
    /// message.
    /// </summary>
    [Theory]
    [InlineData("2024-01-01T10:00:00+00:00", "2024-01-01T11:00:00+01:00")]
    [InlineData("2024-01-01T10:00:00+00:00", "2024-01-01T10:30:00+01:00", "Expired: The expired timestamp cannot pre-date the published timestamp.")]
    public void Greater_than_or_equal_attribute_with_its_own_message(string published, string expired, params string[] errors)
    {
        Assert.Equal(errors, Contract.Errors<ContentVersion>($$"""{"displayName":"A","published":"{{published}}","expired":"{{expired}}"}"""));
    }
}
