using System.Globalization;
using SeldeLia.DevKit.Domain.Services;

namespace SeldeLia.DevKit.Infrastructure;

/// <summary>
/// The current UI culture, with en-US standing in for the invariant culture.
/// </summary>
internal class Culture : ICulture
{
    private const string DefaultCultureName = "en-US";

    public string GetCurrentCultureName()
    {
        var name = CultureInfo.CurrentUICulture.Name;
        return string.IsNullOrEmpty(name) ? DefaultCultureName : name;
    }

    public string GetDefaultCultureName() => DefaultCultureName;
}
