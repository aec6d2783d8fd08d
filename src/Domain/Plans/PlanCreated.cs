/*
 * An event carrying a created plan's Id and system name.
 */
using SeldeLia.DevKit.Domain.Events;

namespace SeldeLia.DevKit.Pricing.Domain.Plans;

public record PlanCreated(string PlanId, string? SystemName) : IDomainEvent;
