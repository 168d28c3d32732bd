using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Rhino.Geometry.Collections;

namespace STAR
{
    public class StarBoundry : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the StarBoundry class.
        /// </summary>
        public StarBoundry()
          : base("Star Collide", "Star Collide",
              "Create collision between stars",
              "Stella", "Forces")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Point", "P", "Input points", GH_ParamAccess.list);
            pManager.AddNumberParameter("Radius", "r", "Boundry radius", GH_ParamAccess.item);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddVectorParameter("Vector", "V", "Output vectors", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<Point3d> pts = new List<Point3d>();
            DA.GetDataList<Point3d>(0, pts);
            // Radius 0 when none is given, so no pair is ever closer than 2r and every output
            // vector stays zero.
            double r = 0;
            DA.GetData<double>(1, ref r);

            List<int> cont = new List<int>() ; 
            List<Vector3d> vec = new List<Vector3d>();

            // Pre-fill one zero entry per point so the pair loop below can add to both ends of a
            // pair by index.
            for (int i = 0; i < pts.Count; i++)
            {
                cont.Add(0); vec.Add(new Vector3d(0, 0, 0));
            }

            for (int i = 0; i < pts.Count; i++)
            {
                // Starting j at i+1 visits each unordered pair once, so each push is applied to
                // both points exactly once.
                for (int j = i+1; j < pts.Count; j++)
                {
                    double d = pts[i].DistanceTo(pts[j]);
                    if (d < r * 2)
                    {
                        cont[i] += 1; cont[j] += 1;
                        Vector3d v = pts[j] - pts[i];
                        v.Unitize();
                        // Half the overlap, negative while the points overlap. For r = 1 and d =
                        // 1.5, f = (1.5 - 2) * 0.5 = -0.25.
                        double f = (d - r*2) * 0.5; 
                        v = v*f;
                        // With f negative, i moves away from j and j moves away from i by |f|
                        // each. In the example that is 0.25 each, so together they close the 0.5
                        // overlap and end 2r apart.
                        vec[i] += v; 
                        vec[j] -= v;
                    }

                }
            }

            // One vector per input point, in input order, summed over all overlapping neighbours.
            DA.SetDataList(0, vec);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.Artboard_9_copy_11;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("2fd60601-4076-4df0-9ee7-ffa1e202bc36"); }
        }
    }
}
