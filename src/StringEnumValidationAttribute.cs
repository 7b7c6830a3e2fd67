/*
 * Validates a property holding either one string-enum value or a collection of them. A null value
 * always passes, leaving presence checks to other attributes. A single value is checked for
 * emptiness and then handed to the per-value IsValid(TEnum, ValidationContext) overload, which
 * returns null when the value passes. A collection is checked for being empty, then each item for
 * emptiness and per-value rules, stopping at the first failure, and finally for duplicates. Values
 * of any other type pass unchecked.
 */
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1;

/// <summary>
/// Validates that a string-based enum or a collection of string-based enums conforms to predefined value constraints.
/// </summary>
/// <remarks>By default, empty values, undefined values, and duplicate values are not allowed. Use the
/// appropriate properties to override these restrictions as needed.</remarks>
/// <typeparam name="TEnum">The string-based enum type to validate. Must implement IStringEnum<TEnum> and be a value type.</typeparam>
[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
internal sealed class StringEnumValidationAttribute<TEnum> : ValidationAttribute
    where TEnum : struct, IStringEnum<TEnum>
{
    /// <summary>
    /// Gets or sets a value indicating whether empty values are allowed.
    /// </summary>
    public bool AllowEmptyValues { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether undefined values are allowed.
    /// </summary>
    public bool AllowUndefinedValues { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether duplicate values are allowed.
    /// </summary>
    /// <remarks>If disabled the collection does not allow duplicates.</remarks>
    public bool AllowDuplicates { get; set; }

    /// <summary>
    /// Gets or sets the maximum allowed length for the content serialized to JSON.
    /// </summary>
    // Note: MaxLength must be bigger than memberName.Length + "[\"\"]," (spacial chars) to avoid false positives for unsupported
    // values when serializing/deserializing collections.
    public int MaxLength { get; set; } = 50;

    /// <summary>
    /// Gets or sets the string values of enum from <typeparamref name="TEnum"/> that are explicitly considered 'unsupported'
    /// offering a more granular control over specific values. By default, all defined values are supported.
    /// </summary>
    /// <remarks>This property allows fine-grained control over specific enum values, which can be particularly useful in
    /// scenarios where certain values should be excluded without disallowing undefined values entirely. The comparison is
    /// case-insensitive.</remarks>
    public string[] UnsupportedValues { get; set; } = [];

    /// <inheritdoc />
    protected override ValidationResult IsValid(object? value, ValidationContext validationContext)
    {
        if (value is null)
        {
            return ValidationResult.Success;
        }

        if (value is TEnum stringEnum)
        {
            // An empty single value is the only case AllowEmptyValues governs here; the per-value
            // overload is never reached for it.
            if (stringEnum.Length == 0)
            {
                if (AllowEmptyValues == false)
                {
                    return new ValidationResult($"The {validationContext.DisplayName} field is required.", MemberNames(validationContext));
                }

                return ValidationResult.Success;
            }

            // The per-value overload returns null on success, so null is turned into Success here.
            return IsValid(stringEnum, validationContext) ?? ValidationResult.Success;
        }
        else if (value is IEnumerable<TEnum> stringEnumCollection)
        {
            // The collection is enumerated several times (Any, foreach, Distinct and two Count
            // calls), so a lazily built sequence is run again on each pass.
            if (stringEnumCollection.Any() == false)
            {
                if (AllowEmptyValues == false)
                {
                    return new ValidationResult($"The {validationContext.DisplayName} field cannot be empty.", MemberNames(validationContext));
                }

                return ValidationResult.Success;
            }
            else
            {
                foreach (var item in stringEnumCollection)
                {
                    // Empty items inside a collection fail whatever AllowEmptyValues says; that
                    // flag only covers a collection with no items at all.
                    if (item.Length == 0)
                    {
                        return new ValidationResult($"The {validationContext.DisplayName} field does not support empty values.", MemberNames(validationContext));
                    }

                    // Items are checked in collection order and the first failing item's result is
                    // returned, so later failures are not reported.
                    var result = IsValid(item, validationContext);
                    if (result is not null)
                    {
                        return result;
                    }
                }

                if (AllowDuplicates == false)
                {
                    // Distinct uses TEnum's default equality comparer; with WebhookFilterOperator,
                    // whose equality ignores case, [StringIn, (WebhookFilterOperator)"stringin"]
                    // gives 1 distinct item against a count of 2 and fails.
                    var uniqueItems = stringEnumCollection.Distinct();
                    if (uniqueItems.Count() != stringEnumCollection.Count())
                    {
                        return new ValidationResult($"The {validationContext.DisplayName} field does not support duplicate values.", MemberNames(validationContext));
                    }
                }
            }
        }
        return ValidationResult.Success;
    }

    /// <summary>
    /// Checks one non-empty value against MaxLength, AllowUndefinedValues and UnsupportedValues,
    /// and returns null when the value passes.
    /// </summary>
    private ValidationResult? IsValid(TEnum value, ValidationContext validationContext)
    {
        var text = value.ToString()!;
        if (text.Length > MaxLength
            || (AllowUndefinedValues == false && TEnum.IsDefined(value) == false)
            || UnsupportedValues.Contains(text, StringComparer.OrdinalIgnoreCase))
        {
            return UnsupportedValueResult(validationContext, value);
        }

        return null;
    }

    private static ValidationResult UnsupportedValueResult(ValidationContext validationContext, TEnum value)
    {
        return new ValidationResult($"The {validationContext.DisplayName} field does not support the value '{value}'.", MemberNames(validationContext));
    }

    /// <summary>
    /// Returns the member name as a one-item list so the error is bound to that property, or null
    /// when the context has no member name.
    /// </summary>
    private static IEnumerable<string>? MemberNames(ValidationContext validationContext)
    {
        return validationContext.MemberName is not null
            ? [validationContext.MemberName]
            : null;
    }
}
