using System;

namespace DentalConfig.Utils
{
    /// <summary>
    /// Marks a path setting: on loading, %NAME% variables in it are expanded and a relative path is made full against the
    /// application directory.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ExpandPathVariablesToFullPathAttribute : Attribute
    {
    }
}
