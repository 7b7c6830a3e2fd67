using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.Content.Json;
using System.Text;
using System.Globalization;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Web;
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Represents a reference to a specific version of a content node.
/// </summary>
[JsonConverter(typeof(ContentReferenceUriConverter))]
public sealed record ContentReference
{
	// cms://content/[<external-source-key>/]<key>[?loc=<locale>&ver=<version>]

	private const string CmsContentScheme = "cms://content";

	/// <summary>
	/// These backing fields exist so the init accessors can throw on null. Every public constructor
	/// fills all four, with an empty string meaning not set.
	/// </summary>
	private readonly string _key;

	private readonly string _locale;

	private readonly string _version;

	/// <summary>
	/// An empty source leaves the source segment out of ToString and is skipped by GetHashCode.
	/// </summary>
	private readonly string _source;

	/// <summary>
	/// Query string parameter used to specify the version of the content.
	/// </summary>
	public const string VersionQueryParameter = "ver";

	/// <summary>
	/// Query string parameter used for specifying the locale.
	/// </summary>
	public const string LocaleQueryParameter = "loc";

	/// <summary>
	/// Represents an empty content reference with no associated content.
	/// </summary>
	/// <remarks>This value can be used wherever a null reference would be appropriate, but a default or
	/// placeholder reference is required. The instance does not point to any actual content entity.</remarks>
	public static readonly ContentReference Empty = new();

	/// <summary>
	/// Initializes a new instance of the <see cref="ContentReference"/> class.
	/// </summary>
	public ContentReference() : this(locale: string.Empty, version: string.Empty, key: string.Empty)
	{ }

	/// <summary>
	/// Initializes a new instance of the <see cref="ContentReference"/> class.
	/// </summary>
	/// <param name="key">The content's UUID (32-bit).</param>
	public ContentReference(string key) : this(key, string.Empty, string.Empty)
	{ }

	/// <summary>
	/// Initializes a new instance of the <see cref="ContentReference"/> class.
	/// </summary>
	/// <param name="key">The content's UUID (32-bit).</param>
	/// <param name="locale">The locale (e.g. 'en' or 'sv-SE') to use.</param>
	public ContentReference(string key, string locale) : this(key, locale, string.Empty)
	{ }

	/// <summary>
	/// Initializes a new instance of the <see cref="ContentReference"/> class.
	/// </summary>
	/// <param name="key">The content's UUID (32-bit).</param>
	/// <param name="locale">The locale (e.g. 'en' or 'sv-SE') to use.</param>
	/// <param name="version">The version of the associated content (UUID). If an empty string, then it's for the latest version of the content.</param>
	public ContentReference(string key, string locale, string version) : this(key, locale, version, string.Empty)
	{ }

	/// <summary>
	/// Initializes a new instance of the <see cref="ContentReference"/> class.
	/// </summary>
	/// <param name="key">The content's UUID (32-bit).</param>
	/// <param name="locale">The locale (e.g. 'en' or 'sv-SE') to use.</param>
	/// <param name="version">The version of the associated content (UUID). If an empty string, then it's for the latest version of the content.</param>
	/// <param name="source">The identifier of a (external) content source, if the content isn't from the default one.</param>
	public ContentReference(string key, string locale, string version, string source)
	{
		// Each part is checked separately, so the exception names the parameter that was null.
		// Empty strings are accepted and mean the part is absent. Key format is not checked here;
		// that is done by TryParse, ThrowIfInvalid or the [ContentKey] validator.
		_key = key ?? throw new ArgumentNullException(nameof(key));
		_locale = locale ?? throw new ArgumentNullException(nameof(locale));
		_version = version ?? throw new ArgumentNullException(nameof(version));
		_source = source ?? throw new ArgumentNullException(nameof(source));
	}

	/// <summary>
	/// Creates a new content reference, based on the provided source.
	/// </summary>
	/// <param name="original">Source to create copy of.</param>
	private ContentReference(ContentReference original)
	{
		// with-expressions on this record use this copy constructor. It assigns the fields
		// directly, which bypasses the init accessors; the original's values already passed those
		// null checks.
		_key = original._key;
		_locale = original._locale;
		_version = original._version;
		_source = original._source;
	}

