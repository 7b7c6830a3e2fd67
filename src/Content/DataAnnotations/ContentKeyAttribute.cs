/*
 * Rejects a string that is not a content key: 32 hex digits without hyphens, as ContentKey.IsValid
 * decides. Null, non-string and empty values pass.
 */
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

/// <summary>
/// Validates that a string is a content key in UUID format without hyphens.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
internal sealed class ContentKeyAttribute : ValidationAttribute
{
    /// <inheritdoc />
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if (value is string { Length: > 0 } key && !ContentKey.IsValid(key))
        {
            return new ValidationResult($"The {validationContext.DisplayName} field must be a content key in UUID (32-bit HEX) format.", validationContext.MemberNames());
        }

        return ValidationResult.Success;
    }
}
