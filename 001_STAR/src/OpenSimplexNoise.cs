using System;

namespace STAR
{
    /// <summary>
    /// Smooth 4D gradient noise over a simplex grid. Space is skewed so that the simplices become
    /// unit-cube slices; each of the five corners around a point adds a gradient ramp that fades
    /// out with distance. The default constructor always builds the same permutation, so the
    /// field is the same every time, and values stay within about -1..1.
    /// </summary>
    public class OpenSimplexNoise
    {
        // Skew and unskew factors for four dimensions: (sqrt(5) - 1) / 4 and (5 - sqrt(5)) / 20.
        private const double Skew = 0.30901699437494745;
        private const double Unskew = 0.1381966011250105;
        // Brings the largest corner sums to about one.
        private const double Scale = 27.0;

        private readonly byte[] perm = new byte[512];

        public OpenSimplexNoise()
        {
            byte[] source = new byte[256];
            for (int i = 0; i < 256; i++)
                source[i] = (byte)i;
            // Shuffle with a fixed linear congruential sequence so the table never changes.
            ulong state = 0x9E3779B97F4A7C15UL;
            for (int i = 255; i > 0; i--)
            {
                state = unchecked(state * 6364136223846793005UL + 1442695040888963407UL);
                int j = (int)((state >> 33) % (ulong)(i + 1));
                byte swap = source[i];
                source[i] = source[j];
                source[j] = swap;
            }
            for (int i = 0; i < 512; i++)
                perm[i] = source[i & 255];
        }

        public double Evaluate(double x, double y, double z, double w)
        {
            // Skew into the grid of simplices and find the cell origin.
            double s = (x + y + z + w) * Skew;
            int[] cell = { Floor(x + s), Floor(y + s), Floor(z + s), Floor(w + s) };
            double t = (cell[0] + cell[1] + cell[2] + cell[3]) * Unskew;
            double[] d = { x - cell[0] + t, y - cell[1] + t, z - cell[2] + t, w - cell[3] + t };

            // Rank the coordinates: the order in which they are stepped picks the simplex.
            int[] rank = new int[4];
            for (int a = 0; a < 4; a++)
                for (int b = a + 1; b < 4; b++)
                    if (d[a] > d[b]) rank[a]++; else rank[b]++;

            double sum = 0;
            int[] step = new int[4];
            double[] offset = new double[4];
            for (int corner = 0; corner < 5; corner++)
            {
                for (int a = 0; a < 4; a++)
                {
                    step[a] = rank[a] >= 4 - corner ? 1 : 0;
                    offset[a] = d[a] - step[a] + corner * Unskew;
                }
                double falloff = 0.6 - offset[0] * offset[0] - offset[1] * offset[1] - offset[2] * offset[2] - offset[3] * offset[3];
                if (falloff <= 0)
                    continue;
                int hash = perm[(cell[0] + step[0] & 255) + perm[(cell[1] + step[1] & 255) + perm[(cell[2] + step[2] & 255) + perm[cell[3] + step[3] & 255]]]];
                falloff *= falloff;
                sum += falloff * falloff * Gradient(hash, offset);
            }
            return Scale * sum;
        }

        private static int Floor(double v)
        {
            return (int)Math.Floor(v);
        }

        /// <summary>
        /// Dot product with one of 32 gradients: one axis left out, the other three at +1 or -1.
        /// </summary>
        private static double Gradient(int hash, double[] offset)
        {
            int skipped = (hash >> 3) & 3;
            double dot = 0;
            int signs = hash & 7;
            for (int a = 0, bit = 0; a < 4; a++)
            {
                if (a == skipped)
                    continue;
                dot += (signs >> bit & 1) == 0 ? offset[a] : -offset[a];
                bit++;
            }
            return dot;
        }
    }
}
