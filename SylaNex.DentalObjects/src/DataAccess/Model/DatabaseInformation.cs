using System;

namespace SylaNex.DataAccess.Model
{
    /// <summary>
    /// Identity of the database, stored together with a flag telling whether the database was
    /// created on this machine.
    /// </summary>
    public class DatabaseInformation
    {
        /// <summary>
        /// Database ID
        /// </summary>
        public Guid DatabaseGUID { get; set; }

        /// <summary>
        /// True if this database have been created on this machine
        /// </summary>
        public bool IsCreated { get; set; }
    }
}
