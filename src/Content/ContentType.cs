/*
 * Describes a content type in the catalog: its key, display texts, base type or contract status,
 * the types it may contain, the contracts it builds on, composition behaviors, media file
 * extensions, typed properties and optional access rights. Properties are kept in a
 * case-insensitive dictionary that both the init accessor and JSON population preserve. After
 * System.Text.Json fills the object, OnDeserialized drops property entries that are null.
 * Validation combines the member attributes, a private media-extension attribute that reads
 * BaseType from the object being validated, and Validate, which requires a base type for
 * non-contract types.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO;
using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Represents a content type available in the content type catalog.
/// </summary>
[DisplayName("Content Type")]
[DebuggerDisplay("{" + nameof(Key) + "}")]
public class ContentType : IResource, IJsonOnDeserialized, IOriginable, IValidatableObject
{
	/// <summary>
	/// Property names are matched ignoring case, so 'Title' and 'title' are one entry.
	/// </summary>
	private Dictionary<string, ContentTypeProperty> _properties;

	/// <summary>
	/// Initializes a new instance of the <see cref="ContentType"/> class.
	/// </summary>
	[JsonConstructor]
	public ContentType()
	{
		// Lists and strings start empty. BaseType and AccessRights stay null, so a new instance
		// has no base type, and WhenWritingNull leaves its access rights out of JSON.
		Key = string.Empty;
		DisplayName = string.Empty;
		Description = string.Empty;
		Source = string.Empty;
		Created = DateTimeOffset.MinValue;
		CreatedBy = string.Empty;
		LastModified = DateTimeOffset.MinValue;
		LastModifiedBy = string.Empty;
		MayContainTypes = [];
		MediaFileExtensions = [];
		Contracts = [];
		CompositionBehaviors = [];
		_properties = new Dictionary<string, ContentTypeProperty>(StringComparer.OrdinalIgnoreCase);
	}

	/// <summary>
	/// Copy constructor, creates a copy from the specific source.
	/// </summary>
	/// <param name="source">Source to create copy from</param>
	public ContentType(ContentType source)
	{
		ArgumentNullException.ThrowIfNull(source);

		Key = source.Key;
		DisplayName = source.DisplayName;
		Description = source.Description;
		BaseType = source.BaseType;
		Source = source.Source;
		SortOrder = source.SortOrder;
		Created = source.Created;
		CreatedBy = source.CreatedBy;
		LastModified = source.LastModified;
		LastModifiedBy = source.LastModifiedBy;
		IsContract = source.IsContract;
		// Each property value is rebuilt with the ContentTypeProperty copy constructor into a new
		// case-insensitive dictionary, so changes to the copy's dictionary do not reach the
		// source.
		_properties = source.Properties.ToDictionary(x => x.Key, x => new ContentTypeProperty(x.Value), StringComparer.OrdinalIgnoreCase);
		// CloneList gives the copy its own List instances, so adding or removing entries on one
		// side leaves the other unchanged; the elements themselves are the same objects.
		// AccessRights is cloned only when set, so null stays null.
		MayContainTypes = CloneList(source.MayContainTypes);
		MediaFileExtensions = CloneList(source.MediaFileExtensions);
		Contracts = CloneList(source.Contracts);
		CompositionBehaviors = CloneList(source.CompositionBehaviors);
		AccessRights = source.AccessRights == null ? null : CloneList(source.AccessRights);
		return;

		IList<T> CloneList<T>(IList<T> list)
		{
			var clone = new List<T>(list.Count);
			foreach (var item in list)
			{
				clone.Add(item);
			}
			return clone;
		}
	}

	/// <summary>
	/// Gets or sets the identifier for this content type. Or in the case of a contract, it's entry must not be a negation.
	/// </summary>
	/// <value>A valid non-empty resource key, not a negation.</value>
	[ResourceKey("key")]
	public string Key { get; set; }

	/// <summary>
	/// Gets or sets the name of the content type as used in the editor's user interface.
	/// </summary>
	[Required(ErrorMessage = "The 'displayName' field is required.")]
	[MaxLength(255, ErrorMessage = "The 'displayName' field must be a string with a maximum length of 255 characters.")]
	public string DisplayName { get; set; }

	/// <summary>
	/// Gets or sets the description of the content type, which defines the content's purpose and which properties are available.
	/// </summary>
	[MaxLength(255, ErrorMessage = "The 'description' field must be a string with a maximum length of 255 characters.")]
	public string Description { get; set; }

	/// <summary>
	/// Gets or sets the native content type this type is build on.
	/// </summary>
	/// <value>The base type, or <c>null</c> if this type is a contract.</value>
	[StringEnumValidation<ContentBaseType>(AllowEmptyValues = true, AllowUndefinedValues = true)]
	[CreateOnly]
	public ContentBaseType? BaseType { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether this content type is a contract and can't be used for creating content.
	/// </summary>
	/// <value>A <see cref="bool"/> value indicating whether this content type is limited to be used as a contract.</value>
	[CreateOnly]
	public bool IsContract { get; set; }

	/// <summary>
	/// Gets or sets the namespace of where its from, empty if native in the content type repository.
	/// </summary>
	/// <value>The namespace, or module name.</value>
	/// <remarks>Is laways set read-only.</remarks>
	public string Source { get; init; }

	/// <summary>
	/// Gets or sets the numeric value indicating the content type's vanity order when displayed.
	/// </summary>
	public int SortOrder { get; set; }

	/// <summary>
	/// Gets or sets a list of identifiers to other types representing the types that this content type supports.
	/// </summary>
	[ResourceKeyList("mayContainTypes", IsReference = true, AllowWildcard = true)]
	[MaxItems]
	public IList<string> MayContainTypes { get; set; }

	/// <summary>
	/// Gets or sets an optional list of supported media file extensions for media content types.
	/// </summary>
	/// <value>Any applicable media file extension, such as 'jpg' or ' mov'.</value>
	[MediaFileExtensionsValidation]
	[StringList]
	[MaxItems]
	public IList<string> MediaFileExtensions { get; set; }

	/// <summary>
	/// Gets or sets a list of composition behaviors (flags) determining how this content type can be used within experiences.
	/// </summary>
	[StringEnumValidation<CompositionBehavior>(AllowEmptyValues = true)]
	[MaxItems]
	public IList<CompositionBehavior> CompositionBehaviors { get; set; }

	/// <summary>
	/// Gets or sets a list of contract types this content type is derived from and supports (as a sort of base type).
	/// </summary>
	[ResourceKeyList("contracts")]
	[MaxItems]
	public IList<string> Contracts { get; set; }

	/// <summary>
	/// Gets or sets the current (2025 Q1) timestamp of when the content type was first created, at server time, in
	/// UTC (+0) [ISO 8601 (combined date and time)].
	/// </summary>
	/// <remarks>The value is not stored in the CMS, and hence has bearing on any business logic.</remarks>
	[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
	public DateTimeOffset Created { get; init; }

	/// <summary>
	/// Gets or sets the principal name of the account that created the latest modification to the content type.
	/// </summary>
	/// <value>For example: 'everylong1234abcd5678efgh'.</value>
	/// <remarks>The value is not stored in the CMS, and hence has bearing on any business logic.</remarks>
	public string CreatedBy { get; init; }

	/// <summary>
	/// Gets or sets the current (2025 Q1) timestamp of when the content type was last modified, at server time, in
	/// UTC (+0) [ISO 8601 (combined date and time)].
	/// </summary>
	/// <remarks>The value is not stored in the CMS, and hence has bearing on any business logic.</remarks>
	[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
	public DateTimeOffset LastModified { get; init; }

	/// <summary>
	/// Gets or sets the principal name of the account that made the latest modification to the content type.
	/// </summary>
	/// <value>For example: 'everylong1234abcd5678efgh'.</value>
	/// <remarks>The value is not stored in the CMS, and hence has bearing on any business logic.</remarks>
	public string LastModifiedBy { get; init; }

	/// <summary>
	/// Gets or sets the properties of the content type.
	/// </summary>
	/// <value>The properties.</value>
	[ResourceKeyDictionary("properties")]
	[JsonPropertyOrder(100)]
	[JsonObjectCreationHandling(JsonObjectCreationHandling.Populate)]
	[NoNullValues]
	[MaxItems]
	public IDictionary<string, ContentTypeProperty> Properties
	{
		// JsonObjectCreationHandling.Populate makes the deserializer add entries into the
		// dictionary returned here instead of creating its own, so JSON input keeps the
		// case-insensitive comparer.
		get => _properties;
		// The incoming dictionary is copied into a new one using OrdinalIgnoreCase, whatever
		// comparer it had. Names that differ only in case make the Dictionary constructor throw
		// ArgumentException, and null throws ArgumentNullException.
		init => _properties = (value != null
			? new Dictionary<string, ContentTypeProperty>(value, StringComparer.OrdinalIgnoreCase)
			: null) ?? throw new ArgumentNullException(nameof(value));
	}

	/// <summary>
	/// Gets or sets the access rights assigned to this content type. Controls who can read/write and how it's inherited.
	/// </summary>
	/// <value>A list of (unique) access rights, or <c>null</c> to not define/set any.</value>
	/// <remarks>
	/// <para>Leave null/unset if not used.</para>
	/// </remarks>
	[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
	[MaxItems]
	public IList<SecurityIdentity> AccessRights { get; set; }

	void IJsonOnDeserialized.OnDeserialized()
	{
		// Drops properties that were deserialized as null, such as "body": null, once
		// System.Text.Json has finished. The names are collected into a list before any entry is
		// removed.
		foreach (var k in _properties.Where(x => x.Value == null).Select(x => x.Key).ToList())
		{
			_properties.Remove(k);
		}
	}

	IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
	{
		// Validator calls this object-level check only after the member attributes have passed. A
		// contract may have no base type; any other type needs one that
		// ContentBaseType.IsNullOrEmpty does not report as empty.
		if (!IsContract && ContentBaseType.IsNullOrEmpty(BaseType))
		{
			yield return new ValidationResult("The BaseType field is required for non-contract content types.",
				[nameof(BaseType)]);
		}
	}

	/// <summary>
	/// Applied to MediaFileExtensions, this attribute reads the owning ContentType from the
	/// validation context because the allowed extensions depend on BaseType.
	/// </summary>
	private class MediaFileExtensionsValidationAttribute : ValidationAttribute
	{
		private static readonly HashSet<ContentBaseType> MediaBaseTypes = [ContentBaseType.Media, ContentBaseType.Image, ContentBaseType.Video];

		private static readonly string[] MemberNames = [nameof(MediaFileExtensions)];

		/// <summary>
		/// The limit applies to the comma-joined, trimmed, distinct list as a whole, not to each
		/// entry.
		/// </summary>
		private const int MediaFileExtensionsJoinedMaxLength = 255;

		protected override ValidationResult IsValid(object value, ValidationContext validationContext)
		{
			// A null or empty list passes without BaseType being checked, so any content type may
			// leave extensions empty.
			if (value is IList<string> { Count: > 0 } extensions)
			{
				// The cast assumes the attribute sits on a ContentType member; ObjectInstance is
				// the instance being validated.
				var ct = (ContentType)validationContext.ObjectInstance;
				// Extensions are allowed only when BaseType is Media, Image or Video; a null base
				// type, as on a contract, fails.
				if (!ct.BaseType.HasValue || !MediaBaseTypes.Contains(ct.BaseType.Value))
				{
					return new ValidationResult(
						$"The content type '{ct.Key}' has a base type '{ct.BaseType}' that does not support assigning media file extensions.",
						MemberNames);
				}

				// Blank and null entries are skipped. Every other entry must avoid the characters
				// that are invalid in file names, plus '.' and space, so 'jpg' passes while '.jpg'
				// fails. The first bad entry returns the error.
				foreach (var extension in extensions.Where(e => !string.IsNullOrWhiteSpace(e)))
				{
					if (extension.IndexOfAny(InvalidExtensionChars) >= 0)
					{
						return new ValidationResult(
							$"The media file extension '{extension}' contains invalid characters.", MemberNames);
					}
				}

				// Entries are trimmed, blanks are dropped and exact duplicates removed before
				// joining with commas. For example, 'jpg', ' png', 'jpg' give 'jpg,png', length 7,
				// and the total must stay at or under 255. Distinct is case-sensitive, so 'JPG'
				// and 'jpg' both count.
				var joinedLength = string
					.Join(",", extensions.Select(x => x?.Trim()).Where(x => !string.IsNullOrEmpty(x)).Distinct())
					.Length;
				if (joinedLength > MediaFileExtensionsJoinedMaxLength)
				{
					return new ValidationResult(
						$"The content type '{ct.Key}' has a list of supported media file extensions that exceeds the max supported length.",
						MemberNames);
				}
			}

			return ValidationResult.Success;
		}

		/// <summary>
		/// Path.GetInvalidFileNameChars depends on the operating system, so an entry rejected on
		/// one platform can pass on another.
		/// </summary>
		private static readonly char[] InvalidExtensionChars = [.. Path.GetInvalidFileNameChars(), '.', ' '];
	}
}
