/*
 * Three exception types for the DAO layer: a duplicate identifier, which AdditionalAddress saving
 * throws for an explicit id already stored; an identifier constraint; and a Hibernate setup that
 * has not been initialized, which carries no message.
 */
using System;

namespace SylaNex.DataAccess.DAO
{
    public class NonUniqueIdentifierException : Exception
    {
        public NonUniqueIdentifierException(string message)
            : base(message)
        { }
    }
}

namespace SylaNex.DataAccess.DAO
{
    public class IdentifierConstraintException : Exception
    {
        public IdentifierConstraintException(string message)
            : base(message)
        { }
    }
}

namespace SylaNex.DataAccess.DAO
{
    public class HibernateNotInitializedException : Exception
    {
        public HibernateNotInitializedException() : base()
        {
        }
    }
}
