/*
 * Registers the AutoMapper maps from pricing domain types and DTOs to the DTOs callers receive.
 * Plan maps run localization actions after the copy. Contract flags and discount state are derived
 * from other values rather than copied.
 */
using AutoMapper;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using SeldeLia.DevKit.Pricing.Dtos;

namespace SeldeLia.DevKit.Pricing.Infrastructure
{
    internal class MappingProfile : Profile
    {
        public MappingProfile()
        {
            CreateMap<Plan, GetPlanDto>()
                .AfterMap<PlanLocalizationMappingAction>();

            CreateMap<Plan, GetPlanListItemDto>()
                .AfterMap<PlanListItemLocalizationMappingAction>();

            CreateMap<PlanCategory, GetPlanCategoryDto>();
            CreateMap<PlanCategory, GetPlanCategoryListItemDto>();
            // The two flags are always opposite: a Product plan is a product plan and any other
            // type counts as a subscription plan.
            CreateMap<GetPlanDto, GetPlanContractDto>()
                .ForMember(dest => dest.IsSubscriptionPlan, opt => opt.MapFrom(src => src.Type != PlanType.Product))
                .ForMember(dest => dest.IsProductPlan, opt => opt.MapFrom(src => src.Type == PlanType.Product));

            // State is computed by the discount's own method, not copied from a stored field.
            CreateMap<Discount, GetDiscountDto>()
                .ForMember(dest => dest.State, opt => opt.MapFrom(src => src.GetDiscountState()));
        }
    }
}
