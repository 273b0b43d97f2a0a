/*
 * Holds known file-name extensions, each with a leading dot, as static read-only strings.
 */
using System.Windows;
using System.Xml.Serialization;

using SylaNex.Utils;

namespace SylaNex
{
    public sealed class KnownExtensions
    {
        public KnownExtensions() { }

        public static readonly string ImplantPlanningExtension = ".implantPlanningInfo";
        public static readonly string DicomInfoExtension = ".dicomInfo";
        public static readonly string PartialInfoExtension = ".partialInfo";
    }
}
