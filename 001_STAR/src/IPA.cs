/*
 * Packs two vectors into a ParticleInit that bounds a particle's start velocity. ParticleAttribute
 * copies its MaxAcc and MinAcc into the star properties, and BigBang draws each new particle's
 * velocity per axis between them. Neither input has a default or is marked optional.
 */
using System;

using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using System.Drawing;

namespace STAR
{
    public class IPA : GH_Component
    {
        public IPA()
            : base("Star Initiator Properties", "Star init", "This is an optional component to randomize Stars' Acceleration in the start position.", "Stella", "Particle")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {

            pManager.AddVectorParameter("Maximum Accelaration", "Max Acc", "Maximum limit of starter Accelaration", GH_ParamAccess.item);
            pManager.AddVectorParameter("Minimum Accelaration", "Min Acc", "Minimum limit of starter Accelaration", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Initiation Accelaration", "Init Acc", "Particle Attribute Vector Initiator", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Vector3d vmax = new Vector3d();
            Vector3d vmin = new Vector3d();

            DA.GetData<Vector3d>(0, ref vmax);
            DA.GetData(1, ref vmin);

            // Only the two bounds are set. A MinAcc above MaxAcc on some axis still yields values,
            // since BigBang computes min + r*(max - min) with r in [0, 1).
            ParticleInit initAtr = new ParticleInit();
            initAtr.MaxAcc = vmax;
            initAtr.MinAcc = vmin;

            DA.SetData(0, initAtr);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.INIT;
            }
        }


        public override Guid ComponentGuid
        {
            get { return new Guid("8317f21b-c308-4bee-a899-31654d7a0496"); }
        }
    }
}
