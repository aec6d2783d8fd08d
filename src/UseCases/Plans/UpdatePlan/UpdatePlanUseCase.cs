/*
 * Applies an UpdatePlanRequest to a stored plan. Handle loads the plan by id and lets the plan
 * update itself with the repositories and culture it needs. It then saves the plan with a version
 * check, publishes the plan's domain events and returns a result carrying the plan id.
 */
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Core.Exceptions;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Pricing.Exceptions;
using SeldeLia.DevKit.Pricing.Resources;
using MediatR;
using Microsoft.Extensions.Logging;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Domain.Plans;

namespace SeldeLia.DevKit.Pricing.UseCases.Plans.UpdatePlan;

internal class UpdatePlanUseCase : BaseCommandHandler,IRequestHandler<UpdatePlanRequest, CommandResult>
{
    private readonly IPlanRepository _planRepository;
    private readonly IPlanCategoryRepository _planCategoryRepository;
    private readonly ICulture _culture;

    public UpdatePlanUseCase(IPlanRepository planRepository, IRequestDispatcher requestDispatcher, ILogger<UpdatePlanUseCase> logger, IPlanCategoryRepository planCategoryRepository, ICulture culture) : base(requestDispatcher, logger)
    {
        _planRepository = planRepository;
        _planCategoryRepository = planCategoryRepository;
        _culture = culture;
    }

    public async Task<CommandResult> Handle(UpdatePlanRequest request, CancellationToken cancellationToken)
    {
        var plan = await _planRepository.GetByIdAsync(request.Id);
        
        if (plan == null)
        {
            throw PricingExceptions.PlanNotFound(request.Id);
        }

        // Captured before Update so the save receives the version that was loaded, not any value
        // Update might set on the plan.
        var oldVersion = plan.Version;
        
        plan.Update(_planRepository,_planCategoryRepository,_culture, request.DisplayName,request.SystemName,request.CategoryId, request.Description,
            request.Features,
            request.OneTimePrice, request.RecurringPrice, request.BillingCycle,
            request.DiscountId, request.Status, request.Attributes, request.GracePeriodDays, request.Level);

        await _planRepository.ConcurrencySafeUpdateAsync(plan, oldVersion);
        
        // Events are published only after the save completes; if Update or the save throws, none
        // are published.
        await PublishDomainEventsAsync(plan.GetDomainEvents());
        
        return CommandResult.Create("",plan.Id);
    }
}
