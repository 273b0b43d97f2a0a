using System.Xml.Serialization;

namespace SylaNex.DentalObjects
{
    /// <summary>
    /// Which tooth-work parameters the tooth-work tooltip lists (ConfigDir\filterToolTip.xml), e.g.
    /// &lt;WorkTypeParameterFilterDefinition&gt;&lt;WorkTypeParameterFilterList&gt;&lt;WorkTypeParameterFilter ParameterName="MarginType" ShowHidden="false" ShowAdvanced="true"/&gt;...
    /// </summary>
    public class WorkTypeParameterFilterDefinition
    {
        public List<WorkTypeParameterFilter> WorkTypeParameterFilterList { get; set; } = new List<WorkTypeParameterFilter>();
    }

    public class WorkTypeParameterFilter
    {
        [XmlAttribute]
        public string ParameterName { get; set; }

        /// <summary> Also list the parameter when it is hidden from the user. </summary>
        [XmlAttribute]
        public bool ShowHidden { get; set; }

        /// <summary> Also list the parameter when it is an advanced one. </summary>
        [XmlAttribute]
        public bool ShowAdvanced { get; set; }
    }
}
