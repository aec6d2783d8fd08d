/*
 * Two-valued active or inactive switch for a discount, sharing the generic status labels that
 * PlanStatus also uses.
 */
using System.ComponentModel.DataAnnotations;
using SeldeLia.DevKit.Pricing.Resources;

namespace SeldeLia.DevKit.Pricing.Domain.Discounts;

public enum DiscountStatus
{
    [Display(Name = nameof(PricingResource.Status_Active), ResourceType = typeof(PricingResource))]
    Active = 0,

    [Display(Name = nameof(PricingResource.Status_Inactive), ResourceType = typeof(PricingResource))]
    Inactive = 1
}
