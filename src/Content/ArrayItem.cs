/*
 * Describes the element schema of an array property: its data type, value and length bounds,
 * pattern, enumeration and the content types it may or may not hold. Attributes check each member
 * on its own, and Validate adds the cross-field rule that component items must name a content
 * type. The type-list and editor-settings setters, and the copy constructor, copy what they
 * receive, so an instance never stores the caller's own list or dictionary objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

public class ArrayItem : IValidatableObject
{
    private List<string> _allowedTypes;

    private List<string> _restrictedTypes;

    private IDictionary<string, object?>? _editorSettings;

    public ArrayItem()
    {
        Format = string.Empty;
        Pattern = string.Empty;
        ContentType = string.Empty;

        _allowedTypes = new();
        _restrictedTypes = new();
    }

    /// <summary>
    /// The lists are copied into new lists, but their elements are shared. EditorSettings goes
    /// through its setter, which builds a new case-insensitive dictionary.
    /// </summary>
    public ArrayItem(ArrayItem source)
    {
        ArgumentNullException.ThrowIfNull(source);
        Type = source.Type;
        Format = source.Format;
        ContentType = source.ContentType;
        Minimum = source.Minimum;
        Maximum = source.Maximum;
        MinLength = source.MinLength;
        MaxLength = source.MaxLength;
        Pattern = source.Pattern;
        Enum = source.Enum?.ToList();
        _allowedTypes = source.AllowedTypes.ToList();
        _restrictedTypes = source.RestrictedTypes.ToList();
        EditorSettings = source.EditorSettings;
    }

    /// <summary>
    /// Every data type except array is accepted, so an item cannot itself be an array.
    /// </summary>
    [Required(ErrorMessage = "The 'type' field is required."), StringEnumValidation<PropertyDataType>(UnsupportedValues = ["array"])]
    public PropertyDataType Type { get; set; }

    public string? Format { get; set; }
    public string? ContentType { get; set; }

    [MatchDataType(SupportedTypes = [typeof(int), typeof(double), typeof(DateTimeOffset)])]
    public PropertyMatchedValue? Minimum { get; set; }

    [MatchDataType(SupportedTypes = [typeof(int), typeof(double), typeof(DateTimeOffset)]), GreaterThanOrEqual(nameof(Minimum))]
    public PropertyMatchedValue? Maximum { get; set; }

    [NonNegative]
    public int? MinLength { get; set; }

    [NonNegative, GreaterThanOrEqual(nameof(MinLength))]
    public int? MaxLength { get; set; }

    [EcmaRegexPattern]
    public string? Pattern { get; set; }

    [MaxItems]
    public IList<EnumerationValue>? Enum { get; set; }

    [ResourceKeyList("allowedTypes", IsReference = true), MaxItems]
    public IList<string> AllowedTypes
    {
        get => _allowedTypes;
        // Null throws ArgumentNullException. Otherwise the value is copied, so later changes to
        // the caller's list do not reach this item.
        set => _allowedTypes = (value ?? throw new ArgumentNullException(nameof(value))).ToList();
    }

    [ResourceKeyList("restrictedTypes", IsReference = true), MaxItems]
    public IList<string> RestrictedTypes
    {
        get => _restrictedTypes;
        set => _restrictedTypes = (value ?? throw new ArgumentNullException(nameof(value))).ToList();
    }

    public IDictionary<string, object?>? EditorSettings
    {
        get => _editorSettings;
        // Keys are matched ignoring case. Input holding two keys that differ only in case makes
        // the Dictionary constructor throw ArgumentException.
        set => _editorSettings = value is null ? null : new Dictionary<string, object?>(value, StringComparer.OrdinalIgnoreCase);
    }

    IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
    {
        // Example: Type Component with an empty ContentType yields one error tied to ContentType.
        // Any other type, or a non-empty key, yields nothing.
        if (Type == PropertyDataType.Component && string.IsNullOrEmpty(ContentType))
        {
            yield return new ValidationResult(
                errorMessage: $"The content type key is required on array items of type '{PropertyDataType.Component}'.",
                memberNames: [nameof(ContentType)]);
        }
    }
}
