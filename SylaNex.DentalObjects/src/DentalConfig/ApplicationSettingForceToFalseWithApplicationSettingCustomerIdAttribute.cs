using System;

namespace DentalConfig
{
    /// <summary>
    /// Marks a boolean setting that is forced to false on loading when ApplicationSettingCustomerID is the given customer.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ApplicationSettingForceToFalseWithApplicationSettingCustomerIdAttribute : Attribute
    {
        public ApplicationSettingForceToFalseWithApplicationSettingCustomerIdAttribute(int customerId)
        {
            CustomerId = customerId;
        }

        public int CustomerId { get; }
    }
}
