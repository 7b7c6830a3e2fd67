/*
 * Checks the JSON shape of a page: a null TotalCount is left out, Items defaults to an empty list,
 * and a set count is written last.
 */
using Dalnonix.Cms.Contracts.V1;

namespace Dalnonix.Cms.Contracts.Tests;

public class PageTests
{
    [Fact]
    public void Page_is_written_without_a_null_total_count()
    {
        Assert.Equal("""{"pageIndex":0,"pageSize":2,"items":["a","b"]}""", Contract.Write(new Page<string> { PageIndex = 0, PageSize = 2, Items = ["a", "b"] }));
        Assert.Equal("""{"pageIndex":1,"pageSize":2,"items":[],"totalCount":3}""", Contract.Write(new Page<string> { PageIndex = 1, PageSize = 2, TotalCount = 3 }));
    }
}
