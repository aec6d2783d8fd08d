/*
 * Updates an existing discount. It loads the discount and records its version, then lets the
 * entity apply the new name, type, first and subsequent cycle values, dates and status. It then
 * saves through the concurrency-safe update with the recorded version and publishes the entity's
 * domain events.
 */
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using Microsoft.Extensions.Logging;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Pricing.Exceptions;
using MediatR;

namespace SeldeLia.DevKit.Pricing.UseCases.Discounts.UpdateDiscount;

internal class UpdateDiscountUseCase : BaseCommandHandler, IRequestHandler<UpdateDiscountRequest, CommandResult>
{
    private readonly IDiscountRepository _discountRepository;

    public UpdateDiscountUseCase(IDiscountRepository discountRepository,
                                 IRequestDispatcher requestDispatcher,
                                 ILogger<UpdateDiscountUseCase> logger) : base(requestDispatcher, logger)
    {
        _discountRepository = discountRepository;
    }

    public async Task<CommandResult> Handle(UpdateDiscountRequest request, CancellationToken cancellationToken)
    {
        var discount = await _discountRepository.GetByIdAsync(request.Id);
        // An unknown id throws the pricing not-found exception before anything is changed.
        if (discount == null)
            throw PricingExceptions.DiscountNotFound(request.Id);

        // Captured before Update runs, so the save receives the version as it was at load time,
        // whatever Update does to the entity.
        var oldVersion = discount.Version;

        discount.Update(_discountRepository, request.Name, request.Type,
                                             request.FirstCycleValue,
                                             request.SubsequentCycleValue,
                                             request.StartDateTime,
                                             request.EndDateTime,
                                             request.Status);

        await _discountRepository.ConcurrencySafeUpdateAsync(discount, oldVersion);
        // Events are published only after the save returns, so a save that throws stops them from
        // going out. The handler's cancellation token is not passed on here.
        await PublishDomainEventsAsync(discount.GetDomainEvents(), cancellationToken: default);
        return CommandResult.Create(id: discount.Id);
    }
}
