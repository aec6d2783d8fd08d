/*
 * Query message carrying the id of one plan to read, plus optional query options handed to the
 * base query.
 */
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Dtos;

namespace SeldeLia.DevKit.Pricing.UseCases.Plans.GetPlan;

internal class GetPlanRequest:BaseQuery<GetPlanDto>
{
    public GetPlanRequest(string id,QueryOptions? options = null) : base(options)
    {
        Id = id;
    }
    
    public string Id { get; }
}
