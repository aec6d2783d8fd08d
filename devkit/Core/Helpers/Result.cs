namespace SeldeLia.DevKit.Core.Helpers;

/// <summary>
/// The outcome of a request: a value, or the errors that stopped it.
/// </summary>
public class Result
{
    public static Result<T> Success<T>(T value) => new(true, value, [], string.Empty);

    public static Result<T> Failure<T>(IEnumerable<string> errors, string message) => new(false, default, errors, message);
}

public class Result<T>
{
    internal Result(bool isSuccess, T? value, IEnumerable<string> errors, string message)
    {
        IsSuccess = isSuccess;
        Value = value;
        Errors = errors;
        Message = message;
    }

    public bool IsSuccess { get; }

    public T? Value { get; }

    public IEnumerable<string> Errors { get; }

    public string Message { get; }
}
