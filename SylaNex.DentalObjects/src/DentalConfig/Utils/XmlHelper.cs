/*
 * Wraps XmlSerializer file reads and writes so that any exception becomes a failed OpResult. This
 * covers opening the file, (de)serializing and casting. Its one error joins the messages of the
 * exception and all its inner exceptions.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace DentalConfig.Utils
{
    /// <summary>
    /// Reads and writes objects as XML files (XmlSerializer); failures come back as the result's errors.
    /// </summary>
    public static class XmlHelper
    {
        public static OpResult<T> DeserializeFromXml<T>(string fileName)
        {
            try
            {
                using (var stream = File.OpenRead(fileName))
                {
                    // The cast to T runs inside the try, so a file holding a different type also
                    // comes back as an error.
                    return OpResult.FromSuccess((T)new XmlSerializer(typeof(T)).Deserialize(stream));
                }
            }
            catch (Exception ex)
            {
                return OpResult.FromError<T>(ex.GetExceptionMessageIncludingInnerExceptions());
            }
        }

        public static OpResult SerializeToXml(string fileName, object value)
        {
            try
            {
                using (var stream = File.Create(fileName))
                {
                    // The serializer uses the value's runtime type. A null value throws here and
                    // ends in the catch.
                    new XmlSerializer(value.GetType()).Serialize(stream, value);
                }
                return OpResult.FromSuccess();
            }
            catch (Exception ex)
            {
                return OpResult.FromError(ex.GetExceptionMessageIncludingInnerExceptions());
            }
        }
    }
}
