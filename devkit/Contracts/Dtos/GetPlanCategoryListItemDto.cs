/*
 * List entry for a plan category: id, system name and display name.
 */
namespace SeldeLia.DevKit.Contracts.Dtos;

public class GetPlanCategoryListItemDto : GetEntityDto
{
    public string SystemName { get; set; } = string.Empty;

    public string DisplayName { get; set; } = string.Empty;
}
