/*
 * Holds a template's property data plus an optional composition tree. Copying from a BlueprintData
 * shares its composition node, while copying from plain ContentData leaves Composition null.
 */
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

public class BlueprintData : ContentData
{
    [JsonConstructor]
    public BlueprintData()
    {
    }

    public BlueprintData(BlueprintData source)
        : base(source)
    {
        Composition = source.Composition;
    }

    public BlueprintData(ContentData source)
        : base(source)
    {
    }

    public CompositionNode? Composition { get; set; }
}
