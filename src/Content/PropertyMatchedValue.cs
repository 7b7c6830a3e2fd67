/*
 * Holds one scalar that is a string, an int, a double or a DateTimeOffset. It is built only
 * through the implicit conversions and read back through the explicit conversions, Value or
 * ToString. Each private constructor fills one field, nulls the others and records the chosen type
 * in _type, so at most one value field is set. Value and ToString examine the fields in the fixed
 * order string, int, double, date.
 */
using System.Collections;
using System.Globalization;
using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.Content.Json;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// The generated equality compares every field, so the int 1 and the double 1.0 are not equal
/// because they sit in different fields.
/// </summary>
[JsonConverter(typeof(PropertyMatchedValueJsonConverter))]
public readonly record struct PropertyMatchedValue : IEquatable<PropertyMatchedValue>
{
    private PropertyMatchedValue(string value)
    {
        this._integerValue = null;
        this._floatValue = null;
        this._dateTimeValue = null;
        this._stringValue = value;
        this._type = typeof(string);
    }

    private PropertyMatchedValue(int value)
    {
        this._stringValue = null;
        this._floatValue = null;
        this._dateTimeValue = null;
        this._integerValue = value;
        this._type = typeof(int);
    }
    private PropertyMatchedValue(double value)
    {
        this._stringValue = null;
        this._integerValue = null;
        this._dateTimeValue = null;
        this._floatValue = value;
        this._type = typeof(double);
    }
    private PropertyMatchedValue(DateTimeOffset value)
    {
        this._stringValue = null;
        this._integerValue = null;
        this._floatValue = null;
        this._dateTimeValue = value;
        this._type = typeof(DateTimeOffset);
    }

    private readonly string? _stringValue;
    private readonly int? _integerValue;
    private readonly double? _floatValue;
    private readonly DateTimeOffset? _dateTimeValue;
    /// <summary>
    /// Null for default(PropertyMatchedValue), which has no value field set.
    /// </summary>
    private readonly Type _type;

    /// <summary>
    /// Returns the first non-null field, boxed. With no field set, as after converting a null
    /// string, it returns null.
    /// </summary>
    internal object Value
    {
        get
        {
            object value = this._stringValue;
            if (value == null)
            {
                if (!this._integerValue.HasValue)
                {
                    if (!this._floatValue.HasValue)
                    {
                        return this._dateTimeValue;
                    }
                    value = this._floatValue.Value;
                }
                else
                {
                    value = this._integerValue.Value;
                }
            }
            return value;
        }
    }

    internal Type ValueType =>
        this._type;

    /// <summary>
    /// Formats numbers and dates with the invariant culture, so 1.5 gives "1.5" on every machine.
    /// With no field set it returns the empty string.
    /// </summary>
    public override string ToString()
    {
        string text = this._stringValue;
        if (text == null)
        {
            text = this._integerValue?.ToString(CultureInfo.InvariantCulture);
            if (text == null)
            {
                text = this._floatValue?.ToString(CultureInfo.InvariantCulture);
                if (text == null)
                {
                    text = this._dateTimeValue?.ToString(CultureInfo.InvariantCulture);

                    if (text == null)
                    {
                        text = "";
                    }
                } 
                
            }
        }
        return text;
    }

    public static implicit operator PropertyMatchedValue(string value) =>
        new PropertyMatchedValue(value);

    public static implicit operator PropertyMatchedValue(int value) =>
        new PropertyMatchedValue(value);

    public static implicit operator PropertyMatchedValue(double value) =>
        new PropertyMatchedValue(value);

    public static implicit operator PropertyMatchedValue(DateTimeOffset value) =>
        new PropertyMatchedValue(value);

    /// <summary>
    /// Null unless the value came from a string.
    /// </summary>
    public static explicit operator string(PropertyMatchedValue value) =>
        value._stringValue;
    /// <summary>
    /// Gives 0 when the value is not an int.
    /// </summary>
    public static explicit operator int(PropertyMatchedValue value) =>
        value._integerValue.GetValueOrDefault();
    /// <summary>
    /// Falls back to the int field, so a value built from 3 gives 3.0. A string or date value gives
    /// 0.
    /// </summary>
    public static explicit operator double(PropertyMatchedValue value)
    {
        return value._floatValue ?? value._integerValue.GetValueOrDefault();
    }

    /// <summary>
    /// Gives default(DateTimeOffset) when the value is not a date.
    /// </summary>
    public static explicit operator DateTimeOffset(PropertyMatchedValue value) =>
        value._dateTimeValue.GetValueOrDefault();

    /// <summary>
    /// Lists the same four types that the private constructors accept.
    /// </summary>
    public static IList<Type> SupportedTypes { get; } = 
    [
        typeof(string),
        typeof(int),
        typeof(double),
        typeof(DateTimeOffset)
    ];
}
