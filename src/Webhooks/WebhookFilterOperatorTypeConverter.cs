/*
 * Lets component-model code convert WebhookFilterOperator to and from strings and lists its names
 * as standard values. Incoming strings go through the explicit conversion, so defined names of any
 * casing map to the defined instance and unknown names are kept as given.
 */
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Dalnonix.Cms.Contracts.V1.Webhooks;

internal class WebhookFilterOperatorTypeConverter : TypeConverter
{
    /// <summary>
    /// The trailing empty string adds the empty value, which ToString returns for a default
    /// operator.
    /// </summary>
    private static readonly string[] StandardValues = [.. WebhookFilterOperator.GetValues().Select(v => v.ToString()), ""];

    public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType) =>
        sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

    public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType) =>
        destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

    public override bool GetStandardValuesSupported(ITypeDescriptorContext? context) => true;

    public override StandardValuesCollection? GetStandardValues(ITypeDescriptorContext? context) =>
        new(StandardValues);

    public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object? value) =>
        value is string s ? (WebhookFilterOperator)s : base.ConvertFrom(context, culture, value);

    /// <summary>
    /// Only string targets are handled here; other destination types go to the base converter.
    /// </summary>
    public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType) =>
        destinationType == typeof(string) && value is WebhookFilterOperator op ? op.ToString() : base.ConvertTo(context, culture, value, destinationType);
}
