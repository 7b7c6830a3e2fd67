/*
 * Defines the string identifiers for indexing types: disabled, queryable and searchable.
 */
namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Provides a list of indexing type identifiers.
/// </summary>
internal static class IndexingTypeKey
{
    public const string Disabled = "disabled";

    public const string Queryable = "queryable";

    public const string Searchable = "searchable";
}
