/*
 * Persistence contract for plans. CountAsync and SearchAsync share the filters term, discount,
 * category, billing cycle, status and date range, and SearchAsync adds paging and sort order.
 */
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Domain.Services;

namespace SeldeLia.DevKit.Pricing.Domain.Plans;

public interface IPlanRepository : IBaseAggregateRepository<Plan>
{
    Task<Plan> GetBySystemName(string systemName);
    /// <summary>
    /// When omitted, the category id defaults to the empty string rather than null.
    /// </summary>
    Task<IEnumerable<Plan>> GetActivePlans(string categoryId = "");
    bool SystemNameIsUnique(string id, string systemName);

    Task<long> CountAsync(
        string term,
        string discountId,
        string categoryId,
        BillingCycle? billingCycle,
        PlanStatus? status,
        DateTime? fromDateTime,
        DateTime? toDateTime
    );

    Task<IEnumerable<Plan>> SearchAsync(
        string term,
        string discountId,
        string categoryId,
        BillingCycle? billingCycle,
        PlanStatus? status,
        int pageNumber,
        int recordsPerPage,
        SortOrder sortOrder,
        DateTime? fromDateTime,
        DateTime? toDateTime
    );

    Task<long> CountByDiscountId(string discountId);

    /// <summary>
    /// Takes the plan id, category id and level; unlike the name check, this uniqueness test is
    /// scoped by category.
    /// </summary>
    bool LevelIsUnique(string planId, string categoryId, int level);
}
