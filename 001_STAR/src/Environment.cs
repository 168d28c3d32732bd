/*
 * Plain containers of public fields with no behaviour of their own, grouping noise settings, a
 * force vector and a Brep with a connection flag.
 */
using System;
using System.Runtime.Remoting.Messaging;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Expressions;
using GH_IO.Serialization;
using Grasshopper.Kernel.Types;

namespace STAR
{
    class Noise
    {
        public double factor = 1;
        public int index = 0;

    }
    class Environment
    {
        public Vector3d Forces = new Vector3d();

        /// <summary>
        /// Both start at zero, unlike Noise.factor, which starts at 1.
        /// </summary>
        public int NoiseIndex = new int();
        public double NoiseFactor = new double();

        public Brep iBrep = new Brep();
        public bool isbrepconnect = false;
    }
}
