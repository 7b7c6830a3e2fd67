/*
 * Supplies four shared, stateless equality comparers for ContentReference that differ only in
 * whether locale and version take part. ContentReference.Equals delegates here, so these rules
 * define equality for the type.
 */
using System.Diagnostics.CodeAnalysis;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Provides equality comparison for <see cref="ContentReference"/> instances based on key, locale and/or version values.
/// </summary>
public static class ContentReferenceComparer
{
	private class Comparer : IEqualityComparer<ContentReference>
	{
		public Comparer(bool ignoreVersion, bool ignoreLocale)
		{
			_ignoreVersion = ignoreVersion;
			_ignoreLocale = ignoreLocale;
		}

		public bool Equals(ContentReference x, ContentReference y)
		{
			if (ReferenceEquals(x, y))
			{
				return true;
			}

			// After the reference check, one null side means unequal; two nulls were already
			// reported equal above.
			if (x is null || y is null)
			{
				return false;
			}

			// Key, Source and Locale compare ignoring case. Version compares with ==, which is
			// ordinal and case-sensitive, so versions 'A1' and 'a1' differ. Source is always
			// compared, so even KeyOnly treats the same key from two sources as different.
			if (StringComparer.OrdinalIgnoreCase.Equals(x.Key, y.Key) &&
				StringComparer.OrdinalIgnoreCase.Equals(x.Source, y.Source))
			{
				if (_ignoreLocale || StringComparer.OrdinalIgnoreCase.Equals(x.Locale, y.Locale))
				{
					if (_ignoreVersion || x.Version == y.Version)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// When a part is ignored it is hashed as 0 and Source is left out, so references the
		/// comparer calls equal still share a hash; references that differ only in source simply
		/// collide. With nothing ignored, it reuses ContentReference.GetHashCode, which applies the
		/// same case rules.
		/// </summary>
		public int GetHashCode([DisallowNull] ContentReference obj) =>
			_ignoreVersion || _ignoreLocale
				? HashCode.Combine(
					StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Key),
					_ignoreLocale ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Locale),
					_ignoreVersion ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Version))
				: obj.GetHashCode();

		private readonly bool _ignoreVersion, _ignoreLocale;
	}

	/// <summary>
	/// Provides an equality comparer for <see cref="ContentReference"/> objects comparing key, locale, version and source.
	/// </summary>
	public static readonly IEqualityComparer<ContentReference> Default = new Comparer(false, false);

	/// <summary>
	/// Provides an equality comparer for <see cref="ContentReference"/> objects using only the key value for comparison.
	/// </summary>
	/// <remarks>Use this comparer when you need to determine equality between ContentReference instances
	/// based solely on their key, ignoring locale or version information. This can be useful for scenarios such as
	/// grouping or deduplicating content references by their key.</remarks>
	public static readonly IEqualityComparer<ContentReference> KeyOnly = new Comparer(true, true);

	/// <summary>
	/// Provides an equality comparer for <see cref="ContentReference"/> objects that ignores locale comparisons.
	/// </summary>
	public static readonly IEqualityComparer<ContentReference> IgnoreLocale = new Comparer(false, true);

	/// <summary>
	/// A comparer that ignores version comparisons when comparing <see cref="ContentReference"/> objects.
	/// </summary>
	/// <remarks>Use this comparer when you want to compare <see cref="ContentReference"/> instances without
	/// considering their version details. This can be useful in scenarios like querying for the latest version or
	/// grouping by content regardless of revision.</remarks>
	public static readonly IEqualityComparer<ContentReference> IgnoreVersion = new Comparer(true, false);
}
