/*
 * Validates the string keys of a dictionary as resource keys and stops at the first bad key.
 * Unlike the base, it rejects empty or whitespace names. Its messages quote the offending field
 * name and truncate long names.
 */
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.Collections;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
internal class ResourceKeyDictionaryAttribute(string displayName = "key") : ResourceKeyAttribute(displayName)
{
    /// <summary>
    /// Upper bound on how many characters of an over-long name are quoted in the error message.
    /// </summary>
    private const int MaxNameLength = 50;

    /// <inheritdoc />
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if (value == null)
        {
            return ValidationResult.Success;
        }

        if (value is IDictionary dictionary)
        {
            // OfType skips keys that are not strings, so those keys are never checked.
            var keys = dictionary.Keys.OfType<string>();
            foreach (var key in keys)
            {
                var result = ValidateString(key, validationContext);
                if (result != ValidationResult.Success)
                {
                    return result;
                }
            }
        }

        return ValidationResult.Success;
    }

    /// <summary>
    /// This method is private, so it does not replace the base ValidateString, and only IsValid in
    /// this class calls it.
    /// </summary>
    private ValidationResult? ValidateString(string value, ValidationContext validationContext)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return new ValidationResult($"The {DisplayName} object cannot contain fields with an empty name.", validationContext.MemberNames());
        }

        if (value.Length < MinLength)
        {
            return new ValidationResult($"The {DisplayName} object contains a field whose name '{value}' does not meet the minimum length requirement of {MinLength} characters.", validationContext.MemberNames());
        }

        if (value.Length > MaxLength)
        {
            // The name is longer than MaxLength at this point, so the slice stays in range. A
            // 300-character name with MaxLength 255 is shown as its first 50 characters followed
            // by "...".
            return new ValidationResult($"The {DisplayName} object contains a field whose name '{value[..Math.Min(MaxLength, MaxNameLength)]}...' exceeds the maximum length of {MaxLength} characters.", validationContext.MemberNames());
        }

        // Uses the inherited Pattern, so IsReference decides which expression applies.
        if (!Pattern.IsMatch(value))
        {
            if (IsReference)
            {
                return new ValidationResult($"The {DisplayName} object contains an invalid field '{value}'. Field names must start with a non-numerical character or underscore and only contain alphanumerical characters or underscore.", validationContext.MemberNames());
            }

            return new ValidationResult($"The {DisplayName} object contains an invalid field '{value}'. Field names must start with a non-numerical character and only contain alphanumerical characters or underscore.", validationContext.MemberNames());
        }

        return ValidationResult.Success;
    }
}
