/*
 * Factory methods build each validation error for plans as a DomainException. Each error is made
 * from a message key, the resource type where that key is looked up, and optional placeholders for
 * the message. Most errors reuse generic keys from CoreResource, such as "Required",
 * "Min_Range_Error" and "Not_Found". They fill those keys with a plan field name taken from
 * PricingResource, so one generic message serves many fields. Every call returns a new instance.
 */
using SeldeLia.DevKit.Core.Exceptions;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Domain.Exceptions;
using SeldeLia.DevKit.Pricing.Resources;

namespace SeldeLia.DevKit.Pricing.Domain.Plans;

internal static class PlanExceptions
{
    /// <summary>
    /// The placeholder is a resource reference rather than literal text, so the field name is
    /// resolved through PricingResource instead of being inserted verbatim.
    /// </summary>
    public static DomainException SystemNameIsRequired() =>
        new("Required", typeof(CoreResource), new List<MessagePlaceholder>
        {
                MessagePlaceholder.CreateResource(PricingResource.Plan_SystemName, typeof(PricingResource))
        });
    /// <summary>
    /// Uses its own method name as the CoreResource key and supplies no placeholders.
    /// </summary>
    internal static DomainException SystemNameMustContainOnlyAlphanumericAndUnderscore() =>
        new(nameof(SystemNameMustContainOnlyAlphanumericAndUnderscore), typeof(CoreResource));
    /// <summary>
    /// The key is spelled "ALready_Exists" here and in DisplayNameMustBeUnique, and must match the
    /// resource entry exactly as written.
    /// </summary>
    public static DomainException SystemNameMustBeUnique() =>
        new("ALready_Exists", typeof(CoreResource), new List<MessagePlaceholder>
        {
                MessagePlaceholder.CreateResource(PricingResource.Plan_SystemName, typeof(PricingResource))
        });
    public static DomainException DisplayNameIsRequired() =>
        new("Required", typeof(CoreResource), new List<MessagePlaceholder>
        {
                MessagePlaceholder.CreateResource(PricingResource.Plan_DisplayName, typeof(PricingResource))
        });
    public static DomainException DisplayNameMustBeUnique() =>
        new("ALready_Exists", typeof(CoreResource), new List<MessagePlaceholder>
        {
                MessagePlaceholder.CreateResource(PricingResource.Plan_DisplayName, typeof(PricingResource))
        });
    public static DomainException DescriptionIsRequired() =>
        new("Required", typeof(CoreResource), new List<MessagePlaceholder>
        {
                MessagePlaceholder.CreateResource(PricingResource.Plan_Description, typeof(PricingResource))
        });
    public static DomainException FeaturesIsRequired() =>
        new("Required", typeof(CoreResource), new List<MessagePlaceholder>
        {
                MessagePlaceholder.CreateResource(PricingResource.Features, typeof(PricingResource))
        });
    public static DomainException CategoryIdIsRequired() =>
        new("Required", typeof(CoreResource), new List<MessagePlaceholder>
        {
                MessagePlaceholder.CreateResource(PricingResource.Plan_Category, typeof(PricingResource))
        });
    public static DomainException OneTimePriceIsRequired() =>
        new("Required", typeof(CoreResource), new List<MessagePlaceholder>
        {
                MessagePlaceholder.CreateResource(PricingResource.Plan_OneTimePrice, typeof(PricingResource))
        });
    /// <summary>
    /// Takes two placeholders in order: the localized field name, then the plain-text minimum "0".
    /// The same pattern is used for the recurring price, grace period days and level.
    /// </summary>
    internal static DomainException OneTimePriceMinRangeIsInvalid() =>
        new("Min_Range_Error", typeof(CoreResource), new List<MessagePlaceholder>
        {
                MessagePlaceholder.CreateResource(PricingResource.Plan_OneTimePrice, typeof(PricingResource)),
                MessagePlaceholder.CreatePlainText("0")
        });
    public static DomainException RecurringPriceIsRequired() =>
        new("Required", typeof(CoreResource), new List<MessagePlaceholder>
        {
                MessagePlaceholder.CreateResource(PricingResource.Plan_RecurringPrice, typeof(PricingResource))
        });
    internal static DomainException RecurringPriceMinRangeIsInvalid() =>
        new("Min_Range_Error", typeof(CoreResource), new List<MessagePlaceholder>
        {
                MessagePlaceholder.CreateResource(PricingResource.Plan_RecurringPrice, typeof(PricingResource)),
                MessagePlaceholder.CreatePlainText("0")
        });
    public static DomainException GracePeriodDaysIsRequired() =>
        new("Required", typeof(CoreResource), new List<MessagePlaceholder>
        {
                MessagePlaceholder.CreateResource(PricingResource.Plan_GracePeriodDays, typeof(PricingResource))
        });
    internal static DomainException GracePeriodDaysMinRangeIsInvalid() =>
        new("Min_Range_Error", typeof(CoreResource), new List<MessagePlaceholder>
        {
                MessagePlaceholder.CreateResource(PricingResource.Plan_GracePeriodDays, typeof(PricingResource)),
                MessagePlaceholder.CreatePlainText("0")
        });
    internal static DomainException LevelMinRangeIsInvalid() =>
        new("Min_Range_Error", typeof(CoreResource), new List<MessagePlaceholder>
        {
                MessagePlaceholder.CreateResource(PricingResource.Plan_Level, typeof(PricingResource)),
                MessagePlaceholder.CreatePlainText("0")
        });
    /// <summary>
    /// The only error here keyed in PricingResource rather than CoreResource, and it has no
    /// placeholders.
    /// </summary>
    internal static DomainException LevelMustBeUnique() =>
        new("Same_Plan_Level_Exists_In_Same_Category", typeof(PricingResource));
    /// <summary>
    /// The field name is the literal text "Culture" rather than a resource reference.
    /// </summary>
    public static DomainException CultureIsRequired() =>
        new("Required", typeof(CoreResource), new List<MessagePlaceholder>
        {
                MessagePlaceholder.CreatePlainText("Culture")
        });
    /// <summary>
    /// Reuses the generic "Not_Found" key with the literal text "Plan Localizations" as its
    /// placeholder.
    /// </summary>
    public static DomainException NoLocalizationsAvailable() =>
        new("Not_Found", typeof(CoreResource), new List<MessagePlaceholder>
        {
                MessagePlaceholder.CreatePlainText("Plan Localizations")
        });
}
