using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Rhino.Geometry;

// In order to load the result of this wizard, you will also need to
// add the output bin/ folder of this project to the list of loaded
// folder in Grasshopper.
// You can use the _GrasshopperDeveloperSettings Rhino command for that.

namespace STAR
{
    /// <summary>
    /// Outputs the current position of each star, taken as the last point of its History.
    /// </summary>
    public class LiveParticle : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the LiveParticle class.
        /// </summary>
        public LiveParticle()
          : base("Show Stars", "Show Stars",
              "Show stars positions",
              "Stella", "Conversion")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Stars", "SO", "Input Stars", GH_ParamAccess.list);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddPointParameter("Show stars", "pts", "To show stars", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<Point3d> pt_out = new List<Point3d>();
            List<ParticleAtr> stars = new List<ParticleAtr>();
            DA.GetDataList<ParticleAtr>(0, stars);
            // Each star needs at least one History entry, since Count - 1 would be -1 for an empty
            // history. One point is output per star, in input order.
            for (int i = 0; i < stars.Count; i++)
                pt_out.Add(stars[i].History[stars[i].History.Count -1]);
            // An empty star list gives an empty point list.
            DA.SetDataList(0, pt_out);
            }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.SHOW;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Grasshopper matches this component in saved definitions by this id.
            get { return new Guid("27190514-3bd3-4cc5-92d3-7832874ff5e3"); }
        }
    }
}
