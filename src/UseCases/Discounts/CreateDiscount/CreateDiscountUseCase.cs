/*
 * Creates a discount from a CreateDiscountRequest. Discount.Create builds it from the request's
 * seven values and the repository, the repository stores it, and the inherited handler helper
 * publishes its domain events. The handler then returns the new Id.
 */
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Pricing.Exceptions;
using Microsoft.Extensions.Logging;

namespace SeldeLia.DevKit.Pricing.UseCases.Discounts.CreateDiscount
{
    internal class CreateDiscountUseCase(IDiscountRepository discountRepository, IRequestDispatcher requestDispatcher, ILogger<CreateDiscountUseCase> logger)
        : BaseCommandHandler(requestDispatcher, logger), MediatR.IRequestHandler<CreateDiscountRequest, CommandResult>
    {
        private readonly IDiscountRepository _discountRepository = discountRepository;

        public async Task<CommandResult> Handle(CreateDiscountRequest request, CancellationToken cancellationToken)
        {
            Discount discount = Discount.Create(_discountRepository, request.Name, request.Type, request.FirstCycleValue, request.SubsequentCycleValue, request.StartDateTime, request.EndDateTime, request.Status);
            await _discountRepository.AddAsync(discount);

            // Events are published only after AddAsync completes, so a failed save publishes
            // nothing.
            await PublishDomainEventsAsync(discount.GetDomainEvents());

            return CommandResult.Create("", discount.Id);
        }
    }
}
