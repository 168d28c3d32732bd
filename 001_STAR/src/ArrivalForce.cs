using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Rhino.Geometry;

namespace STAR
{
    /// <summary>
    /// For each input point, outputs a pull toward its target, or toward the nearest target when
    /// several are given, scaled by the factor and reduced inside the arrival radius.
    /// </summary>
    public class ArrivalForce : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the ArrivalForce class.
        /// </summary>
        public ArrivalForce()
          : base("Arrival Force", "Arrival Force",
            "Calculate force to achieve the target and slow down the velocity when they are in the defined radius.",
            "Stella", "Forces")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Point", "P", "Input position of stars", GH_ParamAccess.list);
            pManager.AddPointParameter("Targets", "T", "Targets to reach(if you are defining a list of target each star react to the closest target)", GH_ParamAccess.list);
            pManager.AddNumberParameter("Arrival Raduis", "r", "Radius which force stars to slow down their velocity to target", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Factor", "F", "Force factor", GH_ParamAccess.item, 0.2);

        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddVectorParameter("Vector", "V", "Final arrival vector", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            //Input
            double r = 2;
            DA.GetData(2, ref r);

            List<Point3d> pos = new List<Point3d>();
            List<Point3d> target = new List<Point3d>();
            DA.GetDataList(0,pos);
            DA.GetDataList(1, target);

            double fac = 0;
            DA.GetData(3, ref fac);


            List<Vector3d> outAr = new List<Vector3d>();

            // Produces one vector per input point, in input order, so the output list lines up
            // with P.
            for (int i = 0; i < pos.Count; i++)
            {
                double _dist = 0;
                Vector3d _acc = new Vector3d();
                if (target.Count == 1)
                {
                    // The vector is not normalized, so its length is distance times factor. A
                    // point 5 units away with F = 0.2 gets a pull of length 1.
                    _acc = (target[0] - pos[i]) * fac;
                    _dist = pos[i].DistanceTo(target[0]);
                }
                else
                {
                    Point3d _newtar = new Point3d(1000000, 1000000, 1000000);
                    for (int j=0;j<target.Count;j++)
                    {
                        // The strict comparison keeps the first target found when two targets are
                        // equally close.
                        if (pos[i].DistanceTo(target[j]) < pos[i].DistanceTo(_newtar))
                        {
                            _newtar = target[j];
                        }
                    }
                    _dist = pos[i].DistanceTo(_newtar);
                    _acc = (_newtar - pos[i]) * fac;
                }

                

                // Inside the radius the pull is scaled again by dist / r, so it shrinks to zero at
                // the target. With r = 0 or a negative r this branch never runs, which avoids a
                // division by zero.
                if (_dist < r)
                {
                    // Example: r = 1 and dist = 0.5 give 0.5. With F = 0.2 the pull is 0.5 × 0.2 ×
                    // 0.5 = 0.05.
                    double _coe = _dist / r;
                    _acc *= _coe;
                }
                outAr.Add(_acc);

            }
            DA.SetDataList(0, outAr);

        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return STAR.Properties.Resources.Artboard_9_copy_3;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("76bc72f4-6425-4302-a97a-23b528dc85e4"); }
        }
    }
}
