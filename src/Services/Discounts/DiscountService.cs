/*
 * Exposes discount reads and writes as a thin layer over the dispatcher inherited from
 * ApplicationService. Each method copies its arguments into a use-case request and awaits the
 * Result the dispatcher returns. Reads go through SendQuery and writes through SendCommand, and
 * the class keeps no state of its own.
 */
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Dtos;
using SeldeLia.DevKit.Pricing.UseCases.Discounts.CreateDiscount;
using SeldeLia.DevKit.Pricing.UseCases.Discounts.GetAllDiscountNames;
using SeldeLia.DevKit.Pricing.UseCases.Discounts.GetDiscount;
using SeldeLia.DevKit.Pricing.UseCases.Discounts.SearchDiscounts;
using SeldeLia.DevKit.Pricing.UseCases.Discounts.UpdateDiscount;

namespace SeldeLia.DevKit.Pricing.Services.Discounts
{
    /// <summary>
    /// The primary-constructor dispatcher goes straight to the base class, and callers reach this
    /// type through IDiscountService.
    /// </summary>
    internal class DiscountService(IRequestDispatcher requestDispatcher)
        : ApplicationService(requestDispatcher), IDiscountService
    {
        public async Task<Result<GetDiscountDto>> GetDiscount(string id)
        {
            return await _requestDispatcher.SendQuery(new GetDiscountRequest(id));
        }

        public async Task<Result<CommandResult>> CreateDiscount(CreateDiscountDto input)
        {
            // Arguments are positional, so their order must match the CreateDiscountRequest
            // constructor.
            return await _requestDispatcher.SendCommand(new CreateDiscountRequest(input.Name, input.Type, input.FirstCycleValue, input.SubsequentCycleValue, input.StartDateTime, input.EndDateTime, input.Status));
        }

        public async Task<Result<CommandResult>> UpdateDiscount(string id, UpdateDiscountDto input)
        {
            // The id is a separate parameter, not a DTO field, and comes first, ahead of the same
            // fields used on create.
            return await _requestDispatcher.SendCommand(new UpdateDiscountRequest(id, input.Name, input.Type, input.FirstCycleValue, input.SubsequentCycleValue, input.StartDateTime, input.EndDateTime, input.Status));
        }

        public async Task<Result<SearchOutputDto<GetDiscountDto>>> SearchDiscounts(SearchDiscountsInputDto input)
        {
            // Paging, sort order and the date window are forwarded unchanged, with no defaults or
            // range checks applied here.
            return await _requestDispatcher.SendQuery(
                new SearchDiscountsRequest(input.Term, input.Type, input.PageNumber, input.RecordsPerPage, input.SortOrder, input.FromDateTime, input.ToDateTime));
        }

        public async Task<Result<IDictionary<string, string>>> GetAllDiscountNames()
        {
            // Takes no input and yields a string-to-string dictionary.
            return await _requestDispatcher.SendQuery(new GetAllDiscountNamesRequest());
        }
    }
}
