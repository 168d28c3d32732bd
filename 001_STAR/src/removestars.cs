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
    /// Removes the star at index i where the pattern holds false at index i. Stars matched by true
    /// are kept.
    /// </summary>
    public class removestars : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the removestars class.
        /// </summary>
        public removestars()
          : base("Remove", "Remove",
              "Remove Stars if False condition stablished",
              "Stella", "Reproduction")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Star", "SO", "Star object", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Pattern", "P", "If false = remove stars", GH_ParamAccess.list);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Stars", "SO", "Star objects", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<ParticleAtr> particle = new List<ParticleAtr>();
            DA.GetDataList<ParticleAtr>(0, particle);
            List<bool> remove = new List<bool>();
            // The pattern is matched to stars by index and is not repeated to fill the list.
            DA.GetDataList<bool>(1, remove);

            // Walking from the end means RemoveAt only shifts items that have already been
            // checked, so each remaining index still matches its pattern entry.
            for(int i = particle.Count - 1; i >= 0; i--)
            {
                // Stars past the end of the pattern have no entry, so they are kept.
                if (i < remove.Count && !remove[i]) 
                {
                    particle.RemoveAt(i);
                }
                
            }

            // The surviving stars keep their original relative order.
            DA.SetDataList(0, particle);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.Artboard_9_copy_9;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Grasshopper matches this component in saved definitions by this id.
            get { return new Guid("f63115fc-2e1c-44e3-83ac-8861badd5660"); }
        }
    }
}