	/// <summary>
	/// Declaring EqualityContract here, together with the Equals and GetHashCode below, replaces
	/// the record's member-by-member equality. Records route ==, != and Equals(object) through
	/// Equals(ContentReference), so they all follow the Default comparer's rules.
	/// </summary>
	private Type EqualityContract => typeof(ContentReference);

	/// <summary>
	/// Gets the key value for the current instance.
	/// </summary>
	[ContentKey]
	public string Key { get => _key; init => _key = value ?? throw new ArgumentNullException(nameof(value)); }

	/// <summary>
	/// Gets the locale associated with this instance.
	/// </summary>
	[DataAnnotations.Locale]
	public string Locale { get => _locale; init => _locale = value ?? throw new ArgumentNullException(nameof(value)); }

	/// <summary>
	/// Gets the version of the content, if any.
	/// </summary>
	/// <value>Content's version, else the empty string if none.</value>
	public string Version
	{
		get => _version;
		// A with-expression can clear the version by assigning an empty string, which makes the
		// reference point at the latest version. Assigning null throws ArgumentNullException.
		init => _version = value ?? throw new ArgumentNullException(nameof(value));
	}

	/// <summary>
	/// Gets the source identifier associated with this content reference.
	/// </summary>
	/// <remarks>Use this property to distinguish references originating from different content sources.
	/// An empty string indicates that the reference does not specify a particular source.</remarks>
	public string Source
	{
		get => _source;
		init => _source = value ?? throw new ArgumentNullException(nameof(value));
	}

	/// <summary>
	/// Determines whether the specified <see cref="ContentReference"/> instance has the same key, locale, version, and source as the current instance.
	/// </summary>
	/// <param name="other">An <see cref="ContentReference"/> instance to compare with this instance.</param>
	/// <returns>
	/// <c>true</c> if the specified <see cref="ContentReference"/> instance is equal to the current instance based
	/// on the <see cref="ContentReferenceComparer.Default"/> comparer; otherwise, <c>false</c>.
	/// </returns>
	public bool Equals(ContentReference other) => ContentReferenceComparer.Default.Equals(this, other);

	/// <summary>
	/// Determines whether the specified <see cref="ContentReference"/> instance has the same key, locale, version, and source as the current instance.
	/// </summary>
	/// <param name="other">An <see cref="ContentReference"/> instance to compare with this instance. May be <see langword="null"/>.</param>
	/// <param name="ignoreVersion">A value indicating whether to ignore the version of the content reference when comparing.</param>
	/// <param name="ignoreLocale">A value indicating whether to ignore the locale of the content reference when comparing.</param>
	/// <returns>
	/// <c>true</c> if the specified <see cref="ContentReference"/> instance is equal to the current instance based off specified
	/// parameters; otherwise, <c>false</c>.
	/// </returns>
	public bool Equals(ContentReference other, bool ignoreVersion = false, bool ignoreLocale = false)
	{
		// The flags select one of four shared comparers. With both set, only key and source are
		// compared; with one set, that part is skipped; with neither set, Default is used. Source
		// is compared in every case.
		if (ignoreVersion && ignoreLocale)
		{
			return ContentReferenceComparer.KeyOnly.Equals(this, other);
		}

		if (ignoreVersion)
		{
			return ContentReferenceComparer.IgnoreVersion.Equals(this, other);
		}

		if (ignoreLocale)
		{
			return ContentReferenceComparer.IgnoreLocale.Equals(this, other);
		}

		return ContentReferenceComparer.Default.Equals(this, other);
	}

	/// <summary>
	/// Returns the hash code for this instance, based off the key, locale, and version.
	/// </summary>
	/// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
	public override int GetHashCode()
	{
		// Hashes with the same OrdinalIgnoreCase rules the comparer uses, so keys 'ABC' and 'abc'
		// produce the same hash, as Equals requires. Version is compared exactly but hashed
		// ignoring case, which still gives equal references equal hashes.
		var hashCode = new HashCode();
		hashCode.Add(Key, StringComparer.OrdinalIgnoreCase);
		hashCode.Add(Locale, StringComparer.OrdinalIgnoreCase);
		hashCode.Add(Version, StringComparer.OrdinalIgnoreCase);
		// Source is added only when set. Equal references always have equal Source values, so
		// leaving out the empty case keeps hashes consistent.
		if (!string.IsNullOrEmpty(Source)) hashCode.Add(Source, StringComparer.OrdinalIgnoreCase);
		return hashCode.ToHashCode();
	}

