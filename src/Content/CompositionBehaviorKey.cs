/*
 * Defines string identifiers for composition behaviors as constants.
 */
namespace Dalnonix.Cms.Contracts.V1.Content;

internal static class CompositionBehaviorKey
{
    public const string SectionEnabled = "sectionEnabled";

    public const string ElementEnabled = "elementEnabled";
}
