/*
 * Creates, checks, parses, formats and compares content keys, which are GUIDs written as 32 hex
 * digits without hyphens. The empty GUID is never accepted as a key: parsing rejects it and
 * formatting turns it into an empty string. New, FormatAsKey and IsValid therefore agree on what
 * counts as a key.
 */
using System;
using System.ComponentModel;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Represents a content key expressed in UUIDv4 format without hyphens, e.g. 'aa3804b8987445a98a890841c844d150'.
/// </summary>
public static class ContentKey
{
    /// <summary>
    /// The "N" GUID format is 32 hex digits with no hyphens or braces.
    /// </summary>
    private const string Format = "N";

    /// <summary>
    /// Returns a new random key value expressed in UUIDv4 format without hyphens, e.g. 'aa3804b8987445a98a890841c844d150'.
    /// </summary>
    /// <returns>The new value.</returns>
    public static string New()
    {
        // New produces lowercase digits.
        return Guid.NewGuid().ToString(Format);
    }

    /// <summary>
    /// Returns a value indicating whether the specified value is a valid string representation of a content key.
    /// </summary>
    /// <param name="key">The value to evaluate.</param>
    /// <returns><c>true</c> if the key value is in the correct format to represent a content key; otherwise, <c>false</c>.</returns>
    public static bool IsValid(string key)
    {
        // The length pattern rejects null before parsing. A 36-character hyphenated GUID fails
        // here, and so do thirty-two zeros, because they parse to Guid.Empty.
        return key is { Length: 32 } && Guid.TryParseExact(key, Format, out var keyGuid) && keyGuid != Guid.Empty;
    }

    /// <summary>
    /// Tries to parse the given string value to a <see cref="Guid"/>.
    /// Use only if necessary. The preferred practice is to pass and receive keys as strings.
    /// </summary>
    /// <param name="key">The key value string formatted in UUIDv4 format without hyphens, e.g. 'aa3804b8987445a98a890841c844d150'.</param>
    /// <param name="result">The parsed <see cref="Guid"/> value or <see cref="Guid.Empty"/> if the parsing failed.</param>
    /// <returns><c>true</c> if the parsing succeeded; otherwise, <c>false</c>.</returns>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static bool TryParseToGuid(string key, out Guid result)
    {
        // There is no separate length test, because the exact "N" parse already demands 32 hex
        // digits. When this returns false, result is Guid.Empty.
        return Guid.TryParseExact(key, Format, out result) && result != Guid.Empty;
    }

    /// <summary>
    /// Formats a <see cref="Guid"/> value as a key. 
    /// </summary>
    /// <param name="keyGuid">The <see cref="Guid"/> to format.</param>
    /// <returns>
    /// The key formatted as a string. Or <see cref="String.Empty"/> if <paramref name="keyGuid"/> is <see cref="Guid.Empty"/>.
    /// </returns>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static string FormatAsKey(Guid keyGuid)
    {
        return keyGuid != Guid.Empty ? keyGuid.ToString(Format) : String.Empty;
    }

    /// <summary>
    /// Determines whether the specified key values are equal.
    /// </summary>
    /// <param name="keyA">A key value to compare.</param>
    /// <param name="keyB">A key value to compare.</param>
    /// <returns><c>true</c> if key values are equal; otherwise, <c>false</c>.</returns>
    public static bool Equals(string keyA, string keyB)
    {
        // Case is ignored, so a key written in uppercase hex equals its lowercase form. Two null
        // keys are equal.
        return String.Equals(keyA, keyB, StringComparison.OrdinalIgnoreCase);
    }
}
