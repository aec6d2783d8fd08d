/*
 * Answers GetCategoriesRequest by loading the category list from the repository and mapping it to
 * DTOs with the mapper inherited from the base handler.
 */
using AutoMapper;
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Dtos;
using Microsoft.Extensions.Logging;

namespace SeldeLia.DevKit.Pricing.UseCases.Categories.GetCategories
{
    internal class GetCategoriesUseCase(IMapper mapper, IPlanCategoryRepository planCategoryRepository, ILogger<GetCategoriesUseCase> logger)
        : BaseQueryHandler(mapper, logger), MediatR.IRequestHandler<GetCategoriesRequest, IEnumerable<GetPlanCategoryDto>>
    {
        private readonly IPlanCategoryRepository _planCategoryRepository = planCategoryRepository;

        public async Task<IEnumerable<GetPlanCategoryDto>> Handle(GetCategoriesRequest request, CancellationToken cancellationToken)
        {
            // GetListAsync takes no arguments, so the whole list is loaded with no filter here.
            IEnumerable<PlanCategory> categories = await _planCategoryRepository.GetListAsync();

            // Mapping an empty list gives an empty sequence, not null.
            return _mapper.Map<IEnumerable<GetPlanCategoryDto>>(categories);
        }
    }
}
