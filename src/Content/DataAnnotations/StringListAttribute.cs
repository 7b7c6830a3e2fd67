/*
 * Requires every string in a sequence to be non-blank and unique ignoring case, and returns the
 * first failure. Null values and values that are not string sequences pass.
 */
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

internal sealed class StringListAttribute : ValidationAttribute
{
    /// <inheritdoc />
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if (value is IEnumerable<string> values)
        {
            // The set ignores case, so ["News", "news"] fails as a duplicate.
            var keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (var element in values)
            {
                // Null entries are caught here too, because string.IsNullOrWhiteSpace treats null
                // as blank.
                if (string.IsNullOrWhiteSpace(element))
                {
                    return new ValidationResult($"The {validationContext.DisplayName} field cannot contain empty string values.", validationContext.MemberNames());
                }

                if (!keys.Add(element))
                {
                    return new ValidationResult($"The {validationContext.DisplayName} field cannot contain duplicate values.", validationContext.MemberNames());
                }
            }
        }

        return ValidationResult.Success;
    }
}
