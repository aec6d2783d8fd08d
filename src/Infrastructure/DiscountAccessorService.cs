/*
 * Looks up a discount through the repository by its id and returns only its name.
 */
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Pricing.Domain.Discounts;

namespace SeldeLia.DevKit.Pricing.Infrastructure;

internal class DiscountAccessorService(IDiscountRepository discountRepository) : IDiscountAccessorService
{
    public async Task<string?> GetDiscountNameById(string id)
    {
        var discount = await discountRepository.GetByIdAsync(id);
        // If no discount is found, or it has no name, this returns null rather than throwing.
        return discount?.Name;
    }
}
