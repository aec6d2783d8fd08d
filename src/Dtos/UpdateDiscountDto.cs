/*
 * Update input for a discount, identical to CreateDiscountDto including its one-day date defaults.
 */
namespace SeldeLia.DevKit.Pricing.Dtos
{
    public class UpdateDiscountDto : CreateDiscountDto
    {
    }
}
