/*
 * Checks ContentReference parsing, formatting, comparers and JSON. A full reference string with
 * source, key, locale and version must round-trip exactly. Each comparer must ignore only the
 * parts it names. Malformed text must throw FormatException. Empty text must map to the shared
 * ContentReference.Empty.
 */
using System.Text.Json;
using Dalnonix.Cms.Contracts.V1.Content;

namespace Dalnonix.Cms.Contracts.Tests;

public class ContentReferenceTests
{
    private const string Key = "aa3804b8987445a98a890841c844d150";

    [Fact]
    public void Reference_is_parsed_formatted_compared_and_carried_in_json()
    {
        // The text form puts an optional source segment ("ext") before the key, with the locale in
        // "loc" and the version in "ver" query values.
        var text = $"cms://content/ext/{Key}?loc=sv-SE&ver=3";
        var reference = ContentReference.Parse(text);

        Assert.Equal((Key, "sv-SE", "3", "ext"), (reference.Key, reference.Locale, reference.Version, reference.Source));
        Assert.Equal(text, reference.ToString());

        var otherVersion = reference with { Version = "4" };
        var otherLocale = reference with { Locale = "en" };
        // The Default comparer ignores case in key, locale and source, so the uppercased key,
        // "SV-se" and "EXT" still match.
        Assert.True(ContentReferenceComparer.Default.Equals(reference, new ContentReference(Key.ToUpperInvariant(), "SV-se", "3", "EXT")));
        Assert.False(ContentReferenceComparer.Default.Equals(reference, otherVersion));
        Assert.True(ContentReferenceComparer.IgnoreVersion.Equals(reference, otherVersion));
        Assert.False(ContentReferenceComparer.IgnoreVersion.Equals(reference, otherLocale));
        Assert.True(ContentReferenceComparer.IgnoreLocale.Equals(reference, otherLocale));
        // KeyOnly ignores both locale and version. Its hash codes must agree for references it
        // calls equal, or hash-based sets and dictionaries would miss matches.
        Assert.True(ContentReferenceComparer.KeyOnly.Equals(otherLocale, otherVersion));
        Assert.Equal(ContentReferenceComparer.KeyOnly.GetHashCode(otherLocale), ContentReferenceComparer.KeyOnly.GetHashCode(otherVersion));

        // A reference inside an anonymous object is written as a plain JSON string and read back
        // into an equal reference.
        var json = Contract.Write(new { target = reference });
        Assert.Equal(text, JsonDocument.Parse(json).RootElement.GetProperty("target").GetString());
        Assert.Equal(reference, Contract.Read<Dictionary<string, ContentReference>>(json)["target"]);
    }

    [Theory]
    [InlineData("cms://content/" + Key, Key, "", "", "")]
    [InlineData("cms://content/" + Key + "?ver=7", Key, "", "7", "")]
    [InlineData("CMS://CONTENT/" + Key + "?loc=en", Key, "en", "", "")]
    [InlineData("", "", "", "", "")]
    public void Parse_reads_each_part(string text, string key, string locale, string version, string source)
    {
        var reference = ContentReference.Parse(text);

        Assert.Equal((key, locale, version, source), (reference.Key, reference.Locale, reference.Version, reference.Source));
    }

    /// <summary>
    /// Refused: a bare key with no scheme, a non-hex key, a different scheme and a different host.
    /// Each must fail both TryParse and Parse.
    /// </summary>
    [Theory]
    [InlineData(Key)]
    [InlineData("cms://content/not-a-key")]
    [InlineData("https://content/" + Key)]
    [InlineData("cms://other/" + Key)]
    public void Parse_refuses_text_that_is_not_a_reference(string text)
    {
        Assert.False(ContentReference.TryParse(text, out _));
        Assert.Throws<FormatException>(() => ContentReference.Parse(text));
    }

    [Fact]
    public void Comparers_compare_versions_exactly_and_always_compare_source()
    {
        var reference = new ContentReference(Key, "en", "A1");

        // Versions compare with case, so "A1" and "a1" differ under Default.
        Assert.False(ContentReferenceComparer.Default.Equals(reference, reference with { Version = "a1" }));
        // Even KeyOnly compares Source, so an empty source and "ext" differ.
        Assert.False(ContentReferenceComparer.KeyOnly.Equals(reference, reference with { Source = "ext" }));
        Assert.False(ContentReferenceComparer.Default.Equals(reference, null!));
        // The Equals overload with both ignore flags set matches any version and locale.
        Assert.True(reference.Equals(reference with { Version = "B2", Locale = "sv" }, ignoreVersion: true, ignoreLocale: true));
    }

    [Fact]
    public void Empty_reference_reads_and_writes_as_an_empty_string()
    {
        var empty = Contract.Read<Dictionary<string, ContentReference>>("""{"target":""}""")["target"];

        // Reading "" must return the shared Empty instance itself, not just an equal reference.
        Assert.Same(ContentReference.Empty, empty);
        // A reference with an empty key writes as "" even when it carries a locale.
        Assert.Equal("""{"target":""}""", Contract.Write(new { target = new ContentReference("", "en") }));
    }

    [Fact]
    public void Malformed_reference_in_json_is_refused_with_its_text()
    {
        var error = Assert.Throws<JsonException>(() => Contract.Read<Dictionary<string, ContentReference>>("""{"target":"cms://content/nope"}"""));

        // The JsonException message quotes the offending text so the bad value can be found.
        Assert.Contains("'cms://content/nope'", error.Message);
    }
}
