/*
 * Pairs a file stream with its content type; the constructor stores both as given without null
 * checks.
 */
namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Representation of a media file download.
/// </summary>
public class MediaDownload
{
    /// <param name="stream">The file stream.</param>
    /// <param name="contentType">The content type of the file stream.</param>
    public MediaDownload(Stream stream, string contentType)
    {
        Stream = stream;
        ContentType = contentType;
    }

    /// <summary>The file stream.</summary>
    public Stream Stream { get; }

    /// <summary>The content type of the file stream.</summary>
    public string ContentType { get; }
}
