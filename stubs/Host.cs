// A plain stand-in for the CAD host's API, which can't be had here: only what the add-in and
// example/Example.cs use, so that the add-in builds and runs without the host.
using Bentley.DgnPlatformNET.Elements;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.GeometryNET;

// Named by the add-in's usings; nothing is taken from them.
namespace Bentley.Interop.MicroStationDGN { }
namespace Bentley.MicroStation.Elements { }
namespace Bentley.ECObjects.XML { }
namespace Bentley.ECObjects.Instance.Values { }
namespace Bentley.ECObjects.Spatial { }

namespace Bentley.MicroStation
{
    // Marks a class that the host builds when it loads the add-in.
    public class InstanceOnLoadAttribute : Attribute { }
}

namespace Bentley.ECObjects.Schema
{
    public interface IECSchema { }
}

namespace Bentley.ECObjects.UI
{
    public interface IECPresentationFilter { }
}

namespace Bentley.GeometryNET
{
    public record struct DPoint3d(double X, double Y, double Z);
}

namespace Bentley.DgnPlatformNET.Elements
{
    public class Element
        {
        public bool Is3d { get; set; }
        public int FillColor { get; set; }
        // A closed-boundary polygon collection has one or more polygons, any other element none.
        public List<DPoint3d[]> Polygons { get; } = new();
        }
}

namespace Bentley.ECObjects.Lightweight
{
    public class LightweightClass(string name)
        {
        public string Name { get; } = name;
        public List<LightweightProperty> Properties { get; } = new();
        }

    // Hands the element, and the trailing name it was added with, to its type's delegates.
    public class LightweightProperty(string name, bool readOnly, LightweightType type, string valueName)
        {
        public string Name { get; } = name;
        public bool ReadOnly { get; } = readOnly;
        public object GetValue(Element element) => type.GetValue(element, valueName);
        public void SetValue(Element element, object value) => type.SetValue(element, value);
        }

    public abstract class LightweightType
        {
        public abstract object GetValue(Element element, string name);
        public virtual void SetValue(Element element, object value) => throw new NotSupportedException();
        }

    public class LightweightElementColorType(LightweightElementColorType.ValueDelegate getter, LightweightElementColorType.SetDelegate setter) : LightweightType
        {
        public delegate int ValueDelegate(Element element);
        public delegate void SetDelegate(Element element, int color);
        public override object GetValue(Element element, string name) => getter(element);
        public override void SetValue(Element element, object value) => setter(element, (int)value);
        }

    public class LightweightDoubleType(LightweightDoubleType.ValueDelegate getter) : LightweightType
        {
        public delegate double ValueDelegate(Element element, string name);
        public override object GetValue(Element element, string name) => getter(element, name);
        }
}

namespace Bentley.Properties
{
    public enum PropertyExtendedType { ElementColor, Area, Distance }
    public enum SortPriority { FillColor, Area, Perimeter }
    public enum PropertyCategory { Fill, Geometry }
    public enum PropertyIndex { FillColor, Area, Perimeter }

    public class PropertyManager
        {
        // Set by the host; null while it has none.
        public static PropertyManager Instance { get; set; }
        public List<BaseElementPropertyEnabler> Enablers { get; } = new();
        public List<IECPresentationFilter> PropertyFilters { get; } = new();
        public void AddElementPropertyEnabler(BaseElementPropertyEnabler enabler) => Enablers.Add(enabler);
        }

    public abstract class BaseElementPropertyEnabler
        {
        protected BaseElementPropertyEnabler(string name, string displayName) { }
        public abstract IECSchema Schema { get; }
        // The host asks each enabler for an element's class; null: it has none.
        public abstract LightweightClass GetClass(Element element);
        protected void AddProperty(LightweightClass lightweightClass, string name, PropertyExtendedType extendedType, SortPriority priority,
                                   PropertyCategory category, PropertyIndex index, bool readOnly, LightweightType type, string valueName = null)
            => lightweightClass.Properties.Add(new LightweightProperty(name, readOnly, type, valueName));
        }
}
