/*
 * Update input for a plan, adding nothing to the members it inherits from CreatePlanDto.
 */
namespace SeldeLia.DevKit.Pricing.Dtos
{
    public class UpdatePlanDto : CreatePlanDto
    {
    }
}
