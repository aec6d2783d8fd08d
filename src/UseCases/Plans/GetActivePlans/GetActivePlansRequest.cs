/*
 * Query message carrying a category system name, answered with a sequence of GetPlanDto; its query
 * options may be left out.
 */
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Dtos;

namespace SeldeLia.DevKit.Pricing.UseCases.Plans.GetActivePlans;

internal class GetActivePlansRequest : BaseQuery<IEnumerable<GetPlanDto>>
{
    public GetActivePlansRequest(string categorySystemName, QueryOptions options = null) : base(options)
    {
        CategorySystemName = categorySystemName;
    }

    public string CategorySystemName { get; }

}
