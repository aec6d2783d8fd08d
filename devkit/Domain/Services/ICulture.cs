/*
 * Supplies the current and default culture names to the domain.
 */
namespace SeldeLia.DevKit.Domain.Services;

public interface ICulture
{
    string GetCurrentCultureName();
    string GetDefaultCultureName();
}
