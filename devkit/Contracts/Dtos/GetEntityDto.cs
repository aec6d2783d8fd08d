/*
 * Base for read DTOs that carry an entity's id as a string.
 */
namespace SeldeLia.DevKit.Contracts.Dtos;

public class GetEntityDto
{
    public string Id { get; set; } = string.Empty;
}
