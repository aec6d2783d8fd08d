/*
 * Creates a plan category from a CreateCategoryRequest. The domain factory builds the category,
 * the repository stores it, the inherited handler helper publishes its domain events, and the new
 * Id is returned in a CommandResult.
 */
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using Microsoft.Extensions.Logging;

namespace SeldeLia.DevKit.Pricing.UseCases.Categories.CreateCategory
{
    internal class CreateCategoryUseCase(IPlanCategoryRepository planCategoryRepository, IRequestDispatcher requestDispatcher, ILogger<CreateCategoryUseCase> logger)
        : BaseCommandHandler(requestDispatcher, logger), MediatR.IRequestHandler<CreateCategoryRequest, CommandResult>
    {
        private readonly IPlanCategoryRepository _planCategoryRepository = planCategoryRepository;

        public async Task<CommandResult> Handle(CreateCategoryRequest request, CancellationToken cancellationToken)
        {
            PlanCategory category = PlanCategory.Create(_planCategoryRepository, request.DisplayName, request.SystemName, request.CategoryType, request.SubscriptionType);
            // Storing comes before publishing, so if AddAsync throws, no events for the new
            // category are published.
            await _planCategoryRepository.AddAsync(category);

            await PublishDomainEventsAsync(category.GetDomainEvents());

            // The first argument is an empty string, and the second carries the stored category's
            // Id.
            return CommandResult.Create("", category.Id);
        }
    }
}
