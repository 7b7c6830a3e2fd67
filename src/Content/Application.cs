/*
 * Describes a site application: its type, entry point, the hosts it answers on and the preview URL
 * formats per key, together with string-backed enums for host types and application types. The
 * parameterless constructor serves JSON binding. The copy constructor clones each host and the
 * preview dictionary, so the copy can be edited apart from the source. Validation combines
 * property attributes with Validate, which forbids preview settings for in-process websites.
 * ApplicationHostType and ApplicationType follow one open-enum pattern: case-insensitive equality,
 * canonical instances returned on conversion, and a known-value set for validation.
 */
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Represents an application.
/// </summary>
/// <remarks>
/// <para>An application consist of application logic to create user interface views, a data source for content retrieval and search, assets and user interface customizations.</para>
/// </remarks>
[DisplayName("Application")]
[DebuggerDisplay("{Key} ({Type})")]
internal class Application : IResource, IValidatableObject
{
    /// <summary>
    /// Initializes a new instance of the <see cref="Application"/> class.
    /// </summary>
    [JsonConstructor]
    public Application()
    {
        // Every non-nullable reference starts filled, so nothing is null after binding a body that
        // omits fields. Type stays at its default, which holds no underlying string.
        Key = "";
        DisplayName = "";
        Source = "";
        CreatedBy = "";
        LastModifiedBy = "";
        EntryPoint = ContentReference.Empty;
        Hosts = [];
        // Preview keys compare ignoring case, so "en" and "EN" name the same entry. Assigning "EN"
        // replaces "en", and adding both throws.
        PreviewUrlFormats = new Dictionary<string, string>(
            StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Initializes a new, deep-copied instance of the <see cref="Application"/>.
    /// </summary>
    /// <param name="source">
    /// The source object to copy.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// If <paramref name="source"/> is <see langword="null"/>.
    /// </exception>
    public Application(Application source)
    {
        ArgumentNullException.ThrowIfNull(source);

        // Strings and flags are assigned straight across, and EntryPoint and AssetsRoot take the
        // same ContentReference values the source holds.
        Key = source.Key;
        DisplayName = source.DisplayName;
        Type = source.Type;
        Source = source.Source;
        EntryPoint = source.EntryPoint;
        AssetsRoot = source.AssetsRoot;
        IsDefault = source.IsDefault;
        UseApplicationSpecificAssets = source.UseApplicationSpecificAssets;
        // Each host is rebuilt through ApplicationHost's copy constructor, so editing a host of
        // the copy leaves the source's hosts unchanged.
        Hosts = [.. source.Hosts.Select(h => new ApplicationHost(h))];
        UsePreviewTokens = source.UsePreviewTokens;
        // Copies into a new case-insensitive dictionary. If the source holds keys that differ only
        // by case, which can happen when a case-sensitive dictionary was assigned to it, this copy
        // throws ArgumentException on the duplicate.
        PreviewUrlFormats = new Dictionary<string, string>(
            source.PreviewUrlFormats,
            StringComparer.OrdinalIgnoreCase);
        Created = source.Created;
        CreatedBy = source.CreatedBy;
        LastModified = source.LastModified;
        LastModifiedBy = source.LastModifiedBy;
    }

    /// <summary>
    /// Gets or sets the name of the application.
    /// </summary>
    [ResourceKey("key")]
    public string Key { get; set; }

    /// <summary>
    /// Gets or sets the display name of the application.
    /// </summary>
    /// <remarks>
    /// Maximum length is 255 characters.
    /// </remarks>
    [Required(ErrorMessage = "The 'displayName' field is required.")]
    [MaxLength(255, ErrorMessage = "The 'displayName' field must be a string with a maximum length of 255 characters.")]
    public string DisplayName { get; set; }

    /// <summary>
    /// Gets the type of the application.
    /// </summary>
    [Required(ErrorMessage = "The 'type' field is required.")]
    [StringEnumValidation<ApplicationType>]
    [CreateOnly]
    public ApplicationType Type { get; set; }

    /// <summary>
    /// Gets or sets the resource source of the user interface.
    /// </summary>
    /// <remarks>
    /// <para>
    /// It can be either 'host', 'modules' or an external url.
    /// </para>
    /// </remarks>
    public string Source { get; init; }

    /// <summary>
    /// Gets or sets the entry point of the application.
    /// </summary>
    [Required(ErrorMessage = "The 'entryPoint' field is required.")]
    [NotEmpty(ErrorMessage = "The 'entryPoint' field is required.")]
    public ContentReference EntryPoint { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the application is the default
    /// application for the site.
    /// </summary>
    public bool IsDefault { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether to use assets for the application.
    /// </summary>
    public bool UseApplicationSpecificAssets { get; set; } = false;

    /// <summary>
    /// Gets the content reference to the content folder containing
    /// assets for the user interface customizations.
    /// </summary>
    /// <remarks>
    /// Will be the same as <c>ContentAssetsID</c> if specified in
    /// the user interface metadata.
    /// </remarks>
    public ContentReference? AssetsRoot { get; init; }

    /// <summary>
    /// Gets the hosts associated with the application.
    /// </summary>
    [MaxItems]
    public IList<ApplicationHost> Hosts { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether to use preview tokens for the application.
    /// </summary>
    public bool UsePreviewTokens { get; set; }

    /// <summary>
    /// Gets or sets the preview URL template for the application.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    [JsonObjectCreationHandling(JsonObjectCreationHandling.Populate)]
    [MaxItems]
    public IDictionary<string, string> PreviewUrlFormats { get; set; }

    /// <summary>
    /// Gets the creation date and time.
    /// </summary>
    /// <remarks>
    /// Automatically maintained by the server. Client-provided values are ignored.
    /// </remarks>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset Created { get; init; }

    /// <summary>
    /// Gets the creation author.
    /// </summary>
    /// <remarks>
    /// Automatically maintained by the server. Client-provided values are ignored.
    /// </remarks>
    public string CreatedBy { get; init; }

    /// <summary>
    /// Gets the last modification date and time.
    /// </summary>
    /// <remarks>
    /// Automatically maintained by the server. Client-provided values are ignored.
    /// </remarks>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset LastModified { get; init; }

    /// <summary>
    /// Gets the last modification author.
    /// </summary>
    /// <remarks>
    /// Automatically maintained by the server. Client-provided values are ignored.
    /// </remarks>
    public string LastModifiedBy { get; init; }

    /// <summary>
    /// Reached after the attribute checks pass, and adds rules that involve two fields. The two
    /// checks run independently, so one request can get both errors.
    /// </summary>
    IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
    {
        // ApplicationType equality ignores case, so a type converted from "INPROCESSWEBSITE" is
        // caught here too. Any other type, including an unknown one, skips both checks.
        if (Type == ApplicationType.InProcessWebsite)
        {
            if (UsePreviewTokens)
                yield return new ValidationResult("The 'usePreviewTokens' field is not supported for in-process website applications.", [nameof(UsePreviewTokens)]);

            // The property pattern treats null as empty. Null and an empty dictionary both pass,
            // and only one or more entries fail.
            if (PreviewUrlFormats is { Count: > 0 })
                yield return new ValidationResult("The 'previewUrlFormats' field is not supported for in-process website applications.", [nameof(PreviewUrlFormats)]);
        }
    }
}

/// <summary>
/// Represents an application host.
/// </summary>
[DebuggerDisplay("{Authority} ({Type})")]
internal class ApplicationHost
{
    /// <summary>
    /// Used for JSON binding. Authority and Locale start empty, while Type and PreferredUrlScheme
    /// keep their default values.
    /// </summary>
    [JsonConstructor]
    public ApplicationHost()
    {
        Authority = "";
        Locale = "";
    }

    /// <summary>
    /// Copies the four host values one for one. Application's copy constructor uses this to clone
    /// each host.
    /// </summary>
    public ApplicationHost(ApplicationHost source)
    {
        ArgumentNullException.ThrowIfNull(source);

        Authority = source.Authority;
        Type = source.Type;
        Locale = source.Locale;
        PreferredUrlScheme = source.PreferredUrlScheme;
    }

    /// <summary>
    /// Gets or sets the authority component of the user interface host URI.
    /// </summary>
    [Required(ErrorMessage = "The 'authority' field is required.")]
    [MaxLength(255, ErrorMessage = "The 'authority' field must be a string with a maximum length of 255 characters.")]
    public string Authority { get; set; }

    /// <summary>
    /// Gets or sets user interface host type.
    /// </summary>
    [StringEnumValidation<ApplicationHostType>(AllowEmptyValues = true)]
    public ApplicationHostType Type { get; set; }

    /// <summary>
    /// Gets or sets the locale to use for the user interface host.
    /// </summary>
    /// <remarks>
    /// <para>
    /// If not provided, the default locale for the user will be used.
    /// </para>
    /// </remarks>
    public string Locale { get; set; }

    /// <summary>
    /// Gets or sets the preferred URL scheme to use for the user interface host.
    /// </summary>
    [StringEnumValidation<UrlScheme>(AllowEmptyValues = true)]
    public UrlScheme PreferredUrlScheme { get; set; }
}

/// <summary>
/// Defines values for application host types.
/// </summary>
/// <remarks>
/// <para>
/// Application host types define how a host is used to reach the application.
/// </para>
/// </remarks>
[StringEnum]
[TypeConverter(typeof(ApplicationHostTypeTypeConverter))]
[JsonConverter(typeof(ApplicationHostTypeJsonConverter))]
[DebuggerDisplay("{_value,nq}")]
internal readonly struct ApplicationHostType
    : IStringEnum<ApplicationHostType>
    , IEquatable<ApplicationHostType>
{
    /// <summary>
    /// Null only in default(ApplicationHostType), which Length, ToString, Equals and GetHashCode
    /// treat as empty. A host bound without a type keeps this value, and its attribute is set to
    /// allow empty values.
    /// </summary>
    private readonly string? _value;

    /// <summary>
    /// Private, so outside code gets instances only from the named properties or the explicit
    /// string conversion.
    /// </summary>
    private ApplicationHostType(string value)
    {
        _value = value;
    }

    /// <summary>
    /// Gets the length of the underlying value.
    /// </summary>
    [JsonIgnore]
    public int Length => _value?.Length ?? 0;

    /// <inheritdoc/>
    public override string ToString() => _value ?? string.Empty;

    /// <summary>
    /// Determines whether two values are equal, ignoring case.
    /// </summary>
    public bool Equals(ApplicationHostType other)
        => string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase)
        || (string.IsNullOrEmpty(_value) && string.IsNullOrEmpty(other._value));

    /// <summary>
    /// Matches only a boxed ApplicationHostType. Any other object, including the string "preview",
    /// compares unequal.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object? obj) => obj is ApplicationHostType other && Equals(other);

    /// <summary>
    /// Null and "" hash to 0 and compare equal. Other values use the case-insensitive hash, so
    /// "PREVIEW" and "preview" give the same hash, as Equals requires.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode()
        => string.IsNullOrEmpty(_value) ? 0 : _value.GetHashCode(StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Throws on null. "redirectpermanent" finds RedirectPermanent in ValueSet and returns it, so
    /// ToString restores "redirectPermanent". Unknown text is kept and later fails IsDefined.
    /// </summary>
    public static explicit operator ApplicationHostType(string value)
    {
        ArgumentNullException.ThrowIfNull(value);

        var candidate = new ApplicationHostType(value);
        return ValueSet.TryGetValue(candidate, out var known) ? known : candidate;
    }

    /// <summary>
    /// Both operators delegate to Equals. So == ignores case, and a default value equals one
    /// converted from "".
    /// </summary>
    public static bool operator ==(ApplicationHostType left, ApplicationHostType right) => left.Equals(right);

    public static bool operator !=(ApplicationHostType left, ApplicationHostType right) => !left.Equals(right);

    /// <summary>
    /// Gets the known values.
    /// </summary>
    public static IList<ApplicationHostType> GetValues() => Values;

    /// <summary>
    /// Determines whether the value is one of the known values.
    /// </summary>
    public static bool IsDefined(ApplicationHostType value) => ValueSet.Contains(value);

    /// <summary>
    /// Determines whether the value is missing or empty.
    /// </summary>
    public static bool IsNullOrEmpty(ApplicationHostType? value) => !value.HasValue || value.Value.Length == 0;

    /// <summary>
    /// Gets a user interface host representing the application and the explicit default user interface for it.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A preview host type can be used instead of this host type to reach all content.
    /// </para>
    /// </remarks>
    public static ApplicationHostType Default { get; } = new("default");

    /// <summary>
    /// Gets a user interface host representing the authoritative destination for the application.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The base URI of the authority can be used as a redirect if a default host is not configured.
    /// </para>
    /// <para>
    /// A preview host type can be used instead of this host type to reach all content.
    /// </para>
    /// </remarks>
    public static ApplicationHostType Primary { get; } = new("primary");

    /// <summary>
    /// Gets a user interface host type for a host that can be used to preview any content
    /// from any site or application.
    /// </summary>
    public static ApplicationHostType Preview { get; } = new("preview");

    /// <summary>
    /// Gets a user interface host type that can be used to redirect to the application using
    /// permanent URI redirection.
    /// </summary>
    public static ApplicationHostType RedirectPermanent { get; } = new("redirectPermanent");

    /// <summary>
    /// Gets a user interface host type that can be used to redirect to the application using
    /// temporary URI redirection.
    /// </summary>
    public static ApplicationHostType RedirectTemporary { get; } = new("redirectTemporary");

    /// <summary>
    /// Gets a user interface host type that is used by the CMS integration within other systems.
    /// </summary>
    public static ApplicationHostType Edit { get; } = new("edit");

    /// <summary>
    /// Gets a user interface host type that can be used to get the original, unmodified, media item source
    /// instead of a processed version using <c>?w=...</c> and/or <c>?h=....</c>.
    /// </summary>
    public static ApplicationHostType Media { get; } = new("media");

    /// <summary>
    /// Must follow the seven properties, because static initializers run in declaration order. The
    /// array order is the order GetValues reports.
    /// </summary>
    private static readonly ApplicationHostType[] Values = [Default, Primary, Preview, RedirectPermanent, RedirectTemporary, Edit, Media];
    /// <summary>
    /// Uses the struct's case-insensitive equality, so one set serves both IsDefined and the
    /// conversion lookup.
    /// </summary>
    private static readonly HashSet<ApplicationHostType> ValueSet = new(Values);
}

/// <summary>
/// Defines values for application types.
/// </summary>
/// <remarks>
/// <para>
/// Application types define a specific way for running the application.
/// </para>
/// </remarks>
[StringEnum]
[TypeConverter(typeof(ApplicationTypeTypeConverter))]
[JsonConverter(typeof(ApplicationTypeJsonConverter))]
[DebuggerDisplay("{_value,nq}")]
internal readonly struct ApplicationType
    : IStringEnum<ApplicationType>
    , IEquatable<ApplicationType>
{
    /// <summary>
    /// Holds null for default(ApplicationType), which Length reports as 0 and IsNullOrEmpty as
    /// empty.
    /// </summary>
    private readonly string? _value;

    private ApplicationType(string value)
    {
        _value = value;
    }

    /// <summary>
    /// Gets the length of the underlying value.
    /// </summary>
    [JsonIgnore]
    public int Length => _value?.Length ?? 0;

    /// <inheritdoc/>
    public override string ToString() => _value ?? string.Empty;

    /// <summary>
    /// Determines whether two values are equal, ignoring case.
    /// </summary>
    public bool Equals(ApplicationType other)
        => string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase)
        || (string.IsNullOrEmpty(_value) && string.IsNullOrEmpty(other._value));

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object? obj) => obj is ApplicationType other && Equals(other);

    /// <summary>
    /// The hash ignores case to match Equals, and null and empty share hash 0.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode()
        => string.IsNullOrEmpty(_value) ? 0 : _value.GetHashCode(StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Throws on null. "Website" returns the Website instance and prints as "website", while
    /// "desktop" becomes a new, undefined value.
    /// </summary>
    public static explicit operator ApplicationType(string value)
    {
        ArgumentNullException.ThrowIfNull(value);

        var candidate = new ApplicationType(value);
        return ValueSet.TryGetValue(candidate, out var known) ? known : candidate;
    }

    /// <summary>
    /// == goes through Equals, so the comparison with InProcessWebsite in Application.Validate
    /// ignores case.
    /// </summary>
    public static bool operator ==(ApplicationType left, ApplicationType right) => left.Equals(right);

    public static bool operator !=(ApplicationType left, ApplicationType right) => !left.Equals(right);

    /// <summary>
    /// Gets the known values.
    /// </summary>
    public static IList<ApplicationType> GetValues() => Values;

    /// <summary>
    /// Determines whether the value is one of the known values.
    /// </summary>
    public static bool IsDefined(ApplicationType value) => ValueSet.Contains(value);

    /// <summary>
    /// Determines whether the value is missing or empty.
    /// </summary>
    public static bool IsNullOrEmpty(ApplicationType? value) => !value.HasValue || value.Value.Length == 0;

    /// <summary>
    /// Gets a value that represents an application running as a website with a separate user interface
    /// and a content data API.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This application type can use any site or application as its content source.
    /// </para>
    /// </remarks>
    public static ApplicationType Website { get; } = new("website");

    /// <summary>
    /// Gets a value that represents an application running as an in-process website with
    /// a user interface and a content data API.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This application type can use any site or application as its content source.
    /// </para>
    /// </remarks>
    public static ApplicationType InProcessWebsite { get; } = new("inProcessWebsite");

    /// <summary>
    /// Declared after Website and InProcessWebsite, so their initializers have already run. Moving
    /// it above them would fill the array and set with default values.
    /// </summary>
    private static readonly ApplicationType[] Values = [ Website, InProcessWebsite, ];
    private static readonly HashSet<ApplicationType> ValueSet = new(Values);
}
