// Stand-in for RhinoCommon's Rhino.Geometry: only the points, vectors, polylines and boxes the plug-in uses.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Rhino.Geometry
{
    public struct Point3d
    {
        /// <summary>
        /// RhinoCommon exposes X, Y and Z as properties; here they are public fields.
        /// </summary>
        public double X, Y, Z;

        public Point3d(double x, double y, double z)
        {
            X = x; Y = y; Z = z;
        }

        public double DistanceTo(Point3d other)
        {
            return (this - other).Length;
        }

        public static Point3d operator +(Point3d p, Vector3d v)
        {
            return new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        }

        public static Vector3d operator -(Point3d a, Point3d b)
        {
            return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
        }
    }

    public struct Vector3d
    {
        public double X, Y, Z;

        public Vector3d(double x, double y, double z)
        {
            X = x; Y = y; Z = z;
        }

        public double Length
        {
            get { return Math.Sqrt(X * X + Y * Y + Z * Z); }
        }

        /// <summary>Scales the vector to length 1; a zero vector stays as it is and gives false.</summary>
        public bool Unitize()
        {
            double length = Length;
            if (length == 0)
                return false;
            X /= length; Y /= length; Z /= length;
            return true;
        }

        public static Vector3d operator +(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3d operator -(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3d operator *(Vector3d v, double f)
        {
            return new Vector3d(v.X * f, v.Y * f, v.Z * f);
        }

        public static Vector3d operator /(Vector3d v, double f)
        {
            return new Vector3d(v.X / f, v.Y / f, v.Z / f);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
        }
    }

    public class Polyline : List<Point3d>
    {
        public override string ToString()
        {
            return "Polyline(" + string.Join(" ", this) + ")";
        }
    }

    /// <summary>A boundary solid, here an axis-aligned box between two corners; new Brep() is empty.</summary>
    public class Brep
    {
        private readonly bool empty = true;
        private readonly Point3d min, max;

        public Brep()
        {
        }

        /// <summary>
        /// RhinoCommon's Brep has no two-corner constructor and builds boxes with
        /// Brep.CreateFromBox; every non-empty Brep in this stub is an axis-aligned box.
        /// </summary>
        public Brep(Point3d corner, Point3d opposite)
        {
            empty = false;
            min = new Point3d(Math.Min(corner.X, opposite.X), Math.Min(corner.Y, opposite.Y), Math.Min(corner.Z, opposite.Z));
            max = new Point3d(Math.Max(corner.X, opposite.X), Math.Max(corner.Y, opposite.Y), Math.Max(corner.Z, opposite.Z));
        }

        /// <summary>With strictlyIn the point must lie inside by more than the tolerance, else within it.</summary>
        public bool IsPointInside(Point3d point, double tolerance, bool strictlyIn)
        {
            if (empty)
                return false;
            double margin = strictlyIn ? tolerance : -tolerance;
            return point.X > min.X + margin && point.X < max.X - margin
                && point.Y > min.Y + margin && point.Y < max.Y - margin
                && point.Z > min.Z + margin && point.Z < max.Z - margin;
        }

        public override string ToString()
        {
            return empty ? "Brep(empty)" : "Brep(" + min + " to " + max + ")";
        }
    }
}
