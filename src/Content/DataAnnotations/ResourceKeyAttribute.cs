/*
 * Validates a resource key string by length and then by one of two regular expressions, chosen by
 * IsReference. Null, non-string and empty values pass. The list, dictionary, property binding and
 * URL-safe subclasses share the length limits, display name and pattern, and reuse Pattern and the
 * virtual ValidateResourceKey.
 */
using System.Text.RegularExpressions;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
internal partial class ResourceKeyAttribute(string displayName = "key") : ValidationAttribute
{
    internal const int DefaultMinLength = 2;
    internal const int DefaultMaxLength = 255;

    /// <summary>
    /// Plain keys start with a letter followed by at least one letter, digit or underscore. For
    /// example, "title" and "hero_2" pass, while "_page" and "9x" fail.
    /// </summary>
    [System.Text.RegularExpressions.GeneratedRegex("^[A-Za-z][_0-9A-Za-z]+$", RegexOptions.Compiled | RegexOptions.ECMAScript)]
    internal static partial Regex ResourceKeyPattern();

    /// <summary>
    /// References may also start with one underscore, may contain colons and may be a single
    /// letter. For example, "_page" passes here.
    /// </summary>
    [System.Text.RegularExpressions.GeneratedRegex("^_?[A-Za-z][:_0-9A-Za-z]*$", RegexOptions.Compiled | RegexOptions.ECMAScript)]
    internal static partial Regex ResourceReferencePattern();

    /// <summary>
    /// Pattern is evaluated on each access, so changing IsReference after construction takes effect
    /// at once. Subclasses may override it to use a fixed pattern.
    /// </summary>
    internal virtual Regex Pattern => IsReference ? ResourceReferencePattern() : ResourceKeyPattern();

    public int MinLength { get; set; } = DefaultMinLength;

    public int MaxLength { get; set; } = DefaultMaxLength;

    public string DisplayName { get; } = displayName;

    public bool IsReference { get; set; } = false;

    /// <inheritdoc />
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if (value == null)
        {
            return ValidationResult.Success;
        }

        if (value is string stringValue)
        {
            return ValidateString(stringValue, validationContext);
        }

        return ValidationResult.Success;
    }

    private ValidationResult? ValidateString(string value, ValidationContext validationContext)
    {
        if (string.IsNullOrEmpty(value))
        {
            return ValidationResult.Success;
        }

        // Length is checked before the pattern, so a 300-character key reports the maximum length
        // rather than a pattern error. With MinLength set to 1, a single letter still fails the
        // plain-key pattern.
        if (value.Length < MinLength)
        {
            return new ValidationResult($"The {DisplayName} field must be a string with a minimum length of {MinLength} characters.", validationContext.MemberNames());
        }

        if (value.Length > MaxLength)
        {
            return new ValidationResult($"The {DisplayName} field must be a string with a maximum length of {MaxLength} characters.", validationContext.MemberNames());
        }

        return ValidateResourceKey(value, validationContext);
    }

    protected virtual ValidationResult? ValidateResourceKey(string value, ValidationContext validationContext)
    {
        if (!Pattern.IsMatch(value))
        {
            if (IsReference)
            {
                return new ValidationResult($"The {DisplayName} field must start with a non-numerical character or underscore and only contain alphanumerical characters or underscore.", validationContext.MemberNames());
            }

            return new ValidationResult($"The {DisplayName} field must start with a non-numerical character and only contain alphanumerical characters or underscore.", validationContext.MemberNames());
        }

        return ValidationResult.Success;
    }
}
