/*
 * Whether a discount value is a percentage or a fixed amount, stored as 0 and 1, with labels from
 * the pricing resources.
 */
using System.ComponentModel.DataAnnotations;
using SeldeLia.DevKit.Pricing.Resources;

namespace SeldeLia.DevKit.Pricing.Domain.Discounts;

public enum DiscountType
{
    [Display(Name = nameof(PricingResource.DiscountType_Percentage), ResourceType = typeof(PricingResource))]
    Percentage = 0,

    [Display(Name = nameof(PricingResource.DiscountType_FixedAmount), ResourceType = typeof(PricingResource))]
    FixedAmount = 1
}
