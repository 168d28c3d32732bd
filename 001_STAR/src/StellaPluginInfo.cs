using System;
using System.Drawing;
using Grasshopper.Kernel;

namespace STAR
{
    /// <summary>
    /// Assembly-level details Grasshopper shows for this library.
    /// </summary>
    public class StellaPluginInfo : GH_AssemblyInfo
    {
        public override string Name
        {
            get
            {
                return "Stella";
            }
        }
        public override Bitmap Icon
        {
            get
            {
                //Return a 24x24 pixel bitmap to represent this GHA library.
                return STAR.Properties.Resources.ATR;
            }
        }
        public override string Description
        {
            get
            {
                //Return a short string describing the purpose of this GHA library.
                return "";
            }
        }
        public override Guid Id
        {
            get
            {
                // Identifies the library itself, separately from the component ids.
                return new Guid("3bf68e89-371f-453b-8717-a6b4e7d9c5ce");
            }
        }

        public override string AuthorName
        {
            get
            {
                //Return a string identifying you or your company.
                return "";
            }
        }
        public override string AuthorContact
        {
            get
            {
                //Return a string representing your preferred contact details.
                return "";
            }
        }
        /// <summary>
        /// Runs when the library loads, before its components are listed.
        /// </summary>
        public class Starcategoryicon : Grasshopper.Kernel.GH_AssemblyPriority
        {
            public override Grasshopper.Kernel.GH_LoadingInstruction PriorityLoad()
            {
                // The string must equal the category name the components use, "Stella", for the
                // icon to attach to their tab.
                Grasshopper.Instances.ComponentServer.AddCategoryIcon("Stella", Properties.Resources.ATR);
                // This single character stands for the category when tab names are shown
                // shortened.
                Grasshopper.Instances.ComponentServer.AddCategorySymbolName("Stella", 'S');
                // Continue lets loading go on normally after the category is set up.
                return Grasshopper.Kernel.GH_LoadingInstruction.Continue;
            }
        }
    }

}
