/*
 * Answers GetCategoryRequest by looking up one category by Id and mapping it to a
 * GetPlanCategoryDto. A missing category becomes an exception rather than a null result.
 */
using AutoMapper;
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Dtos;
using SeldeLia.DevKit.Pricing.Exceptions;
using Microsoft.Extensions.Logging;

namespace SeldeLia.DevKit.Pricing.UseCases.Categories.GetCategory
{
    internal class GetCategoryUseCase(IMapper mapper, IPlanCategoryRepository planCategoryRepository, ILogger<GetCategoryUseCase> logger)
        : BaseQueryHandler(mapper, logger), MediatR.IRequestHandler<GetCategoryRequest, GetPlanCategoryDto>
    {
        private readonly IPlanCategoryRepository _planCategoryRepository = planCategoryRepository;

        public async Task<GetPlanCategoryDto> Handle(GetCategoryRequest request, CancellationToken cancellationToken)
        {
            PlanCategory? category = await _planCategoryRepository.GetByIdAsync(request.Id);
            // When the lookup returns null, the handler throws the not-found exception built from
            // the requested Id, so callers never receive a null DTO.
            if (category == null)
                throw PricingExceptions.PlanCategoryNotFound(request.Id);

            return _mapper.Map<GetPlanCategoryDto>(category);
        }
    }
}
