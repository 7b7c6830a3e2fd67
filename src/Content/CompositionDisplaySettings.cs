/*
 * Holds a display template name and optional settings for a composition node, keeping the settings
 * in a dictionary whose keys ignore case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

public sealed class CompositionDisplaySettings
{
    private Dictionary<string, string>? _settings;

    [JsonConstructor]
    public CompositionDisplaySettings()
    {
        DisplayTemplate = "";
    }

    public CompositionDisplaySettings(CompositionDisplaySettings source)
    {
        ArgumentNullException.ThrowIfNull(source);
        DisplayTemplate = source.DisplayTemplate;
        Settings = source.Settings;
    }

    [Required(ErrorMessage = "The 'displayTemplate' field is required.")]
    public string DisplayTemplate { get; set; }

    [JsonObjectCreationHandling(JsonObjectCreationHandling.Populate), MaxItems]
    public IDictionary<string, string>? Settings
    {
        get => _settings;
        // Each assignment copies the value into a new case-insensitive dictionary, and null clears
        // the settings. Two keys that differ only in case make ToDictionary throw
        // ArgumentException.
        set => _settings = value?.ToDictionary(StringComparer.OrdinalIgnoreCase);
    }
}
