/*
 * PropertyMapping pairs a required, key-validated From value with a Binding. PropertyMappings
 * carries an optional key, display name and key format, each under its own validation attribute.
 * Both records start their strings empty and compare by their fields.
 */
using System.ComponentModel.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

public record PropertyMapping
{
    private string _from;
    private string _binding;

    [Required(ErrorMessage = "The 'from' field is required.")]
    [PropertyBindingKeyValidation]
    public string From
    {
        get => _from;
        set => _from = value;
    }

    /// <summary>
    /// Reads and writes _binding and carries no validation, so an empty binding passes.
    /// </summary>
    public string Binding
    {
        get => _binding;
        set => _binding = value;
    }

    public PropertyMapping()
    {
        this._from = string.Empty;
        this._binding = string.Empty;
    }
}

public record PropertyMappings
{
    private string? _key;
    private string? _displayName;
    private V1.Content.KeyFormat? _keyFormat;

    /// <summary>
    /// MaxLength skips null values, so both null and the constructor's empty string pass, while 256
    /// characters fail.
    /// </summary>
    [MaxLength(255, ErrorMessage = "The 'key' field must be a string with a maximum length of 255 characters.")]
    public string? Key
    {
        get => _key;
        set => _key = value;
    }

    [MaxLength(255, ErrorMessage = "The 'displayName' field must be a string with a maximum length of 255 characters.")]
    public string? DisplayName
    {
        get => _displayName;
        set => _displayName = value;
    }

    [KeyFormat]
    public V1.Content.KeyFormat? KeyFormat
    {
        get => _keyFormat;
        set => _keyFormat = value;
    }

    public PropertyMappings()
    {
        this._key = "";
        this._displayName = "";
    }
}
