/*
 * Checks content nodes, new content with an initial version, version rules, media keys, property
 * dictionaries and composition nodes. Well-formed JSON must read, validate and write back with
 * camelCase enum spelling. Each bad field must give its own error.
 */
using Dalnonix.Cms.Contracts.V1.Content;

namespace Dalnonix.Cms.Contracts.Tests;

public class ContentTests
{
    [Fact]
    public void Nodes_new_content_and_versions_are_read_validated_and_written()
    {
        var node = Contract.Read<ContentNode>("""
            {"key":"aa3804b8987445a98a890841c844d150","container":"bb3804b8987445a98a890841c844d150","contentType":"article","primaryLocale":"en","locales":["en","sv"]}
            """);
        Assert.Empty(Contract.Validate(node));
        Assert.Equal(["en", "sv"], node.Locales);

        // The initial version nests a properties map and a composition tree in which an experience
        // holds a section, and the section holds a hero component.
        var content = Contract.Read<NewContent>("""
            {"contentType":"article","initialVersion":{"locale":"sv-SE","displayName":"Hej","status":"INREVIEW","simpleRoute":"news/hej",
             "published":"2024-01-01T10:00:00Z","expired":"2024-02-01T10:00:00Z",
             "properties":{"Title":{"value":"Hej"}},"composition":{"nodeType":"experience","nodes":[{"nodeType":"section","component":{"contentType":"hero","properties":{"Heading":{"value":"Hi"}}}}]}}}
            """);
        Assert.Empty(Contract.Validate(content));
        var version = content.InitialVersion;
        Assert.Empty(Contract.Validate(version));
        // "INREVIEW" is read without regard to case into VersionStatus.InReview through the shared
        // string-enum converter.
        Assert.Equal(VersionStatus.InReview, version.Status);
        Assert.Equal("Hej", version.Properties["Title"].Value?.ToString());
        Assert.Equal("hero", version.Composition.Nodes![0].Component!.ContentType);

        var json = Contract.Write(version);
        Assert.Contains("\"locale\":\"sv-SE\"", json);
        // On write, the converter passes "InReview" through the naming policy, so it comes out as
        // "inReview".
        Assert.Contains("\"status\":\"inReview\"", json);
        Assert.Contains("\"properties\":{\"Title\":{\"value\":\"Hej\"}}", json);
    }

    [Theory]
    [InlineData("""{"locale":"en","displayName":"A","simpleRoute":"/news"}""", "SimpleRoute: The simple route cannot start with '/'.")]
    [InlineData("""{"locale":"en","displayName":""}""", "DisplayName: The 'displayName' field is required.")]
    [InlineData("""{"locale":"en","displayName":"A","variation":"9v"}""", "Variation: The variation field must start with a non-numerical character and only contain alphanumerical characters or underscore.")]
    public void Version_rules_refuse_bad_values(string json, string error)
    {
        Assert.Equal([error], Contract.Errors<ContentVersion>(json));
    }

    [Theory]
    [InlineData("""{"contentType":"article"}""")]
    [InlineData("""{"contentType":"","initialVersion":null}""", "ContentType: The 'contentType' field is required.", "InitialVersion: The 'initialVersion' field is required.")]
    public void New_content_requires_content_type_and_initial_version(string json, params string[] errors)
    {
        Assert.Equal(errors, Contract.Errors<NewContent>(json));
    }

    [Theory]
    [InlineData("aa3804b8987445a98a890841c844d150.jpg", true)]
    [InlineData("", true)]
    [InlineData("aa3804b8987445a98a890841c844d150", false)]
    [InlineData("AA3804B8987445A98A890841C844D150.jpg", false)]
    public void Media_key_is_a_hex_key_with_an_extension(string key, bool valid)
    {
        Assert.Equal(valid, Contract.Validate(new MediaData { Key = key }).Count == 0);
    }

    [Fact]
    public void Content_data_properties_read_from_json_ignore_case()
    {
        var data = Contract.Read<ContentData>("""{"properties":{"Title":{"value":"a"},"title":{"value":"b"}}}""");

        // Keys differing only in case collapse into one entry, the later value "b" wins, and a
        // lookup by "TITLE" still succeeds.
        Assert.Equal("b", Assert.Single(data.Properties).Value.Value?.ToString());
        Assert.True(data.Properties.ContainsKey("TITLE"));
    }

    [Fact]
    public void Composition_node_requires_node_type()
    {
        Assert.Equal(["NodeType: The 'nodeType' field is required."], Contract.Errors<CompositionNode>("""{"displayName":"Hero"}"""));
    }
}
