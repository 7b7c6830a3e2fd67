/*
 * Rejects a string that is not a locale name accepted by IsValidName. Null, non-string and empty
 * values pass.
 */
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using Dalnonix.Cms.Extensions;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

/// <summary>
/// Validates that a string is a valid culture identifier.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
internal sealed class LocaleAttribute : ValidationAttribute
{
    /// <inheritdoc />
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if (value is string { Length: > 0 } locale && !locale.IsValidName(false))
        {
            return new ValidationResult($"The provided locale '{locale}' is invalid. Locale must be a valid IETF BCP-47 language tag.", validationContext.MemberNames());
        }

        return ValidationResult.Success;
    }
}
