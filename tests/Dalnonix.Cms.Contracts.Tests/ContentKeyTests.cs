/*
 * Checks content keys. A new key must validate, parse to a Guid and format back to the same text,
 * and it must compare equal to itself ignoring case. Keys that are not 32 hex digits, or that
 * parse to Guid.Empty, must be refused.
 */
using Dalnonix.Cms.Contracts.V1.Content;

namespace Dalnonix.Cms.Contracts.Tests;

public class ContentKeyTests
{
    [Fact]
    public void Keys_are_made_checked_parsed_formatted_and_compared()
    {
        var key = ContentKey.New();

        Assert.True(ContentKey.IsValid(key));
        Assert.True(ContentKey.TryParseToGuid(key, out var guid));
        Assert.Equal(key, ContentKey.FormatAsKey(guid));
        // Equality ignores case, so an uppercased copy still equals the original key.
        Assert.True(ContentKey.Equals(key, key.ToUpperInvariant()));
        Assert.False(ContentKey.Equals(key, ContentKey.New()));
    }

    /// <summary>
    /// The refused cases are the hyphenated Guid form, the Guid.Empty form, 31 digits, non-hex
    /// letters and null. Each must fail both checks and leave Guid.Empty in the out value.
    /// </summary>
    [Theory]
    [InlineData("aa3804b8-9874-45a9-8a89-0841c844d150")]
    [InlineData("00000000000000000000000000000000")]
    [InlineData("aa3804b8987445a98a890841c844d15")]
    [InlineData("zz3804b8987445a98a890841c844d150")]
    [InlineData(null)]
    public void Keys_that_are_not_32_hex_digits_or_are_empty_guids_are_refused(string? key)
    {
        Assert.False(ContentKey.IsValid(key!));
        Assert.False(ContentKey.TryParseToGuid(key!, out var guid));
        Assert.Equal(Guid.Empty, guid);
    }

    [Fact]
    public void Empty_guid_formats_as_an_empty_string()
    {
        // Guid.Empty formats as "" rather than as a run of zero digits.
        Assert.Equal("", ContentKey.FormatAsKey(Guid.Empty));
    }
}
