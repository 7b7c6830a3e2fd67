/*
 * Defines the string identifiers for access levels as compile-time constants, usable in attribute
 * arguments and switch labels.
 */
namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Provides a list of access level identifiers with meaningful names.
/// </summary>
internal static class AccessLevelKey
{
    public const string Read = "read";

    public const string Create = "create";

    public const string Edit = "edit";

    public const string Delete = "delete";

    public const string Publish = "publish";

    public const string Admin = "admin";
}
