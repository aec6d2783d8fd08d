/*
 * A query for a single plan category by its system name rather than its Id, answered as a
 * GetPlanCategoryDto with optional QueryOptions.
 */
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Dtos;

namespace SeldeLia.DevKit.Pricing.UseCases.Categories.GetCategoryBySystemName
{
    internal class GetCategoryBySystemNameRequest(string systemName, QueryOptions? options = null) : BaseQuery<GetPlanCategoryDto>(options)
    {
        public string SystemName { get; } = systemName;
    }
}
