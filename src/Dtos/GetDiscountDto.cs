/*
 * Read model for a discount: its editable fields plus a Code, a State alongside Status, and counts
 * of orders and plans, none of which CreateDiscountDto carries. The constructor gives both
 * timestamps an empty TimestampDto, so they are non-null on a fresh instance until assigned.
 */
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Pricing.Domain.Discounts;

namespace SeldeLia.DevKit.Pricing.Dtos
{
    public class GetDiscountDto : GetEntityDto
    {
        public GetDiscountDto()
        {
            this.StartDateTime = new TimestampDto();
            this.EndDateTime = new TimestampDto();
        }

        public string Name { get; set; }

        public DiscountType Type { get; set; }

        public string Code { get; set; }

        public decimal FirstCycleValue { get; set; }

        public decimal SubsequentCycleValue { get; set; }

        public TimestampDto StartDateTime { get; set; }

        public TimestampDto EndDateTime { get; set; }

        public DiscountState State { get; set; }

        public DiscountStatus Status { get; set; }

        public long OrdersCount { get; set; }

        public long PlansCount { get; set; }
    }
}
