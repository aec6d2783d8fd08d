/*
 * Read model for a plan category, adding the inherited entity fields to the four values the create
 * and update inputs carry.
 */
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Pricing.Domain.Categories;

namespace SeldeLia.DevKit.Pricing.Dtos
{
    public class GetPlanCategoryDto : GetEntityDto
    {
        public string SystemName { get; set; }

        public string DisplayName { get; set; }

        public PlanCategoryType CategoryType { get; set; }

        public SubscriptionType SubscriptionType { get; set; }
    }
}