	/// <summary>
	/// Returns the string representation of the content reference.
	/// </summary>
	/// <returns>An empty string if this value is <see cref="Empty"/>, else a <c>cms://</c> URI.</returns>
	/// <remarks>
	/// <para>Never returns <c>null</c>.</para>
	/// <para>
	/// Cms uri format: "cms://content/[<i>source</i>/]<i>key</i>[?loc=<i>locale</i>][&amp;ver=<i>version</i>]".
	/// Parameter <c>loc</c> is only included when a locale is assigned, and parameter <c>ver</c> only when the version is assigned.
	/// </para>
	/// </remarks>
	public override string ToString()
	{
		// A reference without a key yields an empty string even when locale, version or source are
		// set. This matches TryParse, which turns an empty string into Empty.
		if (IsEmpty()) return string.Empty;

		var s = new StringBuilder();

		s.Append($"{CmsContentScheme}/");

		if (HasSource())
		{
			s.Append(CultureInfo.InvariantCulture, $"{Source}/");
		}

		s.Append(_key);

		// The first query parameter gets '?' and the second '&'. Locale 'sv-SE' with version '3'
		// gives '?loc=sv-SE&ver=3', version alone gives '?ver=3', and neither gives no query at
		// all.
		if (HasLocale())
		{
			s.Append(CultureInfo.InvariantCulture, $"?{LocaleQueryParameter}={Locale}");
			if (HasVersion())
			{
				s.Append(CultureInfo.InvariantCulture, $"&{VersionQueryParameter}={Version}");
			}
		}
		else if (HasVersion())
		{
			s.Append(CultureInfo.InvariantCulture, $"?{VersionQueryParameter}={Version}");
		}

		return s.ToString();
	}

	/// <summary>
	/// Determines whether the version is assigned.
	/// </summary>
	/// <returns><c>true</c> if the version is assigned, <c>false</c> otherwise</returns>
	public bool HasVersion() => !string.IsNullOrEmpty(Version);

	/// <summary>
	/// Determines whether the locale is assigned.
	/// </summary>
	/// <returns><c>true</c> if the locale is assigned, <c>false</c> otherwise</returns>
	public bool HasLocale() => !string.IsNullOrEmpty(Locale);

	/// <summary>
	/// Determines whether the source is assigned.
	/// </summary>
	/// <returns><c>true</c> if the source is assigned, <c>false</c> otherwise</returns>
	public bool HasSource() => !string.IsNullOrEmpty(Source);

	/// <summary>
	/// Determines whether this reference has no key set, and thus is the same as <see cref="Empty"/>.
	/// </summary>
	/// <returns><c>true</c> if this object is <see cref="Empty"/>, <c>false</c> otherwise.</returns>
	public bool IsEmpty() => _key.Length == 0;

	/// <summary>
	/// Determines whether this reference is <c>null</c> or <see cref="Empty"/>.
	/// </summary>
	/// <param name="reference">Reference to evaluate.</param>
	/// <returns>
	/// <c>true</c> if the reference is <c>null</c> or has no key, else <c>false</c>.
	/// </returns>
	public static bool IsNullOrEmpty([NotNullWhen(false)] ContentReference reference) => reference == null || reference.IsEmpty();

