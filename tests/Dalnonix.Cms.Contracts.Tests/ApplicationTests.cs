/*
 * Checks the Application contract end to end. A full application with hosts, an entry point and
 * preview URL formats must read, validate and write back. Missing or badly formed fields must each
 * give one error. Preview URL format keys must merge regardless of case. In-process website
 * applications must refuse preview settings.
 */
using Dalnonix.Cms.Contracts.V1.Content;

namespace Dalnonix.Cms.Contracts.Tests;

public class ApplicationTests
{
    /// <summary>
    /// One key shared by the entry point text and the expected ContentReference, so both sides of
    /// the comparison use the same 32 hex digits.
    /// </summary>
    private const string Key = "aa3804b8987445a98a890841c844d150";

    [Fact]
    public void Application_is_read_validated_and_written()
    {
        var application = Contract.Read<Application>("""
            {"key":"site","displayName":"Site","type":"Website","entryPoint":"cms://content/aa3804b8987445a98a890841c844d150?loc=en",
             "hosts":[{"authority":"example.com","type":"PRIMARY","preferredUrlScheme":"HTTPS"}],
             "previewUrlFormats":{"en":"https://example.com/preview/{key}"}}
            """);

        Assert.Empty(Contract.Validate(application));
        Assert.Equal(ApplicationType.Website, application.Type);
        var host = Assert.Single(application.Hosts);
        Assert.Equal(ApplicationHostType.Primary, host.Type);
        Assert.Equal(UrlScheme.Https, host.PreferredUrlScheme);
        Assert.Equal(new ContentReference(Key, "en"), application.EntryPoint);

        var json = Contract.Write(application);
        Assert.Contains("\"type\":\"website\"", json);
        Assert.Contains($"\"entryPoint\":\"cms://content/{Key}?loc=en\"", json);
        // The host comes back with an empty "locale" even though the input had none, and its enum
        // values are written in lowercase spelling.
        Assert.Contains("""{"authority":"example.com","type":"primary","locale":"","preferredUrlScheme":"https"}""", json);
        Assert.Contains("\"previewUrlFormats\":{\"en\":\"https://example.com/preview/{key}\"}", json);
    }

    /// <summary>
    /// An absent entryPoint and an explicit null give the same required error. A key that starts
    /// with a digit fails the key pattern instead.
    /// </summary>
    [Theory]
    [InlineData("""{"key":"site","displayName":"Site","type":"website"}""", "EntryPoint: The 'entryPoint' field is required.")]
    [InlineData("""{"key":"site","displayName":"Site","type":"website","entryPoint":null}""", "EntryPoint: The 'entryPoint' field is required.")]
    [InlineData("""{"key":"9site","displayName":"Site","type":"website","entryPoint":"cms://content/aa3804b8987445a98a890841c844d150"}""", "Key: The key field must start with a non-numerical character and only contain alphanumerical characters or underscore.")]
    public void Application_rules_refuse_bad_values(string json, string error)
    {
        Assert.Equal([error], Contract.Errors<Application>(json));
    }

    [Fact]
    public void Preview_url_formats_read_from_json_ignore_case()
    {
        var application = Contract.Read<Application>("""{"previewUrlFormats":{"en":"https://a.com","EN":"https://b.com"}}""");

        Assert.Equal("https://b.com", Assert.Single(application.PreviewUrlFormats).Value);
        Assert.Single(new Application(application).PreviewUrlFormats);
    }

    [Fact]
    public void In_process_website_refuses_preview_settings()
    {
        // The type is given in uppercase, so the rule must act on the parsed enum value. Both
        // refusals are reported, in property order.
        var errors = Contract.Errors<Application>("""
            {"key":"site","displayName":"Site","type":"INPROCESSWEBSITE","entryPoint":"cms://content/aa3804b8987445a98a890841c844d150",
             "usePreviewTokens":true,"previewUrlFormats":{"en":"https://example.com"}}
            """);

        Assert.Equal(
            ["UsePreviewTokens: The 'usePreviewTokens' field is not supported for in-process website applications.",
             "PreviewUrlFormats: The 'previewUrlFormats' field is not supported for in-process website applications."],
            errors);
    }
}
