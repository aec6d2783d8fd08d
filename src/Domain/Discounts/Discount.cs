/*
 * Models a priced discount with separate values for a first billing cycle and for later cycles,
 * which stay valid only between a UTC start and end time. Create and Update both assign every
 * property, run CheckPolicies against the supplied repository, and then record a domain event and
 * a tracked change. GetDiscountState derives Inactive, Queued, Expired or Active from the stored
 * status and the current UTC clock. ApplyDiscount uses that state to decide whether a price is
 * reduced at all.
 */
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Domain.Entities;
using SeldeLia.DevKit.Domain.ValueObjects;

namespace SeldeLia.DevKit.Pricing.Domain.Discounts
{
    public sealed class Discount : AggregateRoot
    {
        /// <summary>
        /// Properties are assigned before CheckPolicies because every check reads them, not the
        /// parameters. The event is added only after the checks pass, so a rejected discount
        /// records no DiscountCreated.
        /// </summary>
        private Discount(
            IDiscountRepository discountRepository,
            string name,
            DiscountType type,
            decimal firstCycleValue,
            decimal subsequentCycleValue,
            DateTime startDateTime,
            DateTime endDateTime,
            DiscountStatus status)
        {
            Name = name;
            Type = type;
            FirstCycleValue = firstCycleValue;
            SubsequentCycleValue = subsequentCycleValue;
            // ToUniversalTime treats an Unspecified-kind value as local time, so both bounds end
            // up in UTC to match the DateTime.UtcNow comparisons elsewhere.
            StartDateTime = Timestamp.Create(startDateTime.ToUniversalTime());
            EndDateTime = Timestamp.Create(endDateTime.ToUniversalTime());
            Status = status;

            CheckPolicies(discountRepository);

            AddDomainEvent(new DiscountCreated(Id, Name, Type));
            TrackChange(nameof(DiscountCreated));
        }
        public string Name { get; private set; }
        public DiscountType Type { get; private set; }
        public decimal FirstCycleValue { get; private set; }
        public decimal SubsequentCycleValue { get; private set; }
        public Timestamp StartDateTime { get; private set; }
        public Timestamp EndDateTime { get; private set; }
        public DiscountStatus Status { get; private set; }

        public static Discount Create(
            IDiscountRepository discountRepository,
            string name,
            DiscountType type,
            decimal firstCycleValue,
            decimal subsequentCycleValue,
            DateTime startDateTime,
            DateTime endDateTime,
            DiscountStatus status)
        {
            return new(
                discountRepository,
                name,
                type,
                firstCycleValue,
                subsequentCycleValue,
                startDateTime,
                endDateTime,
                status);
        }
        /// <summary>
        /// Overwrites all state in place and then validates it. If a check throws, this instance
        /// already holds the new values and no DiscountUpdated event is added.
        /// </summary>
        public void Update(
            IDiscountRepository discountRepository,
            string name,
            DiscountType type,
            decimal firstCycleValue,
            decimal subsequentCycleValue,
            DateTime startDateTime,
            DateTime endDateTime,
            DiscountStatus status)
        {
            Name = name;
            Type = type;
            Status = status;
            FirstCycleValue = firstCycleValue;
            SubsequentCycleValue = subsequentCycleValue;
            StartDateTime = Timestamp.Create(startDateTime.ToUniversalTime());
            EndDateTime = Timestamp.Create(endDateTime.ToUniversalTime());

            CheckPolicies(discountRepository);

            AddDomainEvent(new DiscountUpdated(Id, Name, Type));
            TrackChange(nameof(DiscountUpdated));
        }

        public bool IsActive() => GetDiscountState() == DiscountState.Active;

        /// <summary>
        /// A zero or negative price, or a discount that is not in the Active state, comes back
        /// unchanged.
        /// </summary>
        public decimal ApplyDiscount(decimal price, bool isFirstCycle)
        {
            if (!IsActive())
                return price;

            if (price <= 0)
                return price;

            var cycleValue = isFirstCycle ? FirstCycleValue : SubsequentCycleValue;
            // With Percentage and a value of 20, a price of 50 becomes 50 - 10 = 40. With
            // FixedAmount and a value of 30, a price of 20 gives max(-10, 0) = 0, so the result
            // never drops below zero. Any other type leaves the price as it is.
            return Type switch
            {
                DiscountType.Percentage => price - (price * (cycleValue / 100M)),
                DiscountType.FixedAmount => Math.Max(price - cycleValue, 0),
                _ => price
            };
        }
        /// <summary>
        /// An Inactive status wins over the dates. Both bounds are inclusive: at exactly the start
        /// or end instant the state is Active.
        /// </summary>
        public DiscountState GetDiscountState()
        {
            if (Status == DiscountStatus.Inactive)
                return DiscountState.Inactive;

            if (DateTime.UtcNow < StartDateTime.DateTime)
                return DiscountState.Queued;

            if (DateTime.UtcNow > EndDateTime.DateTime)
                return DiscountState.Expired;

            return DiscountState.Active;
        }
        /// <summary>
        /// The checks run in a fixed order and the first failure throws, which decides which error
        /// the caller sees.
        /// </summary>
        private void CheckPolicies(IDiscountRepository discountRepository)
        {
            if (Name.IsNullOrEmptyOrWhiteSpace())
                throw DiscountExceptions.NameIsRequired();

            // Throws the same error for a start at or after the end as for an end that is not
            // later than now.
            if (StartDateTime.DateTime >= EndDateTime.DateTime || EndDateTime.DateTime <= DateTime.UtcNow)
                throw DiscountExceptions.EndDateTimeMustBeInTheFuture();

            // This runs before the negative checks. First = 0 with subsequent = -5 reports the
            // zero-value error, while first = -5 with subsequent = 10 passes here and fails on the
            // next check.
            if (FirstCycleValue <= 0 && SubsequentCycleValue <= 0)
                throw DiscountExceptions.DiscountValueCanNotBeZero();

            if (FirstCycleValue < 0)
                throw DiscountExceptions.FirstCycleValueMinRangeIsInvalid();

            if (SubsequentCycleValue < 0)
                throw DiscountExceptions.SubsequentCycleValueMinRangeIsInvalid();

            if (Type == DiscountType.Percentage && FirstCycleValue > 100M)
                throw DiscountExceptions.FirstCycleValueMaxPercentageRangeIsInvalid();

            if (Type == DiscountType.Percentage && SubsequentCycleValue > 100M)
                throw DiscountExceptions.SubsequentCycleValueMaxPercentageRangeIsInvalid();

            // This runs last, so the repository is queried only for otherwise valid input. It
            // passes this discount's own Id together with the name.
            if (!discountRepository.NameIsUnique(this.Id, Name))
                throw DiscountExceptions.NameMustBeUnique();
        }

        protected override void CheckInvariants()
        {
        }
    }
}
