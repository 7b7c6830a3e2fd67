/*
 * Runs locales, property groups, property formats, changesets, changeset items, blueprints and
 * manifests through read, validate and write, then checks each type's refusal messages. The write
 * asserts fix member order, the empty-string defaults of audit fields such as createdBy, and the
 * canonical casing of enum values. The rules theory compares the full error list, so both the
 * message text and the member it is reported on are fixed.
 */
using Dalnonix.Cms.Contracts.V1.Content;

namespace Dalnonix.Cms.Contracts.Tests;

public class ResourceTests
{
    [Fact]
    public void Locales_groups_formats_changesets_blueprints_and_manifests_are_read_validated_and_written()
    {
        var manifest = Contract.Read<Manifest>("""
            {"locales":[{"key":"sv-SE","displayName":"Swedish","routeSegment":"sv","isEnabled":true}],
             "propertyGroups":[{"key":"seo","displayName":"SEO","sortOrder":2}],
             "contentTypes":[{"key":"article","displayName":"Article","baseType":"_page"}],
             "displayTemplates":[{"key":"wide","displayName":"Wide","nodeType":"section"}],
             "lastModified":"2024-01-01T00:00:00+00:00"}
            """);
        Assert.Empty(Contract.Validate(manifest));
        // Validator does not descend into list items, so each nested locale, group, content type
        // and template is validated on its own.
        Assert.Empty(manifest.Locales!.Concat<object>(manifest.PropertyGroups!).Concat(manifest.ContentTypes!).Concat(manifest.DisplayTemplates!).SelectMany(Contract.Validate));
        // sortOrder defaults to 0, and members are written in a fixed order that differs from the
        // input.
        Assert.Equal("""{"key":"sv-SE","displayName":"Swedish","isEnabled":true,"routeSegment":"sv","sortOrder":0,"createdBy":"","lastModifiedBy":""}""", Contract.Write(manifest.Locales!.Single()));
        Assert.EndsWith("\"lastModified\":\"2024-01-01T00:00:00+00:00\"}", Contract.Write(manifest));

        // The upper-case "FLOAT" is read and written back as "float".
        var format = Contract.Read<PropertyFormat>("""{"key":"money","dataType":"FLOAT","displayName":"Money"}""");
        Assert.Empty(Contract.Validate(format));
        Assert.Equal("""{"key":"money","dataType":"float","displayName":"Money","createdBy":"","lastModifiedBy":""}""", Contract.Write(format));
        // A format built with an array data type and a string item type keeps its ItemType through
        // a write and a read.
        Assert.Equal(PropertyDataType.String, Contract.Read<PropertyFormat>(Contract.Write(new PropertyFormat("tags", PropertyDataType.Array, PropertyDataType.String))).ItemType);

        var changeset = Contract.Read<Changeset>("""{"key":"release-1","displayName":"Release 1"}""");
        Assert.Empty(Contract.Validate(changeset));
        // source is written as an empty string when the input has none.
        Assert.Equal("""{"key":"release-1","source":"","displayName":"Release 1","createdBy":"","lastModifiedBy":""}""", Contract.Write(changeset));

        var item = Contract.Read<ChangesetItem>("""{"content":"aa3804b8987445a98a890841c844d150","version":"3","locale":"en"}""");
        Assert.Empty(Contract.Validate(item));
        // category defaults to an empty string.
        Assert.Equal("""{"content":"aa3804b8987445a98a890841c844d150","version":"3","locale":"en","category":""}""", Contract.Write(item));

        var blueprint = Contract.Read<Blueprint>("""
            {"key":"aa3804b8987445a98a890841c844d150","displayName":"Hero page","contentType":"article",
             "content":{"properties":{"title":{"value":"Hello"}},"composition":{"nodeType":"experience"}}}
            """);
        Assert.Empty(Contract.Validate(blueprint));
        Assert.Equal("experience", blueprint.Content.Composition!.NodeType);
        // Inside content, composition is written before properties, with its id and displayName as
        // empty strings ahead of nodeType.
        Assert.Contains("\"content\":{\"composition\":{\"id\":\"\",\"displayName\":\"\",\"nodeType\":\"experience\"", Contract.Write(blueprint));
    }

    /// <summary>
    /// "en_US" fails because of the underscore. "-release" fails on its first character, although
    /// "release-1" above passes. The last blueprint case gives two errors in member order, and its
    /// missing key gives none.
    /// </summary>
    [Theory]
    [InlineData(typeof(Locale), """{"key":"en_US","displayName":"English","routeSegment":"en"}""", "Key: The provided locale 'en_US' is invalid. Locale must be a valid IETF BCP-47 language tag.")]
    [InlineData(typeof(Locale), """{"key":"en","displayName":"English","routeSegment":""}""", "RouteSegment: The 'routeSegment' field is required.")]
    [InlineData(typeof(PropertyGroup), """{"key":"","displayName":"SEO"}""", "Key: The 'key' field is required.")]
    [InlineData(typeof(PropertyFormat), """{"key":"9money","dataType":"float"}""", "Key: The key field must start with a non-numerical character and only contain alphanumerical characters or underscore.")]
    [InlineData(typeof(Changeset), """{"key":"-release","displayName":"R"}""", "Key: The key field must start with an alphanumerical character and only contain alphanumerical characters, hyphen or underscore.")]
    [InlineData(typeof(ChangesetItem), """{"content":"c","version":""}""", "Version: The 'version' field is required.")]
    [InlineData(typeof(Blueprint), """{"key":"bp","displayName":"B","contentType":"article"}""", "Key: The Key field must be a content key in UUID (32-bit HEX) format.")]
    [InlineData(typeof(Blueprint), """{"displayName":"B","contentType":"","content":null}""", "ContentType: The 'contentType' field is required.", "Content: The 'content' field is required.")]
    public void Resource_rules_refuse_bad_values(Type type, string json, params string[] errors)
    {
        // The non-generic Deserialize overload reads each case as its runtime type, so one theory
        // covers several contract types.
        Assert.Equal(errors, Contract.Validate(System.Text.Json.JsonSerializer.Deserialize(json, type, Contract.Options)!));
    }
}
