using Bentley.DgnPlatformNET.Elements;
using Bentley.ECObjects.Lightweight;
using Bentley.GeometryNET;

namespace Bentley
{
    public partial class XfmPropertyEnabler
        {
        public override LightweightClass GetClass(Element element)
            {
            // Only a closed boundary, a polygon collection, has polygons; other elements get no class.
            if (0 == element.Polygons.Count)
                {
                return null;
                }

            return element.Is3d ? PolygonCollectionClosedBoundaryClass3D : PolygonCollectionClosedBoundaryClass;
            }

        private int GetElementColorDelegate(Element element)
            {
            return element.FillColor;
            }

        private void SetElementColorDelegate(Element element, int color)
            {
            element.FillColor = color;
            }

        private double GetMeasurementDelegate(Element element, string name)
            {
            double area = 0;
            double perimeter = 0;
            foreach (DPoint3d[] polygon in element.Polygons)
                {
                // The cross products of successive vertices sum to twice the polygon's vector area,
                // whose length is the same whatever the winding and whatever plane it lies in.
                double x = 0, y = 0, z = 0;
                for (int i = 0; i < polygon.Length; i++)
                    {
                    // The last vertex joins back to the first.
                    DPoint3d a = polygon[i];
                    DPoint3d b = polygon[(i + 1) % polygon.Length];
                    x += a.Y * b.Z - a.Z * b.Y;
                    y += a.Z * b.X - a.X * b.Z;
                    z += a.X * b.Y - a.Y * b.X;
                    perimeter += Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y) + (b.Z - a.Z) * (b.Z - a.Z));
                    }
                area += Math.Sqrt(x * x + y * y + z * z) / 2;
                }

            // The trailing name the property was added with.
            return "Area" == name ? area : perimeter;
            }
        }
}
