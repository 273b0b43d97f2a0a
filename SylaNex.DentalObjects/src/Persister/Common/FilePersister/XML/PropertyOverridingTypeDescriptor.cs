/*
 * Wraps a parent type descriptor and swaps in replacement property descriptors, matched by name,
 * in every property collection it returns. Each GetProperties call rebuilds the list from the
 * parent, so overrides added at any time apply to later calls.
 */
using System.ComponentModel;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    /// <summary>
    /// A type descriptor that answers with replaced property descriptors for the properties given to
    /// OverrideProperty, and with the parent's descriptors for all others.
    /// </summary>
    public class PropertyOverridingTypeDescriptor : CustomTypeDescriptor
    {
        private readonly Dictionary<string, PropertyDescriptor> overridePds = new Dictionary<string, PropertyDescriptor>();

        public PropertyOverridingTypeDescriptor(ICustomTypeDescriptor parent)
            : base(parent)
        {
        }

        public void OverrideProperty(PropertyDescriptor pd)
        {
            // A second descriptor with the same name replaces the first, and a name the parent
            // lacks is never returned.
            overridePds[pd.Name] = pd;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return Override(base.GetProperties());
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return Override(base.GetProperties(attributes));
        }

        private PropertyDescriptorCollection Override(PropertyDescriptorCollection pdc)
        {
            var pds = pdc.Cast<PropertyDescriptor>()
                .Select(pd => overridePds.TryGetValue(pd.Name, out var o) ? o : pd)
                .ToArray();
            // The collection is built read-only.
            return new PropertyDescriptorCollection(pds, true);
        }
    }
}
