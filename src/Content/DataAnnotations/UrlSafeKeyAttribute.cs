/*
 * Validates URL-safe keys using the inherited length checks but its own pattern and message.
 */
using System.Text.RegularExpressions;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
internal sealed partial class UrlSafeKeyAttribute(string displayName = "key") : ResourceKeyAttribute(displayName)
{
    /// <summary>
    /// Keys start with a letter or digit, followed by letters, digits, hyphens or underscores. For
    /// example, "my-page-1" passes, while "-page" and "_x" fail.
    /// </summary>
    [System.Text.RegularExpressions.GeneratedRegex("^[0-9A-Za-z][-_0-9A-Za-z]*$", RegexOptions.Compiled | RegexOptions.ECMAScript)]
    internal static partial Regex UrlSafeKeyPattern();

    /// <summary>
    /// The pattern is fixed, so IsReference has no effect on this attribute.
    /// </summary>
    internal override Regex Pattern => UrlSafeKeyPattern();

    /// <inheritdoc />
    protected override ValidationResult? ValidateResourceKey(string value, ValidationContext validationContext)
    {
        // Overriding ValidateResourceKey lets the base length checks run first.
        if (!Pattern.IsMatch(value))
        {
            return new ValidationResult($"The {DisplayName} field must start with an alphanumerical character and only contain alphanumerical characters, hyphen or underscore.", validationContext.MemberNames());
        }

        return ValidationResult.Success;
    }
}
