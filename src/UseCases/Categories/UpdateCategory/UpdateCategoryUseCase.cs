/*
 * Updates a plan category in five ordered steps: it loads the category by Id, lets the domain
 * object apply the new values, saves it, publishes the resulting domain events and returns its Id.
 * Because the steps run in that order, a failed lookup or save stops the handler before any event
 * is published.
 */
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Exceptions;
using Microsoft.Extensions.Logging;

namespace SeldeLia.DevKit.Pricing.UseCases.Categories.UpdateCategory
{
    internal class UpdateCategoryUseCase(IPlanCategoryRepository planCategoryRepository, IRequestDispatcher requestDispatcher, ILogger<UpdateCategoryUseCase> logger)
        : BaseCommandHandler(requestDispatcher, logger), MediatR.IRequestHandler<UpdateCategoryRequest, CommandResult>
    {
        private readonly IPlanCategoryRepository _planCategoryRepository = planCategoryRepository;

        public async Task<CommandResult> Handle(UpdateCategoryRequest request, CancellationToken cancellationToken)
        {
            PlanCategory? category = await _planCategoryRepository.GetByIdAsync(request.Id);
            // When no category has this Id, the handler throws instead of creating one, so an
            // update never inserts.
            if (category == null)
                throw PricingExceptions.PlanCategoryNotFound(request.Id);

            // As in the create use case, the repository is passed to the domain method along with
            // the new values.
            category.Update(_planCategoryRepository, request.DisplayName, request.SystemName, request.CategoryType, request.SubscriptionType);
            await _planCategoryRepository.UpdateAsync(category);

            await PublishDomainEventsAsync(category.GetDomainEvents());

            return CommandResult.Create("", category.Id);
        }
    }
}
