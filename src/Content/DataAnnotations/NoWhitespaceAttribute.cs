/*
 * Rejects a string that contains any whitespace character. Non-string values, null and the empty
 * string pass.
 */
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

/// <summary>
/// Represents an attribute that validates a string field against unwanted whitespace.
/// </summary>
/// <remarks>
/// This attribute ensures that the target string field does not contain whitespace characters.
/// </remarks>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
public sealed class NoWhitespaceAttribute : ValidationAttribute
{
    /// <inheritdoc />
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if (value is not string stringValue)
        {
            return ValidationResult.Success;
        }

        // An empty string is accepted here and never reaches the scan below.
        if (string.IsNullOrEmpty(stringValue))
        {
            return ValidationResult.Success;
        }

        // char.IsWhiteSpace covers more than spaces: tabs, line breaks and other Unicode
        // separators also fail. Both "my key" and "my\tkey" are rejected.
        if (stringValue.Any(char.IsWhiteSpace))
        {
            var name = validationContext.DisplayName;
            return new ValidationResult($"The '{name}' field cannot contain whitespace.", validationContext.MemberNames());
        }

        return ValidationResult.Success;
    }
}
