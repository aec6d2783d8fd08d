/*
 * Short plan entry for lists: id, display name, category id and plan type.
 */
using SeldeLia.DevKit.Contracts.Domain;

namespace SeldeLia.DevKit.Contracts.Dtos;

public class GetPlanListItemDto : GetEntityDto
{
    public string DisplayName { get; set; } = string.Empty;

    public string CategoryId { get; set; } = string.Empty;

    public PlanType Type { get; set; }
}
