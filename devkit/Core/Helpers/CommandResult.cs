namespace SeldeLia.DevKit.Core.Helpers;

/// <summary>
/// What a command hands back: a message and the id of the record it wrote.
/// </summary>
public class CommandResult
{
    private CommandResult(string message, string? id)
    {
        Message = message;
        Id = id;
    }

    public string Message { get; }

    public string? Id { get; }

    public static CommandResult Create(string message = "", string? id = null) => new(message, id);
}
