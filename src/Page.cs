using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1;

/// <summary>
/// Represents a paged collection of items.
/// </summary>
/// <typeparam name="T">The type of items in the page.</typeparam>
public sealed class Page<T>
{
    /// <summary>
    /// Gets the zero-based index of the current page being returned.
    /// </summary>
    public required int PageIndex { get; init; }

    /// <summary>
    /// Gets the maximum number of items per page.
    /// </summary>
    public required int PageSize { get; init; }

    /// <summary>
    /// Gets the collection of items on the current page.
    /// </summary>
    public IEnumerable<T> Items { get; init; } = [];

    /// <summary>
    /// Gets an optional total count of all items available across all pages.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public int? TotalCount { get; init; }
}
