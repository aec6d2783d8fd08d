/*
 * Distinguishes subscription categories from product categories, stored as 0 and 1;
 * PlanCategory.GetPlanType returns a Product plan type whenever the category is Product.
 */
using System.ComponentModel.DataAnnotations;
using SeldeLia.DevKit.Pricing.Resources;

namespace SeldeLia.DevKit.Pricing.Domain.Categories;

public enum PlanCategoryType
{
    [Display(Name = nameof(PricingResource.PlanCategoryType_Subscription),
        ResourceType = typeof(PricingResource))]
    Subscription = 0,

    [Display(Name = nameof(PricingResource.PlanCategoryType_Product), ResourceType = typeof(PricingResource))]
    Product = 1
}
