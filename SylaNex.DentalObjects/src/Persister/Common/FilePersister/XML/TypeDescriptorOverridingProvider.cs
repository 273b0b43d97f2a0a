/*
 * Hands out one fixed custom type descriptor whatever type or instance is asked for, which is how
 * GetXmlIncludeWrapperType makes its overridden property descriptors visible.
 */
using System;
using System.ComponentModel;

namespace SylaNex.Persister.Common.FilePersister.XML
{
    public class
        TypeDescriptorOverridingProvider : TypeDescriptionProvider
    {
        private readonly ICustomTypeDescriptor ctd;

        public TypeDescriptorOverridingProvider(ICustomTypeDescriptor ctd)
        {
            this.ctd = ctd;
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            return ctd;
        }
    }
}
