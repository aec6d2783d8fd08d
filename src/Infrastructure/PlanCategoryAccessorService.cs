/*
 * Reads plan categories for other modules. It returns names by id, or list DTOs for category
 * subsets. Every list method loads all categories, filters them in memory by category type, and
 * maps the survivors with AutoMapper.
 */
using AutoMapper;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SeldeLia.DevKit.Pricing.Infrastructure
{
    internal class PlanCategoryAccessorService : IPlanCategoryAccessorService
    {
        private readonly IPlanCategoryRepository _planCategoryRepository;
        private readonly IMapper _mapper;

        public PlanCategoryAccessorService(IPlanCategoryRepository planCategoryRepository, IMapper mapper)
        {
            _mapper = mapper;
            _planCategoryRepository = planCategoryRepository;
        }

        public async Task<string> GetCategoryDisplayName(string id)
        {
            // A missing category gives an empty string rather than null.
            return (await _planCategoryRepository.GetByIdAsync(id))?.DisplayName ?? string.Empty;
        }

        public async Task<string> GetCategorySystemName(string id)
        {
            // A missing category gives an empty string rather than null.
            return (await _planCategoryRepository.GetByIdAsync(id))?.SystemName ?? string.Empty;
        }

        public async Task<IEnumerable<GetPlanCategoryListItemDto>> GetLicenseSubscriptionCategories()
        {
            var categories = await _planCategoryRepository.GetListAsync();

            // A category is kept only if it is a subscription category and its subscription type
            // is License.
            categories = categories.Where(p => p.CategoryType == PlanCategoryType.Subscription && p.SubscriptionType == SubscriptionType.License).ToList();

            return _mapper.Map<IEnumerable<GetPlanCategoryListItemDto>>(categories);
        }

        public async Task<IEnumerable<GetPlanCategoryListItemDto>> GetProductCategories()
        {
            var categories = await _planCategoryRepository.GetListAsync();

            // Keeps only product categories.
            categories = categories.Where(p => p.CategoryType == PlanCategoryType.Product).ToList();

            return _mapper.Map<IEnumerable<GetPlanCategoryListItemDto>>(categories);
        }

        public async Task<IEnumerable<GetPlanCategoryListItemDto>> GetSubscriptionCategories()
        {
            var categories = await _planCategoryRepository.GetListAsync();

            // Keeps every subscription category, whatever its subscription type, so license
            // categories appear here too.
            categories = categories.Where(p => p.CategoryType == PlanCategoryType.Subscription).ToList();

            return _mapper.Map<IEnumerable<GetPlanCategoryListItemDto>>(categories);
        }
    }
}
