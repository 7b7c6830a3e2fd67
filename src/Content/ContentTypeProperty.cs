/*
 * Describes one property of a content type: its data type, display metadata, range and length
 * limits, an optional list of allowed values, and nested item rules for arrays. Attribute
 * validators check each field on its own. `IValidatableObject.Validate` then applies the rules
 * that span fields, such as the Component restrictions and the enumeration checks. Those
 * enumeration checks go through `ValidateEnum` and `IsEnumValueValid`, and `ValidateEnum` is
 * internal so the same rules can run for array items under another path prefix.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

public class ContentTypeProperty : IValidatableObject
{
    /// <summary>
    /// Stays null until `EditorSettings` is assigned, because the constructor does not set it.
    /// </summary>
    private IDictionary<string, object> _editorSettings;

    [JsonConstructor]
    public ContentTypeProperty()
    {
        DisplayName = string.Empty;
        Description = string.Empty;
        Group = string.Empty;
        Format = string.Empty;
        ContentType = string.Empty;
        Pattern = string.Empty;
        // These start as empty lists rather than null, and the copy constructor copies them
        // without a null check.
        AllowedTypes = new List<string>();
        RestrictedTypes = new List<string>();
    }

    public ContentTypeProperty(ContentTypeProperty source)
    {
        ArgumentNullException.ThrowIfNull(source);
        Type = source.Type;
        Format = source.Format;
        DisplayName = source.DisplayName;
        Description = source.Description;
        IsRequired = source.IsRequired;
        IsLocalized = source.IsLocalized;
        SortOrder = source.SortOrder;
        Group = source.Group;
        IndexingType = source.IndexingType;
        DisplayMode = source.DisplayMode;
        ContentType = source.ContentType;
        Minimum = source.Minimum;
        Maximum = source.Maximum;
        MinLength = source.MinLength;
        MaxLength = source.MaxLength;
        MinItems = source.MinItems;
        MaxItems = source.MaxItems;
        Pattern = source.Pattern;
        // Enum and Items stay null when the source has none; otherwise they get a new list and a
        // new ArrayItem.
        Enum = source.Enum?.ToList();
        Items = source.Items == null ? null : new ArrayItem(source.Items);
        AllowedTypes = source.AllowedTypes.ToList();
        RestrictedTypes = source.RestrictedTypes.ToList();
        EditorSettings = source.EditorSettings;
    }

    [Required(ErrorMessage = "The 'type' field is required.")]
    [JsonPropertyOrder(-100)]
    [StringEnumValidation<PropertyDataType>]
    public PropertyDataType Type { get; set; }

    [JsonPropertyOrder(-99)]
    public string Format { get; set; }

    public string ContentType { get; set; }

    [MaxLength(255, ErrorMessage = "The 'displayName' field must be a string with a maximum length of 255 characters.")]
    public string DisplayName { get; set; }

    [MaxLength(2000, ErrorMessage = "The 'description' field must be a string with a maximum length of 2000 characters.")]
    public string Description { get; set; }

    public bool IsLocalized { get; set; }

    public bool IsRequired { get; set; }

    public string Group { get; set; }

    public int SortOrder { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public IndexingType IndexingType { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    [StringEnumValidation<PropertyDisplayMode>(AllowEmptyValues = true)]
    public PropertyDisplayMode DisplayMode { get; set; }

    /// <summary>
    /// Accepts int, double or DateTimeOffset values, and Maximum below must be at least this value.
    /// </summary>
    [MatchDataType(SupportedTypes = [ typeof(int), typeof(double), typeof(DateTimeOffset) ])]
    public PropertyMatchedValue? Minimum { get; set; }

    [MatchDataType(SupportedTypes = [ typeof(int), typeof(double), typeof(DateTimeOffset) ])]
    [GreaterThanOrEqual(nameof(Minimum))]
    public PropertyMatchedValue? Maximum { get; set; }

    [MaxItems]
    public IList<EnumerationValue> Enum { get; set; }

    [NonNegative]
    public int? MinLength { get; set; }

    [NonNegative]
    [GreaterThanOrEqual(nameof(MinLength))]
    public int? MaxLength { get; set; }

    [EcmaRegexPattern]
    public string Pattern { get; set; }

    [NonNegative]
    public int? MinItems { get; set; }

    [NonNegative]
    [GreaterThanOrEqual(nameof(MinItems))]
    public int? MaxItems { get; set; }

    [ResourceKeyList("allowedTypes", IsReference = true)]
    [MaxItems]
    public IList<string> AllowedTypes { get; set; }

    [ResourceKeyList("restrictedTypes", IsReference = true)]
    [MaxItems]
    public IList<string> RestrictedTypes { get; set; }

    [MaxItems]
    public IDictionary<string, object> EditorSettings
    {
        get { return _editorSettings; }
        // Any assigned dictionary is copied into a case-insensitive one, and null is stored as
        // null.
        set { _editorSettings = value == null ? null : new Dictionary<string, object>(value, StringComparer.OrdinalIgnoreCase); }
    }

    public ArrayItem Items { get; set; }

    /// <summary>
    /// All failures are yielded lazily, so one property can report several errors at once, for
    /// example a Component that is both required and localized.
    /// </summary>
    IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
    {
        if (Type == PropertyDataType.Component)
        {
            if (string.IsNullOrEmpty(ContentType))
            {
                yield return new ValidationResult(
                    $"The content type key is required on properties of type '{PropertyDataType.Component}'.",
                    new[] { nameof(ContentType) });
            }

            if (IsRequired)
            {
                yield return new ValidationResult(
                    $"The 'isRequired' field cannot be set on properties of type '{PropertyDataType.Component}'. Set individual fields on the component type as required instead.",
                    new[] { nameof(IsRequired) });
            }

            if (IsLocalized)
            {
                yield return new ValidationResult(
                    $"The 'isLocalized' field cannot be set on properties of type '{PropertyDataType.Component}'. Set individual fields on the component type as localized instead.",
                    new[] { nameof(IsLocalized) });
            }
        }
        // A non-empty top-level enum takes precedence: items.enum is checked only when the
        // top-level enum is null or empty and the type is Array.
        if (Enum is { Count: > 0 })
        {
            foreach (ValidationResult r in ValidateEnum(Type, Enum, "enum"))
                yield return r;
        }
        else if (Type == PropertyDataType.Array)
        {
            if (Items?.Enum is { Count: > 0 })
            {
                foreach (ValidationResult r in ValidateEnum(Items.Type, Items.Enum, "items.enum"))
                    yield return r;
            }
        }
    }

    /// <summary>
    /// Each result names the failing member as prefix[index].value or prefix[index].displayName,
    /// for example "items.enum[2].value".
    /// </summary>
    internal static IEnumerable<ValidationResult> ValidateEnum(
    PropertyDataType enumType,
    IList<EnumerationValue> enumerationValues,
    string prefix)
    {
        ModelTypeResolver.Resolve(enumType);
        // Detecting duplicates relies on the equality that PropertyMatchedValue defines.
        var seenValues = new HashSet<PropertyMatchedValue>();
        var seenDisplayNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var (enumValue, idx) in enumerationValues.Select((v, i) => (v, i)))
        {
            // Validate value type matches enum type       
            if (!IsEnumValueValid(enumType, enumValue.Value))
            {
                yield return new ValidationResult(
                    $"The value '{enumValue.Value}' in '{prefix}[{idx}]' is not valid for type '{enumType}'.",
                    new[] { $"{prefix}[{idx}].value" }
                );
            }
            else if (!seenValues.Add(enumValue.Value))
            {
                yield return new ValidationResult(
                    "The enum field cannot contain duplicate values.",
                    new[] { $"{prefix}[{idx}].value" }
                );
            }

            // Validate display values are unique
            if (!seenDisplayNames.Add(enumValue.DisplayName))
            {
                yield return new ValidationResult(
                    "The enum field cannot contain duplicate display names.",
                    new[] { $"{prefix}[{idx}].displayName" }
                );
            }
        }
    }

    /// <summary>
    /// Only String, Integer, Float and DateTime can carry enum values, and every other data type
    /// returns false. For Float, 3 (int) and 3.5 (double) both pass, while for Integer, 3.5 fails.
    /// For String, an empty or null string fails.
    /// </summary>
    private static bool IsEnumValueValid(PropertyDataType type, PropertyMatchedValue value)
    {
        Type actual = value.ValueType;
        if (actual == null)
        {
            return false;
        }
        if (type == PropertyDataType.String)
        {
            return actual == typeof(string) && !string.IsNullOrEmpty(value.Value as string);
        }
        else if (type == PropertyDataType.Integer)
        {
            return actual == typeof(int);
        }
        else if (type == PropertyDataType.Float)
        {
            return actual == typeof(double) //System.Text.Json deserializes floats as double
                || actual == typeof(int);  //...and integers as int (thus 'int to float' support)
        }
        else if (type == PropertyDataType.DateTime)
        {
            return actual == typeof(DateTimeOffset);
        }
        return false;
    }
}
