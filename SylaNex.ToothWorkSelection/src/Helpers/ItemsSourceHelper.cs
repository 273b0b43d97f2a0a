/*
 * Attaches and detaches handlers that run when the ItemsSource property of an ItemsControl changes
 * on a given component, using the TypeDescriptor property descriptor for that property.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace SylaNex.ToothWorkSelection.Helpers
{
    static class ItemsSourceHelper
    {
        static PropertyDescriptor ItemsSourceProperties
        {
            get
            {
                // The descriptor is looked up again on each access rather than cached.
                return TypeDescriptor.GetProperties(typeof(ItemsControl))["ItemsSource"];
            }
        }

        public static void AddValueChanged(object component, EventHandler handler)
        {
            ItemsSourceProperties.AddValueChanged(component, handler);
        }

        /// <summary>
        /// Pass the same handler instance that was added, or it stays attached.
        /// </summary>
        public static void RemoveValueChanged(object component, EventHandler handler)
        {
            ItemsSourceProperties.RemoveValueChanged(component, handler);
        }
    }
}
