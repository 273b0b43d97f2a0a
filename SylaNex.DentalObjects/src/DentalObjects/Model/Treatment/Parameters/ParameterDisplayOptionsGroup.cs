using System.Collections;
using System.Collections.Generic;


namespace SylaNex.DentalObjects.Model.Treatment.Parameters
{
    /// Represents a bare group of parameter display options 
    /// that share some common structure and behaviour on 
    /// the display.
    public class ParameterDisplayOptionsGroup
        : ParameterViewConfigurationItem,
        IEnumerable<ParameterDisplayOptions>
    {
        /// <summary>
        /// The constructor copies the sequence it is given, so later changes to that source do not
        /// affect the group; null yields an empty group.
        /// </summary>
        private readonly List<ParameterDisplayOptions> _parameterDisplays;

        public ParameterDisplayOptionsGroup(string groupName,
            IEnumerable<ParameterDisplayOptions> parameterDisplays)
            : base(groupName)
        {
            _parameterDisplays = new List<ParameterDisplayOptions>();

            if (parameterDisplays != null)
            {
                _parameterDisplays.AddRange(parameterDisplays);
            }
        }

        /// <summary>
        /// Null is rejected; the same options may be added more than once.
        /// </summary>
        public void Add(ParameterDisplayOptions options)
        {
            if (options == null)
            {
                throw new System.ArgumentNullException("options");
            }

            _parameterDisplays.Add(options);
        }

        /// <summary>
        /// Removes only the first equal entry; an absent entry is ignored without error.
        /// </summary>
        public void Remove(ParameterDisplayOptions options)
        {
            if (options == null)
            {
                throw new System.ArgumentNullException("options");
            }

            _parameterDisplays.Remove(options);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        ///<summary>
        ///Returns an enumerator that iterates through the collection.
        ///</summary>
        ///
        ///<returns>
        ///A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to
        ///iterate through the collection.
        ///</returns>
        ///<filterpriority>1</filterpriority>
        public IEnumerator<ParameterDisplayOptions> GetEnumerator()
        {
            // Calling Add or Remove while enumerating makes the List enumerator throw
            // InvalidOperationException.
            return _parameterDisplays.GetEnumerator();
        }
    }
}
