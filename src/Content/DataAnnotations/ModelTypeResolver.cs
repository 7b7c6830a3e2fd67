/*
 * Maps a PropertyDataType to the CLR type that a value of that kind is expected to have. The
 * one-argument overload handles scalar kinds and falls back to object. The two-argument overload
 * wraps the item type in IList<> for arrays.
 */
namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

/// <summary>
/// Resolves the <see cref="Type" /> of a model instance based on property data types.
/// </summary>
internal static class ModelTypeResolver
{
    /// <summary>
    /// Resolves the <see cref="Type" /> based on the specified property data type and property items type.
    /// </summary>
    /// <param name="propertyDataType">The <see cref="PropertyDataType" /> of the field.</param>
    /// <param name="propertyItemsType">The <see cref="PropertyDataType" /> of the array element if the property is typed as array.</param>
    /// <returns>The resolved type; otherwise, a simple object.</returns>
    public static Type Resolve(PropertyDataType propertyDataType, PropertyDataType? propertyItemsType)
    {
        // Example: Array with item type Integer gives int here and IList<int> below. Array with no
        // item type gives IList<object>. A non-array type ignores propertyItemsType.
        var instanceType = propertyDataType == PropertyDataType.Array
            ? propertyItemsType != null
                ? Resolve(propertyItemsType.Value)
                : typeof(object) // Set IList<object>
            : Resolve(propertyDataType);

        // MakeGenericType builds the closed IList type at runtime from the element type chosen
        // above.
        return propertyDataType == PropertyDataType.Array
            ? typeof(IList<>).MakeGenericType(instanceType) // Set IList<string> or IList<int> for example
            : instanceType;
    }

    /// <summary>
    /// Each arm compares with the == operator on PropertyDataType. Any kind without an arm, Array
    /// included, resolves to object.
    /// </summary>
    public static Type Resolve(PropertyDataType type)
    {
        // Compare enum value not string representation
        return type switch
        {
            _ when type == PropertyDataType.Boolean => typeof(bool),
            _ when type == PropertyDataType.String => typeof(string),
            _ when type == PropertyDataType.ContentReference => typeof(ContentReference),
            _ when type == PropertyDataType.DateTime => typeof(DateTimeOffset),
            _ when type == PropertyDataType.Float => typeof(double),
            _ when type == PropertyDataType.Integer => typeof(int),
            _ when type == PropertyDataType.Url => typeof(Uri),
            _ when type == PropertyDataType.Link => typeof(Link),
            _ when type == PropertyDataType.Content => typeof(ContentComponent), // Raw content data
            _ when type == PropertyDataType.Component => typeof(ContentData),
            _ => typeof(object),
        };
    }
}
