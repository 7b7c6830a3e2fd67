namespace Dalnonix.Cms.Contracts.V1;

/// <summary>
/// Indicates that a value struct is a string enum.
/// Partially generates code to implement IStringEnum interface.
/// </summary>
[AttributeUsage(AttributeTargets.Struct, Inherited = false, AllowMultiple = false)]
internal sealed class StringEnumAttribute() : Attribute
{
    /// <summary>
    /// Indicates whether the JsonConverter should be generated.
    /// </summary>
    public bool GenerateJsonConverter { get; set; } = false;

    /// <summary>
    /// Indicates whether the TypeConverter should be generated.
    /// </summary>
    /// <remarks>
    /// Required for internal API.
    /// </remarks>
    public bool GenerateTypeConverter { get; set; } = false;
}
