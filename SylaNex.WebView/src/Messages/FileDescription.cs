/*
 * Describes one model file for the page as a file URI plus mesh display properties, which start
 * out empty.
 */
using Newtonsoft.Json;

namespace SylaNex.WebView.Messages
{
    public class FileDescription
    {
        [JsonProperty("filePath")]
        public string FilePath { get; private set; }

        [JsonProperty("meshProperties")]
        public MeshProperties MeshProperties { get; private set; }

        public FileDescription(string filePath)
        {
            FilePath = "file:///" + filePath.Replace("\\", "/");
            // Color and Opacity start as null until the caller sets them.
            MeshProperties = new MeshProperties();
        }
    }

    public class MeshProperties
    {
        [JsonProperty("color")]
        public string Color { get; set; }

        [JsonProperty("opacity")]
        public double? Opacity { get; set; }
    }
}
