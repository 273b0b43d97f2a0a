/*
 * Extends Dictionary with value-based equality, a deep copy and an intersection, all relying on
 * each value's own Equals and ICloneable.Clone. Equals checks counts, then checks that each
 * dictionary is a subset of the other through SubsetOf. Clone and Intersect build new dictionaries
 * whose values are clones, while keys are reused as they are.
 */
using System;
using System.Collections.Generic;

namespace SylaNex
{
    /// <summary>
    /// Works enhanced dictionary with provides an equals and a clone method.
    /// </summary>
    public class ComparableDictionary<T1, T2> : Dictionary<T1, T2> where T2 : ICloneable
    {
        /// <summary>
        /// Returns false for null or any object that is not a ComparableDictionary of the same type
        /// arguments; for example {a:1,b:2} against {a:1,b:3} passes the count check but fails
        /// SubsetOf at key b.
        /// </summary>
        public override bool Equals(object obj)
        {
            ComparableDictionary<T1, T2> objToCompare = obj as ComparableDictionary<T1, T2>;
            if (objToCompare == null)
            {
                return false;
            }
            if (objToCompare.Count != this.Count)
            {
                return false;
            }
            if (!objToCompare.SubsetOf(this) || !this.SubsetOf(objToCompare))
            {
                return false;
            }
            return true;
        }

        public object Clone()
        {
            ComparableDictionary<T1, T2> copy = new ComparableDictionary<T1, T2>();
            foreach (KeyValuePair<T1, T2> entry in this)
            {
                // Each value is cloned and cast back to T2; a null value throws on the Clone call.
                copy.Add(entry.Key, (T2)entry.Value.Clone());
            }
            return copy; 
        }



        /// <summary>
        /// True when every key of this dictionary exists in obj and this value Equals obj's value;
        /// an empty dictionary is a subset of any other.
        /// </summary>
        private bool SubsetOf(ComparableDictionary<T1, T2> obj)
        {
            foreach (KeyValuePair<T1, T2> thisPair in this)
            {
                if (!obj.ContainsKey(thisPair.Key))
                {
                    return false;
                }
                if (!thisPair.Value.Equals(obj[thisPair.Key]))
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

		/// <summary>
		/// Keeps entries of first whose key is in second with an equal value, cloning first's
		/// value; {a:1,b:2} with {a:1,b:3,c:4} gives {a:1}.
		/// </summary>
		public static ComparableDictionary<T1, T2> Intersect(ComparableDictionary<T1, T2> first, ComparableDictionary<T1,T2> second)
		{
            ComparableDictionary<T1, T2> intersection = new ComparableDictionary<T1, T2>();
            foreach (KeyValuePair<T1, T2> entry in first)
            {
                if (second.ContainsKey(entry.Key))
                {
                    if (second[entry.Key].Equals(entry.Value))
                    {
                        intersection.Add(entry.Key, (T2)entry.Value.Clone());
                    }
                }
            }
            return intersection;
		}
	}
}
