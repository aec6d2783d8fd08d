/*
 * Search query for discounts, answered with a SearchOutputDto page of GetDiscountDto items. It
 * carries a free-text term, an optional discount type, page number and page size, a sort order and
 * an optional from/to date range.
 */
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Pricing.Dtos;

namespace SeldeLia.DevKit.Pricing.UseCases.Discounts.SearchDiscounts;

internal class SearchDiscountsRequest : BaseQuery<SearchOutputDto<GetDiscountDto>>
{
    /// <summary>
    /// Arguments are stored as given with no checks, so paging values and the order of the two
    /// dates are left to whoever handles the query.
    /// </summary>
    public SearchDiscountsRequest(string term, DiscountType? type,
                                                    int pageNumber, int recordsPerPage, SortOrder sortOrder,
                                                    DateTime? fromDateTime, DateTime? toDateTime, QueryOptions options = null) : base(options)
    {
        Term = term;
        Type = type;
        RecordsPerPage = recordsPerPage;
        PageNumber = pageNumber;
        SortOrder = sortOrder;
        FromDateTime = fromDateTime;
        ToDateTime = toDateTime;
    }

    public DiscountType? Type { get; }
    public SortOrder SortOrder { get; }
    public string Term { get; }
    public int RecordsPerPage { get; }
    public int PageNumber { get; }
    public DateTime? FromDateTime { get; }
    public DateTime? ToDateTime { get; }
}
