/*
 * Holds the access control entries for one resource, identified by its key, and a flag saying
 * whether the rights come from an ancestor. The copy constructor builds a new entry list but
 * shares the entry objects with the source. The IResource audit members return fixed minimum or
 * empty values.
 */
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Represents the collection of access control entries associated with a specific resource.
/// </summary>
internal class AccessRights : IResource
{
    /// <summary>
    /// Initializes a new instance of the AccessRights.
    /// </summary>
    public AccessRights()
    {
        // Entries starts as an empty list, which fails the MinLength(1) rule until an entry is
        // added.
        Key = "";
        Entries = [];
    }

    /// <summary>
    /// Initializes a new instance of the AccessRights as a copy of another instance.
    /// </summary>
    /// <param name="source">
    /// The source object to copy.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// If <paramref name="source"/> is <see langword="null"/>.
    /// </exception>
    public AccessRights(AccessRights source)
    {
        ArgumentNullException.ThrowIfNull(source);

        Key = source.Key;
        ResourceType = source.ResourceType;
        IsInherited = source.IsInherited;

        // A new list in the same order, holding the same entry objects the source holds.
        Entries = [.. source.Entries];
    }

    /// <summary>
    /// Gets the identifier of the resource whose access control entries are contained in an <see cref="AccessRights" />.
    /// </summary>
    public string Key { get; set; }

    /// <summary>
    /// Gets the resource type.
    /// </summary>
    /// <remarks>
    /// The server ignores any value provided.
    /// </remarks>
    public ResourceType ResourceType { get; init; }

    /// <summary>
    /// Gets or sets the security identities that are associated with the specific access levels.
    /// </summary>
    [MinLength(1, ErrorMessage = "The 'entries' field must have at least one entry.")]
    [NoNullValues]
    [MaxItems]
    public ICollection<AccessControlEntry> Entries { get; set; }

    /// <summary>
    /// Gets a value indicating whether the access rights are configured locally or inherited from another resource.
    /// </summary>
    /// <remarks>
    /// Specify whether the access rights should be inherited or sets the explicit entries.
    /// If set to <see langword="true"/>, access rights are inherited from an ancestor and any
    /// value provided for the <see cref="Entries"/> property will be ignored.
    /// If set to <see langword="false"/>, access control entries must be explicitly provided.
    /// </remarks>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public bool IsInherited { get; init; }

    /// <summary>
    /// The audit members are explicit IResource implementations that return DateTimeOffset.MinValue
    /// and empty strings. Because they are not public properties, they are not serialized.
    /// </summary>
    DateTimeOffset IResource.Created => DateTimeOffset.MinValue;

    string IResource.CreatedBy => "";

    DateTimeOffset IResource.LastModified => DateTimeOffset.MinValue;

    string IResource.LastModifiedBy => "";
}
