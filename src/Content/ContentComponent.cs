/*
 * Describes a component placed in content: its property data from ContentData plus a display
 * option, segmentation and an optional reference. Segments is stored as a private copy of whatever
 * list is assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

public class ContentComponent : ContentData
{
    private List<string>? _segments;

    public string DisplayOption { get; set; } = string.Empty;

    public string SegmentationGroup { get; set; } = string.Empty;

    [StringList, MaxItems]
    public IList<string>? Segments
    {
        get => _segments;
        set => _segments = value?.ToList();
    }

    public string DisplayName { get; set; } = string.Empty;

    public string ContentType { get; set; } = string.Empty;

    public ContentReference? Reference { get; set; }

    public ContentComponent()
    {
    }

    /// <summary>
    /// The base constructor runs first and copies the binding and properties. Segments gets a new
    /// list, while Reference is assigned as is.
    /// </summary>
    public ContentComponent(ContentComponent source) : base(source)
    {
        ArgumentNullException.ThrowIfNull(source);
        DisplayOption = source.DisplayOption;
        SegmentationGroup = source.SegmentationGroup;
        _segments = source.Segments?.ToList();
        DisplayName = source.DisplayName;
        Reference = source.Reference;
        ContentType = source.ContentType;
    }
}
