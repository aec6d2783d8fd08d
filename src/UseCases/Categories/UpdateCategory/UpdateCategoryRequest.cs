/*
 * Holds the input for updating an existing plan category: the Id selects the category, and the
 * other four values replace its data. The constructor fixes every value behind a get-only
 * property. The attributes on the four data values give localized labels and the shared
 * required-field message.
 */
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Resources;
using System.ComponentModel.DataAnnotations;

namespace SeldeLia.DevKit.Pricing.UseCases.Categories.UpdateCategory
{
    internal class UpdateCategoryRequest(string id, string displayName, string systemName, PlanCategoryType categoryType, SubscriptionType subscriptionType) : BaseCommand
    {
        /// <summary>
        /// Id has no validation attributes, and an Id that matches nothing surfaces as a not-found
        /// exception in the update use case.
        /// </summary>
        public string Id { get; } = id;

        [Display(Name = nameof(PricingResource.PlanCategory_DisplayName), ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
        public string DisplayName { get; } = displayName;

        [Display(Name = nameof(PricingResource.PlanCategory_SystemName), ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
        public string SystemName { get; } = systemName;

        /// <summary>
        /// Required cannot fail on an enum value, because an enum is never null; a default value
        /// passes.
        /// </summary>
        [Display(Name = nameof(PricingResource.PlanCategory_Type), ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
        public PlanCategoryType CategoryType { get; } = categoryType;

        [Display(Name = nameof(PricingResource.SubscriptionType), ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
        public SubscriptionType SubscriptionType { get; } = subscriptionType;
    }
}
