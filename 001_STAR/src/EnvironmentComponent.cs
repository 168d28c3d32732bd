using System;
using System.Linq;

using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using System.Drawing;


namespace STAR
{
    /// <summary>
    /// Builds the Environment object the solver reads its forces, boundary and noise from.
    /// </summary>
    public class EnvironmentComponent : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the EnvironmentComponent class.
        /// </summary>
        public EnvironmentComponent()
            : base("Environment", "Environment", "Construct the main Environment", "Stella", "Environment")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Density", "D", "Environment Density", GH_ParamAccess.item, 1);
            pManager.AddVectorParameter("Forces", "F", "Forces Which Apply To Particles", GH_ParamAccess.item);
            pManager[1].Optional = true;
            pManager.AddBrepParameter("Brep", "B", "Environment Boundries", GH_ParamAccess.item);
            pManager[2].Optional = true;
            pManager.AddGenericParameter("Noise", "N", "You can use one of noise components", GH_ParamAccess.item);
            pManager[3].Optional = true;
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Environment", "En", "Defined Environment", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double Density = 0;
            Vector3d Forces = new Vector3d();
            Brep iBrep = new Brep();

            Brep iBrep2 = new Brep();

            Noise Noise = new Noise();


            DA.GetData(0, ref Density);


            DA.GetData(1, ref Forces);
            // A new empty Brep stays in place when no boundary is connected; isbrepconnect keeps
            // the solver from testing against it.
            DA.GetData(2, ref iBrep);
            DA.GetData(3, ref Noise);



            Environment Env = new Environment();
            // The Brep is read again only to learn whether a boundary is connected, which decides
            // if containment is tested.
            Env.isbrepconnect = DA.GetData(2, ref iBrep2);
            // Without a noise input the default Noise is used, whose index picks the solver
            // branch.
            Env.NoiseFactor = Noise.factor;
            Env.NoiseIndex = Noise.index;
            // Density only scales the force vector. Example: force (0,0,1) with density 2 becomes
            // (0,0,2).
            Forces *= Density;
            Env.Forces = Forces;
            Env.iBrep = iBrep;

            DA.SetData(0, Env);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.ENVI;
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("b4738e25-49cd-4b9c-ad73-3f860d9b38a0"); }
        }
    }
}
