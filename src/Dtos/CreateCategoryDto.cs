/*
 * Carries the fields a caller submits to create a plan category: display name, system name,
 * category type and subscription type. Each property's label comes from a PricingResource key and
 * its missing-value message from the shared CoreResource "Required" entry, so both texts are
 * controlled by the resources rather than by literals here.
 */
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Resources;
using System.ComponentModel.DataAnnotations;

namespace SeldeLia.DevKit.Pricing.Dtos
{
    /// <summary>
    /// UpdatePlanCategoryDto repeats these members and attributes without inheriting them, so an
    /// edit here has to be copied there.
    /// </summary>
    public class CreatePlanCategoryDto
    {
        [Display(Name = "PlanCategory_DisplayName", ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = "Required", ErrorMessageResourceType = typeof(CoreResource))]
        public string DisplayName { get; set; }

        [Display(Name = "PlanCategory_SystemName", ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = "Required", ErrorMessageResourceType = typeof(CoreResource))]
        public string SystemName { get; set; }

        [Display(Name = "PlanCategory_Type", ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = "Required", ErrorMessageResourceType = typeof(CoreResource))]
        public PlanCategoryType CategoryType { get; set; }

        [Display(Name = "SubscriptionType", ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = "Required", ErrorMessageResourceType = typeof(CoreResource))]
        public SubscriptionType SubscriptionType { get; set; }
    }
}
