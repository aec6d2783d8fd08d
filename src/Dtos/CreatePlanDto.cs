using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using SeldeLia.DevKit.Pricing.Resources;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace SeldeLia.DevKit.Pricing.Dtos
{
    public class CreatePlanDto
    {
        /// <summary>
        /// Property initializers run before this body, so this dictionary replaces the null from
        /// Attributes' initializer. A new instance therefore starts with Credits set to the string
        /// "0", not with a null map.
        /// </summary>
        public CreatePlanDto()
        {
            Attributes = new Dictionary<string, string> { { "Credits", "0" } };
        }

        [Display(Name = "Plan_DisplayName", ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = "Required", ErrorMessageResourceType = typeof(CoreResource))]
        public string DisplayName { get; set; }

        [Display(Name = "Plan_SystemName", ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = "Required", ErrorMessageResourceType = typeof(CoreResource))]
        public string SystemName { get; set; }

        /// <summary>
        /// Nullable so an unbound value stays null and Required reports it. Required also rejects
        /// empty and whitespace-only strings.
        /// </summary>
        [Display(Name = "Plan_Category", ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = "Required", ErrorMessageResourceType = typeof(CoreResource))]
        public string? CategoryId { get; set; } = null;

        [Display(Name = "Plan_Description", ResourceType = typeof(PricingResource))]
        public string? Description { get; set; } = null;

        [Display(Name = "Features", ResourceType = typeof(PricingResource))]
        public string? Features { get; set; } = null;

        /// <summary>
        /// Both prices are nullable, so an unset price is kept apart from a price of zero.
        /// </summary>
        [Display(Name = "Plan_OneTimePrice", ResourceType = typeof(PricingResource))]
        public decimal? OneTimePrice { get; set; } = null;

        [Display(Name = "Plan_RecurringPrice", ResourceType = typeof(PricingResource))]
        public decimal? RecurringPrice { get; set; } = null;

        /// <summary>
        /// Non-nullable with no Required, so an omitted value silently becomes the enum's default
        /// member.
        /// </summary>
        [Display(Name = "Plan_BillingCycle", ResourceType = typeof(PricingResource))]
        public BillingCycle BillingCycle { get; set; }

        [Display(Name = "Plan_DiscountId", ResourceType = typeof(PricingResource))]
        public string? DiscountId { get; set; } = null;

        [Display(Name = "Status", ResourceType = typeof(PricingResource))]
        public PlanStatus Status { get; set; }

        /// <summary>
        /// Values are strings, so numbers such as Credits are stored as text. Replacing the whole
        /// map drops the Credits entry.
        /// </summary>
        [Display(Name = "Plan_Attributes", ResourceType = typeof(PricingResource))]
        public Dictionary<string, string> Attributes { get; set; } = null;

        [Display(Name = "Plan_GracePeriodDays", ResourceType = typeof(PricingResource))]
        public int? GracePeriodDays { get; set; } = null;

        /// <summary>
        /// Zero when not supplied.
        /// </summary>
        [Display(Name = "Plan_Level", ResourceType = typeof(PricingResource))]
        public int Level { get; set; } = 0;
    }
}
