/*
 * Builds the domain exceptions raised by discount validation. Name and code errors reuse the core
 * "Required" and "ALready_Exists" messages with a localized field label, range errors reuse the
 * core min and max range messages with a field label plus a plain-text bound, and the end date and
 * zero value errors use their own pricing resource message with no placeholders.
 */
using SeldeLia.DevKit.Core.Exceptions;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Domain.Exceptions;
using SeldeLia.DevKit.Pricing.Resources;

namespace SeldeLia.DevKit.Pricing.Domain.Discounts;

internal static class DiscountExceptions
{
    public static DomainException NameIsRequired()
    {
        return new DomainException(
            "Required",
            typeof(CoreResource),
            [
                MessagePlaceholder.CreateResource(PricingResource.Discount_Name, typeof(PricingResource))
            ]
        );
    }

    public static DomainException NameMustBeUnique()
    {
        return new DomainException(
            "ALready_Exists",
            typeof(CoreResource),
            [
                MessagePlaceholder.CreateResource(PricingResource.Discount_Name, typeof(PricingResource))
            ]
        );
    }

    /// <summary>
    /// Identical to the name uniqueness error except for the code field label.
    /// </summary>
    public static DomainException CodeMustBeUnique()
    {
        return new DomainException(
            "ALready_Exists",
            typeof(CoreResource),
            [
                MessagePlaceholder.CreateResource(PricingResource.Discount_Code, typeof(PricingResource))
            ]
        );
    }

    /// <summary>
    /// The message comes entirely from the pricing resource key, so null is passed for the
    /// placeholders.
    /// </summary>
    public static DomainException EndDateTimeMustBeInTheFuture()
    {
        return new DomainException(
            nameof(PricingResource.Discount_EndDateTime_Must_Be_In_The_Future),
            typeof(PricingResource),
            null
        );
    }

    internal static DomainException DiscountValueCanNotBeZero()
    {
        return new DomainException(
            nameof(PricingResource.Discount_Value_Can_Not_Be_Zero),
            typeof(PricingResource),
            null
        );
    }

    /// <summary>
    /// Placeholders fill the min range message in order: the field label, then the bound "0" as
    /// literal text rather than a resource lookup.
    /// </summary>
    internal static DomainException FirstCycleValueMinRangeIsInvalid()
    {
        return new DomainException(
            nameof(CoreResource.Min_Range_Error),
            typeof(CoreResource),
            [
                MessagePlaceholder.CreateResource(PricingResource.Discount_FirstCycleValue,
                    typeof(PricingResource)),
                MessagePlaceholder.CreatePlainText("0")
            ]
        );
    }

    internal static DomainException SubsequentCycleValueMinRangeIsInvalid()
    {
        return new DomainException(
            nameof(CoreResource.Min_Range_Error),
            typeof(CoreResource),
            [
                MessagePlaceholder.CreateResource(PricingResource.Discount_SubsequentCycleValue,
                    typeof(PricingResource)),
                MessagePlaceholder.CreatePlainText("0")
            ]
        );
    }

    /// <summary>
    /// The limit is passed as the literal text "100" after the field label; only the bound and
    /// message key differ from the min range variants.
    /// </summary>
    internal static DomainException FirstCycleValueMaxPercentageRangeIsInvalid()
    {
        return new DomainException(
            nameof(CoreResource.Max_Range_Error),
            typeof(CoreResource),
            [
                MessagePlaceholder.CreateResource(PricingResource.Discount_FirstCycleValue,
                    typeof(PricingResource)),
                MessagePlaceholder.CreatePlainText("100")
            ]
        );
    }

    /// <summary>
    /// Same as the first cycle variant except for the subsequent cycle field label.
    /// </summary>
    internal static DomainException SubsequentCycleValueMaxPercentageRangeIsInvalid()
    {
        return new DomainException(
            nameof(CoreResource.Max_Range_Error),
            typeof(CoreResource),
            [
                MessagePlaceholder.CreateResource(PricingResource.Discount_SubsequentCycleValue,
                    typeof(PricingResource)),
                MessagePlaceholder.CreatePlainText("100")
            ]
        );
    }
}
