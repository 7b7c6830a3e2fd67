/*
 * Defines the string identifiers for application host types, such as primary, preview, media and
 * the two redirect kinds, as constants.
 */
namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Provides a list of host type identifiers with meaningful names.
/// </summary>
internal static class ApplicationHostTypeKey
{
    public const string Default = "default";

    public const string Primary = "primary";

    public const string Preview = "preview";

    public const string RedirectPermanent = "redirectPermanent";

    public const string RedirectTemporary = "redirectTemporary";

    public const string Edit = "edit";

    public const string Media = "media";
}
