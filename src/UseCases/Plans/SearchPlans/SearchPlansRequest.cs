/*
 * Query message for a paged, filtered plan search; the handler passes every property on to the
 * plan repository.
 */
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Dtos;
using SeldeLia.DevKit.Pricing.Domain.Plans;

namespace SeldeLia.DevKit.Pricing.UseCases.Plans.SearchPlans;

internal class SearchPlansRequest : BaseQuery<SearchOutputDto<GetPlanDto>>
{
    
    /// <summary>
    /// Values are stored as given with no checks here. The nullable filters (discountId,
    /// categoryId, billingCycle, status and both date bounds) may be null, and the paging values
    /// are not range checked.
    /// </summary>
    public SearchPlansRequest(string term, string? discountId,string? categoryId, BillingCycle? billingCycle, PlanStatus? status, 
        int pageNumber, 
        int recordsPerPage,
        SortOrder sortOrder,
        DateTime? fromDateTime,
        DateTime? toDateTime,
        QueryOptions? options = null) : base(options)
    {
        Term = term;
        DiscountId = discountId;
        BillingCycle = billingCycle;
        Status = status;
        RecordsPerPage = recordsPerPage;
        PageNumber = pageNumber;
        SortOrder = sortOrder;
        FromDateTime = fromDateTime;
        ToDateTime = toDateTime;
        CategoryId = categoryId;
    }
    
    public BillingCycle? BillingCycle { get; }
    
    public PlanStatus? Status { get; }

    public string Term { get; }
    
    public string? DiscountId { get; }
    
    public string? CategoryId { get; }

    /// <summary>
    /// Page size, used only for the page query and not for the total count.
    /// </summary>
    public int RecordsPerPage { get; }
    
    public int PageNumber { get; }
    
    public SortOrder SortOrder { get; }
    
    public DateTime? FromDateTime { get; }
    
    public DateTime? ToDateTime { get; }
}
