/*
 * Defines plain models of an implant's placement. Coord3 is a mutable 3D vector with addition,
 * scaling and normalization. ImplantPosition ties a position and two axes to library, type and
 * subtype names. The vector operations return new instances and leave their operands unchanged.
 */
using System;

namespace exoScanManager.Model
{
    public class Coord3
    {
        public Coord3() { }

        public Coord3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public Coord3 Add(Coord3 other) => new Coord3(X + other.X, Y + other.Y, Z + other.Z);

        public Coord3 Multiple(double factor) => new Coord3(X * factor, Y * factor, Z * factor);

        public Coord3 GetNormalized()
        {
            double length = Math.Sqrt(X * X + Y * Y + Z * Z);
            // (3, 0, 4) has length 5 and normalizes to (0.6, 0, 0.8). A zero vector comes back as
            // a zero copy instead of dividing by zero.
            return length == 0 ? new Coord3(X, Y, Z) : Multiple(1 / length);
        }
    }

    /// <summary>
    /// Position and axes of an implant, stored as .implantposition beside the project.
    /// </summary>
    public class ImplantPosition
    {
        public Coord3 Position { get; set; }
        public Coord3 Axis { get; set; }
        public Coord3 Orientation { get; set; }
        public string Library { get; set; }
        public string Type { get; set; }
        public string Subtype { get; set; }
    }
}
