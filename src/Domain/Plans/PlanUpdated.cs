/*
 * An event carrying an updated plan's Id and system name.
 */
using SeldeLia.DevKit.Domain.Events;

namespace SeldeLia.DevKit.Pricing.Domain.Plans;

public record PlanUpdated(string PlanId, string? SystemName) : IDomainEvent;
