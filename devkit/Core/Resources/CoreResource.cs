/*
 * Typed access to the DevKit's resource texts through one lazily made ResourceManager.
 */
using System.Resources;

namespace SeldeLia.DevKit.Core.Resources;

/// <summary>
/// The DevKit's own texts, read from CoreResource.resx.
/// </summary>
public class CoreResource
{
    private static ResourceManager? _resourceManager;

    /// <summary>
    /// MessagePlaceholder finds this static property by reflection under the name ResourceManager,
    /// so renaming it makes lookups fall back to the raw key.
    /// </summary>
    public static ResourceManager ResourceManager =>
        _resourceManager ??= new ResourceManager("SeldeLia.DevKit.Core.Resources.CoreResource", typeof(CoreResource).Assembly);

    public static string Required => ResourceManager.GetString(nameof(Required))!;

    public static string Min_Range_Error => ResourceManager.GetString(nameof(Min_Range_Error))!;

    public static string Max_Range_Error => ResourceManager.GetString(nameof(Max_Range_Error))!;
}
