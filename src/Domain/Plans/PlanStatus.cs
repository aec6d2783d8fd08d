/*
 * Active or inactive state of a plan, stored as 0 and 1, using the same status labels as
 * DiscountStatus.
 */
using System.ComponentModel.DataAnnotations;
using SeldeLia.DevKit.Pricing.Resources;

namespace SeldeLia.DevKit.Pricing.Domain.Plans;

public enum PlanStatus
{
    [Display(Name = nameof(PricingResource.Status_Active), ResourceType = typeof(PricingResource))]
    Active = 0,

    [Display(Name = nameof(PricingResource.Status_Inactive), ResourceType = typeof(PricingResource))]
    Inactive = 1
}
