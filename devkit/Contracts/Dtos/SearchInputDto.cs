/*
 * Search request with term, paging, sort order and an optional date range; by default it asks for
 * page 1 of 10 records, descending.
 */
using SeldeLia.DevKit.Core.Helpers;

namespace SeldeLia.DevKit.Contracts.Dtos;

public class SearchInputDto
{
    public string Term { get; set; } = string.Empty;

    public int PageNumber { get; set; } = 1;

    public int RecordsPerPage { get; set; } = 10;

    public SortOrder SortOrder { get; set; } = SortOrder.Descending;

    public DateTime? FromDateTime { get; set; }

    public DateTime? ToDateTime { get; set; }
}
