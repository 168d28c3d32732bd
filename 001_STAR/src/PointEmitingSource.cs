/*
 * Wraps a list of points in a PointEmittingSource that BigBang uses as birth locations, picking
 * one of the points at random for each new particle. When this source is not connected, BigBang
 * starts every particle at the origin.
 */
using System;
using System.Collections.Generic;

using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using System.Drawing;

namespace STAR
{
    public class PointEmitingSource : GH_Component
    {
        public PointEmitingSource()
            : base("Star Emitting Source", "SE", "Star Emitting Source", "Stella", "BigBang")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Points", "Pts", "Points As A list", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Born Source", "S", "Stars Emitting Source", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<Point3d> pts = new List<Point3d>();
            PointEmittingSource Source = new PointEmittingSource();
            DA.GetDataList(0, pts);
            Source.iPts = pts;
            // BigBang reads only iPts; Index is set to 0 here, and no shown code reads it.
            Source.Index = 0;
            DA.SetData(0,Source);

        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.STPT;
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("1c6c1b51-3362-4d56-998b-15a084c4fdc8"); }
        }
    }
}
