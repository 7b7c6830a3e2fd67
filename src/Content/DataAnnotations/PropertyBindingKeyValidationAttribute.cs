/*
 * Validates property mapping paths, given either as a single string or as the keys of a mapping
 * dictionary. Each path is split on dots, and every segment is checked against the reference-key
 * rules of ResourceKeyAttribute. The first failing segment produces an error that embeds the base
 * message.
 */
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
internal sealed class PropertyBindingKeyValidationAttribute : ResourceKeyAttribute
{
    private const char Separator = '.';

    public PropertyBindingKeyValidationAttribute() : base("key")
    {
        // Switches the inherited Pattern to the reference pattern, which also allows a leading
        // underscore and colons.
        IsReference = true;
    }

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if (value is string propertyReference)
        {
            return IsPropertyPartValid(propertyReference, validationContext);
        }

        if (value is IDictionary<string, PropertyMapping> propertyMappings)
        {
            foreach (var propertyMapping in propertyMappings.Keys)
            {
                var result = IsPropertyPartValid(propertyMapping, validationContext);
                // ValidationResult.Success is null, so this is a null check, and validation stops
                // at the first bad key.
                if (result != ValidationResult.Success)
                {
                    return result;
                }
            }
        }

        return ValidationResult.Success;
    }

    private ValidationResult? IsPropertyPartValid(string propertyReference, ValidationContext validationContext)
    {
        // Example: "hero.9title" splits into "hero" and "9title", and the second part fails the
        // pattern. A one-character part such as "a" fails the inherited minimum length of 2, and
        // so does the empty part between two dots or beside a leading or trailing dot, which the
        // inherited rules would let through.
        var propertyParts = propertyReference.Split(Separator);
        foreach (var propertyPart in propertyParts)
        {
            var result = propertyPart.Length == 0 && propertyParts.Length > 1
                ? new ValidationResult($"The {DisplayName} field must be a string with a minimum length of {MinLength} characters.")
                : base.IsValid(propertyPart, validationContext);
            if (result != ValidationResult.Success)
            {
                return new ValidationResult($"The part '{propertyPart}' in property mapping '{propertyReference}' is illegal due to {result!.ErrorMessage}");
            }
        }

        return ValidationResult.Success;
    }
}
