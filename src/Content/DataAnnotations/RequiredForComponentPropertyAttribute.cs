/*
 * Makes a format value required only when the object being validated is a ContentTypeProperty or
 * ArrayItem whose Type is Component. A null or empty value on any other object, or on a
 * non-component type, passes.
 */
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

/// <summary>
/// Ensures a property is required for specific property definitions of type <see cref="PropertyDataType.Component"/>.
/// </summary>
/// <remarks>
/// Supports validation of nested components against arrays items via <see cref="ArrayItem"/> and
/// content type properties via <see cref="ContentTypeProperty"/>.
/// </remarks>
/// <seealso cref="ValidationAttribute" />
[AttributeUsage(AttributeTargets.Property)]
internal class RequiredForComponentPropertyAttribute : ValidationAttribute
{
    /// <inheritdoc />
    public override bool RequiresValidationContext => true;

    /// <inheritdoc />
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        // Only null and the exact empty string count as missing. A whitespace-only string such as
        // " " passes.
        if (value is null or "")
        {
            // The decision depends on ObjectInstance, which is why RequiresValidationContext is
            // overridden to true.
            if (validationContext.ObjectInstance is ContentTypeProperty contentTypeProperty && contentTypeProperty.Type == PropertyDataType.Component)
            {
                return new ValidationResult($"The format field is required for properties of type '{PropertyDataType.Component}'.", validationContext.MemberNames());
            }

            // ArrayItem gets its own message, which names the item format of an array property.
            if (validationContext.ObjectInstance is ArrayItem arrayItem && arrayItem.Type == PropertyDataType.Component)
            {
                return new ValidationResult($"The item format field is required for '{PropertyDataType.Array}' properties with item type '{PropertyDataType.Component}'.", validationContext.MemberNames());
            }
        }

        return ValidationResult.Success;
    }
}
