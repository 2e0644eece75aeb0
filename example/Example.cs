/*
 * Sets the host's property manager before building the add-in's marked classes. Then, for each
 * element, it asks every registered enabler for a class, prints each property's value, and writes
 * Fill back through that class.
 */
#:project ../src/XfmPropertyEnabler.csproj
#:property PublishAot=false
// Does the host's part: loads the add-in, shows three elements' properties and sets Fill.
using System.Reflection;
using Bentley;
using Bentley.DgnPlatformNET.Elements;
using Bentley.ECObjects.Lightweight;
using Bentley.GeometryNET;
using Bentley.MicroStation;
using Bentley.Properties;

PropertyManager.Instance = new PropertyManager();

// As the host's loader does: each class of the add-in marked [InstanceOnLoad] is built.
foreach (Type type in typeof(XfmPropertyEnabler).Assembly.GetTypes())
    if (null != type.GetCustomAttribute<InstanceOnLoadAttribute>())
        Activator.CreateInstance(type);

// The 2D rectangle gives area 12 and perimeter 14. The tilted 4 by 5 one gives area 20 and
// perimeter 18. The third element has no polygons, so its class is none.
Element[] elements =
    {
    new Element { FillColor = 3, Polygons = { new DPoint3d[] { new(0, 0, 0), new(4, 0, 0), new(4, 3, 0), new(0, 3, 0) } } },
    new Element { Is3d = true, FillColor = 1, Polygons = { new DPoint3d[] { new(0, 0, 0), new(4, 0, 0), new(4, 3, 4), new(0, 3, 4) } } },
    new Element(),
    };

foreach (Element element in elements)
    {
    Console.WriteLine($"{(element.Is3d ? "3D" : "2D")} element with {element.Polygons.Count} polygon(s)");
    foreach (BaseElementPropertyEnabler enabler in PropertyManager.Instance.Enablers)
        {
        LightweightClass found = enabler.GetClass(element);
        Console.WriteLine($"  class {found?.Name ?? "none"}");
        if (null == found)
            continue;
        foreach (LightweightProperty property in found.Properties)
            Console.WriteLine($"  {property.Name} = {property.GetValue(element)}");

        LightweightProperty fill = found.Properties.First(p => "Fill" == p.Name);
        // The value must be a boxed int, because the color setter casts it with (int).
        fill.SetValue(element, 7);
        Console.WriteLine($"  Fill set, now {fill.GetValue(element)}");
        }
    }
