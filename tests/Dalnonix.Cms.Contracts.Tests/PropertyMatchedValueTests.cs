/*
 * Tests the value type used for a property's minimum, maximum and enumeration values. JSON
 * numbers, strings and dates are read into typed values and written back unchanged. A JSON null
 * reads as the default and is written as null, and booleans or arrays are refused.
 */
using System.Text.Json;
using Dalnonix.Cms.Contracts.V1.Content;

namespace Dalnonix.Cms.Contracts.Tests;

public class PropertyMatchedValueTests
{
    [Theory]
    [InlineData("integer", "3", typeof(int))]
    [InlineData("float", "2.5", typeof(double))]
    [InlineData("float", "3000000000", typeof(double))]
    [InlineData("dateTime", "\"2024-01-02T03:04:05+02:00\"", typeof(DateTimeOffset))]
    [InlineData("string", "\"abc\"", typeof(string))]
    public void Each_kind_of_value_goes_through_json_and_back(string dataType, string value, Type valueType)
    {
        // The declared "type" decides the CLR type of each value: "integer" gives int, while
        // "float" gives double even when the number is whole.
        var property = Contract.Read<ContentTypeProperty>($$"""
            {"type":"{{dataType}}","minimum":{{value}},"maximum":{{value}},"enum":[{"value":{{value}},"displayName":"A"}]}
            """);

        Assert.Equal(valueType, property.Minimum!.Value.ValueType);
        Assert.Equal(valueType, property.Enum[0].Value.ValueType);
        var json = Contract.Write(property);
        // Each value must round-trip as the same text, so "2.5" and the date with its +02:00
        // offset come back exactly as they were given.
        Assert.Contains($"\"minimum\":{value},\"maximum\":{value},\"enum\":[{{\"value\":{value},\"displayName\":\"A\"}}]", json);
    }

    [Fact]
    public void Null_reads_as_the_default_value_and_is_written_as_null()
    {
        var value = Contract.Read<EnumerationValue>("""{"value":null,"displayName":"None"}""");

        Assert.Equal(default, value.Value);
        Assert.Equal("""{"value":null,"displayName":"None"}""", Contract.Write(value));
    }

    [Theory]
    [InlineData("""{"value":true,"displayName":"A"}""")]
    [InlineData("""{"value":[1],"displayName":"A"}""")]
    public void Other_json_tokens_are_refused(string json)
    {
        // Reading refuses a boolean or an array as a value by throwing JsonException, rather than
        // by producing a validation error.
        Assert.Throws<JsonException>(() => Contract.Read<EnumerationValue>(json));
    }
}
