/*
 * A query for a single plan category by its Id, answered as a GetPlanCategoryDto, with optional
 * QueryOptions passed to the base query.
 */
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Dtos;

namespace SeldeLia.DevKit.Pricing.UseCases.Categories.GetCategory
{
    internal class GetCategoryRequest(string id, QueryOptions? options = null) : BaseQuery<GetPlanCategoryDto>(options)
    {
        public string Id { get; } = id;
    }
}
