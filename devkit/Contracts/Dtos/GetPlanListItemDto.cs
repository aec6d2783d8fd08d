using SeldeLia.DevKit.Contracts.Domain;

namespace SeldeLia.DevKit.Contracts.Dtos;

public class GetPlanListItemDto : GetEntityDto
{
    public string DisplayName { get; set; }

    public string CategoryId { get; set; }

    public PlanType Type { get; set; }
}
