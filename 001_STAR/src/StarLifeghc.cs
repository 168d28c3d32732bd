using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Rhino.Geometry;

// In order to load the result of this wizard, you will also need to
// add the output bin/ folder of this project to the list of loaded
// folder in Grasshopper.
// You can use the _GrasshopperDeveloperSettings Rhino command for that.

namespace STAR
{
    /// <summary>
    /// Turns each particle's History into one polyline, keeping the order in which the points were
    /// recorded.
    /// </summary>
    public class StarLifeghc : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the StarLifeghc class.
        /// </summary>
        public StarLifeghc()
          : base("Star Trail", "Star Trail",
              "Show stars' trail as curves",
              "Stella", "Conversion")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Star", "SO", "input star output", GH_ParamAccess.list);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddCurveParameter("Curve", "C", "show path", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Each item must be a ParticleAtr for the list to be read.
            List<ParticleAtr> particle = new List<ParticleAtr>();
            DA.GetDataList<ParticleAtr>(0, particle);
            List<Polyline> crv = new List<Polyline>();

            //Loop through all particle
            for (int i = 0; i < particle.Count; i++)

            {
                //Create new plyline for ease
                Polyline line = new Polyline();

                //Loop through the history of a particle
                for (int j = 0; j < particle[i].History.Count; j++)
                {
                    //Add history pt to polyline
                    line.Add(particle[i].History[j]);
                }
                // One polyline is added per particle, even when its history has fewer than two
                // points. The output index therefore matches the input index.
                crv.Add(line);
            }


            // Curves are returned in the same order as the input particles.
            DA.SetDataList(0, crv);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.TRAIL;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Grasshopper matches this component in saved definitions by this id.
            get { return new Guid("8895c87a-c085-4d90-8b56-0f1b6437d268"); }
        }
    }
}
