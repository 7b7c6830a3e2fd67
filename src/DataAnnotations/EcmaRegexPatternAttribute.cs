/*
 * Rejects a string that the .NET regex engine cannot parse in ECMAScript mode, and reports the
 * parser's own message against the validated member.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace Dalnonix.Cms.Contracts.V1.DataAnnotations;

/// <summary>
/// Validates that a string value is a regular expression pattern compatible with ECMAScript.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
internal class EcmaRegexPatternAttribute : ValidationAttribute
{
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        // Null, non-string and empty values count as valid here and are left to other attributes.
        if (value is string { Length: > 0 } pattern)
        {
            try
            {
                _ = new Regex(pattern, RegexOptions.ECMAScript);
            }
            catch (RegexParseException ex)
            {
                // An unclosed "(" throws RegexParseException, and its message becomes the error
                // text.
                return new ValidationResult(ex.Message, validationContext.MemberNames());
            }
        }

        return ValidationResult.Success;
    }
}
