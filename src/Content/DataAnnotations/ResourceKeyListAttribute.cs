/*
 * Validates a list of resource keys. Each entry must be a non-blank key of allowed length and
 * pattern, and entries must be unique ignoring case. An optional "*" wildcard must stand alone.
 * Null values and values that are not string sequences pass.
 */
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
internal class ResourceKeyListAttribute(string displayName = "key") : ResourceKeyAttribute(displayName)
{
    /// <summary>
    /// When this is false, "*" is treated as an ordinary key and fails the minimum length of 2.
    /// </summary>
    public bool AllowWildcard { get; set; } = false;

    /// <inheritdoc />
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if (value == null)
        {
            return ValidationResult.Success;
        }

        if (value is IEnumerable<string> keys)
        {
            // The sequence is materialised once because it is read twice, by Contains and by the
            // loop.
            var keyList = keys.ToList();
            // Example: ["*"] passes and ["*", "title"] fails. With AllowWildcard off, this check
            // is skipped.
            if (AllowWildcard && keyList.Contains("*") && keyList.Count > 1)
            {
                return new ValidationResult($"The {DisplayName} field contains a wildcard entry which cannot be combined with other values.", validationContext.MemberNames());
            }

            // Duplicates are detected after each entry is validated, so ["Title", "title"] fails
            // with the duplicate message.
            var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var key in keyList)
            {
                var result = ValidateString(key, validationContext);
                if (result != ValidationResult.Success)
                {
                    return result;
                }

                if (!visited.Add(key))
                {
                    return new ValidationResult($"The {DisplayName} field cannot contain duplicate values.", validationContext.MemberNames());
                }
            }
        }

        return ValidationResult.Success;
    }

    /// <summary>
    /// This private method is separate from the base method and has list-specific messages. Blank
    /// entries fail here, whereas the base lets them pass.
    /// </summary>
    private ValidationResult? ValidateString(string value, ValidationContext validationContext)
    {
        // Also catches null entries, because string.IsNullOrWhiteSpace treats null as blank.
        if (string.IsNullOrWhiteSpace(value))
        {
            return new ValidationResult($"The {DisplayName} field cannot contain empty string values.", validationContext.MemberNames());
        }

        // The wildcard skips the length and pattern checks, which it would otherwise fail.
        if (AllowWildcard && value == "*")
        {
            return ValidationResult.Success;
        }

        if (value.Length < MinLength)
        {
            return new ValidationResult($"The {DisplayName} field can only contain strings with a minimum length of {MinLength} characters.", validationContext.MemberNames());
        }

        if (value.Length > MaxLength)
        {
            return new ValidationResult($"The {DisplayName} field can only contain strings with a maximum length of {MaxLength} characters.", validationContext.MemberNames());
        }

        if (!Pattern.IsMatch(value))
        {
            if (IsReference)
            {
                return new ValidationResult($"The strings contained in the {DisplayName} field must start with a non-numerical character or underscore and only contain alphanumerical characters or underscore.", validationContext.MemberNames());
            }

            return new ValidationResult($"The strings contained in the {DisplayName} field must start with a non-numerical character and only contain alphanumerical characters or underscore.", validationContext.MemberNames());
        }

        return ValidationResult.Success;
    }
}
