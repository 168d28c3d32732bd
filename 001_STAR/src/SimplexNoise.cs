/*
 * Produces a Noise value with mode index 3. The Environment passes this value on, and BigBang
 * reads it to add simplex noise to each particle's velocity, scaled by the factor.
 */
using System;

using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using System.Drawing;

namespace STAR
{
    public class SimplexNoise : GH_Component
    {
        public SimplexNoise()
            : base("Simplex noise", "Simplex Noise", "Apply simplex noise on BigBang simulation", "Stella", "Noise")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The factor multiplies the noise vector, so a value of 0 leaves velocities unchanged
            // by noise.
            pManager.AddNumberParameter("Factor", "F", "simplex noise factor", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Noise", "N", "Noise", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Noise N = new Noise();
            double F = 0;

            DA.GetData(0, ref F);
            N.factor = F;
            // Index 3 selects the simplex branch in BigBang; index 1 selects uniform random
            // offsets, and index 0 adds no noise.
            N.index = 3;
            DA.SetData(0, N);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.N1 ;
            }
        }


        public override Guid ComponentGuid
        {
            get { return new Guid("cf1d66f0-7928-4461-8f91-da76635d3fa8"); }
        }
    }
}
