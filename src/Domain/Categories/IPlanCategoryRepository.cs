/*
 * Persistence contract for plan categories, adding lookup by system name, uniqueness checks for
 * both names, and category type lookup by id.
 */
using SeldeLia.DevKit.Domain.Services;

namespace SeldeLia.DevKit.Pricing.Domain.Categories;

public interface IPlanCategoryRepository : IBaseAggregateRepository<PlanCategory>
{
    Task<PlanCategory> GetBySystemName(string systemName);
    bool DisplayNameIsUnique(string id, string displayName);
    bool SystemNameIsUnique(string id, string systemName);
    PlanCategoryType GetCategoryType(string categoryId);
}
