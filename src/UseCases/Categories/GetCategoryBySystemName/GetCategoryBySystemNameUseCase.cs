/*
 * Answers GetCategoryBySystemNameRequest by fetching the category with the given system name and
 * mapping it to a GetPlanCategoryDto. It throws when no category matches.
 */
using AutoMapper;
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Dtos;
using SeldeLia.DevKit.Pricing.Exceptions;
using Microsoft.Extensions.Logging;

namespace SeldeLia.DevKit.Pricing.UseCases.Categories.GetCategoryBySystemName
{
    internal class GetCategoryBySystemNameUseCase(IMapper mapper, IPlanCategoryRepository planCategoryRepository, ILogger<GetCategoryBySystemNameUseCase> logger)
        : BaseQueryHandler(mapper, logger), MediatR.IRequestHandler<GetCategoryBySystemNameRequest, GetPlanCategoryDto>
    {
        private readonly IPlanCategoryRepository _planCategoryRepository = planCategoryRepository;

        public async Task<GetPlanCategoryDto> Handle(GetCategoryBySystemNameRequest request, CancellationToken cancellationToken)
        {
            PlanCategory? category = await _planCategoryRepository.GetBySystemName(request.SystemName);
            // The handler calls the same not-found factory that the Id lookups use, but here it
            // passes the system name as the argument instead of an Id.
            if (category == null)
                throw PricingExceptions.PlanCategoryNotFound(request.SystemName);

            return _mapper.Map<GetPlanCategoryDto>(category);
        }
    }
}
