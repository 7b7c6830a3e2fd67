/*
 * Reuses MaxLengthAttribute's count check for collections, with a parameterless form that caps at
 * DefaultMaxItems.
 */
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.DataAnnotations;

/// <summary>
/// Limits the number of items in a collection.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
internal class MaxItemsAttribute : MaxLengthAttribute
{
    /// <summary>
    /// Cap applied by [MaxItems] without an argument, so a collection of 1001 items fails.
    /// </summary>
    public const int DefaultMaxItems = 1000;

    public MaxItemsAttribute()
        : base(DefaultMaxItems)
    {
    }

    public MaxItemsAttribute(int maxItems)
        : base(maxItems)
    {
    }
}
