namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Extension methods for <see cref="Uri"/> used by content references.
/// </summary>
internal static class UriExtensions
{
	/// <summary>
	/// Determines whether the URI uses the <c>cms://content</c> format and has at least one path segment.
	/// </summary>
	/// <param name="uri">The URI to evaluate.</param>
	/// <returns><c>true</c> if the URI is a content URI, else <c>false</c>.</returns>
	public static bool IsContentFormatted(this Uri uri) =>
		uri.Scheme.Equals("cms", StringComparison.OrdinalIgnoreCase)
		&& uri.Authority.Equals("content", StringComparison.OrdinalIgnoreCase)
		&& uri.Segments.Length >= 2;
}
