/*
 * Runs as an AutoMapper mapping action for plan list items: it asks the plan for its version in
 * the injected culture and overwrites only the display name on the list DTO.
 */
using AutoMapper;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Pricing.Domain.Plans;

namespace SeldeLia.DevKit.Pricing.Infrastructure;

public class PlanListItemLocalizationMappingAction : IMappingAction<Plan, GetPlanListItemDto>
{
    private readonly ICulture _culture;


    public PlanListItemLocalizationMappingAction(ICulture culture)
    {
        _culture = culture;
    }

    public void Process(Plan source, GetPlanListItemDto destination, ResolutionContext context)
    {
        var localizedPlan = source.GetLocalizedPlan(_culture);
        destination.DisplayName = localizedPlan.DisplayName;
    }
}
