/*
 * Gives a dictionary an Equals that compares contents rather than identity, and adds deep copies
 * of its values. Equals checks the other object's type and count, then runs the private SubsetOf
 * in both directions. Clone and Intersect each build a new dictionary filled with the results of
 * calling Clone on values, which the ICloneable constraint on T2 makes available.
 */
using System.Collections.Generic;

namespace SylaNex
{
    /// <summary>
    /// Compares 2 instances of ComparableDictionary.
    /// Two dictionaries are equal when:
    /// - have the same size,
    /// - for each key in ComparableDictionary (A) is specified the same value as in the other one (B) and viceversa.
    /// </summary>
    /// <typeparam name="T1"></typeparam>
    /// <typeparam name="T2"></typeparam>
    public class ComparableDictionary<T1,T2> : Dictionary<T1,T2>
         where T2 : System.ICloneable
    {
		/// <summary>
		/// Key order does not matter: {a:1, b:2} equals {b:2, a:1}, while {a:1} and {a:1, b:2}
		/// differ at the count check; values are compared with their own Equals.
		/// </summary>
		public override bool Equals(object obj)
        {
            if (obj is not ComparableDictionary<T1,T2> cmpDict)
                return false;

            if (cmpDict.Count != this.Count)
                return false;
            if (false == cmpDict.SubsetOf(this)) return false;
            if (false == this.SubsetOf(cmpDict)) return false;

			return true;
        }

        public object Clone()
        {
            ComparableDictionary<T1, T2> cloneObject = new ComparableDictionary<T1, T2>();

            foreach (KeyValuePair<T1, T2> c in this)
            {
                cloneObject.Add(c.Key, (T2)c.Value.Clone());
            }

            return cloneObject;
        }

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

        /// <summary>
        /// Keeps keys present in both whose values Equals reports equal, cloning the value taken
        /// from first; e.g. first {a:1, b:2} with second {a:1, b:3} gives {a:1}.
        /// </summary>
        public static ComparableDictionary<T1,T2> Intersect(ComparableDictionary<T1,T2> first, ComparableDictionary<T1,T2> second)
        {
            ComparableDictionary<T1, T2> result = new ComparableDictionary<T1, T2>();
            foreach (KeyValuePair<T1,T2> c in first)
            {
                if (second.ContainsKey(c.Key))
                {
                    if (second[c.Key].Equals(c.Value))
                    {
                        result.Add(c.Key, (T2)c.Value.Clone());
                    }
                }
            }

			return result;
        }

        private bool SubsetOf(ComparableDictionary<T1,T2> obj)
        {
            foreach (KeyValuePair<T1,T2> c in this)
            {
                if (false == obj.ContainsKey(c.Key))
                    return false;
                if (false == c.Value.Equals(obj[c.Key]))
                    return false;
            }
            return true;
        }
    }
}
