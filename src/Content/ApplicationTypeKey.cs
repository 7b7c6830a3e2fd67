/*
 * Defines the string identifiers for the two application types as constants.
 */
namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Provides a list of application type identifiers with meaningful names.
/// </summary>
internal static class ApplicationTypeKey
{
    public const string Website = "website";

    public const string InProcessWebsite = "inProcessWebsite";
}
