namespace SeldeLia.DevKit.Contracts.Dtos;

public class GetPlanCategoryListItemDto : GetEntityDto
{
    public string SystemName { get; set; }

    public string DisplayName { get; set; }
}
