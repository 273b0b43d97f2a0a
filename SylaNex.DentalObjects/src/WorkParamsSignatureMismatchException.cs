/*
 * An exception type that adds only the default and message constructors to Exception.
 */
using System;
namespace SylaNex
{
    public class WorkParamsSignatureMismatchException : Exception
    {
        public WorkParamsSignatureMismatchException() : base() { }
        public WorkParamsSignatureMismatchException(string message) : base(message) { }
    }
}
