/*
 * Adds a list of access levels to a security identity, forming one entry of a resource's access
 * rights.
 */
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Represents an access control entry for a specific security identity.
/// </summary>
internal class AccessControlEntry : SecurityIdentity
{
    private AccessLevel[]? _access;

    /// <summary>
    /// Gets the access levels granted to the security identity for the resource associated with an <see cref="AccessControlEntry" />.
    /// </summary>
    /// <remarks>
    /// Access levels may limit what operations can be performed on a resource for a given user.
    /// </remarks>
    [JsonPropertyOrder(100)]
    [StringEnumValidation<AccessLevel>(AllowEmptyValues = true)]
    [MaxItems]
    public IEnumerable<AccessLevel>? Access
    {
        get => _access;
        // ToArray copies the incoming sequence. Later changes to the caller's list, or a lazy
        // query that runs again, therefore leave the stored levels alone. Null stays null.
        set => _access = value?.ToArray();
    }
}
