/*
 * Declares the single-or-range copy choice and the view contract that receives model property
 * changes.
 */
using System;

namespace SylaNex.DentalObjects
{
    public enum CopyRange
    {
        SINGLE,
        RANGE
    }

    /// <summary>
    /// AbstractController calls ModelPropertyChange on each registered view with the model as the
    /// first argument.
    /// </summary>
    public interface AbstractView
    {
        void ModelPropertyChange(Object o, System.ComponentModel.PropertyChangedEventArgs evt);
    }
}
