/*
 * Lets component-model code convert any string enum to and from strings and lists its defined
 * values as standard values. Incoming strings go through the enum's explicit conversion, so
 * defined values of any casing map to the defined instance and unknown text is kept as given.
 */
using System.ComponentModel;
using System.Globalization;

namespace Dalnonix.Cms.Contracts.V1.Services.TypeConversion;

/// <summary>
/// Converts a string enum to and from <see cref="string"/>.
/// </summary>
/// <typeparam name="TEnum">The string enum type to convert.</typeparam>
internal class StringEnumTypeConverter<TEnum> : TypeConverter
    where TEnum : struct, IStringEnum<TEnum>
{
    /// <summary>
    /// The trailing empty string adds the empty value, which ToString returns for a default value.
    /// </summary>
    private static readonly string[] StandardValues = [.. TEnum.GetValues().Select(v => v.ToString()!), ""];

    /// <inheritdoc />
    public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType) =>
        sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

    /// <inheritdoc />
    public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType) =>
        destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

    /// <inheritdoc />
    public override bool GetStandardValuesSupported(ITypeDescriptorContext? context) => true;

    /// <inheritdoc />
    public override StandardValuesCollection? GetStandardValues(ITypeDescriptorContext? context) =>
        new(StandardValues);

    /// <inheritdoc />
    public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object? value) =>
        value is string s ? (TEnum)s : base.ConvertFrom(context, culture, value);

    /// <summary>
    /// Only string targets are handled here; other destination types go to the base converter.
    /// </summary>
    public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType) =>
        destinationType == typeof(string) && value is TEnum stringEnum ? stringEnum.ToString() : base.ConvertTo(context, culture, value, destinationType);
}
