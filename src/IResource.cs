using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1
{
    /// <summary>
    /// Provides access to an embedded resource metadata used for requesting a resource but should be 
    /// excluded from mutable resource requests make by the client.
    /// </summary>
    public interface IResource
    {
        /// <summary>
        /// A guid or URL-friendly key identifying the resource. If not specified a guid-based key is automatically generated.
        /// The key cannot contain spaces and is case-sensitive and must be unique.
        /// </summary>
        [CreateOnly]
        string Key { get; set; }

        /// <summary>
        /// Gets the <see cref="DateTimeOffset"/> the resource was created.
        /// </summary>
        DateTimeOffset Created { get; }

        /// <summary>
        /// Gets the <see cref="IResource"/> user or application that created the resource, otherwise <c>null</c>.
        /// </summary>
        string? CreatedBy { get; }

        /// <summary>
        /// Gets the <see cref="DateTimeOffset"/> the resource was last modified.
        /// </summary>
        DateTimeOffset LastModified { get; }

        /// <summary>
        /// Gets the <see cref="IResource"/> user or application that last modified the resource, otherwise <see langword="null"/>.
        /// </summary>
        string? LastModifiedBy { get; }
    }
}
