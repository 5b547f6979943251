// Stand-in for the SeldeLia DevKit framework: input validation, command and query results.
using System.Net.Mail;

namespace SeldeLia.DevKit.Core.Helpers;

public static class InputValidator
{
    public static bool IsValidEmail(string email)
        => MailAddress.TryCreate(email, out var address) && address.Address == email;
}

public class CommandResult
{
    private CommandResult(string message, Guid id)
    {
        Message = message;
        Id = id;
    }

    public string Message { get; }
    public Guid Id { get; }

    public static CommandResult Create(string message, Guid id) => new(message, id);
}

public class Result<T>
{
    private Result(bool isSuccess, T value, string error)
    {
        IsSuccess = isSuccess;
        Value = value;
        Error = error;
    }

    public bool IsSuccess { get; }
    public T Value { get; }
    public string Error { get; }

    public static Result<T> Success(T value) => new(true, value, null);
    public static Result<T> Failure(string error) => new(false, default, error);
}

public class QueryOptions
{
}
