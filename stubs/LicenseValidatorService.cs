// Stand-in for the DevKit licence check. No licence can be had here, so it refuses every module, always:
// there is no key, setting, date or switch that lets a module pass.
using Microsoft.Extensions.DependencyInjection;

namespace SeldeLia.DevKit.Infrastructure.Services.LicenseValidator;

public static class LicenseValidatorService
{
    /// <summary>
    /// Tells whether the module may register its services: here, never.
    /// </summary>
    public static bool ValidateLicense(IServiceCollection services, int moduleId, string moduleName) => false;
}
