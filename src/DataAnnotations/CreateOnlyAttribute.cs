namespace Dalnonix.Cms.Contracts.V1.DataAnnotations;

/// <summary>
/// Marks a property that can only be assigned when the resource is created.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
internal sealed class CreateOnlyAttribute : Attribute
{
}
