/*
 * Supplies element property definitions for closed boundaries: fill colour, area and perimeter.
 * Constructing the enabler stores it as the shared instance and, when a PropertyManager exists,
 * registers it as both an element property enabler and a presentation filter. The property classes
 * and value types are built lazily on first read and cached in fields. Both class variants share
 * one fill colour type and one measurement type, so the value delegates handle every property of a
 * given type.
 */
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.Elements;
using Bentley.MicroStation;
using Bentley.Properties;
using Bentley.ECObjects.XML;
using Bentley.DgnPlatformNET.Elements;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Instance.Values;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Spatial;
using Bentley.DgnPlatformNET;
using Bentley.GeometryNET;

namespace Bentley
{
    [InstanceOnLoad]
    public partial class XfmPropertyEnabler : BaseElementPropertyEnabler, IECPresentationFilter
        {
        /// <summary>
        /// Every constructor call overwrites this, so Instance returns the most recently
        /// constructed enabler, not necessarily the first.
        /// </summary>
        private static XfmPropertyEnabler s_instance;
        private LightweightClass m_polygonCollectionClosedBoundaryClass;
        private LightweightClass m_polygonCollectionClosedBoundaryClass3D;
        
        /// <summary>
        /// Created on first read of PolygonCollectionFillColorType; null until then.
        /// </summary>
        private LightweightElementColorType m_polygonCollectionFillColorType;
        /// <summary>
        /// Not reset in the constructor, but it is still null until
        /// PolygonCollectionMeasurementType first builds it.
        /// </summary>
        private LightweightDoubleType m_polygonCollectionMeasurementType;
        public XfmPropertyEnabler()
            : base("xfmehPropertyEnabler", "XfmPropertyEnabler")
            {
            // Set before registration, so the static reference points at this object whether or
            // not a PropertyManager is available.
            s_instance = this;
            
            m_polygonCollectionClosedBoundaryClass = null;
            m_polygonCollectionClosedBoundaryClass3D = null;
            
            m_polygonCollectionFillColorType = null;

            // With no PropertyManager the object is still built but never registered, and nothing
            // here retries later.
            if (null != PropertyManager.Instance)
                {   
                PropertyManager.Instance.AddElementPropertyEnabler(this);
                PropertyManager.Instance.PropertyFilters.Add(this);
                }
            }

        /// <summary>
        /// Returns the existing enabler if one was constructed, including one created by the
        /// InstanceOnLoad attribute; otherwise it constructs one, which also registers it.
        /// </summary>
        public static XfmPropertyEnabler Instance
            {
            get
                {
                if (null == s_instance)
                    {
                    s_instance = new XfmPropertyEnabler();
                    }
                return s_instance;
                }
            }
        #region LightweightClass Definitions

        #region PrimitiveRegion

        private LightweightElementColorType PolygonCollectionFillColorType
            {
            get
                {
                if (null == m_polygonCollectionFillColorType)
                    {
                    // GetElementColorDelegate reads the colour and SetElementColorDelegate writes
                    // it, so Fill is the property here that gets a setter.
                    LightweightElementColorType.ValueDelegate getter = GetElementColorDelegate;
                    LightweightElementColorType.SetDelegate setter = SetElementColorDelegate;
                    m_polygonCollectionFillColorType = new LightweightElementColorType(getter, setter);
                    }

                return m_polygonCollectionFillColorType;
                }
            }
        private LightweightDoubleType PolygonCollectionMeasurementType
            {
            get
                {
                if (null == m_polygonCollectionMeasurementType)
                    {
                    // Only a value getter is given, so this type receives no set delegate, unlike
                    // the fill colour type.
                    LightweightDoubleType.ValueDelegate getter = GetMeasurementDelegate;
                    m_polygonCollectionMeasurementType = new LightweightDoubleType(getter);
                    }
                return m_polygonCollectionMeasurementType;
                }
            }

        private LightweightClass PolygonCollectionClosedBoundaryClass
            {
            get
                {
                if (null == m_polygonCollectionClosedBoundaryClass)
                    {
                    // Built only once; later reads return the cached class with its three
                    // properties already added.
                    m_polygonCollectionClosedBoundaryClass = new LightweightClass("MstnClosedBoundary");

                    AddProperty(m_polygonCollectionClosedBoundaryClass, "Fill", PropertyExtendedType.ElementColor, SortPriority.FillColor,
                                 PropertyCategory.Fill, PropertyIndex.FillColor, false, PolygonCollectionFillColorType);

                    // Area and Perimeter reuse one LightweightDoubleType. Apart from their names,
                    // the trailing "Area" or "Perimeter" argument is the other value that differs
                    // between them.
                    AddProperty(m_polygonCollectionClosedBoundaryClass, "Area", PropertyExtendedType.Area, SortPriority.Area, PropertyCategory.Geometry,
                               PropertyIndex.Area, true, PolygonCollectionMeasurementType, "Area");

                    AddProperty(m_polygonCollectionClosedBoundaryClass, "Perimeter", PropertyExtendedType.Distance, SortPriority.Perimeter,
                                PropertyCategory.Geometry, PropertyIndex.Perimeter, true, PolygonCollectionMeasurementType, "Perimeter");

                    }
                return m_polygonCollectionClosedBoundaryClass;
                }
            }

        private LightweightClass PolygonCollectionClosedBoundaryClass3D
            {
            get
                {
                if (null == m_polygonCollectionClosedBoundaryClass3D)
                    {
                    // A separate object from the 2D class, built with the same name and the same
                    // three properties.
                    m_polygonCollectionClosedBoundaryClass3D = new LightweightClass("MstnClosedBoundary");

                    // Reuses the same fill colour type as the 2D class, so a change to its
                    // delegates affects both.
                    AddProperty(m_polygonCollectionClosedBoundaryClass3D, "Fill", PropertyExtendedType.ElementColor, SortPriority.FillColor,
                                 PropertyCategory.Fill, PropertyIndex.FillColor, false, PolygonCollectionFillColorType);

                    AddProperty(m_polygonCollectionClosedBoundaryClass3D, "Area", PropertyExtendedType.Area, SortPriority.Area, PropertyCategory.Geometry,
                               PropertyIndex.Area, true, PolygonCollectionMeasurementType, "Area");

                    AddProperty(m_polygonCollectionClosedBoundaryClass3D, "Perimeter", PropertyExtendedType.Distance, SortPriority.Perimeter,
                                PropertyCategory.Geometry, PropertyIndex.Perimeter, true, PolygonCollectionMeasurementType, "Perimeter");

                    }
                return m_polygonCollectionClosedBoundaryClass3D;
                }
            }

        #endregion
       #endregion

        /// <summary>
        /// Always null. The properties come from the lightweight classes above rather than a schema
        /// object.
        /// </summary>
        public override Bentley.ECObjects.Schema.IECSchema Schema
            {
            get
                {
                return null;
                }
            }
        }
}
