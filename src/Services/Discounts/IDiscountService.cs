/*
 * Application-level discount operations wrapped in Result: fetch by id, create, update, paged
 * search returning a SearchOutputDto, and a name map from GetAllDiscountNames.
 */
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Dtos;

namespace SeldeLia.DevKit.Pricing.Services.Discounts;

public interface IDiscountService
{
    Task<Result<GetDiscountDto>> GetDiscount(string id);
    Task<Result<CommandResult>> CreateDiscount(CreateDiscountDto input);
    Task<Result<CommandResult>> UpdateDiscount(string id, UpdateDiscountDto input);
    Task<Result<SearchOutputDto<GetDiscountDto>>> SearchDiscounts(SearchDiscountsInputDto input);
    Task<Result<IDictionary<string, string>>> GetAllDiscountNames();
}
