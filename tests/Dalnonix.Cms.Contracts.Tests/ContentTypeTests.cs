/*
 * Tests that a content type survives the JSON read, DataAnnotations validation and JSON write path
 * that callers use, and that each validation rule gives exactly the expected "member: message"
 * error. The first test checks how input is normalised: upper-case enum strings, the casing of
 * property keys, and null property entries. The theory pairs one JSON input with either no error
 * or a single error.
 */
using Dalnonix.Cms.Contracts.V1.Content;

namespace Dalnonix.Cms.Contracts.Tests;

public class ContentTypeTests
{
    [Fact]
    public void Content_type_is_read_validated_and_written()
    {
        // The upper-case "_PAGE" and "SECTIONENABLED", the property key "Title" and the null
        // "body" entry are what the asserts below check.
        var contentType = Contract.Read<ContentType>("""
            {"key":"article","displayName":"Article","baseType":"_PAGE","mayContainTypes":["*"],"contracts":["seo"],
             "compositionBehaviors":["SECTIONENABLED"],"properties":{"Title":{"type":"string"},"body":null}}
            """);

        Assert.Empty(Contract.Validate(contentType));
        Assert.Equal(ContentBaseType.Page, contentType.BaseType);
        Assert.Equal([CompositionBehavior.SectionEnabled], contentType.CompositionBehaviors);
        // Looking up "title" finds the "Title" entry, so the properties dictionary compares keys
        // without regard to case.
        Assert.Equal(PropertyDataType.String, contentType.Properties["title"].Type);
        // Only "Title" remains as a key, so the null "body" entry is dropped on read and the
        // stored key keeps its JSON spelling.
        Assert.Equal(["Title"], contentType.Properties.Keys);

        var json = Contract.Write(contentType);
        // Enum values are written in their canonical spelling, not as they were read: "_PAGE" goes
        // out as "_page" and "SECTIONENABLED" as "sectionEnabled".
        Assert.Contains("\"baseType\":\"_page\"", json);
        Assert.Contains("\"compositionBehaviors\":[\"sectionEnabled\"]", json);
        Assert.Contains("\"properties\":{\"Title\":{\"type\":\"string\"", json);
        Assert.DoesNotContain("body", json);
    }

    /// <summary>
    /// A contract type without baseType passes only when isContract is true. Media file extensions
    /// are allowed under "_image" but not "_page", and a leading dot is refused. A "*" in
    /// mayContainTypes must stand alone. Contracts treat "seo" and "SEO" as duplicates.
    /// </summary>
    [Theory]
    [InlineData("""{"key":"seo","displayName":"SEO","isContract":true}""", null)]
    [InlineData("""{"key":"seo","displayName":"SEO"}""", "BaseType: The BaseType field is required for non-contract content types.")]
    [InlineData("""{"key":"9x","displayName":"X","baseType":"_page"}""", "Key: The key field must start with a non-numerical character and only contain alphanumerical characters or underscore.")]
    [InlineData("""{"key":"photo","displayName":"Photo","baseType":"_image","mediaFileExtensions":["jpg","png"]}""", null)]
    [InlineData("""{"key":"page","displayName":"Page","baseType":"_page","mediaFileExtensions":["jpg"]}""", "MediaFileExtensions: The content type 'page' has a base type '_page' that does not support assigning media file extensions.")]
    [InlineData("""{"key":"photo","displayName":"Photo","baseType":"_image","mediaFileExtensions":[".jpg"]}""", "MediaFileExtensions: The media file extension '.jpg' contains invalid characters.")]
    [InlineData("""{"key":"page","displayName":"Page","baseType":"_page","mayContainTypes":["*","article"]}""", "MayContainTypes: The mayContainTypes field contains a wildcard entry which cannot be combined with other values.")]
    [InlineData("""{"key":"page","displayName":"Page","baseType":"_page","mayContainTypes":["_page"]}""", null)]
    [InlineData("""{"key":"page","displayName":"Page","baseType":"_page","contracts":["_seo"]}""", "Contracts: The strings contained in the contracts field must start with a non-numerical character and only contain alphanumerical characters or underscore.")]
    [InlineData("""{"key":"page","displayName":"Page","baseType":"_page","contracts":["seo","SEO"]}""", "Contracts: The contracts field cannot contain duplicate values.")]
    [InlineData("""{"key":"page","displayName":"Page","baseType":"_page","compositionBehaviors":["bogus"]}""", "CompositionBehaviors: The CompositionBehaviors field does not support the value 'bogus'.")]
    [InlineData("""{"key":"page","displayName":"Page","baseType":"_page","properties":{"9title":{"type":"string"}}}""", "Properties: The properties object contains an invalid field '9title'. Field names must start with a non-numerical character and only contain alphanumerical characters or underscore.")]
    public void Content_type_rules(string json, string? error)
    {
        // A null error means the input must validate cleanly. Otherwise the list must hold exactly
        // that one error, so an extra error from another rule fails the case.
        Assert.Equal(error is null ? [] : [error], Contract.Errors<ContentType>(json));
    }
}
