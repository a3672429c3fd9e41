using Welnevan.Commands;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.Configuration;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.GridManager
{
    /// <summary>
    /// Помощник, выполняющий построение GridManager'а.
    /// </summary>
    public class QuickGridBuilder
    {
        /// <summary>
        /// Получает результат построения.
        /// </summary>
        /// <param name="detectRegions">Определить участки модели, в которые можно вписать объекты? Если не определить, можно это сделать позже с помощью методов подсчёта трафарета.</param>
        /// <returns>Результат в виде группы GridManager-объектов.</returns>
        public GridPolygonGroup GetResult(bool detectRegions = true)
        {
            // Infills are worked out again on every call made with true. Lines added after a call
            // made with false are only taken into account once the regions are calculated again.
            if (detectRegions) this._resultGroup.CalculateInfills();
            // Returns the group this builder keeps changing. Later Add calls on the builder also
            // show up in a group returned earlier.
            return this._resultGroup;
        }

        private readonly GridPolygonGroup _resultGroup;

        #region .ctor

        /// <summary>
        /// Создать конструктор на основе готовой группы GridManager.
        /// </summary>
        /// <param name="initialGroup">Готовая группа GridManager.</param>
        public QuickGridBuilder(GridPolygonGroup initialGroup)
        {
            // Every Add method works on this group in place, including a group passed in by the
            // caller.
            this._resultGroup = initialGroup;
        }

        /// <summary>
        /// Создать конструктор на основе конфигурационного объекта.
        /// </summary>
        /// <param name="configuration">Конфигурационный объект, задающий параметры сеток.</param>
        public QuickGridBuilder(GridObjectConfigurator configuration)
            : this(new GridPolygonGroup(configuration))
        {
        }

        /// <summary>
        /// Создать конструктор с конфигурацией по умолчанию.
        /// </summary>
        public QuickGridBuilder()
            : this(new GridObjectConfigurator())
        {
        }

        /// <summary>
        /// Создать конструктор с конфигурацией по умолчанию, добавив контурные полигоны.
        /// </summary>
        /// <param name="contourPolygons">Полигоны для добавления в группу.</param>
        public QuickGridBuilder(IEnumerable<IEnumerable<Vect2>> contourPolygons)
            : this()
        {
            // Contours are added in the order given, after the default configuration has been set
            // up.
            this.AddPolygons(contourPolygons);
        }

        /// <summary>
        /// Создать конструктор с конфигурацией по умолчанию, добавив контурные полигоны.
        /// </summary>
        /// <param name="contourPolygons">Полигоны для добавления в группу.</param>
        /// <param name="configuration">Конфигурационный объект, задающий параметры сеток.</param>
        public QuickGridBuilder(IEnumerable<IEnumerable<Vect2>> contourPolygons, GridObjectConfigurator configuration)
            : this(configuration)
        {
            // The configuration is applied through the chained constructor before any contour is
            // added.
            this.AddPolygons(contourPolygons);
        }

        /// <summary>
        /// Создать конструктор с конфигурацией по умолчанию, добавив контурные полигоны.
        /// </summary>
        /// <param name="contourPolygons">Полигоны для добавления в группу.</param>
        public QuickGridBuilder(IEnumerable<SimplePolygon2> contourPolygons)
            : this(from p in contourPolygons select p.Vertices)
        { }

        /// <summary>
        /// Создать конструктор с конфигурацией по умолчанию, добавив контурные полигоны.
        /// </summary>
        /// <param name="contourPolygons">Полигоны для добавления в группу.</param>
        /// <param name="configuration">Конфигурационный объект, задающий параметры сеток.</param>
        public QuickGridBuilder(IEnumerable<SimplePolygon2> contourPolygons, GridObjectConfigurator configuration)
            : this(from p in contourPolygons select p.Vertices, configuration)
        { }

        /// <summary>
        /// Создать конструктор с конфигурацией по умолчанию, добавив контурный полигон.
        /// </summary>
        /// <param name="contour">Последовательность узлов полигона.</param>
        public QuickGridBuilder(IEnumerable<Vect2> contour) : this(contour.Yield()) { }

        /// <summary>
        /// Создать конструктор с конфигурацией по умолчанию, добавив контурный полигон.
        /// </summary>
        /// <param name="contour">Последовательность узлов полигона.</param>
        /// <param name="configuration">Конфигурационный объект, задающий параметры сеток.</param>
        public QuickGridBuilder(IEnumerable<Vect2> contour, GridObjectConfigurator configuration) : this(contour.Yield(), configuration) { }

        /// <summary>
        /// Создать конструктор с конфигурацией по умолчанию, добавив контурный полигон-прямоугольник.
        /// </summary>
        /// <param name="width">Ширина прямоугольника.</param>
        /// <param name="height">Высота прямоугольника.</param>
        public QuickGridBuilder(double width, double height)
            : this(new Vect2[] {
                new Vect2(0, 0),
                new Vect2(width, 0),
                new Vect2(width, height),
                new Vect2(0, height)})
        {
        }

        /// <summary>
        /// Создать конструктор с конфигурацией по умолчанию, добавив контурный полигон.
        /// </summary>
        /// <param name="contour">Последовательность узлов полигона.</param>
        public QuickGridBuilder(params Vect2[] contour) : this(contour.Yield()) { }

        /// <summary>
        /// Создать конструктор с конфигурацией по умолчанию, добавив контурный полигон.
        /// </summary>
        /// <param name="configuration">Конфигурационный объект, задающий параметры сеток.</param>
        /// <param name="contour">Последовательность узлов полигона.</param>
        public QuickGridBuilder(GridObjectConfigurator configuration, params Vect2[] contour) : this(contour.Yield(), configuration) { }

        /// <summary>
        /// Создать конструктор с конфигурацией по умолчанию, добавив контурные полигоны.
        /// </summary>
        /// <param name="contourPolygons">Полигоны для добавления в группу.</param>
        public QuickGridBuilder(params SimplePolygon2[] contourPolygons)
            : this(from p in contourPolygons select p.Vertices)
        { }

        /// <summary>
        /// Создать конструктор с конфигурацией по умолчанию, добавив контурные полигоны.
        /// </summary>
        /// <param name="contourPolygons">Полигоны для добавления в группу.</param>
        /// <param name="configuration">Конфигурационный объект, задающий параметры сеток.</param>
        public QuickGridBuilder(GridObjectConfigurator configuration, params SimplePolygon2[] contourPolygons)
            : this(from p in contourPolygons select p.Vertices, configuration)
        { }

        #endregion

        #region AddPolygon/AddPolygons

        /// <summary>
        /// Добавить контурный полигон.
        /// </summary>
        /// <param name="contour">Последовательность узлов контурного полигона.</param>
        /// <returns>Помощник построения.</returns>
        public QuickGridBuilder AddPolygon(IEnumerable<Vect2> contour) { this._resultGroup.AddGridPolygon(contour); return this; }

        /// <summary>
        /// Добавить контурный полигон.
        /// </summary>
        /// <param name="contourPolygon">Контурный полигон.</param>
        /// <returns>Помощник построения.</returns>
        public QuickGridBuilder AddPolygon(SimplePolygon2 contourPolygon) { this._resultGroup.AddGridPolygon(contourPolygon.Vertices); return this; }

        /// <summary>
        /// Добавить контурные полигоны.
        /// </summary>
        /// <param name="contourPolygons">Полигоны для добавления в группу.</param>
        /// <returns>Помощник построения.</returns>
        public QuickGridBuilder AddPolygons(IEnumerable<IEnumerable<Vect2>> contourPolygons)
        {
            // Each contour goes to the group as a separate polygon. The LINQ projections in the
            // callers are only evaluated here, when they are enumerated.
            foreach (var contour in contourPolygons)
                this._resultGroup.AddGridPolygon(contour);
            return this;
        }

        /// <summary>
        /// Добавить контурные полигоны.
        /// </summary>
        /// <param name="contourPolygons">Полигоны для добавления в группу.</param>
        /// <returns>Помощник построения.</returns>
        public QuickGridBuilder AddPolygons(IEnumerable<SimplePolygon2> contourPolygons)
        {
            // Only the vertex sequences are passed on, so the polygon objects themselves are not
            // stored.
            return this.AddPolygons(from p in contourPolygons select p.Vertices);
        }

        /// <summary>
        /// Добавить контурный полигон.
        /// </summary>
        /// <param name="contour">Последовательность узлов контурного полигона.</param>
        /// <returns>Помощник построения.</returns>
        public QuickGridBuilder AddPolygon(params Vect2[] contour) { this._resultGroup.AddGridPolygon(contour); return this; }

        /// <summary>
        /// Добавить контурный полигон-прямоугольник.
        /// </summary>
        /// <param name="width">Ширина прямоугольника.</param>
        /// <param name="height">Высота прямоугольника.</param>
        /// <returns>Помощник построения.</returns>
        public QuickGridBuilder AddRectangularPolygon(double width, double height)
        {
            // The size of the rectangle comes from SimplePolygon2s.Rectangle. Its placement
            // follows that method, not the (0,0)-based corners used by the width/height
            // constructor.
            return AddPolygon(SimplePolygon2s.Rectangle(width, height));
        }

        #endregion

        #region AddLine/AddLines

        /// <summary>
        /// Добавить линию на сетку, выровненную к горизонтальной оси.
        /// </summary>
        /// <param name="yPosition">Координата Y вдоль вертикальной оси.</param>
        /// <returns>Помощник построения.</returns>
        public QuickGridBuilder AddHorizontalLine(double yPosition)
        {
            // The line runs along the X axis, and yPosition is its distance along Y.
            return AddLine(new Line2(Orientation.Horizontal, yPosition));
        }

        /// <summary>
        /// Добавить линию на сетку, выровненную к вертикальной оси.
        /// </summary>
        /// <param name="xPosition">Координата Х вдоль горизонтальной оси.</param>
        /// <returns>Помощник построения.</returns>
        public QuickGridBuilder AddVerticalLine(double xPosition)
        {
            // The line runs along the Y axis, and xPosition is its distance along X.
            return AddLine(new Line2(Orientation.Vertical, xPosition));
        }

        /// <summary>
        /// Добавить эквидистантный набор выровненных линий.
        /// </summary>
        /// <param name="orientation">Ориентация линий.</param>
        /// <param name="firstPos">Позиция первой линии.</param>
        /// <param name="lastPos">Позиция последней линии.</param>
        /// <param name="count">Количество линий.</param>
        /// <returns>Помощник построения.</returns>
        public QuickGridBuilder AddLines(Orientation orientation, double firstPos, double lastPos, int count)
        {
            // A negative count throws here. A count of 0 adds an empty set of lines.
            var lines = new List<Line2>(count);
            // The first and last lines both fall on the given positions, so there are count - 1
            // gaps. For example, 0 to 100 with count 5 gives a step of 25 and lines at 0, 25, 50,
            // 75 and 100. With count 1 the division is by zero, but only firstPos is used.
            double step = (lastPos - firstPos) / (count - 1);
            double pos = firstPos;
            for (int n = 0; n < count; n++)
            {
                lines.Add(new Line2(orientation, pos));
                // Positions are built up step by step, so the last one can differ from lastPos by
                // a floating rounding error.
                pos += step;
            }
            // List<Line2> is accepted as IEnumerable<LineBase2> through interface covariance. All
            // lines go through one group command, not one command per line.
            return AddLines(lines);
        }

        /// <summary>
        /// Добавить ограниченную отрезком линию.
        /// </summary>
        /// <param name="segment">Отрезок.</param>
        /// <returns>Помощник построения.</returns>
        public QuickGridBuilder AddSegment(LineSegment2 segment)
        {
            // A segment limits the line to its two ends, unlike an unbounded Line2.
            return AddLine(segment);
        }

        /// <summary>
        /// Добавить ограниченную отрезком линию.
        /// </summary>
        /// <param name="start">Первый угол отрезка линии.</param>
        /// <param name="end">Второй угол отрезка линии.</param>
        /// <returns>Помощник построения.</returns>
        public QuickGridBuilder AddSegment(Vect2 start, Vect2 end)
        {
            return AddLine(new LineSegment2(start, end));
        }

        /// <summary>
        /// Добавить ограниченную отрезком линию.
        /// </summary>
        /// <param name="x1">Координата Х первого угла отрезка.</param>
        /// <param name="y1">Координата Y первого угла отрезка.</param>
        /// <param name="x2">Координата Х второго угла отрезка.</param>
        /// <param name="y2">Координата Y второго угла отрезка.</param>
        /// <returns>Помощник построения.</returns>
        public QuickGridBuilder AddSegment(double x1, double y1, double x2, double y2)
        {
            // The arguments are read as x1, y1 for the first end and x2, y2 for the second.
            return AddSegment(new Vect2(x1, y1), new Vect2(x2, y2));
        }

        /// <summary>
        /// Добавить каркасную линию на сетку c заданной ориентацией и позицией.
        /// </summary>
        /// <param name="orientation">Ориентация линии.</param>
        /// <param name="position">Позиция линии.</param>
        /// <returns>Помощник построения.</returns>
        public QuickGridBuilder AddLine(Orientation orientation, double position)
        {
            return AddLine(new Line2(orientation, position));
        }

        /// <summary>
        /// Добавить каркасную линию на сетку.
        /// </summary>
        /// <param name="line">Линия на основе которой строится каркасная линия.</param>
        /// <returns>Помощник построения.</returns>
        public QuickGridBuilder AddLine(LineBase2 line)
        {
            // Each call builds and runs its own command at once. The command object is not kept by
            // the builder.
            new GAddStraightSegmentCommand(this._resultGroup, -1, line).Execute();
            return this;
        }

        /// <summary>
        /// Добавить каркасные линии на сетку.
        /// </summary>
        /// <param name="lines">Базовые линии на которых строятся каркасные линии.</param>
        /// <returns>Помощник построения.</returns>
        public QuickGridBuilder AddLines(IEnumerable<LineBase2> lines)
        {
            // All lines are handed to a single group command that runs at once, unlike repeated
            // AddLine calls, which each run a separate command.
            new GAddStraightSegmentGroupCommand(this._resultGroup, -1, lines).Execute();
            return this;
        }

        #endregion
    }
}
