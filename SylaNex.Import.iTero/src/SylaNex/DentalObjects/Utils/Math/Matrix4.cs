/*
 * Holds a 4x4 row-major matrix of doubles used to transform 3D points. It can be parsed from 16
 * numbers in text, combined by multiplication, inverted by Gauss-Jordan elimination, applied to a
 * Point3D with a homogeneous divide, and written back out in a form the parser reads again.
 * Multiply, Invert and Identity each return a new instance; only the indexer writes into an
 * existing matrix.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Media.Media3D;

namespace SylaNex.DentalObjects.Utils.Math
{
    /// <summary>
    /// 4x4 transformation matrix, row-major; points are transformed as column vectors
    /// (p' = M * p), so the translation is in the last column.
    /// </summary>
    public class Matrix4
    {
        private readonly double[,] _m = new double[4, 4];

        /// <summary>
        /// Builds a new instance on each get, so a caller may change the returned matrix without
        /// affecting later identities.
        /// </summary>
        public static Matrix4 Identity
        {
            get
            {
                var m = new Matrix4();
                for (int i = 0; i < 4; i++)
                    m._m[i, i] = 1;
                return m;
            }
        }

        public double this[int row, int col]
        {
            get => _m[row, col];
            set => _m[row, col] = value;
        }

        /// <summary>
        /// Reads 16 numbers (invariant culture, row by row) separated by the separator; null and an
        /// error message when the text does not hold them.
        /// </summary>
        public static Matrix4 CreateMatrixFromString(string text, ref string errorMessage, char separator)
        {
            // Line breaks and tabs split as well as the given separator, and empty pieces are
            // dropped. So "1 0 0 0\r\n0 1 ..." with separator ' ' gives 16 parts, and a null text
            // counts as empty and gives 0 parts.
            var parts = (text ?? "").Split(new[] { separator, '\r', '\n', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            var m = new Matrix4();
            if (parts.Length != 16)
            {
                // errorMessage is set only on failure and is left as passed on success.
                errorMessage = $"Matrix needs 16 values, found {parts.Length}: '{text}'";
                return null;
            }
            for (int i = 0; i < 16; i++)
            {
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out double v))
                {
                    errorMessage = $"Matrix value '{parts[i]}' is not a number";
                    return null;
                }
                // Values fill the matrix row by row: the seventh value (i = 6) lands in row 1,
                // column 2.
                m._m[i / 4, i % 4] = v;
            }
            return m;
        }

        /// <summary>
        /// Returns this * other. Applied to a point, the result acts as other first and then this,
        /// since points are column vectors.
        /// </summary>
        public Matrix4 Multiply(Matrix4 other)
        {
            var r = new Matrix4();
            // Each cell is the dot product of row i of this matrix and column j of other.
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    r._m[i, j] = Enumerable.Range(0, 4).Sum(k => _m[i, k] * other._m[k, j]);
            return r;
        }

        /// <summary>
        /// Inverse by Gauss-Jordan elimination; null when the matrix is singular.
        /// </summary>
        public Matrix4 Invert()
        {
            // Works on a copy, so the matrix itself is unchanged. Every row operation done on a is
            // done on inv too, so once a has become the identity, inv holds the inverse.
            var a = (double[,])_m.Clone();
            var inv = Identity;
            for (int col = 0; col < 4; col++)
            {
                // Partial pivoting takes the row at or below col with the largest absolute entry
                // in this column. On ties the upper row wins, because the ordering is stable.
                int pivot = Enumerable.Range(col, 4 - col).OrderByDescending(r => System.Math.Abs(a[r, col])).First();
                // The threshold is absolute, so a matrix whose best pivot is below 1e-12 is
                // treated as singular, even when it only holds very small scales.
                if (System.Math.Abs(a[pivot, col]) < 1e-12)
                    return null;
                for (int k = 0; k < 4; k++)
                {
                    (a[col, k], a[pivot, k]) = (a[pivot, k], a[col, k]);
                    (inv._m[col, k], inv._m[pivot, k]) = (inv._m[pivot, k], inv._m[col, k]);
                }
                // Scales the pivot row so that the pivot becomes 1.
                double p = a[col, col];
                for (int k = 0; k < 4; k++)
                {
                    a[col, k] /= p;
                    inv._m[col, k] /= p;
                }
                // Clears this column in every other row, above as well as below, which leaves a
                // reduced form that needs no back substitution.
                for (int r = 0; r < 4; r++)
                {
                    if (r == col) continue;
                    double f = a[r, col];
                    for (int k = 0; k < 4; k++)
                    {
                        a[r, k] -= f * a[col, k];
                        inv._m[r, k] -= f * inv._m[col, k];
                    }
                }
            }
            return inv;
        }

        public bool TryTransform(Point3D point, out Point3D result)
        {
            // For an affine matrix whose last row is 0 0 0 1, w is 1 and the divide leaves x, y
            // and z as they are.
            double x = _m[0, 0] * point.X + _m[0, 1] * point.Y + _m[0, 2] * point.Z + _m[0, 3];
            double y = _m[1, 0] * point.X + _m[1, 1] * point.Y + _m[1, 2] * point.Z + _m[1, 3];
            double z = _m[2, 0] * point.X + _m[2, 1] * point.Y + _m[2, 2] * point.Z + _m[2, 3];
            double w = _m[3, 0] * point.X + _m[3, 1] * point.Y + _m[3, 2] * point.Z + _m[3, 3];
            result = new Point3D();
            // At w = 0 the point has no finite image, so the method returns false with the default
            // (0, 0, 0) as result.
            if (w == 0)
                return false;
            result = new Point3D(x / w, y / w, z / w);
            return true;
        }

        /// <summary>
        /// Writes the matrix as four lines of four numbers.
        /// </summary>
        public void StoreToFile(string fileName)
        {
            // The "R" round-trip format with invariant culture keeps each double exact, so
            // CreateMatrixFromString with separator ' ' reads the file back to the same matrix.
            File.WriteAllLines(fileName, Enumerable.Range(0, 4).Select(r =>
                string.Join(" ", Enumerable.Range(0, 4).Select(c => _m[r, c].ToString("R", CultureInfo.InvariantCulture)))));
        }
    }
}
