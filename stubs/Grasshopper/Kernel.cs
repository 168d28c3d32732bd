// Stand-in for Grasshopper.Kernel: components, their parameters and data access, and the
// library hooks, with the host's part that solves a component on given inputs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Grasshopper.Kernel
{
    /// <summary>
    /// Grasshopper's GH_ParamAccess also has tree; here only item and list exist.
    /// </summary>
    public enum GH_ParamAccess { item, list }

    public enum GH_LoadingInstruction { Continue, Abort }

    public abstract class GH_AssemblyInfo
    {
        public virtual string Name { get { return ""; } }
        public virtual Bitmap Icon { get { return null; } }
        public virtual string Description { get { return ""; } }
        public virtual Guid Id { get { return Guid.Empty; } }
        public virtual string AuthorName { get { return ""; } }
        public virtual string AuthorContact { get { return ""; } }
    }

    public abstract class GH_AssemblyPriority
    {
        public abstract GH_LoadingInstruction PriorityLoad();
    }

    /// <summary>One input or output of a component as it was registered.</summary>
    public class GH_Param
    {
        public string Name, NickName, Description;
        public GH_ParamAccess Access;
        /// <summary>The value used when nothing is given; null when there is none.</summary>
        public object Default;
        /// <summary>
        /// Optional is never read here: Grasshopper skips SolveInstance and warns when a required
        /// input collects no data, while this stub always runs SolveInstance and GetData just
        /// returns false.
        /// </summary>
        public bool Optional;
    }

    public interface IGH_DataAccess
    {
        bool GetData<T>(int index, ref T destination);
        bool GetDataList<T>(int index, List<T> list);
        bool SetData(int index, object data);
        bool SetDataList(int index, IEnumerable data);
    }

    public abstract class GH_Component
    {
        public readonly string Name, NickName, Description, Category, SubCategory;
        public readonly List<GH_Param> Inputs = new List<GH_Param>();
        public readonly List<GH_Param> Outputs = new List<GH_Param>();

        /// <summary>Registers the component's inputs and outputs, as the host does when it is created.</summary>
        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
        {
            Name = name;
            NickName = nickname;
            Description = description;
            Category = category;
            SubCategory = subCategory;
            RegisterInputParams(new GH_InputParamManager(Inputs));
            RegisterOutputParams(new GH_OutputParamManager(Outputs));
        }

        protected abstract void RegisterInputParams(GH_InputParamManager pManager);
        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
        protected abstract void SolveInstance(IGH_DataAccess DA);
        protected virtual Bitmap Icon { get { return null; } }
        public abstract Guid ComponentGuid { get; }

        public Bitmap DisplayIcon { get { return Icon; } }

        /// <summary>
        /// Solves the component once. Each input is a value, a sequence for a list input, or null
        /// where nothing is connected. An output is the value set, or a List of the items set.
        /// </summary>
        public object[] Solve(params object[] inputs)
        {
            // Grasshopper's GH_Component has no such method; its host solves inside a document and
            // calls SolveInstance once per iteration over the input data, while here SolveInstance
            // runs exactly once on the given values.
            DataAccess access = new DataAccess(this, inputs);
            SolveInstance(access);
            return access.Outputs;
        }

        public class GH_ParamManager
        {
            private readonly List<GH_Param> parameters;

            internal GH_ParamManager(List<GH_Param> parameters)
            {
                this.parameters = parameters;
            }

            public GH_Param this[int index]
            {
                get { return parameters[index]; }
            }

            private int Add(string name, string nickname, string description, GH_ParamAccess access, object defaultValue)
            {
                parameters.Add(new GH_Param { Name = name, NickName = nickname, Description = description, Access = access, Default = defaultValue });
                return parameters.Count - 1;
            }

            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access) { return Add(name, nickname, description, access, null); }
            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double defaultValue) { return Add(name, nickname, description, access, defaultValue); }
            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access, int defaultValue) { return Add(name, nickname, description, access, defaultValue); }
            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access) { return Add(name, nickname, description, access, null); }
            public int AddVectorParameter(string name, string nickname, string description, GH_ParamAccess access) { return Add(name, nickname, description, access, null); }
            public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access) { return Add(name, nickname, description, access, null); }
            public int AddBrepParameter(string name, string nickname, string description, GH_ParamAccess access) { return Add(name, nickname, description, access, null); }
            public int AddCurveParameter(string name, string nickname, string description, GH_ParamAccess access) { return Add(name, nickname, description, access, null); }
            public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) { return Add(name, nickname, description, access, null); }
        }

        public class GH_InputParamManager : GH_ParamManager
        {
            internal GH_InputParamManager(List<GH_Param> parameters) : base(parameters) { }
        }

        public class GH_OutputParamManager : GH_ParamManager
        {
            internal GH_OutputParamManager(List<GH_Param> parameters) : base(parameters) { }
        }

        private class DataAccess : IGH_DataAccess
        {
            private readonly GH_Component component;
            private readonly object[] inputs;
            public readonly object[] Outputs;

            public DataAccess(GH_Component component, object[] inputs)
            {
                this.component = component;
                this.inputs = inputs;
                Outputs = new object[component.Outputs.Count];
            }

            /// <summary>The given input, else the parameter's default; null when there is neither.</summary>
            private object Input(int index)
            {
                object value = index < inputs.Length ? inputs[index] : null;
                return value ?? component.Inputs[index].Default;
            }

            private static T Convert<T>(object value)
            {
                if (value is T)
                    return (T)value;
                // Where ChangeType cannot convert, this stub throws, while Grasshopper's GetData
                // returns false and reports a conversion error on the component.
                return (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }

            public bool GetData<T>(int index, ref T destination)
            {
                object value = Input(index);
                if (value == null)
                    return false;
                destination = Convert<T>(value);
                return true;
            }

            public bool GetDataList<T>(int index, List<T> list)
            {
                object value = Input(index);
                if (value == null)
                    return false;
                IEnumerable items = value as IEnumerable;
                if (items == null || value is string)
                    items = new[] { value };
                foreach (object item in items)
                    list.Add(Convert<T>(item));
                return true;
            }

            public bool SetData(int index, object data)
            {
                Outputs[index] = data;
                return true;
            }

            public bool SetDataList(int index, IEnumerable data)
            {
                List<object> items = new List<object>();
                foreach (object item in data)
                    items.Add(item);
                Outputs[index] = items;
                return true;
            }
        }
    }
}
