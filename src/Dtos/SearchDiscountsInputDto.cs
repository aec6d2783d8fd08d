/*
 * Extends the shared search input with an optional discount type, which starts as null.
 */
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Pricing.Domain.Discounts;

namespace SeldeLia.DevKit.Pricing.Dtos
{
    public class SearchDiscountsInputDto : SearchInputDto
    {
        public DiscountType? Type { get; set; } = null;
    }
}
