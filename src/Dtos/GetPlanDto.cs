/*
 * Read model for a plan, holding its names, category details, description and features text,
 * prices, billing cycle, discount link, status and order count. Prices come in three nullable
 * pairs, list, discounted and effective, each for a one-time and a recurring charge, next to a
 * non-nullable FirstOrderPrice.
 */
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using System.Collections.Generic;

namespace SeldeLia.DevKit.Pricing.Dtos
{
    public class GetPlanDto : GetEntityDto
    {
        /// <summary>
        /// Attributes starts as an empty dictionary so callers can add keys without a null check,
        /// though the setter can still replace it.
        /// </summary>
        public GetPlanDto()
        {
            this.Attributes = new Dictionary<string, string>();
        }

        public string SystemName { get; set; }

        public string DisplayName { get; set; }

        public string? CategoryDisplayName { get; set; }

        public string? CategorySystemName { get; set; }

        public string? CategoryId { get; set; }

        public string? Description { get; set; }

        public string? Features { get; set; }

        public PlanType Type { get; set; }

        public decimal? OneTimePrice { get; set; }

        public decimal? RecurringPrice { get; set; }

        public decimal? DiscountedOneTimePrice { get; set; }

        public decimal? DiscountedRecurringPrice { get; set; }

        public decimal? EffectiveOneTimePrice { get; set; }

        public decimal? EffectiveRecurringPrice { get; set; }

        public decimal FirstOrderPrice { get; set; }

        public BillingCycle BillingCycle { get; set; }

        public string? DiscountId { get; set; }

        public long OrdersCount { get; set; }

        public PlanStatus Status { get; set; }

        public DiscountState? DiscountState { get; set; }

        public Dictionary<string, string> Attributes { get; set; }

        public int? GracePeriodDays { get; set; }

        public int Level { get; set; }
    }
}
