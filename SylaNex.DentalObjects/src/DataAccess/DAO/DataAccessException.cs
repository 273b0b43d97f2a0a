/*
 * Exception type that the DAO classes throw for failed data access, optionally keeping the
 * underlying exception as InnerException.
 */
namespace SylaNex.DataAccess.DAO
{
    public class DataAccessException : System.Exception
    {
        public DataAccessException(string message)
            : base(message)
        { }

        public DataAccessException(string message, System.Exception ex)
            : base(message, ex)
        { }
    }
}
