// Stand-in for Grasshopper's Instances and component server: it records category icons and
// symbols, and loads a plug-in library the way the host does.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using Grasshopper.Kernel;

namespace Grasshopper
{
    public static class Instances
    {
        public static readonly GH_ComponentServer ComponentServer = new GH_ComponentServer();
    }

    public class GH_ComponentServer
    {
        public readonly Dictionary<string, Bitmap> CategoryIcons = new Dictionary<string, Bitmap>();
        public readonly Dictionary<string, char> CategorySymbolNames = new Dictionary<string, char>();

        public void AddCategoryIcon(string category, Bitmap icon)
        {
            CategoryIcons[category] = icon;
        }

        public void AddCategorySymbolName(string category, char symbol)
        {
            CategorySymbolNames[category] = symbol;
        }

        /// <summary>
        /// Loads a plug-in library: runs its priority hooks, then creates each component it holds.
        /// Returns the library's info, or null when a hook aborts the load.
        /// </summary>
        public GH_AssemblyInfo LoadLibrary(string path, List<GH_Component> components)
        {
            Type[] types = Assembly.LoadFrom(path).GetTypes();
            GH_AssemblyInfo info = null;
            foreach (Type type in types)
            {
                if (type.IsAbstract)
                    continue;
                if (typeof(GH_AssemblyInfo).IsAssignableFrom(type))
                    info = (GH_AssemblyInfo)Activator.CreateInstance(type);
                if (typeof(GH_AssemblyPriority).IsAssignableFrom(type)
                    && ((GH_AssemblyPriority)Activator.CreateInstance(type)).PriorityLoad() == GH_LoadingInstruction.Abort)
                    return null;
            }
            foreach (Type type in types)
            {
                if (!type.IsAbstract && typeof(GH_Component).IsAssignableFrom(type))
                    components.Add((GH_Component)Activator.CreateInstance(type));
            }
            return info;
        }
    }
}
