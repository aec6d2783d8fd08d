/*
 * Creates a plan from the request. Plan.Create receives the plan and category repositories and the
 * current culture together with every request field. The new plan is then added to the repository,
 * its domain events are published, and its id is returned. This handler does no checks of its own
 * before calling the factory.
 */
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using Microsoft.Extensions.Logging;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Pricing.Exceptions;
using MediatR;

namespace SeldeLia.DevKit.Pricing.UseCases.Plans.CreatePlan;

internal class CreatePlanUseCase : BaseCommandHandler, IRequestHandler<CreatePlanRequest, CommandResult>
{
    private readonly IPlanRepository _planRepository;
    private readonly IPlanCategoryRepository _planCategoryRepository;
    private readonly ICulture _culture;

    public CreatePlanUseCase(IPlanRepository planRepository,
                            IRequestDispatcher requestDispatcher,
                            ILogger<CreatePlanUseCase> logger,
                            IPlanCategoryRepository planCategoryRepository,
                            ICulture culture) : base(requestDispatcher, logger)
    {
        _planRepository = planRepository;
        _planCategoryRepository = planCategoryRepository;
        _culture = culture;
    }

    public async Task<CommandResult> Handle(CreatePlanRequest request, CancellationToken cancellationToken)
    {
        // The factory takes the display name before the system name, the reverse of the order in
        // the request's constructor.
        var plan = Plan.Create(_planRepository, _planCategoryRepository, _culture, request.DisplayName, request.SystemName,request.CategoryId, request.Description,
            request.Features, request.OneTimePrice, request.RecurringPrice, request.BillingCycle,
            request.DiscountId, request.Status, request.Attributes, request.GracePeriodDays, request.Level);

        await _planRepository.AddAsync(plan);
        // Publishing follows AddAsync, so events go out only after the add has returned; the
        // handler's cancellation token is not passed on.
        await PublishDomainEventsAsync(plan.GetDomainEvents(), cancellationToken: default);
        // The returned id is read from the plan object after AddAsync has completed.
        return CommandResult.Create(id: plan.Id);
    }
}
