/*
 * Builds the domain exceptions raised by plan category validation; each pairs a message key from
 * the core resources with one placeholder holding the offending field's label from the pricing
 * resources.
 */
using SeldeLia.DevKit.Core.Exceptions;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Domain.Exceptions;
using SeldeLia.DevKit.Pricing.Resources;

namespace SeldeLia.DevKit.Pricing.Domain.Categories;

internal static class PlanCategoryExceptions
{
    /// <summary>
    /// Uses the literal key "Required", filled with the localized system name label; the display
    /// name variant below differs only in that label.
    /// </summary>
    public static DomainException SystemNameIsRequired()
    {
        return new DomainException(
            "Required",
            typeof(CoreResource),
            [
                MessagePlaceholder.CreateResource(PricingResource.PlanCategory_SystemName,
                    typeof(PricingResource))
            ]
        );
    }

    /// <summary>
    /// Uses the literal key "ALready_Exists" as written; the display name uniqueness error below
    /// uses the same key with the display name label.
    /// </summary>
    public static DomainException SystemNameMustBeUnique()
    {
        return new DomainException(
            "ALready_Exists",
            typeof(CoreResource),
            [
                MessagePlaceholder.CreateResource(PricingResource.PlanCategory_SystemName,
                    typeof(PricingResource))
            ]
        );
    }


    public static DomainException DisplayNameIsRequired()
    {
        return new DomainException(
            "Required",
            typeof(CoreResource),
            [
                MessagePlaceholder.CreateResource(PricingResource.PlanCategory_DisplayName,
                    typeof(PricingResource))
            ]
        );
    }

    public static DomainException DisplayNameMustBeUnique()
    {
        return new DomainException(
            "ALready_Exists",
            typeof(CoreResource),
            [
                MessagePlaceholder.CreateResource(PricingResource.PlanCategory_DisplayName,
                    typeof(PricingResource))
            ]
        );
    }
}
