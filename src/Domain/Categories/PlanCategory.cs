/*
 * Models a plan category aggregate whose names and types change only through Create or Update.
 * Each path assigns all four values, validates them against required, format and repository
 * uniqueness rules, then adds a created or updated domain event and tracks the change. GetPlanType
 * maps the pair of category type and subscription type onto a plan type.
 */
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Domain.Entities;
using SeldeLia.DevKit.Pricing.Domain.Plans;

namespace SeldeLia.DevKit.Pricing.Domain.Categories;

public sealed class PlanCategory : AggregateRoot
{
    /// <summary>
    /// Private, so outside code builds instances through Create; the repository is used only by the
    /// uniqueness checks.
    /// </summary>
    private PlanCategory(IPlanCategoryRepository planCategoryRepository, string displayName,
        string systemName, PlanCategoryType categoryType, SubscriptionType subscriptionType)
    {
        DisplayName = displayName;
        SystemName = systemName;
        CategoryType = categoryType;
        SubscriptionType = subscriptionType;

        // The policies read the properties, so the values must be assigned first; if a check
        // throws, no event is added and no change is tracked.
        CheckPolicies(planCategoryRepository);

        AddDomainEvent(new PlanCategoryCreated(Id));

        TrackChange(nameof(PlanCategoryCreated));
    }

    public string DisplayName { get; private set; }
    public string SystemName { get; private set; }
    public SubscriptionType SubscriptionType { get; private set; }
    public PlanCategoryType CategoryType { get; private set; }

    public static PlanCategory Create(IPlanCategoryRepository planCategoryRepository,
        string displayName, string systemName, PlanCategoryType categoryType, SubscriptionType subscriptionType)
    {
        return new PlanCategory(planCategoryRepository, displayName, systemName, categoryType,
            subscriptionType);
    }

    public void Update(IPlanCategoryRepository planCategoryRepository, string displayName,
        string systemName, PlanCategoryType categoryType, SubscriptionType subscriptionType)
    {
        DisplayName = displayName;
        SystemName = systemName;
        CategoryType = categoryType;
        SubscriptionType = subscriptionType;

        CheckPolicies(planCategoryRepository);

        AddDomainEvent(new PlanCategoryUpdated(Id));

        TrackChange(nameof(PlanCategoryUpdated));
    }

    /// <summary>
    /// Product category wins over subscription type: Product with License gives Product,
    /// Subscription with License gives License, and Subscription with General gives General.
    /// </summary>
    public PlanType GetPlanType()
    {
        if (CategoryType == PlanCategoryType.Product)
            return PlanType.Product;

        if (SubscriptionType == SubscriptionType.License)
            return PlanType.License;

        return PlanType.General;
    }

    protected override void CheckInvariants()
    {
    }

    /// <summary>
    /// Checks run in order and the first failure throws; emptiness and format are tested before the
    /// repository is queried, so a blank name never reaches a uniqueness lookup.
    /// </summary>
    private void CheckPolicies(IPlanCategoryRepository planCategoryRepository)
    {
        if (DisplayName.IsNullOrEmptyOrWhiteSpace())
            throw PlanCategoryExceptions.DisplayNameIsRequired();

        if (SystemName.IsNullOrEmptyOrWhiteSpace())
            throw PlanCategoryExceptions.SystemNameIsRequired();

        if (!SystemName.IsAlphanumericAndUnderscore())
            throw PlanExceptions.SystemNameMustContainOnlyAlphanumericAndUnderscore();

        if (!planCategoryRepository.DisplayNameIsUnique(Id, DisplayName))
            throw PlanCategoryExceptions.DisplayNameMustBeUnique();

        if (!planCategoryRepository.SystemNameIsUnique(Id, SystemName))
            throw PlanCategoryExceptions.SystemNameMustBeUnique();
    }
}
