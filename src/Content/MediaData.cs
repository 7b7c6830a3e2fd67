/*
 * Holds the upload key for new media content, checked by pattern: 32 lowercase hex characters, a
 * dot, then a 1–20 character alphanumeric extension.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Representation for media data belong to <see cref="MediaData"/>
/// </summary>
public class MediaData
{
    /// <summary>
    /// Upload key file name to be used when uploading binary data for creating a new media content
    /// </summary>
    [RegularExpression(@"^[a-f0-9]{32}\.[a-zA-Z0-9]{1,20}$",
        ErrorMessage = "The media key must be 32 hex characters followed by a file extension (1-20 characters).")]
    public string Key { get; set; }

    /// <inheritdoc />
    [JsonConstructor]
    public MediaData()
    {
        // The empty default passes the pattern check, because RegularExpressionAttribute counts an
        // empty string as valid.
        Key = "";
    }

    /// <inheritdoc />
    public MediaData(MediaData source)
    {
        ArgumentNullException.ThrowIfNull(source);

        Key = source.Key;
    }
}
