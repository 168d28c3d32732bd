/*
 * Runs a particle simulation whose state persists across Grasshopper solutions: each solve emits
 * new particles, advances every live particle one step and outputs the whole list. The Environment
 * supplies a constant force, an optional Brep boundary and a noise mode. The star properties
 * supply the lifespan and the start velocity bounds. Optional emitter points and attractor points
 * decide where particles are born and how they are pulled. Each particle keeps its position
 * history, so every step appends one point and the output carries full paths until Reset clears
 * the list.
 */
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
    public class Bigbang : GH_Component
    {
        /// <summary>
        /// Counts calls to SolveInstance and is never reset, not even by Reset; it serves as the
        /// time coordinate for simplex noise, so the field shifts every step.
        /// </summary>
        int tt = 0;
        /// <summary>
        /// Live particles carried from one solve to the next; each step appends to each particle's
        /// History, and removed particles are gone for good.
        /// </summary>
        List<ParticleAtr> ListParticle = new List<ParticleAtr>();

        /// <summary>
        /// Initializes a new instance of the Bigbang class.
        /// </summary>
        public Bigbang()
            : base("BigBang", "BigBang", "BigBang is a solver component which simulate forces and apply on stars", "Stella", "BigBang")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Environment", "En", "Environment to deploy Particles in a boundary", GH_ParamAccess.item);
            pManager.AddGenericParameter("Star Properties", "SO", "Use star attribute to simulate", GH_ParamAccess.item);
            // A value of zero switches emission to a fixed five new particles per solve with no
            // cap.
            pManager.AddIntegerParameter("Maximum Allowed Stars", "MS", "Maximum amount of stars in scene if value = 0 there is no limit for number of stars", GH_ParamAccess.item, 50);
            pManager.AddNumberParameter("Emitting Speed", "ES", "Emitter Speed . value must be 0 to 1 0=max emitting speed 1=no emitting speed", GH_ParamAccess.item, 0.5);
            pManager.AddGenericParameter("Emitter Source", "S", "Emitter Source", GH_ParamAccess.item);
            pManager[4].Optional = true;
            pManager.AddPointParameter("Star Attractor", "SA", "Set attrcator points which affect stars", GH_ParamAccess.list);
            pManager[5].Optional = true;
            pManager.AddNumberParameter("Attraction Factor", "AF", "Attrcation Factor", GH_ParamAccess.item, 1);

            pManager.AddBooleanParameter("Reset", "R", "True = reset simulateion", GH_ParamAccess.item);


        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Stars", "SO", "Output Stars", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            ////////////////////////////// count 
            tt++;

            double AttFactor = 0;

            Environment env = new Environment();
            ParticleAtr sAtr = new ParticleAtr();


            PointEmittingSource SourcePoint = new PointEmittingSource();
            List<Point3d> Spts = new List<Point3d>();
            List<Point3d> Attractorpts = new List<Point3d>();


            int LifeSpan = 0;
            bool reset = false;

            int NumberMaxA = 0;
            double EmittingSpeed = 0;

            DA.GetData(6, ref AttFactor);
            DA.GetDataList(5, Attractorpts);
            // The returned flag is true only when attractor points arrived, and it gates the
            // attractor pass below.
            bool isAttractor = DA.GetDataList(5, Attractorpts);




            DA.GetData(0, ref env);
            DA.GetData(1, ref sAtr);

            LifeSpan = sAtr.LifeSpan;
            DA.GetData(2, ref NumberMaxA);
            DA.GetData(3, ref EmittingSpeed);
            DA.GetData(7, ref reset);
            // isSPT records whether an emitter source was connected; without one, new particles
            // start at the origin.
            bool isSPT = DA.GetData(4, ref SourcePoint);

            Spts = SourcePoint.iPts;
            // Reset discards every particle before emission, so the same solve starts refilling
            // from an empty list.
            if (reset == true)
            {
                ListParticle = new List<ParticleAtr>();
            }


            int co = 0;


            ///////////Emmiting Speed and Restarting
            if (ListParticle.Count < NumberMaxA && NumberMaxA != 0)
            {
                co = ListParticle.Count;
                int m = NumberMaxA;
                // Emits a share of the free slots, with EmittingSpeed as the held-back fraction:
                // for a maximum of 50, 10 live particles and speed 0.5, co = round(40 - 40*0.5) =
                // 20; speed 0 gives 40 and speed 1 gives 0. When the list is already full, co
                // stays 0.
                co = (int)Math.Round(m - co - ((m - co) * EmittingSpeed));
            }


            // With no limit, five particles are added on every solve regardless of the current
            // count.
            if (NumberMaxA == 0)
            {
                co = 5;
            }

            // The generator is seeded anew on each solve, and the same instance serves both
            // emission and noise below.
            Random rnd = new Random();


            for (int i = 0; i < co; i++)
            {
                if (isSPT == true)
                {
                    ParticleAtr p2 = new ParticleAtr();
                    int index = rnd.Next(Spts.Count);
                    // The first History point is the birth position; the velocity is set just
                    // after, so the particle first moves on the next loop.
                    p2.History.Add(Spts[index]);
                    ListParticle.Add(p2);
                }
                else
                {
                    ParticleAtr p2 = new ParticleAtr();


                    p2.History.Add(new Point3d(0, 0, 0));

                    ListParticle.Add(p2);
                }
                // A new particle starts with a velocity drawn on each axis between MinAcc and MaxAcc.
                ListParticle[ListParticle.Count - 1].Vel = new Vector3d(sAtr.MinAcc.X + rnd.NextDouble() * (sAtr.MaxAcc.X - sAtr.MinAcc.X), sAtr.MinAcc.Y + rnd.NextDouble() * (sAtr.MaxAcc.Y - sAtr.MinAcc.Y), sAtr.MinAcc.Z + rnd.NextDouble() * (sAtr.MaxAcc.Z - sAtr.MinAcc.Z));

            }



            /// simulation

            for (int i = 0; i < ListParticle.Count; i++)
            {
                // A particle is advanced only while it is younger than LifeSpan and, when a Brep
                // boundary is connected, while its last position lies strictly inside the Brep
                // within a 0.001 tolerance; otherwise it is dropped.
                if (ListParticle[i].Age < LifeSpan && ((env.isbrepconnect == true && env.iBrep.IsPointInside(ListParticle[i].History[ListParticle[i].History.Count - 1], 0.001, true)) || env.isbrepconnect == false))
                {

                    Point3d OldP = ListParticle[i].History[ListParticle[i].History.Count - 1];

                    /// Noise factor

                    if (env.NoiseIndex == 0)
                    {
                        // Mode 0 adds only the Environment's constant force, which the Environment
                        // component has already scaled by density.
                        ListParticle[i].Vel += env.Forces;
                    }
                    if (env.NoiseIndex == 1)
                    {
                        ListParticle[i].Vel += env.Forces;
                        // The step's one generator, so each particle draws its own offsets.
                        ListParticle[i].Vel += new Vector3d(rnd.NextDouble() * 2 - 1, rnd.NextDouble() * 2 - 1, rnd.NextDouble() * 2 - 1) * env.NoiseFactor;
                    }
                    if (env.NoiseIndex == 3)
                    {
                        ListParticle[i].Vel += env.Forces;
                        // Noise is sampled at positions mixed differently per axis, with tt as the
                        // fourth coordinate, so the three velocity offsets differ and still change
                        // from step to step for a particle that does not move.
                        OpenSimplexNoise sn = new OpenSimplexNoise();
                        double NX = sn.Evaluate(OldP.Y + OldP.Z, OldP.Y, OldP.Z, tt);
                        double NY = sn.Evaluate(OldP.X, OldP.X + OldP.Z, OldP.Z, tt);
                        double NZ = sn.Evaluate(OldP.X, OldP.Y, OldP.Y + OldP.X, tt);
                        ListParticle[i].Vel += new Vector3d(NX, NY, NZ) * env.NoiseFactor;
                    }

                    if (isAttractor == true)
                    {
                        Point3d CurrentP = ListParticle[i].History[ListParticle[i].History.Count - 1];
                        Vector3d NV = new Vector3d(0, 0, 0);

                        for (int j = 0; j < Attractorpts.Count; j++)
                        {
                            // A particle sitting on an attractor gets no pull from it.
                            double Dis = CurrentP.DistanceTo(Attractorpts[j]);
                            if (Dis == 0) continue;
                            Vector3d V = Attractorpts[j] - CurrentP;
                            V.Unitize();
                            // Dividing the unit direction by the distance makes the pull fall off
                            // as 1/d: an attractor 2 units away adds a vector of length 0.5.
                            V = V / Dis;
                            NV = NV + V;
                        }

                        // The sum is averaged over all attractors, including any skipped for zero
                        // distance, and then scaled by AttFactor.
                        NV = NV / Attractorpts.Count;
                        ListParticle[i].Vel += NV * AttFactor;
                    }
                    // This is an Euler step: the new position is the last position plus the
                    // accumulated velocity, and that velocity carries over to later steps.
                    ListParticle[i].History.Add(ListParticle[i].History[ListParticle[i].History.Count - 1] + ListParticle[i].Vel);
                    ListParticle[i].Age++;

                }
                else
                {

                    // Stepping i back keeps the loop from skipping the element that shifts into
                    // the removed slot.
                    ListParticle.RemoveAt(i);
                    i--;
                }
               
            }
            // Outputs the particle objects themselves, each with its full History path.
            DA.SetDataList(0, ListParticle);

        }



        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.BB;
            }
        }


        public override Guid ComponentGuid
        {
            get { return new Guid("343bb540-08af-43ff-ae66-9db677c0139b"); }
        }
    }
}
