using System.Reflection;
using Bentley;
using Bentley.DgnPlatformNET.Elements;
using Bentley.ECObjects.Lightweight;
using Bentley.GeometryNET;
using Bentley.MicroStation;
using Bentley.Properties;
using Xunit;

// One class, so that the tests, which share static state, don't run in parallel.
public class XfmPropertyEnablerTests
    {
    // As the host's loader does: the class marked [InstanceOnLoad] is built.
    private static XfmPropertyEnabler Load(PropertyManager manager)
        {
        PropertyManager.Instance = manager;
        return (XfmPropertyEnabler)Activator.CreateInstance(typeof(XfmPropertyEnabler).Assembly.GetTypes().Single(t => t.IsDefined(typeof(InstanceOnLoadAttribute))));
        }

    private static readonly DPoint3d[] s_rectangle = { new(0, 0, 0), new(4, 0, 0), new(4, 3, 0), new(0, 3, 0) };

    // As the host reads it: through the class that the registered enabler gives the element.
    private static LightweightProperty Property(Element element, string name)
        {
        Load(new PropertyManager());
        return PropertyManager.Instance.Enablers.Single().GetClass(element).Properties.Single(p => name == p.Name);
        }

    [Fact]
    public void LoadRegistersOnlyWithAPropertyManager()
        {
        PropertyManager manager = new PropertyManager();
        XfmPropertyEnabler enabler = Load(manager);
        Assert.Same(enabler, manager.Enablers.Single());
        Assert.Same(enabler, manager.PropertyFilters.Single());
        Assert.Same(enabler, XfmPropertyEnabler.Instance);

        enabler = Load(null);
        Assert.Single(manager.Enablers);
        Assert.Same(enabler, XfmPropertyEnabler.Instance);
        }

    [Fact]
    public void ClosedBoundaryGetsTheClassOfItsModel()
        {
        XfmPropertyEnabler enabler = Load(new PropertyManager());
        LightweightClass class2D = enabler.GetClass(new Element { Polygons = { s_rectangle } });
        LightweightClass class3D = enabler.GetClass(new Element { Is3d = true, Polygons = { s_rectangle } });
        // The two look alike: the 3D one is told by its property.
        Assert.Same(class3D, typeof(XfmPropertyEnabler).GetProperty("PolygonCollectionClosedBoundaryClass3D", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(enabler));
        Assert.NotSame(class2D, class3D);
        Assert.Same(class2D, enabler.GetClass(new Element { Polygons = { s_rectangle } }));
        Assert.Null(enabler.GetClass(new Element { Is3d = true }));
        }

    [Fact]
    public void FillIsReadAndSetThroughItsProperty()
        {
        Element element = new Element { FillColor = 3, Polygons = { s_rectangle } };
        LightweightProperty fill = Property(element, "Fill");
        Assert.Equal(3, fill.GetValue(element));
        fill.SetValue(element, 9);
        Assert.Equal(9, element.FillColor);
        }

    [Fact]
    public void AreaAndPerimeterSumOverPolygonsWhateverTheWinding()
        {
        // The 4 x 3 rectangle anticlockwise and a 2 x 1 one clockwise.
        Element element = new Element { Polygons = { s_rectangle, new DPoint3d[] { new(10, 10, 0), new(10, 11, 0), new(12, 11, 0), new(12, 10, 0) } } };
        Assert.Equal(14.0, (double)Property(element, "Area").GetValue(element), 9);
        Assert.Equal(20.0, (double)Property(element, "Perimeter").GetValue(element), 9);
        }

    [Fact]
    public void AreaAndPerimeterOfAPolygonInATiltedPlane()
        {
        // A 3 x 3 square whose normal, (3, -6, 6), lies along no axis.
        Element element = new Element { Is3d = true, Polygons = { new DPoint3d[] { new(1, 2, 3), new(3, 4, 4), new(1, 5, 6), new(-1, 3, 5) } } };
        Assert.Equal(9.0, (double)Property(element, "Area").GetValue(element), 9);
        Assert.Equal(12.0, (double)Property(element, "Perimeter").GetValue(element), 9);
        }
    }
