/*
 * Rejects a ContentReference equal to ContentReference.Empty; every other value passes, null
 * included. The message uses the DisplayName property when it is set and otherwise the display
 * name from the validation context.
 */
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

/// <summary>
/// Ensures a value is not an "empty" resource.
/// </summary>
/// <remarks>
/// Supports <see cref="ContentReference"/> by validating it is not equal to <see cref="ContentReference.Empty"/>.
/// </remarks>
internal class NotEmptyAttribute : ValidationAttribute
{
    /// <summary>
    /// {0} receives DisplayName or the context's display name. With DisplayName set to parent, this
    /// gives "The parent value cannot be empty."
    /// </summary>
    private static readonly string DefaultErrorMessage = "The {0} value cannot be empty.";

    /// <summary>
    /// Initializes a new instance of the <see cref="NotEmptyAttribute" /> class using a predefined error message.
    /// </summary>
    public NotEmptyAttribute() : base(DefaultErrorMessage)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NotEmptyAttribute" /> class using a custom error message.
    /// </summary>
    /// <param name="errorMessage">The custom error message.</param>
    public NotEmptyAttribute(string errorMessage) : base(errorMessage)
    {
    }

    /// <summary>
    /// Gets or sets the display name shown in the error message.
    /// If left null, the display name of the validated property will be used.
    /// </summary>
    public string? DisplayName { get; set; }

    /// <summary>
    /// Validates whether a value is not empty.
    /// </summary>
    /// <param name="value">The value being validated.</param>
    /// <param name="validationContext">The <see cref="ValidationContext" /> associated with the value being validated.</param>
    /// <returns>
    /// <see cref="ValidationResult.Success" /> if the value is not empty; otherwise, a <see cref="ValidationResult" />
    /// containing a formatted error message indicating the value cannot be empty.
    /// </returns>
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        // The check compares against the static Empty value with ContentReference's equality
        // operator. A null value does not match the type pattern, so it passes.
        if (value is ContentReference contentReference && contentReference == ContentReference.Empty)
        {
            // FormatErrorMessage formats the message with the name as its only argument. A custom
            // message that lacks {0} therefore leaves the name out.
            return new ValidationResult(FormatErrorMessage(DisplayName ?? validationContext.DisplayName), validationContext.MemberNames());
        }

        return ValidationResult.Success;
    }
}
