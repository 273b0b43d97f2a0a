using System;
using System.Collections.Generic;
using System.Linq;

namespace DentalConfig
{
    /// <summary>
    /// Outcome of an operation: success, or the error messages that made it fail.
    /// </summary>
    public class OpResult
    {
        public bool Success { get; protected set; }

        public List<string> Errors { get; protected set; } = new List<string>();

        public static OpResult FromSuccess()
        {
            return new OpResult { Success = true };
        }

        public static OpResult<T> FromSuccess<T>(T result)
        {
            return new OpResult<T> { Success = true, Result = result };
        }

        public static OpResult FromError(string error)
        {
            return FromError((IEnumerable<string>)new[] { error });
        }

        public static OpResult FromError(Exception exception)
        {
            return FromError(exception.Message);
        }

        public static OpResult FromError(IEnumerable<string> errors)
        {
            return new OpResult { Errors = errors.ToList() };
        }

        public static OpResult<T> FromError<T>(string error)
        {
            return FromError<T>((IEnumerable<string>)new[] { error });
        }

        public static OpResult<T> FromError<T>(IEnumerable<string> errors)
        {
            return new OpResult<T> { Errors = errors.ToList() };
        }

        /// <summary> The error messages, one a line. </summary>
        public string GetErrorMessage()
        {
            return string.Join(Environment.NewLine, Errors);
        }
    }

    /// <summary>
    /// Outcome of an operation that yields a value on success.
    /// </summary>
    public class OpResult<T> : OpResult
    {
        public T Result { get; internal set; }
    }
}
