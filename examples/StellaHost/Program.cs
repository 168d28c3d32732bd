/*
 * Loads the STAR plug-in assembly from the executable's folder through the component server,
 * prints its library info, category registrations and components, then wires a small definition by
 * hand. Each setup component's first output is handed as an input to the next, BigBang is solved
 * repeatedly, and its final star list feeds the display, trail, removal, force and collision
 * components. Inputs are given by position, so the argument order in each call must match the
 * order in which that component registers its inputs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;

// Does the host's part for the Stella plug-in: loads it as Grasshopper does and solves one
// definition. Arguments, all optional: steps, maximum stars, emitting speed, noise factor.
class Program
{
    static void Main(string[] args)
    {
        // Arguments beyond the fourth are ignored; the doubles are parsed with the invariant
        // culture, so "0.5" reads the same under any locale.
        int steps = args.Length > 0 ? int.Parse(args[0]) : 10;
        int maxStars = args.Length > 1 ? int.Parse(args[1]) : 50;
        double speed = args.Length > 2 ? double.Parse(args[2], CultureInfo.InvariantCulture) : 0.5;
        double noiseFactor = args.Length > 3 ? double.Parse(args[3], CultureInfo.InvariantCulture) : 0.1;

        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "STAR.dll");
        List<GH_Component> components = new List<GH_Component>();
        // The library's priority hooks must let the load go ahead, since LoadLibrary then gives
        // null and info is read without a check.
        GH_AssemblyInfo info = Instances.ComponentServer.LoadLibrary(path, components);
        Console.WriteLine("Library {0} {1}, icon {2}", info.Name, info.Id, info.Icon.Size);
        // Every category with a symbol must also have an icon registered, and every icon must be
        // set, as both are read without checks.
        foreach (var category in Instances.ComponentServer.CategorySymbolNames)
            Console.WriteLine("Category {0} '{1}', icon {2}", category.Key, category.Value, Instances.ComponentServer.CategoryIcons[category.Key].Size);
        foreach (GH_Component c in components.OrderBy(c => c.Category).ThenBy(c => c.SubCategory))
            Console.WriteLine("  {0} / {1}: {2}, icon {3}", c.Category, c.SubCategory, c.Name, c.DisplayIcon.Size);

        // First throws when no component has the name; with duplicate names the first one loaded
        // wins.
        Func<string, GH_Component> find = name => components.First(c => c.Name == name);
        object init = Run(find("Star Initiator Properties"), new Vector3d(0.1, 0.1, 0.1), new Vector3d(-0.1, -0.1, -0.1))[0];
        object properties = Run(find("Star Properties"), 20, init)[0];
        object noise = Run(find("Simplex noise"), noiseFactor)[0];
        Brep box = new Brep(new Point3d(-20, -20, -20), new Point3d(20, 20, 20));
        object environment = Run(find("Environment"), 1.0, new Vector3d(0, 0, 0.05), box, noise)[0];
        object source = Run(find("Star Emitting Source"), new List<Point3d> { new Point3d(0, 0, 0), new Point3d(5, 0, 0) })[0];

        GH_Component bigBang = find("BigBang");
        List<Point3d> attractors = new List<Point3d> { new Point3d(0, 10, 10) };
        object stars = null;
        // BigBang is solved steps times in all: steps - 1 silent calls, then one through Run so
        // that only the last result is printed. With steps = 10 that is 9 silent calls and 1
        // printed; with steps of 1 or less the loop is skipped and only the printed call runs.
        for (int step = 1; step < steps; step++)
            stars = bigBang.Solve(environment, properties, maxStars, speed, source, attractors, 1.0, false)[0];
        stars = Run(bigBang, environment, properties, maxStars, speed, source, attractors, 1.0, false)[0];

        object points = Run(find("Show Stars"), stars)[0];
        Run(find("Star Trail"), stars);
        // The mask is true at even indices, so for 5 stars it is true, false, true, false, true.
        Run(find("Remove"), stars, ((IList)stars).Cast<object>().Select((s, i) => i % 2 == 0).ToList());
        // The two nulls leave the last inputs unconnected, so the component gets their registered
        // defaults, if any.
        Run(find("Arrival Force"), points, new List<Point3d> { new Point3d(0, 0, 10) }, null, null);
        Run(find("Star Collide"), points, 0.5);
    }

    /// <summary>Solves a component and prints each of its outputs.</summary>
    static object[] Run(GH_Component component, params object[] inputs)
    {
        object[] outputs = component.Solve(inputs);
        for (int i = 0; i < outputs.Length; i++)
        {
            // An output set with SetDataList arrives as a List and is printed as a count and then
            // item by item; a string is not an IList, so it prints whole.
            IList list = outputs[i] as IList;
            Console.WriteLine("{0} -> {1}: {2}", component.Name, component.Outputs[i].Name, list == null ? Describe(outputs[i]) : list.Count + " items");
            if (list != null)
                foreach (object item in list)
                    Console.WriteLine("    " + Describe(item));
        }
        return outputs;
    }

    /// <summary>The plug-in's own objects by their public fields, lists by their length.</summary>
    static string Describe(object value)
    {
        // Only objects from the STAR namespace are expanded into their public instance fields;
        // everything else, including Rhino geometry, prints through ToString.
        if (value == null || value.GetType().Namespace != "STAR")
            return value == null ? "(none)" : value.ToString();
        // Any field holding an IList prints only its length, so a field A with 3 items gives "A=3
        // points" whatever the item type.
        return string.Join(", ", value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Select(f => f.Name + "=" + (f.GetValue(value) is IList l ? l.Count + " points" : f.GetValue(value))));
    }
}
