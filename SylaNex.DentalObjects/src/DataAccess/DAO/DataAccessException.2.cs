/*
 * Exception type that pairs a message with the exception that caused it.
 */
using System;

namespace SylaNex.DataAccess.DAO
{
    public class DataAccessException : Exception
    {
        /// <summary>
        /// Passing ex to the base constructor keeps it as InnerException.
        /// </summary>
        public DataAccessException(string message, Exception ex) : base(message, ex)
        {

        }
    }
}
