/*
 * Rejects a property value whose runtime type differs from the type that the owning content type
 * property or array item declares. The declared type comes from ModelTypeResolver through
 * GetObjectDataType, and the value's own type comes from PropertyMatchedValue.ValueType. Declared
 * types outside the supported list are not checked, and an integer is accepted where a double is
 * declared.
 */
using System.ComponentModel.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

/// <summary>
/// A custom validation attribute that ensures a value matches a specific data type.
/// </summary>
/// <remarks>
/// This attribute is used to validate values contained in a content type property against the <see cref="PropertyDataType"/> enum.
/// </remarks>
internal sealed class MatchDataTypeAttribute : ValidationAttribute
{
    /// <summary>
    /// Gets or sets the types supported for validation against the data type property.
    /// </summary>
    /// <returns>An array containing types such as <see cref="string"/>, <see cref="int"/>, etc.</returns>
    public Type[] SupportedTypes { get; set; } = [];
    
    /// <summary>
    /// Validates whether the provided value matches the expected data type for a content type property.
    /// </summary>
    /// <param name="value">The value to be validated against the data type property.</param>
    /// <param name="validationContext">The <see cref="ValidationContext" /> for the object being validated.</param>
    /// <returns>Success if the value matches the expected data type; otherwise, an error message.</returns>
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if (value is PropertyMatchedValue matchedValue)
        {
            // Throws NotSupportedException when the validated object is neither a
            // ContentTypeProperty nor an ArrayItem, so the attribute only works on members of
            // those two classes.
            var objectDataType = GetObjectDataType(validationContext.ObjectInstance);
            if (objectDataType != matchedValue.ValueType)
            {
                // An empty SupportedTypes array means the default list on PropertyMatchedValue is
                // used instead.
                IList<Type> types = SupportedTypes.Length == 0
                    ? PropertyMatchedValue.SupportedTypes
                    : SupportedTypes;

                // Declared types not in the list are left unchecked. For example, a declared Array
                // resolves to object through the single-argument Resolve, so it passes unless
                // object is in the list.
                if (!types.Contains(objectDataType))
                {
                    return ValidationResult.Success;
                }

                // Every Int can be Double, so ignore this case
                if (objectDataType == typeof(double) && matchedValue.ValueType == typeof(int))
                {
                    return ValidationResult.Success;
                }

                // Reached, for example, when the declared type is Integer (int) and the value's
                // type is double, provided int is in the list.
                return new ValidationResult($"The provided {validationContext.MemberName} value '{value}' does not match the data type of the content type property.", validationContext.MemberNames());
            }
        }

        return ValidationResult.Success;
    }

    /// <summary>
    /// Gets the object data type value based on the runtime <see cref="ContentTypeProperty"/> <see cref="PropertyDataType"/>.
    /// </summary>
    /// <param name="instance">The object instance to evaluate.</param>
    /// <returns>A <see cref="Type"/> if the property type is <see cref="ContentTypeProperty"/> or <see cref="ArrayItem"/>.</returns>
    /// <exception cref="NotSupportedException">If the type is not <see cref="ContentTypeProperty"/> or <see cref="ArrayItem"/>.</exception>
    private static Type GetObjectDataType(object instance)
    {
        // Both branches use the one-argument Resolve, so array item types are never wrapped in
        // IList here.
        if (instance is ContentTypeProperty property)
        {
            return ModelTypeResolver.Resolve(property.Type);
        }
        
        if (instance is ArrayItem arrayItem)
        {
            return ModelTypeResolver.Resolve(arrayItem.Type);
        }
        
        throw new NotSupportedException($"The {nameof(MatchDataTypeAttribute)} only supports properties on '{nameof(ContentTypeProperty)}' or '{nameof(ArrayItem)}' classes.");
    }
}
