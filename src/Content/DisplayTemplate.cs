/*
 * Defines a display template that must be tied to exactly one target: a node type, a base type or
 * a content type. It carries named display settings in a case-insensitive dictionary, plus audit
 * fields. The private TypeAssociationRestriction attribute sits on the class, reads the whole
 * template from the validation context, and enforces the one-target rule. The copy constructor
 * copies each setting, which in turn copies its choices.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

[TypeAssociationRestriction]
[DebuggerDisplay("{Key} ({DisplayName})")]
[DisplayName("Display Template")]
public class DisplayTemplate : IResource
{
    /// <summary>
    /// Kept case-insensitive by both constructors and the `init` accessor.
    /// </summary>
    private Dictionary<string, DisplaySetting> _settings;

    [JsonConstructor]
    public DisplayTemplate()
    {
        Key = "";
        DisplayName = "";
        NodeType = "";
        ContentType = "";
        CreatedBy = "";
        LastModifiedBy = "";
        _settings = new Dictionary<string, DisplaySetting>(StringComparer.OrdinalIgnoreCase);
    }

    public DisplayTemplate(DisplayTemplate source)
    {
        ArgumentNullException.ThrowIfNull(source);
        Key = source.Key;
        DisplayName = source.DisplayName;
        NodeType = source.NodeType;
        BaseType = source.BaseType;
        ContentType = source.ContentType;
        IsDefault = source.IsDefault;
        Created = source.Created;
        CreatedBy = source.CreatedBy;
        LastModified = source.LastModified;
        LastModifiedBy = source.LastModifiedBy;
        // Each setting is copied through DisplaySetting's copy constructor, so the copy and the
        // source share no settings or choices.
        _settings = source.Settings.ToDictionary(x => x.Key, x => new DisplaySetting(x.Value), StringComparer.OrdinalIgnoreCase);
    }

    [ResourceKey("key")]
    public string Key { get; set; }

    [Required(ErrorMessage = "The 'displayName' field is required.")]
    [MaxLength(255, ErrorMessage = "The 'displayName' field must be a string with a maximum length of 255 characters.")]
    public string DisplayName { get; set; }

    [ResourceKey("nodeType", MaxLength = 50)]
    public string NodeType { get; set; }

    /// <summary>
    /// The validator is told to accept both empty and undefined values here.
    /// </summary>
    [StringEnumValidation<ContentBaseType>(AllowEmptyValues = true, AllowUndefinedValues = true)]
    public ContentBaseType? BaseType { get; set; }

    public string ContentType { get; set; }

    public bool IsDefault { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset Created { get; init; }

    public string CreatedBy { get; init; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset LastModified { get; init; }

    public string LastModifiedBy { get; init; }

    [ResourceKeyDictionary("settings")]
    [JsonObjectCreationHandling(JsonObjectCreationHandling.Populate)]
    [MaxItems]
    public IDictionary<string, DisplaySetting> Settings
    {
        get => _settings;
        // Null throws, and keys that differ only by case make ToDictionary throw.
        init => _settings = value?.ToDictionary(StringComparer.OrdinalIgnoreCase) ?? throw new ArgumentNullException(nameof(value));
    }

    /// <summary>
    /// Applied at class level, so the value argument is not used and the template comes from
    /// validationContext.ObjectInstance.
    /// </summary>
    private sealed class TypeAssociationRestrictionAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var template = (DisplayTemplate)validationContext.ObjectInstance;
            var hasNodeType = !string.IsNullOrEmpty(template.NodeType);
            // A base type counts as set only when it has a value whose Length is above zero.
            var hasBaseType = template.BaseType.HasValue && template.BaseType.Value.Length > 0;
            var hasContentType = !string.IsNullOrEmpty(template.ContentType);
            
            // With no target, the error is reported against NodeType, for example a template with
            // all three fields empty.
            if (!hasNodeType && !hasBaseType && !hasContentType)
            {
                return new ValidationResult($"The display template '{template.Key}' must be associated with a node type, base type or content type.", new[] { nameof(DisplayTemplate.NodeType) });
            }

            // Only the first matching case is returned. Node type with both others gives the
            // "multiple types" error on NodeType. Node type with one other reports that other
            // field, for example NodeType "hero" with ContentType "article" reports ContentType.
            if (hasNodeType)
            {
                if (hasBaseType && hasContentType)
                {
                    return new ValidationResult($"The display template '{template.Key}' is associated with multiple types. Templates can only be associated with a single type.", new[] { nameof(DisplayTemplate.NodeType) });
                }

                if (hasBaseType)
                {
                    return new ValidationResult($"The display template '{template.Key}' is associated with both a node type and a base type. Templates can only be associated with a single type.", new[] { nameof(DisplayTemplate.BaseType) });
                }

                if (hasContentType)
                {
                    return new ValidationResult($"The display template '{template.Key}' is associated with both a node type and a content type. Templates can only be associated with a single type.", new[] { nameof(DisplayTemplate.ContentType) });
                }
            }
            else
            {
                // Without a node type, only the base type plus content type pairing is an error,
                // and it is reported on ContentType; a single target passes.
                if (hasBaseType && hasContentType)
                {
                    return new ValidationResult($"The display template '{template.Key}' is associated with both a base type and a content type. Templates can only be associated with a single type.", new[] { nameof(DisplayTemplate.ContentType) });
                }
            }

            return ValidationResult.Success;
        }
    }
}
