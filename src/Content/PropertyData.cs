namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Property data belonging to <see cref="ContentVersion"/> and <see cref="ContentDelivery"/>
/// </summary>
public class PropertyData
{
    /// <summary>
    /// Property value
    /// </summary>
    public object? Value { get; set; }
}
