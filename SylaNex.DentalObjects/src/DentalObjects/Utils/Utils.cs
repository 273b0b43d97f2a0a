using System.IO;
using System.Text;
using System.Xml.Serialization;
using DentalConfig;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DataAccess.Model;

namespace SylaNex.DentalObjects.Utils;

/// <summary>
/// Small helpers shared by the loaders, the lab model and the material lists: exception texts, XML
/// (de)serialization of settings files and the material filter and sort order of a work params DB.
/// </summary>
public static partial class Utils
{
    /// <summary>
    /// The message of the exception followed by the messages of all its inner exceptions, one a line.
    /// </summary>
    public static string ExpandExceptionMessage(Exception ex)
    {
        var sb = new StringBuilder();
        for (var e = ex; e != null; e = e.InnerException)
        {
            if (sb.Length > 0)
            {
                sb.AppendLine();
            }
            sb.Append(e.Message);
        }
        return sb.ToString();
    }

    public static OpResult SerializeToXml(string path, object obj)
    {
        try
        {
            using var stream = new FileStream(path, FileMode.Create, FileAccess.Write);
            new XmlSerializer(obj.GetType()).Serialize(stream, obj);
            return OpResult.FromSuccess();
        }
        catch (Exception ex)
        {
            return OpResult.FromError(ExpandExceptionMessage(ex));
        }
    }

    public static OpResult<T> DeserializeFromXml<T>(this string path)
    {
        try
        {
            using var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            return OpResult.FromSuccess((T)new XmlSerializer(typeof(T)).Deserialize(stream));
        }
        catch (Exception ex)
        {
            return OpResult.FromError<T>(ExpandExceptionMessage(ex));
        }
    }

    /// <summary>
    /// The material filter embedded in the work params DB; a null result when none is embedded.
    /// </summary>
    public static OpResult<MaterialFilterDefinition> GetMaterialFilter(this WorkParamsInfo wpInfo)
    {
        try
        {
            return OpResult.FromSuccess(wpInfo?.GetMaterialFilters());
        }
        catch (Exception ex)
        {
            return OpResult.FromError<MaterialFilterDefinition>(ExpandExceptionMessage(ex));
        }
    }

    /// <summary>
    /// Orders work definitions by the material sort order of the work params DB.
    /// </summary>
    public static Comparison<WorkDefinition> GetCustomMaterialSorter(this WorkParamsInfo wpInfo)
    {
        var byName = wpInfo.GetCustomMaterialSorterString();
        return (x, y) => byName(x.Material?.ShortName, y.Material?.ShortName);
    }

    /// <summary>
    /// Orders material short names by the material sort order of the work params DB; names that it
    /// does not list follow, by name.
    /// </summary>
    public static Comparison<string> GetCustomMaterialSorterString(this WorkParamsInfo wpInfo)
    {
        var order = wpInfo?.GetMaterialSortOrder() ?? new List<string>();
        return (x, y) =>
        {
            int ix = x == null ? -1 : order.IndexOf(x), iy = y == null ? -1 : order.IndexOf(y);
            if (ix >= 0 && iy >= 0) return ix.CompareTo(iy);
            if (ix >= 0) return -1;
            if (iy >= 0) return 1;
            return string.Compare(x, y, StringComparison.OrdinalIgnoreCase);
        };
    }
}
