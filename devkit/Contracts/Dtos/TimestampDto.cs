/*
 * Carries a single DateTime across module boundaries.
 */
namespace SeldeLia.DevKit.Contracts.Dtos;

public class TimestampDto
{
    public DateTime DateTime { get; set; }
}
