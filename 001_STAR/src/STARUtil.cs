/*
 * Plain data containers with public fields and no methods: a particle's path history, age,
 * lifespan, velocity and acceleration bounds; acceleration bounds alone for initialisation; and
 * emitting points with an index.
 */
using System;
using System.Collections.Generic;
using Rhino;
using Rhino.Geometry;

namespace STAR
{
    class ParticleAtr
    {
        public List<Point3d> History = new List<Point3d>();
        public int Age = 0;
        public int LifeSpan = 0;
        public Vector3d Vel = new Vector3d();
        public Vector3d MinAcc = new Vector3d();
        public Vector3d MaxAcc = new Vector3d();
    }
    class ParticleInit
    {
        public Vector3d MinAcc = new Vector3d();
        public Vector3d MaxAcc = new Vector3d();
    }

    class PointEmittingSource
    {
        public List<Point3d> iPts = new List<Point3d>();
        public int Index = 0;
    }
}
