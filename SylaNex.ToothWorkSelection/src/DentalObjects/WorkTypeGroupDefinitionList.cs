using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Xml.Serialization;
using DentalConfig.Utils;

namespace SylaNex.DentalObjects
{
    /// <summary>
    /// One group of the work-type list: its name and the ShortNames of its work types.
    /// </summary>
    public class WorkTypeGroupDefinition
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlElement("WorkType")] public List<string> WorkTypes { get; set; } = new List<string>();
    }

    /// <summary>
    /// The groups of the work-type list, read from an XML file
    /// (&lt;WorkTypeGroupDefinitionList&gt;&lt;Group Name="..."&gt;&lt;WorkType&gt;SHORTNAME&lt;/WorkType&gt;...).
    /// As a value converter it maps a work type's ShortName to the name of its group (null: none).
    /// </summary>
    [XmlRoot("WorkTypeGroupDefinitionList")]
    public class WorkTypeGroupDefinitionList : IValueConverter
    {
        [XmlElement("Group")] public List<WorkTypeGroupDefinition> Groups { get; set; } = new List<WorkTypeGroupDefinition>();

        /// <summary>
        /// Null when the file cannot be read.
        /// </summary>
        public static WorkTypeGroupDefinitionList LoadFromFile(string filename)
        {
            var res = XmlHelper.DeserializeFromXml<WorkTypeGroupDefinitionList>(filename);
            return res.Success ? res.Result : null;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string shortName = value as string;
            return Groups.FirstOrDefault(g => g.WorkTypes.Any(w => string.Equals(w?.Trim(), shortName, StringComparison.InvariantCultureIgnoreCase)))?.Name;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
