/*
 * Defines the root identifiers of manifest sections: content types, property groups, display
 * templates and locales.
 */
namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Provides a list of manifest section root identifiers.
/// </summary>
internal static class ManifestSectionKey
{
    public const string ContentTypes = "contentTypes";

    public const string PropertyGroups = "propertyGroups";

    public const string DisplayTemplates = "displayTemplates";

    public const string Locales = "locales";
}
