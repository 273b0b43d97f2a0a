using System.Collections.Generic;
using SylaNex.DentalObjects.Model.Treatment.Parameters;

namespace SylaNex.ToothWorkSelection
{
    /// <summary>
    /// A parameter control's presenter, linked to a parent and to dependent presenters.
    /// </summary>
    public interface IParameterPresenter
    {
        /// <summary>
        /// Called when the presenter is no longer used.
        /// </summary>
        void Cleanup();

        string ParameterID { get; }

        bool IsAdvancedParameter { get; }

        bool IsVisible { get; }

        bool IsHiddenFromUser { get; }

        IParameterPresenter Parent { get; }

        IEnumerable<IParameterPresenter> Dependants { get; }

        /// <summary>
        /// Lets the caller limit how the parameter control is displayed.
        /// </summary>
        void ApplyViewOptions(IParameterViewOptions options);
    }

    /// <summary>
    /// provides setting which limit the display mode of parameter controls
    /// </summary>
    public interface IParameterViewOptions
    {
        ParameterDisplayMode DisplayType { get; }
    }

    /// <summary>
    /// provides information about grouped presenters
    /// </summary>
    public interface IGroupableParameter : IParameterPresenter
    {
        /// <summary>
        /// The presenter this grouped presenter stands for.
        /// </summary>
        IParameterPresenter OriginalParamPresenter { get; }
    }
}
