/*
 * Rewrites a margin line text file: each line of exactly three space-separated numbers is parsed
 * with invariant culture, moved through the matrix given at construction and written back, while
 * every other line is copied unchanged. Read, parse, transform and write failures are rethrown as
 * iTeroException with a translated message and the inner exception. Output is built in memory and
 * written once, so nothing is written if any line fails.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Media.Media3D;
using DentalConfig;
using SylaNex.DentalObjects.Utils;
using SylaNex.DentalObjects.Utils.Math;
using SylaNex.Import.iTero.Converter;

namespace SylaNex.Import.iTero.Model.Utils
{
  /// <summary>
  /// writes x y z and transform any that need transforming
  /// </summary>
  public class TransformationMatrixMarginLineTransformer
  {
    private Matrix4 _mat = Matrix4.Identity;

    /// <summary>
    /// init it like this
    /// </summary>
    /// <param name="mat"></param>
    public TransformationMatrixMarginLineTransformer(Matrix4 mat)
    {
      if (mat == null)
        throw new ArgumentNullException("mat");
      _mat = mat;
    }

    /// <summary>
    /// Transform
    /// </summary>
    /// <param name="inputFileName"></param>
    /// <param name="outputFileName"></param>
    public void Transform(string inputFileName, string outputFileName)
    {
      if (String.IsNullOrEmpty(inputFileName))
        throw new ArgumentNullException("inputFileName");
      if (String.IsNullOrEmpty(outputFileName))
        throw new ArgumentNullException("outputFileName");

      string[] lines = null;
      try
      {
        lines = File.ReadAllLines(inputFileName);
      }
      catch(Exception ex)
      {
        throw new iTeroException(ConfigBase.Translation.StringFormat("ScanImport01.ErrorParsingMarginLineFile", inputFileName, ex.Message), ex);
      }

      StringBuilder sb = new StringBuilder();
      foreach (var line in lines)
      {
        var str = line;
        // RemoveEmptyEntries lets repeated spaces through, so "1.0  2.0 3.0" still gives three
        // parts, but tabs are not separators and such a line is copied verbatim.
        string[] split = line.Split(new string[] {" "}, StringSplitOptions.RemoveEmptyEntries);
        if (split.Length == 3)
        {
          double x;
          double y;
          double z;
          try
          {
            x = Double.Parse(split[0], CultureInfo.InvariantCulture);
            y = Double.Parse(split[1], CultureInfo.InvariantCulture);
            z = Double.Parse(split[2], CultureInfo.InvariantCulture);
          }
          catch (Exception ex)
          {
            throw new iTeroException(ConfigBase.Translation.StringFormat("ScanImport01.ErrorParsingPointLine", inputFileName, line, ex.Message), ex);
          }

          var point = new Point3D(x, y, z);
          Point3D transformedPoint = new Point3D();
          // A failed transform aborts the whole file instead of skipping the point.
          bool ok = _mat.TryTransform(point, out transformedPoint);
          if (ok == false)
            throw new iTeroException(ConfigBase.Translation.StringFormat("ScanImport01.ErrorTransformingMarginLinePoint", inputFileName));
          // "#.#####" keeps at most five decimals and drops trailing zeros and a leading zero,
          // e.g. 1.50000 becomes "1.5" and 0.25 becomes ".25"; each point line ends with CRLF.
          sb.AppendFormat(CultureInfo.InvariantCulture, "{0:#.#####} {1:#.#####} {2:#.#####}\r\n", transformedPoint.X, transformedPoint.Y, transformedPoint.Z);
        }
        else
          sb.AppendLine(str);
      }

      try
      {
        File.WriteAllText(outputFileName, sb.ToString());
      }
      catch (Exception ex)
      {
        throw new iTeroException(ConfigBase.Translation.StringFormat("ScanImport01.ErrorStoringTransformedMarginLineData", outputFileName, ex.Message),ex); ;
      }
      
    }
  }
}
