// Stand-in for the NPlot charting library, which no registry serves: only the members that the
// report calls. The drawing is handed on to ZedGraph.
using System;
using System.Collections;
using System.Drawing;

namespace NPlot
{
    public interface IDrawable
    {
    }

    public class Axis
    {
        public double WorldMin;
        public double WorldMax;
        public string Label = "";
    }

    public class DateTimeAxis : Axis
    {
        public DateTimeAxis(DateTime worldMin, DateTime worldMax)
        {
            WorldMin = worldMin.ToOADate();
            WorldMax = worldMax.ToOADate();
        }
    }

    /// <summary>A line through the points (AbscissaData[i], DataSource[i]).</summary>
    public class LinePlot : IDrawable
    {
        public IList DataSource;
        public IList AbscissaData;
        public Pen Pen = new Pen(Color.Black);
        public string Label = "";
    }

    public class Marker
    {
        public float Size = 8;
        public Color Color = Color.Black;
        public bool Filled;
        public Pen Pen = new Pen(Color.Black);
    }

    /// <summary>A marker at each point (AbscissaData[i], DataSource[i]).</summary>
    public class PointPlot : IDrawable
    {
        public IList DataSource;
        public IList AbscissaData;
        public Marker Marker = new Marker();
        public bool ShowInLegend = true;
    }

    public class LegendBase
    {
        public enum BorderType { None, Shadow, Line }

        public Font Font = new Font(FontFamily.GenericSansSerif, 9);
        public BorderType BorderStyle = BorderType.Line;
    }

    public class Legend : LegendBase
    {
        public enum Placement { Inside, Outside }

        public Placement VerticalEdgePlacement;
        public Placement HorizontalEdgePlacement;
        internal PlotSurface2D.XAxisPosition xAttach = PlotSurface2D.XAxisPosition.Top;
        internal PlotSurface2D.YAxisPosition yAttach = PlotSurface2D.YAxisPosition.Right;

        public void AttachTo(PlotSurface2D.XAxisPosition x, PlotSurface2D.YAxisPosition y)
        {
            xAttach = x;
            yAttach = y;
        }
    }

    public class PlotSurface2D
    {
        public enum XAxisPosition { Top, Bottom }
        public enum YAxisPosition { Left, Right }

        /// <summary>The plot area in the control's pixels, as last drawn.</summary>
        public Rectangle PlotAreaBoundingBoxCache;
    }
}
