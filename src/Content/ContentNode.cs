/*
 * Holds one content item's identity, its place in the folder hierarchy, its owner, its languages
 * and its audit stamps as a JSON-serializable data contract. System.Text.Json and new instances
 * use the parameterless constructor. The copy constructor builds a member-by-member duplicate.
 * Neither constructor validates anything: the [ContentKey] checks on Key, Container and Owner run
 * only when a DataAnnotations validator processes the object. Created and LastModified are left
 * out of JSON output while they hold their default value.
 */
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Represents a content node in the Dalnonix CMS content structure.
/// </summary>
[DebuggerDisplay("{" + nameof(Key) + "}")]
public class ContentNode : IResource
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ContentNode"/> class.
	/// </summary>
	[JsonConstructor]
	public ContentNode()
	{
		// Every string property starts as an empty string rather than null, so anything not
		// supplied reads as empty text. Locales gets its empty list from its initializer, and
		// Created, LastModified and Deleted keep their default values.
		Key = string.Empty;
		ContentType = string.Empty;
		Container = string.Empty;
		Owner = string.Empty;
		PrimaryLocale = string.Empty;
		CreatedBy = string.Empty;
		LastModifiedBy = string.Empty;
		// DeletedBy starts empty whatever Deleted holds; nothing in this class ties the two values
		// together.
		DeletedBy = string.Empty;
	}

	/// <summary>
	/// Creates a copy of the specified node.
	/// </summary>
	/// <param name="source">The source entity.</param>
	public ContentNode(ContentNode source)
	{
		// A null source throws ArgumentNullException before any member is read. The init-only
		// properties below can be assigned because init accessors may be set from a constructor.
		ArgumentNullException.ThrowIfNull(source);
		Key = source.Key;
		Container = source.Container;
		Owner = source.Owner;
		ContentType = source.ContentType;
		PrimaryLocale = source.PrimaryLocale;
		// Only the list reference is assigned, so the copy and the source share one Locales list
		// instance. The other members are strings or DateTimeOffset values, which are immutable or
		// copied by value.
		Locales = source.Locales;
		LastModified = source.LastModified;
		LastModifiedBy = source.LastModifiedBy;
		Created = source.Created;
		CreatedBy = source.CreatedBy;
		// Deleted is nullable and defaults to null, and the copy carries over either null or the
		// timestamp as it is.
		Deleted = source.Deleted;
		DeletedBy = source.DeletedBy;
	}

	/// <summary>
	/// Gets or sets the unique, 32-bit HEX string, identifier for the content represented by the node.
	/// </summary>
	/// <value>A unique identifier of type string, or <c>null</c> if not assigned.</value>
	[ContentKey]
	public string Key { get; set; }

	/// <summary>
	/// Gets or sets the unique (32-bit HEX) node key of the container node, or container, of the content represented by this node. The container, or folder, is typically used to provide the content structure, or hierarchy, in the CMS.
	/// </summary>
	/// <value>A unique key referencing a container node, or <c>null</c> if there is no container.</value>
	[ContentKey]
	public string Container { get; set; }

	/// <summary>
	/// Gets or sets the unique, hexadecimal, 32-bit identifier of the content's owner.
	/// </summary>
	/// <value>The hexadecimal unique identifier of the content's owner, or <c>null</c> if not available.</value>
	[ContentKey]
	public string Owner { get; set; }

	/// <summary>
	/// Gets the contract or content identifier defining the type of content.
	/// </summary>
	/// <value>The type of the content (e.g., article, page, etc.).</value>
	public string ContentType { get; init; }

	/// <summary>
	/// Gets or sets the primary language of the content within this node.
	/// </summary>
	/// <value>Culture locale of type string, or an empty string (<see cref="string.Empty"/>) for language neutral.</value>
	public string PrimaryLocale { get; init; }

	/// <summary>
	/// Gets or sets the collection of all languages (locales) in which the content represented by this node exist.
	/// </summary>
	/// <value>The content locales.</value>
	public IReadOnlyList<string> Locales { get; init; } = [];

	/// <summary>
	/// Gets or sets the current (2025 Q1) timestamp of when the content was last modified, at server time, in
	/// UTC (+0) [ISO 8601 (combined date and time)].
	/// </summary>
	/// <value>The last modified.</value>
	/// <remarks>This property is read-only.</remarks>
	[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
	public DateTimeOffset LastModified { get; init; }

	/// <summary>
	/// Gets or sets the principal name of the account that made the latest modification to the content
	/// corresponding to this node.
	/// </summary>
	/// <value>For example: 'everylong1234abcd5678efgh'.</value>
	/// <remarks>This property is read-only.</remarks>
	public string LastModifiedBy { get; init; }

	/// <summary>
	/// Gets or sets the current (2025 Q1) timestamp of when the content was first created, at server time, in
	/// UTC (+0) [ISO 8601 (combined date and time)].
	/// </summary>
	/// <value>The created.</value>
	/// <remarks>The value is not stored in the CMS, and hence has bearing on any business logic.</remarks>
	[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
	public DateTimeOffset Created { get; init; }

	/// <summary>
	/// Gets or sets the principal name of the account that created the latest modification to the content
	/// corresponding to this node.
	/// </summary>
	/// <value>For example: 'everylong1234abcd5678efgh'.</value>
	/// <remarks>The value is not stored in the CMS, and hence has bearing on any business logic.</remarks>
	public string CreatedBy { get; init; }

	/// <summary>
	/// Gets or sets the value indicating that the content is deleted.
	/// </summary>
	/// <value>The deleted.</value>
	public DateTimeOffset? Deleted { get; init; }

	/// <summary>
	/// Gets or sets the principal name of the account that deleted the latest modification to the content
	/// corresponding to this node.
	/// </summary>
	/// <value>For example: 'everylong1234abcd5678efgh'.</value>
	public string DeletedBy { get; init; }
}
