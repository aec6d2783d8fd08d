/*
 * Domain events carrying only the id of a created or updated category.
 */
using SeldeLia.DevKit.Domain.Events;

namespace SeldeLia.DevKit.Pricing.Domain.Categories;

public record PlanCategoryCreated(string CategoryId) : IDomainEvent;

public record PlanCategoryUpdated(string CategoryId) : IDomainEvent;
