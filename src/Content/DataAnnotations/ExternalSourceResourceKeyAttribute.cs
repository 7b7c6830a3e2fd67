/*
 * Validates a resource key that lives under an external source prefix, such as "graph:". A
 * non-empty value must start with the prefix, and the rest, even when empty, must pass the
 * inherited length and pattern rules. Null, non-string and empty values pass.
 */
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

/// <summary>
/// Validates that a string is a resource key prefixed with an external source identifier.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
internal sealed class ExternalSourceResourceKeyAttribute(string prefix, string displayName) : ResourceKeyAttribute(displayName)
{
    /// <summary>
    /// Gets the prefix the key must start with.
    /// </summary>
    public string Prefix { get; } = prefix;

    /// <inheritdoc />
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if (value is string { Length: > 0 } key)
        {
            if (!key.StartsWith(Prefix, StringComparison.Ordinal))
            {
                return new ValidationResult($"The {DisplayName} field must start with '{Prefix}'.", validationContext.MemberNames());
            }

            // The inherited rules let an empty rest through, so "graph:" alone is held to the
            // minimum length here.
            var rest = key[Prefix.Length..];
            if (rest.Length < MinLength)
            {
                return new ValidationResult($"The {DisplayName} field must be a string with a minimum length of {MinLength} characters.", validationContext.MemberNames());
            }

            return base.IsValid(rest, validationContext);
        }

        return ValidationResult.Success;
    }
}
