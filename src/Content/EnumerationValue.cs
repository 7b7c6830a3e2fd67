using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Represents a pair of stored value and its display name.
/// </summary>
/// <param name="Value">A value stored.</param>
/// <param name="DisplayName">A display name of the value.</param>
public record struct EnumerationValue([property: Required] PropertyMatchedValue Value, [property: Required] string DisplayName);
