/*
 * Runs as an AutoMapper mapping action for full plan DTOs: it resolves the plan's version for the
 * injected culture and copies that version's fields onto the destination, replacing any values the
 * mapping set earlier.
 */
using AutoMapper;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using SeldeLia.DevKit.Pricing.Dtos;

namespace SeldeLia.DevKit.Pricing.Infrastructure;

public class PlanLocalizationMappingAction : IMappingAction<Plan, GetPlanDto>
{
    private readonly ICulture _culture;


    public PlanLocalizationMappingAction(ICulture culture)
    {
        _culture = culture;
    }

    public void Process(Plan source, GetPlanDto destination, ResolutionContext context)
    {
        var localizedPlan = source.GetLocalizedPlan(_culture);
        destination.DisplayName = localizedPlan.DisplayName;
        destination.Description = localizedPlan.Description;
        destination.Features = localizedPlan.Features;
        // Prices, discount, grace period and attributes also come from the localized version
        // rather than from the plan itself.
        destination.OneTimePrice = localizedPlan.OneTimePrice;
        destination.RecurringPrice = localizedPlan.RecurringPrice;
        destination.DiscountId = localizedPlan.DiscountId;
        destination.GracePeriodDays = localizedPlan.GracePeriodDays;
        destination.Attributes = localizedPlan.Attributes;
    }
}
