/*
 * A query for every plan category, answered as a sequence of GetPlanCategoryDto; its optional
 * QueryOptions are handed to the base query.
 */
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Dtos;

namespace SeldeLia.DevKit.Pricing.UseCases.Categories.GetCategories
{
    internal class GetCategoriesRequest(QueryOptions? options = null) : BaseQuery<IEnumerable<GetPlanCategoryDto>>(options)
    {
    }
}
