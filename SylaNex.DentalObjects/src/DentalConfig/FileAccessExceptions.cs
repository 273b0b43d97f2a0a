using System;

namespace DentalConfig
{
    /// <summary> A file or folder that does not exist. </summary>
    public class NotFoundException : Exception
    {
        public NotFoundException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary> Content that cannot be parsed. </summary>
    public class ParseException : Exception
    {
        public ParseException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary> A file name that is not valid. </summary>
    public class InvalidNameException : Exception
    {
        public InvalidNameException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary> A file that may not be read or written. </summary>
    public class AccessException : Exception
    {
        public AccessException(string message, Exception innerException) : base(message, innerException) { }
    }
}
