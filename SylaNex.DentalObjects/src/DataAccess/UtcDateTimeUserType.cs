/*
 * Maps a nullable DateTime to one database DateTime column for NHibernate. Reading relabels the
 * stored value as UTC without shifting it; writing converts Local values to UTC and relabels the
 * rest, so Unspecified values are taken as already UTC. The value is immutable, so the copy, cache
 * and merge steps hand it back unchanged.
 */
using System;
using System.Data.Common;
using NHibernate;
using NHibernate.Engine;
using NHibernate.SqlTypes;
using NHibernate.UserTypes;

namespace SylaNex.DataAccess
{
    /// <summary>
    /// Stores a nullable DateTime as UTC and reads it back with DateTimeKind.Utc; local values are
    /// converted to UTC before they are written.
    /// </summary>
    public class UtcDateTimeUserType : IUserType
    {
        public SqlType[] SqlTypes => new[] { SqlTypeFactory.DateTime };

        public Type ReturnedType => typeof(DateTime?);

        public bool IsMutable => false;

        public new bool Equals(object x, object y) => object.Equals(x, y);

        public int GetHashCode(object x) => x == null ? 0 : x.GetHashCode();

        public object NullSafeGet(DbDataReader rs, string[] names, ISessionImplementor session, object owner)
        {
            object value = NHibernateUtil.DateTime.NullSafeGet(rs, names[0], session);
            // SpecifyKind keeps the clock time: a stored 10:00 is read as 10:00 UTC.
            return value == null ? null : DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc);
        }

        public void NullSafeSet(DbCommand cmd, object value, int index, ISessionImplementor session)
        {
            object utc = value == null ? null : ToUtc((DateTime)value);
            NHibernateUtil.DateTime.NullSafeSet(cmd, utc, index, session);
        }

        private static DateTime ToUtc(DateTime value)
        {
            // A Local 12:00 on a UTC+2 machine is written as 10:00; an Unspecified 12:00 is
            // written as 12:00.
            return value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc);
        }

        public object DeepCopy(object value) => value;

        public object Replace(object original, object target, object owner) => original;

        public object Assemble(object cached, object owner) => cached;

        public object Disassemble(object value) => value;
    }
}
