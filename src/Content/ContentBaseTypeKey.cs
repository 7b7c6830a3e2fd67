/*
 * Defines keys for built-in content base types. Each key starts with an underscore, which the
 * plain resource key pattern rejects but the reference pattern accepts.
 */
namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Provides easy to use identifiers for built-in content types within a content management installation.
/// </summary>
internal static class ContentBaseTypeKey
{
    public const string Page = "_page";

    public const string Component = "_component";

    public const string Element = "_element";

    public const string Media = "_media";

    public const string Image = "_image";

    public const string Video = "_video";

    public const string Folder = "_folder";

    public const string Experience = "_experience";

    public const string Section = "_section";
}
