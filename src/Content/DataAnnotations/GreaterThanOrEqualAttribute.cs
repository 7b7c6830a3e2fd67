/*
 * Fails when a value is less than the value of another property of the same object. Either value
 * being null, or the two being of kinds that can't be compared, passes. A PropertyMatchedValue
 * compares by the value it holds, and int and double compare as numbers.
 */
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

/// <summary>
/// Validates that a value is greater than or equal to the value of another property.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
internal sealed class GreaterThanOrEqualAttribute(string otherProperty) : ValidationAttribute
{
    /// <summary>
    /// Gets the name of the property to compare with.
    /// </summary>
    public string OtherProperty { get; } = otherProperty;

    /// <inheritdoc />
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        var other = validationContext.ObjectType.GetProperty(OtherProperty)?.GetValue(validationContext.ObjectInstance);
        var left = Unwrap(value);
        var right = Unwrap(other);

        int comparison;
        if (left is int or double && right is int or double)
        {
            comparison = Convert.ToDouble(left).CompareTo(Convert.ToDouble(right));
        }
        else if (left is IComparable comparable && right is not null && left.GetType() == right.GetType())
        {
            comparison = comparable.CompareTo(right);
        }
        else
        {
            return ValidationResult.Success;
        }

        if (comparison < 0)
        {
            return new ValidationResult(ErrorMessage ?? $"The {validationContext.DisplayName} field must be greater than or equal to the {OtherProperty} field.", validationContext.MemberNames());
        }

        return ValidationResult.Success;
    }

    private static object? Unwrap(object? value) => value is PropertyMatchedValue matchedValue ? matchedValue.Value : value;
}