	/// <summary>
	/// Attempts to convert a string to a <see cref="ContentReference"/> instance.
	/// </summary>
	/// <param name="value">The string to convert.</param>
	/// <param name="result">An instance of <see cref="ContentReference"/> if the conversion succeeded; otherwise, <see langword="null"/>.</param>
	/// <returns><see langword="true"/> if the string was successfully converted; otherwise, <see langword="false"/>.</returns>
	public static bool TryParse(string value, [MaybeNullWhen(false)] out ContentReference result)
	{
		// Setting null first assigns the out parameter on every failing path.
		result = null;

		// Null and empty input succeed and return the shared Empty instance, mirroring what
		// ToString produces for an empty reference.
		if (string.IsNullOrEmpty(value))
		{
			result = Empty;
			return true;
		}

		// Only absolute URIs with scheme cms, authority content and at least one path segment get
		// past this check. Anything else, including a bare key with no scheme, falls through to
		// false.
		if (Uri.TryCreate(value, UriKind.Absolute, out Uri uri) && uri.IsContentFormatted())
		{
			bool hasSourceSegment = uri.Segments.Length > 2;
			string key = RemoveTrailingSlash(hasSourceSegment ? uri.Segments[2] : uri.Segments[1]);
			// A key that fails ContentKey.IsValid makes the whole parse fail, even when the URI
			// has the right shape. Locale, version and source are taken without validation.
			if (ContentKey.IsValid(key))
			{
				// ParseQueryString decodes percent-escapes in the values. A missing query, or a
				// missing loc or ver parameter, becomes an empty string, meaning not set.
				NameValueCollection query = uri.Query.Length > 0 ? HttpUtility.ParseQueryString(uri.Query) : null;
				result = new ContentReference(
					key,
					query?[LocaleQueryParameter] ?? string.Empty,
					query?[VersionQueryParameter] ?? string.Empty,
					hasSourceSegment ? RemoveTrailingSlash(uri.Segments[1]) : string.Empty);
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Converts a string to a <see cref="ContentReference"/> instance.
	/// </summary>
	/// <param name="value">
	/// A string to convert into a <see cref="ContentReference"/> instance. May be <c>null</c> or empty, in which case <see cref="Empty"/> is returned.
	/// </param>
	/// <returns>Just a ref</returns>
	/// <exception cref="FormatException">If <paramref name="value"/> isn't a valid content reference.</exception>
	public static ContentReference Parse(string value)
	{
		// Delegates to TryParse, so null and empty input return Empty instead of throwing. Only
		// malformed text or an invalid key raises FormatException, and the message quotes the
		// input.
		if (!TryParse(value, out ContentReference result))
		{
			throw new FormatException($"The provided string '{value}' does not represent a valid content reference.");
		}

		return result;
	}

	/// <summary>
	/// Check if a reference is valid for the CMS API and throws an exception if it's invalid.
	/// </summary>
	/// <param name="reference">The reference to be checked.</param>
	/// <param name="paramName">(Internal use) The name of the parameter that reference represents.</param>
	/// <exception cref="ArgumentException">The reference is invalid, meaning it's must only keys in UUID (32-bit HEX) format.</exception>
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public static void ThrowIfInvalid(ContentReference reference, [CallerArgumentExpression(nameof(reference))] string paramName = null)
	{
		// Only the key is checked, using ContentKey.IsValid. CallerArgumentExpression fills
		// paramName with the caller's argument text, so ThrowIfInvalid(request.Target) reports
		// 'request.Target'.
		if (!ContentKey.IsValid(reference.Key))
			throw new ArgumentException($"The reference currently only keys in UUID (32-bit HEX) format.", paramName);
	}

	/// <summary>
	/// Strips one trailing '/' from a Uri segment, so 'ext/' becomes 'ext'. A lone '/' or an empty
	/// string is returned unchanged.
	/// </summary>
	private static string RemoveTrailingSlash(string virtualPath)
	{
		var length = virtualPath.Length;
		return length <= 1 || virtualPath[length - 1] != '/'
			? virtualPath
			: virtualPath[..^1];
	}

	/// <summary>
	/// Writes the members as 'Key = K, Locale = L, Version = V, Source = S', always including all
	/// four even when empty. EnsureSufficientExecutionStack throws
	/// InsufficientExecutionStackException instead of overflowing the stack when the call is nested
	/// too deeply.
	/// </summary>
	private bool PrintMembers(StringBuilder builder)
	{
		RuntimeHelpers.EnsureSufficientExecutionStack();

		builder.Append("Key = ");
		builder.Append(Key);
		builder.Append(", Locale = ");
		builder.Append(Locale);
		builder.Append(", Version = ");
		builder.Append(Version);
		builder.Append(", Source = ");
		builder.Append(Source);
		return true;
	}
}
