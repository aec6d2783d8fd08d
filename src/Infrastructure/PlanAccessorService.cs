/*
 * Answers plan lookups for other modules by id or system name. It returns contract DTOs, localized
 * names or plain identifiers, and yields null when a plan is missing. The single-plan lookup goes
 * through the plan service and keeps its failure result. The other lookups read the repository
 * directly, and the list lookup adds each plan's type from its category.
 */
using AutoMapper;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using SeldeLia.DevKit.Pricing.Exceptions;
using SeldeLia.DevKit.Pricing.Services.Plans;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SeldeLia.DevKit.Domain.Services;

namespace SeldeLia.DevKit.Pricing.Infrastructure
{
    internal class PlanAccessorService : IPlanAccessorService
    {
        private readonly IPlanService _planService;
        private readonly IPlanRepository _planRepository;
        private readonly IMapper _mapper;
        private readonly IPlanCategoryRepository _planCategoryRepository;
        private readonly ICulture _culture;

        public PlanAccessorService(IPlanService planService, IMapper mapper, IPlanRepository planRepository, IPlanCategoryRepository planCategoryRepository, ICulture culture)
        {
            _planService = planService;
            _mapper = mapper;
            _planRepository = planRepository;
            _planCategoryRepository = planCategoryRepository;
            _culture = culture;
        }

        public async Task<Result<GetPlanContractDto>> GetPlanById(string id, QueryOptions? options = null)
        {
            // A failed service result is passed on with its errors and message instead of being
            // mapped.
            var result = await _planService.GetPlan(id, options);

            if (!result.IsSuccess)
            {
                return Result.Failure<GetPlanContractDto>(result.Errors, result.Message);
            }

            return Result.Success(
                _mapper.Map<GetPlanContractDto>(result.Value));
        }

        public async Task<string?> GetPlanDisplayNameById(string id)
        {
            var plan = await _planRepository.GetByIdAsync(id);

            // The display name comes from the plan localized for the current culture; a missing
            // plan gives null.
            return plan?.GetLocalizedPlan(_culture).DisplayName;
        }

        public async Task<string?> GetPlanSystemNameById(string id)
        {
            // Null when no plan has this id.
            return (await _planRepository.GetByIdAsync(id))?.SystemName;
        }

        public async Task<string?> GetPlanIdBySystemName(string name)
        {
            // Null when no plan has this system name.
            return (await _planRepository.GetBySystemName(name))?.Id;
        }

        public async Task<IEnumerable<GetPlanListItemDto>> GetPlanListItems()
        {
            var plans = await _planRepository.GetListAsync();

            var plansDto = _mapper.Map<IEnumerable<GetPlanListItemDto>>(plans);

            foreach( var item in plansDto )
            {
                // Runs one category lookup per plan. A missing category throws and aborts the
                // whole list.
                var category = await _planCategoryRepository.GetByIdAsync(item.CategoryId)
                ?? throw PricingExceptions.PlanCategoryNotFound(item.CategoryId);

                // Type is set from the category, replacing whatever the mapping produced.
                item.Type = category.GetPlanType();
            }

            return plansDto;
        }
    }
}
