using DentalConfig;
using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.DentalObjects.Utils;

/// <summary>
/// One kind of tooth shade of a tooth work: the tooth shade, the incisal or the gingival shade.
/// </summary>
public class ShadeScheme
{
    public ShadeScheme(string keyword, Func<ToothWork, string> shadeOf)
    {
        Keyword = keyword;
        ShadeOf = shadeOf;
    }

    public string Keyword { get; }

    internal Func<ToothWork, string> ShadeOf { get; }

    /// <summary>
    /// The translated name of the scheme.
    /// </summary>
    public string Description
    {
        get
        {
            var text = Keyword;
            ConfigBase.Translation.TryTranslate("ShadeScheme." + Keyword, ref text);
            return text;
        }
    }
}

/// <summary>
/// Lists the tooth shades given for the tooth works, by scheme.
/// </summary>
public class ShadeManager
{
    private static readonly ShadeScheme[] Schemes =
    {
        new ShadeScheme("ToothShade", tw => tw.ToothShade),
        new ShadeScheme("ToothShadeIncisal", tw => tw.ToothShadeIncisal),
        new ShadeScheme("ToothShadeGingival", tw => tw.ToothShadeGingival)
    };

    private readonly IList<ToothWork> _toothWorks;

    public ShadeManager(IList<ToothWork> toothWorks)
    {
        _toothWorks = toothWorks ?? new List<ToothWork>();
    }

    /// <summary>
    /// The schemes for which at least one tooth work has a shade.
    /// </summary>
    public IList<ShadeScheme> GetSchemesAvail()
    {
        return Schemes.Where(s => _toothWorks.Any(tw => !string.IsNullOrWhiteSpace(s.ShadeOf(tw)))).ToList();
    }

    /// <summary>
    /// One line per tooth with a shade of the scheme, e.g. "11: A2", with the tooth number for display.
    /// </summary>
    public string GetToothShadesAsString(ShadeScheme scheme)
    {
        var lines = _toothWorks
            .Where(tw => !string.IsNullOrWhiteSpace(scheme.ShadeOf(tw)))
            .Select(tw => (int.TryParse(tw.ToothId, out var id) ? I18nProvider.GetToothNumberForDisplay(id) : tw.ToothId) + ": " + scheme.ShadeOf(tw).Trim());
        return string.Join(Environment.NewLine, lines);
    }
}
