/*
 * Rejects a KeyFormat value that is not one of the defined formats. Null and values of other types
 * pass.
 */
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

/// <summary>
/// Validates that a <see cref="KeyFormat"/> value is defined.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
internal sealed class KeyFormatAttribute : ValidationAttribute
{
    /// <inheritdoc />
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if (value is KeyFormat keyFormat && !KeyFormat.IsDefined(keyFormat))
        {
            return new ValidationResult($"The {validationContext.DisplayName} field does not support the value '{keyFormat}'.", validationContext.MemberNames());
        }

        return ValidationResult.Success;
    }
}
