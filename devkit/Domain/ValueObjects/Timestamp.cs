namespace SeldeLia.DevKit.Domain.ValueObjects;

/// <summary>
/// A point in time, in UTC.
/// </summary>
public sealed record Timestamp
{
    private Timestamp(DateTime dateTime)
    {
        DateTime = dateTime.ToUniversalTime();
    }

    public DateTime DateTime { get; private set; }

    public static Timestamp Create(DateTime dateTime) => new(dateTime);
}
