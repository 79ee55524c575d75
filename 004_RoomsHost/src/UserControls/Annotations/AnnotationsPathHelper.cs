/*
 * Builds one PathGeometry from path commands. MoveTo opens a new figure holding one
 * PolyQuadraticBezierSegment and makes that segment current. LineTo and QuadTo append point pairs
 * to the current segment, and Rewind empties all figures. The caller draws with the exposed
 * geometry and pen; the pen's brush is the private SolidColorBrush.
 */
using RoomsHost.Utils.Base;
using RoomsHost.Utils.Logger;
using System.Windows;
using System.Windows.Media;

namespace RoomsHost.UserControls.Annotations
{
    internal class AnnotationsPathHelper : RoomsBaseClass
    {
        private PolyQuadraticBezierSegment? _currentPolyBezierSegment;
        private readonly PathFigureCollection _pathFigures = [];
        private readonly SolidColorBrush _solidColorBrush = new();

        public Pen Pen { get; } = new();

        public PathGeometry PathGeometry { get; } = new();

        public AnnotationsPathHelper()
        {
            // Figures is bound to the private collection once, so later Add and Clear calls on
            // _pathFigures change PathGeometry directly.
            PathGeometry.Figures = _pathFigures;
            Pen.Brush = _solidColorBrush;
        }

        public void MoveTo(Point point, LogTransInfo logTransInfo)
        {
            this.LogDebug($"point:{point}", logTransInfo);
            var pathFigure = new PathFigure();
            _pathFigures.Add(pathFigure);

            pathFigure.Segments = [];
            var polyBezierSegment = new PolyQuadraticBezierSegment
            {
                Points = [],
            };
            _currentPolyBezierSegment = polyBezierSegment;

            pathFigure.Segments.Add(polyBezierSegment);

            // Later LineTo and QuadTo calls extend only this newest segment, and earlier figures
            // keep their points.
            pathFigure.StartPoint = point;
        }

        public void MoveTo(double x, double y, LogTransInfo logTransInfo)
        {
            this.LogDebug($"x:{x}, y:{y}", logTransInfo);
            var pt = new Point(x, y);
            MoveTo(pt, logTransInfo);
        }

        public void LineTo(Point point, LogTransInfo logTransInfo)
        {
            this.LogDebug($"point:{point}", logTransInfo);
            // A quadratic Bezier whose control point equals its end point is a straight line, so a
            // line is stored as the same point twice. Before any MoveTo the current segment is
            // null and the call is ignored.
            _currentPolyBezierSegment?.Points.Add(point);
            _currentPolyBezierSegment?.Points.Add(point);
        }

        public void LineTo(double x, double y, LogTransInfo logTransInfo)
        {
            this.LogDebug($"x:{x}, y:{y}", logTransInfo);
            LineTo(new Point(x, y), logTransInfo);
        }

        public void QuadTo(Point point1, Point point2, LogTransInfo logTransInfo)
        {
            this.LogDebug($"point1:{point1}, point2:{point2}", logTransInfo);
            // point1 is the control point and point2 the end point of one quadratic curve.
            _currentPolyBezierSegment?.Points.Add(point1);
            _currentPolyBezierSegment?.Points.Add(point2);
        }

        public void QuadTo(double x1, double y1, double x2, double y2, LogTransInfo logTransInfo)
        {
            this.LogDebug($"x1:{x1}, y1:{y1}, x2:{x2}, y2:{y2}", logTransInfo);
            QuadTo(new Point(x1, y1), new Point(x2, y2), logTransInfo);
        }

        public void Rewind()
        {
            _pathFigures.Clear();
        }
    }
}
