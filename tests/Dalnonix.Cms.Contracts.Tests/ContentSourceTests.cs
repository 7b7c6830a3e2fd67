/*
 * Checks content sources, content type bindings and their property mappings. Valid objects must
 * read, validate and write back. Empty or badly formed fields must give one error each, in
 * property order. Each dot-separated part of a mapping path must be checked like a key.
 */
using Dalnonix.Cms.Contracts.V1.Content;

namespace Dalnonix.Cms.Contracts.Tests;

public class ContentSourceTests
{
    [Fact]
    public void Source_and_binding_are_read_validated_and_written()
    {
        // The input includes "DIGITS" in uppercase, which must be read into KeyFormat.Digits and
        // written back as "digits", and a baseType of "_component" that starts with an underscore.
        var source = Contract.Read<ContentSource>("""
            {"key":"products","displayName":"Products","type":"product","sourceKey":"catalog","sourceType":"CatalogHandler","baseType":"_component",
             "propertyMappings":{"key":"sku","displayName":"name","keyFormat":"DIGITS"}}
            """);
        Assert.Empty(Contract.Validate(source));
        Assert.Empty(Contract.Validate(source.PropertyMappings));
        Assert.Equal(KeyFormat.Digits, source.PropertyMappings.KeyFormat);
        Assert.Contains("\"propertyMappings\":{\"key\":\"sku\",\"displayName\":\"name\",\"keyFormat\":\"digits\"}", Contract.Write(source));

        var binding = Contract.Read<ContentTypeBinding>("""
            {"key":"productBinding","from":"graph:Product","to":"article","propertyMappings":{"Title":{"from":"product.name"}}}
            """);
        Assert.Empty(Contract.Validate(binding));
        // The mapping is looked up as "title" although the JSON key was "Title", so lookups ignore
        // case. The writer still keeps the "Title" spelling.
        var mapping = binding.PropertyMappings["title"];
        Assert.Empty(Contract.Validate(mapping));
        // A mapping without a binding is written with "binding" as "".
        Assert.Contains("\"propertyMappings\":{\"Title\":{\"from\":\"product.name\",\"binding\":\"\"}}", Contract.Write(binding));
    }

    [Theory]
    [InlineData("""{"key":"products","displayName":"P","type":"","sourceKey":"","sourceType":"9x","baseType":"_page","propertyMappings":{}}""",
        "Type: The 'type' field is required.",
        "SourceKey: The 'sourceKey' field is required.",
        "SourceType: The SourceType field must start with a non-numerical character and only contain alphanumerical characters or underscore.")]
    [InlineData("""{"key":"products","displayName":"P","type":"t","sourceKey":"s","sourceType":"st","baseType":"_page","propertyMappings":null}""", "PropertyMappings: The 'propertyMappings' field is required.")]
    [InlineData("""{"key":"products","displayName":"P","type":"t","sourceKey":"s","sourceType":"st","propertyMappings":{}}""", "BaseType: The BaseType field is required.")]
    public void Source_rules_refuse_bad_values(string json, params string[] errors)
    {
        Assert.Equal(errors, Contract.Errors<ContentSource>(json));
    }

    [Theory]
    [InlineData("""{"key":"b1","from":"graph:Product","to":"_article"}""", "To: The to field must start with a non-numerical character and only contain alphanumerical characters or underscore.")]
    [InlineData("""{"key":"b1","from":"graph:Product","to":"article","propertyMappings":{"hero.9title":{"from":"name"}}}""", ": The part '9title' in property mapping 'hero.9title' is illegal due to The key field must start with a non-numerical character or underscore and only contain alphanumerical characters or underscore.")]
    [InlineData("""{"key":"b1","from":"","to":""}""", "From: The 'from' field is required.", "To: The 'to' field is required.")]
    public void Binding_rules_refuse_bad_values(string json, params string[] errors)
    {
        Assert.Equal(errors, Contract.Errors<ContentTypeBinding>(json));
    }

    [Theory]
    [InlineData("""{"from":"product._name:en"}""")]
    [InlineData("""{"from":"product.a"}""", ": The part 'a' in property mapping 'product.a' is illegal due to The key field must be a string with a minimum length of 2 characters.")]
    public void Property_mapping_path_parts_are_reference_keys(string json, params string[] errors)
    {
        Assert.Equal(errors, Contract.Errors<PropertyMapping>(json));
    }
}
