/*
 * Describes an external content source: which handler type serves it, where its data comes from,
 * which content type and base type the result has, and how source properties map onto that type,
 * plus audit stamps. The Required, MaxLength, ResourceKey, ContentSourceKey and
 * StringEnumValidation attributes define the checks a DataAnnotations validator applies; the class
 * itself enforces nothing.
 * System.Text.Json and new instances use the parameterless constructor, and the other constructor
 * copies an existing source.
 */
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using System.Web;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Defines how handlers of external content providers operate.
/// </summary>
/// <seealso cref="Dalnonix.Cms.Contracts.V1.Content.IResource" />
public class ContentSource : IResource
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ContentSource"/> class.
	/// </summary>
	[JsonConstructor]
	public ContentSource()
	{
		// Strings start empty rather than null, and PropertyMappings starts as a new empty
		// instance. BaseType is left at its default value.
		Key = string.Empty;
		DisplayName = string.Empty;
		SourceKey = string.Empty;
		Type = string.Empty;
		SourceType = string.Empty;
		PropertyMappings = new PropertyMappings();
		// DateTimeOffset.MinValue equals default(DateTimeOffset), so
		// JsonIgnoreCondition.WhenWritingDefault leaves these timestamps out of JSON output until
		// real values are assigned.
		Created = DateTimeOffset.MinValue;
		CreatedBy = string.Empty;
		LastModified = DateTimeOffset.MinValue;
		LastModifiedBy = string.Empty;
	}

	/// <summary>
	/// Creates a new content source, based on the provided source.
	/// </summary>
	/// <param name="source">Source to create copy of.</param>
	public ContentSource(ContentSource source)
	{
		// Every member is copied, including the init-only audit fields, which a constructor is
		// allowed to assign.
		Key = source.Key;
		DisplayName = source.DisplayName;
		SourceKey = source.SourceKey;
		SourceType = source.SourceType;
		Type = source.Type;
		BaseType = source.BaseType;
		// PropertyMappings is assigned by reference, so the copy and the original share one
		// PropertyMappings instance.
		PropertyMappings = source.PropertyMappings;
		Created = source.Created;
		CreatedBy = source.CreatedBy;
		LastModified = source.LastModified;
		LastModifiedBy = source.LastModifiedBy;
	}

	/// <summary>
	/// Gets or sets the identifier of this instance. Must be a resource key.
	/// </summary>
	[ContentSourceKey]
	public string Key { get; set; }

	/// <summary>
	/// Gets or sets the content type identifier for the data built from this source.
	/// </summary>
	[Required(ErrorMessage = "The 'type' field is required.")]
	[MaxLength(50, ErrorMessage = "The 'type' field must be a string with a maximum length of 50 characters.")]
	public string Type { get; set; }

	/// <summary>
	/// Gets or sets the identifier of the URL content source, e.g. file path or remote API endpoint.
	/// </summary>
	[Required(ErrorMessage = "The 'sourceKey' field is required.")]
	[MaxLength(50, ErrorMessage = "The 'sourceKey' field must be a string with a maximum length of 50 characters.")]
	public string SourceKey { get; set; }

	/// <summary>
	/// Gets or sets the identifier for the handler, subscribing to CmsContent.[eventType].[sourceType],
	/// facilitating the data in this source, e.g. local file or remote API (built from the source key).
	/// </summary>
	[ResourceKey("SourceType")]
	[MaxLength(255, ErrorMessage = "The 'sourceType' field must be a string with a maximum length of 255 characters.")]
	[Required(ErrorMessage = "The 'sourceType' field is required.")]
	public string SourceType { get; set; }

	/// <summary>
	/// Gets or sets the user-friendly name of the content source (not used as part of the URI).
	/// </summary>
	[MaxLength(255, ErrorMessage = "The 'displayName' field must be a string with a maximum length of 255 characters.")]
	[Required(ErrorMessage = "The 'displayName' field is required.")]
	public string DisplayName { get; set; }

	/// <summary>
	/// Gets or sets the time this identity was created, in ISO-8601 UTC format.
	/// </summary>
	/// <remarks>This property is read-only for V1 (not stored).</remarks>
	[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
	public DateTimeOffset Created { get; init; }

	/// <summary>
	/// Gets or sets the name of the identity that created this instance.
	/// </summary>
	public string CreatedBy { get; init; }

	/// <summary>
	/// Gets or sets the time this identity was last modified, in ISO-8601 UTC format.
	/// </summary>
	/// <remarks>This property is read-only for V1 (not stored).</remarks>
	[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
	public DateTimeOffset LastModified { get; init; }

	/// <summary>
	/// Gets or sets the name of the identity that last modified this instance.
	/// </summary>
	/// <remarks>This property is read-only for V1.</remarks>
	public string LastModifiedBy { get; init; }

	/// <summary>
	/// Gets or sets the native base type of the content type.
	/// </summary>
	[Required(ErrorMessage = "The 'baseType' field is required.")]
	[StringEnumValidation<ContentBaseType>(AllowUndefinedValues = true)]
	public ContentBaseType BaseType { get; set; }

	/// <summary>
	/// Gets or sets the property mappings from source properties to target content type properties.
	/// </summary>
	[Required(ErrorMessage = "The 'propertyMappings' field is required.")]
	public PropertyMappings PropertyMappings { get; set; }
}
