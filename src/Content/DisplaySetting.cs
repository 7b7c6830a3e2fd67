/*
 * Describes one display setting: its label, an editor name, a sort order and a set of choices
 * keyed by name. The choices dictionary always ignores case: the constructor, the copy constructor
 * and the `init` accessor each build it with OrdinalIgnoreCase. Copying also copies each choice,
 * so the copy shares no choice objects with its source.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

[DebuggerDisplay("{Key} ({DisplayName})")]
public class DisplaySetting
{
    /// <summary>
    /// Case-insensitive, so the choice keys "Large" and "large" collide.
    /// </summary>
    private Dictionary<string, DisplaySettingChoice> _choices;

    [JsonConstructor]
    public DisplaySetting()
    {
        DisplayName = "";
        Editor = "";
        _choices = new Dictionary<string, DisplaySettingChoice>(StringComparer.OrdinalIgnoreCase);
    }

    public DisplaySetting(DisplaySetting source)
    {
        ArgumentNullException.ThrowIfNull(source);
        DisplayName = source.DisplayName;
        Editor = source.Editor;
        SortOrder = source.SortOrder;
        // Every choice goes through its copy constructor, so changing a choice on the copy leaves
        // the source's choice unchanged.
        _choices = source.Choices.ToDictionary(x => x.Key, x => new DisplaySettingChoice(x.Value), StringComparer.OrdinalIgnoreCase);
    }

    [Required(ErrorMessage = "The 'displayName' field is required.")]
    [MaxLength(255, ErrorMessage = "The 'displayName' field must be a string with a maximum length of 255 characters.")]
    public string DisplayName { get; set; }

    [MaxLength(50, ErrorMessage = "The 'editor' field must be a string with a maximum length of 50 characters.")]
    public string Editor { get; set; }

    public int SortOrder { get; set; }

    [ResourceKeyDictionary("choices")]
    [JsonObjectCreationHandling(JsonObjectCreationHandling.Populate)]
    [MaxItems]
    public IDictionary<string, DisplaySettingChoice> Choices
    {
        get => _choices;
        // Null throws, and incoming keys that differ only by case make ToDictionary throw.
        init => _choices = value?.ToDictionary(StringComparer.OrdinalIgnoreCase) ?? throw new ArgumentNullException(nameof(value));
    }
}
