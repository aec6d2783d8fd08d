/*
 * Application-level plan operations wrapped in Result. Unlike the repository, GetActivePlans here
 * takes a category system name, defaulting to the empty string, and GetPlanBySystemName looks a
 * plan up by its system name.
 */
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Dtos;

namespace SeldeLia.DevKit.Pricing.Services.Plans;

public interface IPlanService
{
    Task<Result<GetPlanDto>> GetPlan(string id, QueryOptions options = null);
    Task<Result<GetPlanDto>> GetPlanBySystemName(string name);
    Task<Result<IEnumerable<GetPlanDto>>> GetActivePlans(string categorySystemName = "");
    Task<Result<CommandResult>> CreatePlan(CreatePlanDto input);
    Task<Result<CommandResult>> UpdatePlan(string id, UpdatePlanDto input);
    Task<Result<SearchOutputDto<GetPlanDto>>> SearchPlans(SearchPlansInputDto input);
}
