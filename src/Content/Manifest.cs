/*
 * Groups the four collections that make up an import or export manifest, plus the time of the last
 * successful update. The copy constructor makes a copy that enumerates each source sequence once
 * and copies its items.
 */
using System.Text.Json.Serialization;

using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Representation of the manifest for import/export
/// </summary>
public class Manifest
{
    /// <summary>Locales</summary>
    [MaxItems]
    public IEnumerable<Locale>? Locales { get; set; } = null!;

    /// <summary>Property Groups</summary>
    [MaxItems]
    public IEnumerable<PropertyGroup>? PropertyGroups { get; set; } = null!;

    /// <summary>Content Types</summary>
    [MaxItems]
    public IEnumerable<ContentType>? ContentTypes { get; set; } = null!;

    /// <summary>Display Templates</summary>
    [MaxItems]
    public IEnumerable<DisplayTemplate>? DisplayTemplates { get; set; } = null!;

    /// <summary>
    /// The calculated UTC date <c>Manifest</c> last successful updated
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset LastModified { get; set; }

    /// <summary>
    /// Constructor for the manifest
    /// </summary>
    [JsonConstructor]
    public Manifest()
    {
    }

    /// <inheritdoc />
    public Manifest(Manifest source)
    {
        ArgumentNullException.ThrowIfNull(source);

        // A null collection stays null; otherwise each locale is rebuilt through its copy
        // constructor into a new collection, so later changes to the source sequence or its items
        // are not seen here.
        Locales = source.Locales != null ? [..source.Locales.Select(x => new Locale(x))] : null;
        ContentTypes = source.ContentTypes != null ? [..source.ContentTypes.Select(x => new ContentType(x))] : null;
        PropertyGroups =  source.PropertyGroups != null ? [..source.PropertyGroups.Select(x => new PropertyGroup(x))] : null;
        DisplayTemplates = source.DisplayTemplates != null ? [..source.DisplayTemplates.Select(x => new DisplayTemplate(x))] : null;
        LastModified = source.LastModified;
    }
}
