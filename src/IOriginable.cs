namespace Dalnonix.Cms.Contracts.V1;

/// <summary>
/// Provides access to a class indicating where a sub-class was made available from.
/// </summary>
internal interface IOriginable
{
    /// <summary>
    /// Gets the origin of the object instance.
    /// </summary>
    string? Source { get; }
}
