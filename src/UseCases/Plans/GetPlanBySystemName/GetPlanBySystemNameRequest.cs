using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Dtos;

namespace SeldeLia.DevKit.Pricing.UseCases.Plans.GetPlanBySystemName;

/// <summary>
/// Query for a single plan, looked up by its system name rather than its id.
/// </summary>
internal class GetPlanBySystemNameRequest : BaseQuery<GetPlanDto>
{
    public GetPlanBySystemNameRequest(string name,QueryOptions? options = null) : base(options)
    {
        SystemName = name;
    }
    
    public string SystemName { get; }
}
