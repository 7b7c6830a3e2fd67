/*
 * Rejects a negative int or double value with a message formatted from the field's display name.
 * Any other value passes unchecked, including null and other numeric types such as long or
 * decimal.
 */
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

/// <summary>
/// Ensures an integer or double property is greater than or equal to zero.
/// </summary>
/// <seealso cref="ValidationAttribute" />
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
internal class NonNegativeAttribute : ValidationAttribute
{
    /// <summary>
    /// FormatErrorMessage fills {0} with the validated member's display name. For a member shown as
    /// Order, this gives "The Order field must be an integer greater than, or equal to 0."
    /// </summary>
    private static readonly string DefaultErrorMessage = "The {0} field must be an integer greater than, or equal to 0.";

    /// <summary>
    /// Initializes a new instance of the <see cref="NonNegativeAttribute" /> class using a predefined error message.
    /// </summary>
    public NonNegativeAttribute() : base(DefaultErrorMessage)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NonNegativeAttribute" /> class using a custom error message.
    /// </summary>
    /// <param name="errorMessage">The custom error message.</param>
    public NonNegativeAttribute(string errorMessage) : base(errorMessage)
    {
    }

    /// <summary>
    /// Validates whether the value is greater than or equal to 0.
    /// </summary>
    /// <param name="value">The value of the field being validated.</param>
    /// <param name="validationContext">The <see cref="ValidationContext" /> for the field being validated.</param>
    /// <returns>
    /// Returns <see cref="ValidationResult.Success" /> if validation succeeds; otherwise, returns a <see cref="ValidationResult" /> with a formatted error message.
    /// </returns>
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        // Only a boxed int or double matches these patterns. A boxed short or float is not
        // converted, so it passes.
        if (value is int number)
        {
            if (number < 0)
            {
                return new ValidationResult(FormatErrorMessage(validationContext.DisplayName), validationContext.MemberNames());
            }
        }
        else if (value is double floatNumber)
        {
            // Zero passes, and so does negative zero, because -0.0 < 0 is false.
            if (floatNumber < 0)
            {
                return new ValidationResult(FormatErrorMessage(validationContext.DisplayName), validationContext.MemberNames());
            }
        }

        return ValidationResult.Success;
    }
}
