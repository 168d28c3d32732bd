using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using System.Drawing;

namespace STAR
{
    /// <summary>
    /// Builds the ParticleAtr template whose LifeSpan sets how many steps each particle lives
    /// and whose MinAcc and MaxAcc bound each new particle's start velocity.
    /// </summary>
    public class ParticleAttribute : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the ParticleAttribute class.
        /// </summary>
        public ParticleAttribute()
            : base("Star Properties", "Particle Atr", "Construct Star Attribute", "Stella", "Particle")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Life Span", "LS", "Maximum Age of a particle", GH_ParamAccess.item, 20);
            pManager.AddGenericParameter("Initiation Accelaration", "Init Acc", "Particle Attribute Vector Initiator", GH_ParamAccess.item);
            pManager[1].Optional = true;
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Star Properties", "SO", "Star objects to connect to the BigBang component", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int LifeSpan = 0;
            Vector3d MaxA = new Vector3d();
            Vector3d MinA = new Vector3d();
            Vector3d Vel = new Vector3d();
            List<Point3d> History = new List<Point3d>();
            ParticleAtr atr = new ParticleAtr();
            ParticleInit Init = new ParticleInit();

            // Start acceleration is optional; without it the ParticleInit defaults supply both
            // bounds.
            DA.GetData(1, ref Init);
            MaxA = Init.MaxAcc;
            MinA = Init.MinAcc;
            // LifeSpan defaults to 20; zero or less means particles are removed on their first
            // step.
            DA.GetData(0, ref LifeSpan);
            atr.LifeSpan = LifeSpan;
            atr.Age = 0;
            // The History list and velocity start empty, while the solver creates its own
            // particles and reads LifeSpan and the start acceleration bounds from here.
            atr.History = History;
            atr.MaxAcc = MaxA;
            atr.MinAcc = MinA;
            atr.Vel = Vel;
            DA.SetData(0, atr);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.ATR;
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("7a0ce5b8-7abe-4bb5-9f6f-f2d1a82dae07"); }
        }
    }
}
