/*
 * Adds plan filters to the shared search input: discount id, category id, billing cycle and
 * status, all null on a new instance.
 */
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Pricing.Domain.Plans;

namespace SeldeLia.DevKit.Pricing.Dtos
{
    public class SearchPlansInputDto : SearchInputDto
    {
        public string DiscountId { get; set; } = null;

        public string CategoryId { get; set; }

        public BillingCycle? BillingCycle { get; set; } = null;

        public PlanStatus? Status { get; set; } = null;
    }
}
