/*
 * Subscription kind of a category, General or License; for a non-product category, License maps to
 * a License plan type and General to General.
 */
using System.ComponentModel.DataAnnotations;
using SeldeLia.DevKit.Pricing.Resources;

namespace SeldeLia.DevKit.Pricing.Domain.Categories;

public enum SubscriptionType
{
    [Display(Name = nameof(PricingResource.PlanType_General_Subscription),
        ResourceType = typeof(PricingResource))]
    General = 0,

    [Display(Name = nameof(PricingResource.PlanType_License_Subscription),
        ResourceType = typeof(PricingResource))]
    License = 1
}
