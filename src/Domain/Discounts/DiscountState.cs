/*
 * Lifecycle states of a discount, Queued, Active, Inactive and Expired, stored as 0 to 3, with
 * display labels from the pricing resources; separate from the two-valued DiscountStatus.
 */
using System.ComponentModel.DataAnnotations;
using SeldeLia.DevKit.Pricing.Resources;

namespace SeldeLia.DevKit.Pricing.Domain.Discounts;

public enum DiscountState
{
    [Display(Name = nameof(PricingResource.DiscountState_Queued), ResourceType = typeof(PricingResource))]
    Queued = 0,

    [Display(Name = nameof(PricingResource.DiscountState_Active), ResourceType = typeof(PricingResource))]
    Active = 1,

    [Display(Name = nameof(PricingResource.DiscountState_Inactive), ResourceType = typeof(PricingResource))]
    Inactive = 2,

    [Display(Name = nameof(PricingResource.DiscountState_Expired), ResourceType = typeof(PricingResource))]
    Expired = 3
}
