/*
 * Domain event carrying the identity, name and type of a newly created discount.
 */
using SeldeLia.DevKit.Domain.Events;
using MediatR;

namespace SeldeLia.DevKit.Pricing.Domain.Discounts
{
    public record DiscountCreated(
        string DiscountId,
        string Name,
        DiscountType Type) : IDomainEvent, INotification;
}
