using System.ComponentModel;

namespace Dalnonix.Cms.Contracts.V1;

/// <summary>
/// Represents a enumerable data type that uses <see cref="string"/> as the inner underlying
/// value instead of an <see cref="int"/>.
/// </summary>
internal interface IStringEnum<T> where T : struct, IStringEnum<T>
{
    /// <inheritdoc cref="string.Length"/>
    /// <remarks>This member is hidden from tooling.</remarks>
    [EditorBrowsable(EditorBrowsableState.Never)]
    int Length { get; }

    /// <summary>
    /// Determines whether a nullable <see cref="IStringEnum{T}"/> value is <see langword="null"/>
    /// or has an empty string representation.
    /// </summary>
    /// <param name="value">The value to examine.</param>
    static abstract bool IsNullOrEmpty(T? value);

    /// <summary>
    /// Enumerates the defined valid values of for <see cref="IStringEnum{T}"/>.
    /// </summary>
    static abstract IList<T> GetValues();

    /// <summary>
    /// Determines whether the provided value is a valid value.
    /// </summary>
    static abstract bool IsDefined(T value);
    
    /// <summary>
    /// Defines an explicit conversion of a string to an instance of <see cref="IStringEnum{T}"/>.
    /// </summary>
    static abstract explicit operator T(string value);

    /// <summary>
    /// Determines whether the values of left is the same as the values of right.
    /// </summary>
    static abstract bool operator ==(T left, T right);

    /// <summary>
    /// Determines whether the values of left is the difference as the values of right.
    /// </summary>
    static abstract bool operator !=(T left, T right);
}
