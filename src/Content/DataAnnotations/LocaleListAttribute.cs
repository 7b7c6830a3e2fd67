/*
 * Checks that a list of locale strings holds only names accepted by IsValidName and that no locale
 * appears twice, ignoring case. It stops at the first bad entry and returns one error for it.
 * Values that are not string sequences, including null, pass.
 */
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using Dalnonix.Cms.Extensions;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

/// <summary>
/// Represents an array of locale strings, where each locale must be a valid culture identifier and unique.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
internal sealed class LocaleListAttribute : ValidationAttribute
{
    /// <inheritdoc />
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if (value is IEnumerable<string> locales)
        {
            // The set ignores case, so "en-US" and "en-us" count as the same locale and the second
            // one is reported as a duplicate.
            var ids = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (var locale in locales)
            {
                if (!locale.IsValidName(false))
                {
                    return new ValidationResult($"The provided locale '{locale}' is invalid. Locale must be a valid IETF BCP-47 language tag.", validationContext.MemberNames());
                }

                if (!ids.Add(locale))
                {
                    return new ValidationResult($"The provided locale '{locale}' is duplicated. Each locale must be unique.", validationContext.MemberNames());
                }
            }
        }

        return ValidationResult.Success;
    }
}
