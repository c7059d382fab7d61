/*
 * Renders a list of cut-path events onto the main window's graph grid in WPF, along with the ruler
 * tick marks and labels on its bottom and left edges. UpdateGraph is the entry point. It stores
 * zoom and pan, recomputes the drawing centre from the bounding box, draws the scales with
 * CreateHashMarks and then walks the events in ParseData. ParseData hands each event to a
 * per-shape method that builds clipped, tagged lines or stream geometries. Every drawn point
 * passes through TransformPoint, which reads the centre, rotation terms, pan and scale that
 * UpdateGraph sets, so those must be set before any drawing call. Elements are tagged with their
 * event number so hover, selection and HighlightGraphElement can find them again after a redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace PlasmaInterconStandalone {

    /// <summary>
    /// Holds view state between calls: the last zoom and pan, the centre and rotation terms, the
    /// events being drawn, the hovered event and the highlighted event numbers.
    /// </summary>
    class Grapher {

        /// <summary>
        /// Pan offsets are in drawing units. TransformPoint adds them before multiplying by
        /// scaleFactor, so a pan of 10 shifts the drawing by 10 × scaleFactor pixels.
        /// </summary>
        private double panHorizontal = 0;
        private double panVertical = 0;
        /// <summary>
        /// Pixels per drawing unit, set by UpdateGraph. CreateHashMarks also uses it to pick the
        /// tick spacing and to decide whether minor ticks are drawn.
        /// </summary>
        private double scaleFactor = 0;

        /// <summary>
        /// Line thickness in pixels for every scale line and every piece of geometry.
        /// </summary>
        private readonly double strokeThickness = 2;

        /// <summary>
        /// Rotation angles in degrees, converted by Geometry.Radians in UpdateGraph. Both start at
        /// 0 and nothing in this class changes them. As a result sinZ and sinX are 0, cosZ and cosX
        /// are 1, and the transform reduces to pan, scale and a Y flip.
        /// </summary>
        private double zRotAngle = 0;
        private double xRotAngle = 0;
        /// <summary>
        /// Trigonometric terms recomputed on each UpdateGraph, so TransformPoint does not evaluate
        /// sine and cosine for every point.
        /// </summary>
        private double sinZ, cosZ;
        private double sinX, cosX;
        private double sinZCosX, cosZCosX;

        /// <summary>
        /// Events as returned by HelperFunctions.InlineSubEvents. UpdateGraph redraws this list
        /// when it is called without new data.
        /// </summary>
        private List<Data> workingData;
        /// <summary>
        /// Holds half the bounding box's width and height, not the box's middle position.
        /// TransformPoint subtracts it, and together with the pan that ZoomAll sets this centres
        /// the drawing on graphCenter.
        /// </summary>
        private Geometry.Point3D center;
        /// <summary>
        /// Screen anchor for the drawing centre. X is measured from the left and Y from the bottom
        /// of GraphGrid, because TransformPoint computes Height − y − graphCenter.Y.
        /// </summary>
        private Point graphCenter = new Point(432.5, 457.0);
        /// <summary>
        /// Source of Pens and clip RectangleGeometries. GetTool is passed a tuple that matches one
        /// of the two factories registered in the constructor.
        /// </summary>
        private readonly RenderTools toolDic = new RenderTools();

        /// <summary>
        /// Plotting rectangle in pixels: left 60, top 0, right 914, bottom 805. It clips every
        /// drawn event element and, through the axis values copied into the view model, bounds
        /// where tick marks may appear.
        /// </summary>
        private const double x1 = 60;
        private const double y1 = 0;
        private const double width = 854;
        private const double height = 805;

        /// <summary>
        /// Supplies brushes, the font settings, KerfWidth and the axis limits that the constructor
        /// fills in.
        /// </summary>
        private readonly ViewModel.MainViewModel mainWindowContext;

        /// <summary>
        /// Centre of the origin crosshair in drawing units, kept so UpdateGraph can redraw it in
        /// the same place after clearing the grid.
        /// </summary>
        private Point crossHairCenter;
        /// <summary>
        /// Event numbers last passed to HighlightGraphElement; PersistHighlight reapplies them
        /// after a redraw.
        /// </summary>
        private List<int> highlightedEventNumbers;

        /// <summary>
        /// Constructor for the <see cref="Grapher"/> class.
        /// </summary>
        /// <param name="context"> MainWindow's context / ViewModel</param>
        /// <param name="data"> List of <see cref="Data"/>s being manipulated by the user. </param>
        public Grapher(ref ViewModel.MainViewModel context, List<Data> data) {
            mainWindowContext = context;
            workingData = HelperFunctions.InlineSubEvents(data);

            // Starts empty, so calling PersistHighlight before any highlight gives every element
            // its default hover, rapid or cut pen.
            highlightedEventNumbers = new List<int>();

            // The scale marks are kept to the edges of the clip rectangle.
            mainWindowContext.XAxisX1 = x1;
            mainWindowContext.XAxisX2 = x1 + width;
            mainWindowContext.YAxisY1 = y1;
            mainWindowContext.YAxisY2 = y1 + height;

            // Two factories are registered: a Pen from (brush, thickness) and a RectangleGeometry
            // from (x, y, width, height). Every later GetTool call in this class passes one of
            // these two tuple types.
            toolDic.RegisterTool(delegate (Tuple<Brush, double> tuple) {
                return new Pen(tuple.Item1, tuple.Item2);
            });
            toolDic.RegisterTool(delegate (Tuple<double, double, double, double> tuple) {
                return new RectangleGeometry(new Rect(tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4));
            });
        }

        /// <summary>
        ///     Redraws the grid. If no <see cref="Data"/> is passed in, the data already held is drawn again.
        ///     <para/>
        ///         This method is responsible for calling <see cref="CreateHashMarks"/> and <see cref="ParseData(List{Data})"/> to
        ///         actually draw the grid.
        /// </summary>
        /// <param name="data"> List of <see cref="Data"/>s being manipulated by the user. </param>
        public void UpdateGraph(ref double scaleFactor, ref double rightLeft, ref double upDown, List<Data> data = null) {

            // Passing null keeps the events already held. A new list replaces them, again through
            // InlineSubEvents.
            if (data != null) {
                workingData = HelperFunctions.InlineSubEvents(data);
            }

            // The origin crosshair must be detected before Clear removes it. If one was present,
            // it is redrawn at crossHairCenter after the new geometry, so it survives zoom and
            // pan.
            bool hadOriginCrossHair = false;

            for (int i = 0; i < MainWindow.mainWindow.GraphGrid.Children.Count; i++) {
                if ((MainWindow.mainWindow.GraphGrid.Children[i] as CustomUIElement).Tag.ToString() == "originCrossHair" && MainWindow.mainWindow.GraphGrid.Children[i] is CustomGeometry) {
                    hadOriginCrossHair = true;
                }
            }

            // Clearing drops every event element together with any pens that highlighting set.
            // Callers restore those afterwards with PersistHighlight.
            MainWindow.mainWindow.GraphGrid.Children.Clear();

            // scaleFactor and the pans are passed by ref but only read here. They become the state
            // that every later TransformPoint call uses.
            this.scaleFactor = scaleFactor;
            panHorizontal = rightLeft;
            panVertical = upDown;

            // The centre is only the box's half extents. For example, a box from (100, 50) to
            // (500, 250) gives a centre of (200, 100). The box's offset from the origin must come
            // in as pan, which is what ZoomAll does with −Left and Top.
            Rect boundingRect = GetBoundingBoxOfDrawing(workingData);

            center = new Geometry.Point3D {
                X = (boundingRect.Width) / 2.0,
                Y = (boundingRect.Height) / 2.0,
                Z = 0
            };

            // The trig terms must be refreshed before CreateHashMarks and ParseData, since both
            // map points through them. With both angles at 0, sinZ = sinX = 0 and cosZ = cosX = 1.
            sinZ = Math.Sin(Geometry.Radians(zRotAngle));
            cosZ = Math.Cos(Geometry.Radians(zRotAngle));
            sinX = Math.Sin(Geometry.Radians(xRotAngle));
            cosX = Math.Cos(Geometry.Radians(xRotAngle));

            sinZCosX = sinZ * cosX;
            cosZCosX = cosZ * cosX;

            // Scales are drawn first, then the event geometry, and the origin crosshair is added
            // last so it lies above the event elements.
            CreateHashMarks();
            ParseData(workingData);

            if (hadOriginCrossHair) {
                AddOriginCrossHair(crossHairCenter);
            }
        }

        /// <summary>
        ///     Resizes to fit everything.
        /// </summary>
        public void ZoomAll(out double scaleFactor, out double panLeftRight, out double panUpDown) {

            // Bounding box in drawing units. The grid size minus 100 is reduced by a further 100
            // below, which leaves a 200 pixel margin on each axis.
            Rect boundingRect = GetBoundingBoxOfDrawing(HelperFunctions.InlineSubEvents(workingData));
            double tmpWidth = MainWindow.mainWindow.GraphGrid.Width - 100;
            double tmpHeight = MainWindow.mainWindow.GraphGrid.Height - 100;

            // Taking the smaller ratio keeps both axes inside the grid. Example: a grid of 1000 ×
            // 900 and a box of 400 × 100 give min(800 / 400, 700 / 100) = min(2, 7) = 2 pixels per
            // unit.
            scaleFactor = Math.Min((tmpWidth - 100) / boundingRect.Width, (tmpHeight - 100) / boundingRect.Height);

            // Infinity arises only when both extents are zero, as for a drawing of a single point.
            // A zero extent on one axis alone leaves the other, finite ratio as the minimum.
            if (double.IsInfinity(scaleFactor)) {
                scaleFactor = 1;
            }

            // These pans cancel the box's offset from the origin. With the centre at the half
            // extents, TransformPoint maps X = Left to graphCenter.X − Width × scale / 2 and X =
            // Right to graphCenter.X + Width × scale / 2, so the drawing is centred horizontally.
            // Top does the same for Y.
            panLeftRight = -boundingRect.Left;
            panUpDown = boundingRect.Top;
            UpdateGraph(ref scaleFactor, ref panLeftRight, ref panUpDown);
        }

        /// <summary>
        ///     Creates the hash marks on the grid.
        /// </summary>
        public void CreateHashMarks() {


            // Ticks are generated for every value from −10000 to 10000 at the current step and
            // kept only if they land inside the plotting rectangle. Parts of a drawing beyond that
            // range get no ticks.
            const int maxValueToDraw = 10000;
            // LineCanvas holds the scale lines and labels apart from GraphGrid. Both lists are
            // rebuilt on every call and repainted by the InvalidateVisual at the end.
            MainWindow.mainWindow.LineCanvas.lines.Clear();
            MainWindow.mainWindow.LineCanvas.texts.Clear();
            double minVal = maxValueToDraw * -1;
            // Labels use the typeface of the view model's MonoFontFam source.
            Typeface fontFam = new Typeface(mainWindowContext.MonoFontFam.Source);

            // The loop has no increment clause; the step is chosen at the bottom of the body from
            // scaleFactor.
            for (double i = minVal; i < maxValueToDraw + 1;) {
                Point hashXStart = new Point();
                Point hashXEnd = new Point();
                Point hashYStart = new Point();
                Point hashYEnd = new Point();
                // This is the same mapping as TransformPoint with the angles at 0. Value i lands
                // at (pan + i − centre.X) × scale + graphCenter.X on the X axis and at Height − (i
                // − centre.Y − pan) × scale − graphCenter.Y on the Y axis, so ticks line up with
                // the drawn geometry.
                hashXStart.X = hashXEnd.X = (panHorizontal + (i - center.X)) * scaleFactor + graphCenter.X;
                hashYStart.Y = hashYEnd.Y = MainWindow.mainWindow.GraphGrid.Height + (panVertical - i + center.Y) * scaleFactor - graphCenter.Y;

                //Draw Vertical At ever 5 and 100 mm
                if (hashXStart.X < mainWindowContext.XAxisX2 && hashXStart.X > mainWindowContext.XAxisX1) {
                    // Vertical ticks run from 60 to 40 pixels above the bottom of the grid, with
                    // labels placed 35 pixels above the bottom. Here x1 serves as a 60 pixel
                    // offset.
                    hashXStart.Y = MainWindow.mainWindow.GraphGrid.Height - x1;
                    hashXEnd.Y = MainWindow.mainWindow.GraphGrid.Height - 40;

                    // At 40 pixels per unit or less, only multiples of 5 get a label. For scale ≤
                    // 12.5 every step is already a multiple of 5, so each tick is labelled.
                    // Between 12.5 and 40 the step is 1 and every fifth tick is labelled. Above
                    // 40, every tick is labelled.
                    if ((scaleFactor <= 40 && i % 5 == 0) || scaleFactor > 40) {
                        MainWindow.mainWindow.LineCanvas.texts.Add(new LineCanvas.Text {
                            start = new Point(hashXEnd.X - 4, MainWindow.mainWindow.GraphGrid.Height - 35),
                            text = new FormattedText(i.ToString(), System.Globalization.CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, fontFam, mainWindowContext.fontSizeSmall, mainWindowContext.GraphScales, VisualTreeHelper.GetDpi(MainWindow.mainWindow).PixelsPerDip)
                        });
                    }

                    // The tick line is added whether or not it received a label.
                    MainWindow.mainWindow.LineCanvas.lines.Add(new LineCanvas.Line() { pen = toolDic.GetTool<Pen>(new Tuple<Brush, double>(mainWindowContext.GraphScales, strokeThickness)), start = hashXStart, end = hashXEnd });
                }

                //Draw Horizontal At ever 5 and 100 mm
                if (hashYStart.Y > mainWindowContext.YAxisY1 && hashYStart.Y < mainWindowContext.YAxisY2) {
                    // Horizontal ticks run from x = 40 to x = 60 along the left edge; y1 + 40 is
                    // 40 because y1 is 0.
                    hashYStart.X = y1 + 40;
                    hashYEnd.X = x1;

                    if ((scaleFactor <= 40 && i % 5 == 0) || scaleFactor > 40) {
                        // The label indent depends on the value. Fractional values start at x = 5,
                        // negative whole values at x = 10, and zero and positive whole values at x
                        // = 20.
                        if (i != 0 && i % 1 != 0) {
                            MainWindow.mainWindow.LineCanvas.texts.Add(new LineCanvas.Text {
                                start = new Point(5, hashYEnd.Y - 10),
                                text = new FormattedText(i.ToString(), System.Globalization.CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, fontFam, mainWindowContext.fontSizeSmall, mainWindowContext.GraphScales, VisualTreeHelper.GetDpi(MainWindow.mainWindow).PixelsPerDip)
                            });
                        } else if (i < 0) {
                            MainWindow.mainWindow.LineCanvas.texts.Add(new LineCanvas.Text {
                                start = new Point(10, hashYEnd.Y - 10),
                                text = new FormattedText(i.ToString(), System.Globalization.CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, fontFam, mainWindowContext.fontSizeSmall, mainWindowContext.GraphScales, VisualTreeHelper.GetDpi(MainWindow.mainWindow).PixelsPerDip)
                            });
                        } else {
                            MainWindow.mainWindow.LineCanvas.texts.Add(new LineCanvas.Text {
                                start = new Point(20, hashYEnd.Y - 10),
                                text = new FormattedText(i.ToString(), System.Globalization.CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, fontFam, mainWindowContext.fontSizeSmall, mainWindowContext.GraphScales, VisualTreeHelper.GetDpi(MainWindow.mainWindow).PixelsPerDip)
                            });
                        }
                    }

                    // As with the vertical ticks, the line is drawn whether or not a label was
                    // added.
                    MainWindow.mainWindow.LineCanvas.lines.Add(new LineCanvas.Line() { pen = toolDic.GetTool<Pen>(new Tuple<Brush, double>(mainWindowContext.GraphScales, strokeThickness)), start = hashYStart, end = hashYEnd });
                }

                // Minor ticks are drawn only between 30 and 7000 pixels per unit. The arguments
                // are the horizontal tick's start and then the vertical tick's start. The callee
                // steps Y from the first and X from the second.
                if (scaleFactor >= 30 && scaleFactor <= 7000) {
                    CreateSmallerHashMarks(hashYStart, hashXStart, i); //yep I said i
                }

                // Sets the tick step in drawing units from the pixels per unit; for example, scale
                // 1.5 gives a step of 50 (75 pixels apart) and 401 ticks over the range. Rounding
                // after each addition stops binary drift. Without it, repeatedly adding 0.1 yields
                // values like 0.30000000000000004, which would upset the i % 5 and i % 0.5 tests
                // and print long labels.
                if (scaleFactor <= 0.2) {
                    i += 500;
                    i = Math.Round(i);
                } else if (scaleFactor <= 0.4) {
                    i += 250;
                    i = Math.Round(i);
                } else if (scaleFactor <= 1) {
                    i += 100;
                    i = Math.Round(i);
                } else if (scaleFactor <= 2) {
                    i += 50;
                    i = Math.Round(i);
                } else if (scaleFactor <= 3) {
                    i += 25;
                    i = Math.Round(i);
                } else if (scaleFactor <= 6) {
                    i += 10;
                    i = Math.Round(i);
                } else if (scaleFactor <= 12.5) {
                    i += 5;
                    i = Math.Round(i);
                } else if (scaleFactor <= 350) {
                    i += 1;
                    i = Math.Round(i);
                } else if (scaleFactor <= 700) {
                    i += 0.5;
                    i = Math.Round(i, 1);
                } else if (scaleFactor <= 1725) {
                    i += 0.1;
                    i = Math.Round(i, 1);
                } else if (scaleFactor <= 7000) {
                    i += 0.05;
                    i = Math.Round(i, 2);
                } else {
                    i += 0.01;
                    i = Math.Round(i, 2);
                }
            }
            // Only LineCanvas is repainted here; the GraphGrid children come from ParseData.
            MainWindow.mainWindow.LineCanvas.InvalidateVisual();
        }
        /// <summary>
        /// Draws up to ten minor ticks after one major tick on each axis. The first parameter gives
        /// the starting Y for the left-edge ticks, the second gives the starting X for the
        /// bottom-edge ticks, and i is the major tick's value.
        /// </summary>
        private void CreateSmallerHashMarks(Point hashXStart, Point hashYStart, double i) {
            for (int j = 0; j < 10; j++) {
                Point hashXStart_2 = new Point(); ;
                Point hashXEnd_2 = new Point();
                Point hashYStart_2 = new Point();
                Point hashYEnd_2 = new Point();

                // For scale ≤ 700 the major step is 1 or 0.5, so i is always a multiple of 0.5 and
                // minor ticks are a tenth of a unit apart (scale / 10 pixels). Above 700 they are
                // a hundredth of a unit apart. For example, at scale 100, j = 3 puts a tick 30
                // pixels from the major one.
                if (i % 0.5 == 0 && scaleFactor <= 700) {
                    hashXStart_2.Y = hashXEnd_2.Y = hashXStart.Y + j * (scaleFactor / 10.0);
                    hashYStart_2.X = hashYEnd_2.X = hashYStart.X + j * (scaleFactor / 10.0);
                } else {
                    hashXStart_2.Y = hashXEnd_2.Y = hashXStart.Y + j * (scaleFactor / 100.0);
                    hashYStart_2.X = hashYEnd_2.X = hashYStart.X + j * (scaleFactor / 100.0);
                }

                // Horizontal up and down
                if (hashXStart_2.Y < mainWindowContext.YAxisY2 && hashXStart_2.Y > mainWindowContext.YAxisY1) {
                    // Left-edge minor ticks run from x 55 to x 45, a length of 10 pixels. The
                    // middle one at j = 5 is longer, from 57.5 to 42.5, a length of 15 pixels. The
                    // j = 0 tick falls on the major tick's position.
                    if (j == 5) {
                        hashXStart_2.X = 57.5;
                        hashXEnd_2.X = 42.5;
                    } else {
                        hashXStart_2.X = 40.0 + 15;
                        hashXEnd_2.X = 40.0 + 5;
                    }

                    MainWindow.mainWindow.LineCanvas.lines.Add(new LineCanvas.Line() { pen = toolDic.GetTool<Pen>(new Tuple<Brush, double>(mainWindowContext.GraphScales, strokeThickness)), start = hashXStart_2, end = hashXEnd_2 });
                }

                // Vertical left to right
                if (hashYStart_2.X < mainWindowContext.XAxisX2 && hashYStart_2.X > mainWindowContext.XAxisX1) {
                    if (j == 5) {
                        // Bottom-edge minor ticks sit between 55 and 45 pixels above the bottom of
                        // the grid. The j = 5 tick sits between 57.5 and 42.5.
                        hashYStart_2.Y = MainWindow.mainWindow.GraphGrid.Height - 40 - 17.5;
                        hashYEnd_2.Y = MainWindow.mainWindow.GraphGrid.Height - 40 - 2.5;
                    } else {
                        hashYStart_2.Y = MainWindow.mainWindow.GraphGrid.Height - 40 - 15;
                        hashYEnd_2.Y = MainWindow.mainWindow.GraphGrid.Height - 40 - 5;
                    }

                    MainWindow.mainWindow.LineCanvas.lines.Add(new LineCanvas.Line() { pen = toolDic.GetTool<Pen>(new Tuple<Brush, double>(mainWindowContext.GraphScales, strokeThickness)), start = hashYStart_2, end = hashYEnd_2 });
                }

                // With j += 4 plus the loop's own j++, only j = 0 and j = 5 run. So at 45 pixels
                // per unit or less, only the major and half-unit positions get ticks. At scale 40,
                // for example, they fall 0 and 20 pixels from the major tick.
                if (scaleFactor <= 45) {
                    j += 4;
                }
            }
        }

        /// <summary>
        ///     Create a Rectangle (as <see cref="Rect"/>) that bounds the rendered drawing.
        /// </summary>
        /// <param name="data"> Collection of <see cref="Data"/>s containing the geometry. </param>
        /// <returns> <see cref="Rect"/>angle that contains every <see cref="Data"/>.</returns>
        public static Rect GetBoundingBoxOfDrawing(List<Data> data) {
            // The extremes start inverted so that the first value taken in replaces them.
            Point minXY = new Point(double.MaxValue, double.MaxValue);
            Point maxXY = new Point(double.MinValue, double.MinValue);

            // The method is static, so it applies InlineSubEvents itself instead of using
            // workingData.
            data = HelperFunctions.InlineSubEvents(data);

            for (int i = 0; i < data.Count; i++) {
                // Start points are taken only while minXY.X still holds its initial value, that
                // is, for the first drawable event seen before anything else has set a minimum.
                // After that, events add only what the switch below takes in.
                if (minXY.X == double.MaxValue && data[i].Type != Data.Shape.None && data[i].Type != Data.Shape.Rapid && data[i].Type != Data.Shape.EndProg) {
                    minXY.X = Math.Min(minXY.X, data[i].StartX);
                    maxXY.X = Math.Max(maxXY.X, data[i].StartX);
                    minXY.Y = Math.Min(minXY.Y, data[i].StartY);
                    maxXY.Y = Math.Max(maxXY.Y, data[i].StartY);
                }

                // Each shape adds the extreme points of its own geometry; shapes without a case
                // add nothing beyond the start point taken above.
                switch (data[i].Type) {
                    // Rapids count toward the box by their end point, even though their start
                    // point is never taken, so travel moves widen the zoom.
                    case Data.Shape.Rapid:
                    case Data.Shape.Line:
                        minXY.X = Math.Min(minXY.X, data[i].EndX);
                        maxXY.X = Math.Max(maxXY.X, data[i].EndX);
                        minXY.Y = Math.Min(minXY.Y, data[i].EndY);
                        maxXY.Y = Math.Max(maxXY.Y, data[i].EndY);
                        break;
                    case Data.Shape.Arc:
                        // When ArcAngleLess is "YES", the arc's end and mid points are used.
                        // Otherwise the arc's whole circle, centre ± radius, bounds it, which can
                        // be larger than the arc itself.
                        if (data[i].ArcAngleLess.Equals("YES")) {
                            minXY.X = Math.Min(minXY.X, data[i].EndX);
                            minXY.X = Math.Min(minXY.X, data[i].ArcMidX);
                            maxXY.X = Math.Max(maxXY.X, data[i].EndX);
                            maxXY.X = Math.Max(maxXY.X, data[i].ArcMidX);
                            minXY.Y = Math.Min(minXY.Y, data[i].EndY);
                            minXY.Y = Math.Min(minXY.Y, data[i].ArcMidY);
                            maxXY.Y = Math.Max(maxXY.Y, data[i].EndY);
                            maxXY.Y = Math.Max(maxXY.Y, data[i].ArcMidY);
                        } else {
                            minXY.X = Math.Min(minXY.X, data[i].ArcCentX - data[i].ArcRad);
                            maxXY.X = Math.Max(maxXY.X, data[i].ArcCentX + data[i].ArcRad);
                            minXY.Y = Math.Min(minXY.Y, data[i].ArcCentY - data[i].ArcRad);
                            maxXY.Y = Math.Max(maxXY.Y, data[i].ArcCentY + data[i].ArcRad);
                        }
                        break;
                    // Circles add centre ± half the diameter on both axes. For example, centre
                    // (10, 20) with diameter 8 spans 6..14 by 16..24.
                    case Data.Shape.Circ:
                        minXY.X = Math.Min(minXY.X, data[i].CircFrameCentX - (data[i].CircFrameDia / 2.0));
                        maxXY.X = Math.Max(maxXY.X, data[i].CircFrameCentX + (data[i].CircFrameDia / 2.0));
                        minXY.Y = Math.Min(minXY.Y, data[i].CircFrameCentY - (data[i].CircFrameDia / 2.0));
                        maxXY.Y = Math.Max(maxXY.Y, data[i].CircFrameCentY + (data[i].CircFrameDia / 2.0));
                        break;
                    // Corners 0 and 2 are treated as opposite corners; corners 1 and 3 are not
                    // read.
                    case Data.Shape.Rect:
                        minXY.X = Math.Min(minXY.X, data[i].RecCorners[0].X);
                        maxXY.X = Math.Max(maxXY.X, data[i].RecCorners[0].X);
                        minXY.Y = Math.Min(minXY.Y, data[i].RecCorners[0].Y);
                        maxXY.Y = Math.Max(maxXY.Y, data[i].RecCorners[0].Y);

                        minXY.X = Math.Min(minXY.X, data[i].RecCorners[2].X);
                        maxXY.X = Math.Max(maxXY.X, data[i].RecCorners[2].X);
                        minXY.Y = Math.Min(minXY.Y, data[i].RecCorners[2].Y);
                        maxXY.Y = Math.Max(maxXY.Y, data[i].RecCorners[2].Y);
                        break;
                    case Data.Shape.Bezier:
                        // A Bezier curve can bulge past its end points, so its turning points are
                        // added. For the quadratic with start P0, control P1 =
                        // EventBezierPoints[0] and end P2 = EventBezierPoints[1], the derivative
                        // is zero at t = (P0 − P1) / (P0 − 2P1 + P2) on each axis. For example, X
                        // values 0, 10, 4 give t = −10 / −16 = 0.625.
                        if (data[i].Degree == 2) {  // Quadratic Bezier curve
                            double tx = -(data[i].EventBezierPoints[0].X - data[i].ShadowStartX) / (data[i].EventBezierPoints[1].X - 2 * data[i].EventBezierPoints[0].X + data[i].ShadowStartX);
                            double ty = -(data[i].EventBezierPoints[0].Y - data[i].ShadowStartY) / (data[i].EventBezierPoints[1].Y - 2 * data[i].EventBezierPoints[0].Y + data[i].ShadowStartY);

                            // Only parameters in [0, 1] lie on the curve. A zero denominator gives
                            // infinity or NaN, both of which fail this test, so no point is added.
                            if (0 <= tx && tx <= 1) {
                                Point extremeX = HelperFunctions.GetPointOfQuadraticBezierCurve(data[i].EventBezierPoints, new Point(data[i].ShadowStartX, data[i].ShadowStartY), tx);

                                minXY.X = Math.Min(minXY.X, extremeX.X);
                                maxXY.X = Math.Max(maxXY.X, extremeX.X);
                                minXY.Y = Math.Min(minXY.Y, extremeX.Y);
                                maxXY.Y = Math.Max(maxXY.Y, extremeX.Y);
                            }

                            if (0 <= ty && ty <= 1) {
                                Point extremeY = HelperFunctions.GetPointOfQuadraticBezierCurve(data[i].EventBezierPoints, new Point(data[i].ShadowStartX, data[i].ShadowStartY), ty);

                                minXY.X = Math.Min(minXY.X, extremeY.X);
                                maxXY.X = Math.Max(maxXY.X, extremeY.X);
                                minXY.Y = Math.Min(minXY.Y, extremeY.Y);
                                maxXY.Y = Math.Max(maxXY.Y, extremeY.Y);
                            }
                        } else {                    // Cubic Bezier curve
                                                    // Not a complete explanation, but this looks like a discriminant that was taken to the derivative of the curve's parameters.
                            double ax = 3 * (-data[i].ShadowStartX + (3 * data[i].EventBezierPoints[0].X) - (3 * data[i].EventBezierPoints[1].X) + data[i].EventBezierPoints[2].X);
                            double bx = 6 * (data[i].ShadowStartX - (2 * data[i].EventBezierPoints[0].X) + data[i].EventBezierPoints[1].X);
                            double cx = 3 * (data[i].EventBezierPoints[0].X - data[i].ShadowStartX);
                            double ay = 3 * (-data[i].ShadowStartY + (3 * data[i].EventBezierPoints[0].Y) - (3 * data[i].EventBezierPoints[1].Y) + data[i].EventBezierPoints[2].Y);
                            double by = 6 * (data[i].ShadowStartY - (2 * data[i].EventBezierPoints[0].Y) + data[i].EventBezierPoints[1].Y);
                            double cy = 3 * (data[i].EventBezierPoints[0].Y - data[i].ShadowStartY);

                            // ax, bx and cx are the coefficients of the cubic's derivative on one
                            // axis: 3(−P0 + 3P1 − 3P2 + P3)t² + 6(P0 − 2P1 + P2)t + 3(P1 − P0). P0
                            // is the shadow start and P1..P3 are the three EventBezierPoints. The
                            // roots of this derivative that fall in [0, 1] are the curve's turning
                            // points.
                            List<double> tListX = Geometry.QuadraticRoots(ax, bx, cx);
                            List<double> tListY = Geometry.QuadraticRoots(ay, by, cy);

                            for (int j = 0; j < tListX.Count; j++) {
                                if (0 <= tListX[j] && tListX[j] <= 1) {
                                    Point extremeX = HelperFunctions.GetPointOfCubicBezierCurve(data[i].EventBezierPoints, new Point(data[i].ShadowStartX, data[i].ShadowStartY), tListX[j]);

                                    minXY.X = Math.Min(minXY.X, extremeX.X);
                                    maxXY.X = Math.Max(maxXY.X, extremeX.X);
                                    minXY.Y = Math.Min(minXY.Y, extremeX.Y);
                                    maxXY.Y = Math.Max(maxXY.Y, extremeX.Y);
                                }
                            }

                            for (int j = 0; j < tListY.Count; j++) {
                                if (0 <= tListY[j] && tListY[j] <= 1) {
                                    Point extremeY = HelperFunctions.GetPointOfCubicBezierCurve(data[i].EventBezierPoints, new Point(data[i].ShadowStartX, data[i].ShadowStartY), tListY[j]);

                                    minXY.X = Math.Min(minXY.X, extremeY.X);
                                    maxXY.X = Math.Max(maxXY.X, extremeY.X);
                                    minXY.Y = Math.Min(minXY.Y, extremeY.Y);
                                    maxXY.Y = Math.Max(maxXY.Y, extremeY.Y);
                                }
                            }
                        }

                        // For both Bezier degrees, the end point is added after the turning
                        // points.
                        minXY.X = Math.Min(minXY.X, data[i].EndX);
                        maxXY.X = Math.Max(maxXY.X, data[i].EndX);
                        minXY.Y = Math.Min(minXY.Y, data[i].EndY);
                        maxXY.Y = Math.Max(maxXY.Y, data[i].EndY);
                        break;
                }
            }

            // Building a Rect from two points takes the component-wise min and max, so width and
            // height are non-negative.
            return new Rect(minXY, maxXY);
        }

        /// <summary>
        ///     Each <see cref="PlasmaInterconStandalone.Data"/> has a shape type.
        ///     We discern what type of data this is and call a corresponding graphing method.
        /// </summary>
        /// <remarks>
        /// The reason that we pass a <see cref="List{Data}"/> into the graphing methods
        /// is because these methods will need adjecent (indexing behind or in front by 1) indecies.
        /// It allows line events to look behind them to graph the rapid line accurately.
        /// </remarks>
        /// <param name="data"> <see cref="List{Data}"/> to graph.</param>
        public void ParseData(List<Data> data) {

            // Events flagged SkipEvent draw nothing, and so do shapes without a case here. Bezier
            // events go through GraphArc, which draws whatever EventBezierPoints holds.
            for (int i = 0; i < data.Count; i++) {
                if (!data[i].SkipEvent) {
                    switch (data[i].Type) {
                        case Data.Shape.Line:
                            GraphLine(data, i);
                            break;
                        case Data.Shape.Rapid:
                            GraphRapid(data[i]);
                            break;
                        case Data.Shape.Arc:
                        case Data.Shape.Bezier:
                            GraphArc(data, i);
                            break;
                        case Data.Shape.Circ:
                            GraphCircle(data, i);
                            break;
                        case Data.Shape.Rect:
                            GraphRectangle(data, i);
                            break;
                    }
                }
            }
        }

        /// <summary>
        ///     Adds a Line to <see cref="MainWindow.GraphGrid"/> from ShadowStartX/Y to ShadowEndX/Y.
        /// </summary>
        public void GraphRapid(Data currData) {
            // A rapid is a single line in the rapid colour from shadow start to shadow end.
            // IsRapid lets HighlightGraphElement restore the rapid colour once the element is no
            // longer highlighted or hovered.
            CustomLine line = new CustomLine() {
                Pen = toolDic.GetTool<Pen>(new Tuple<Brush, double>(mainWindowContext.GraphRapid, strokeThickness)),
                Tag = currData.EventNumber,
                IsRapid = true,
                Start = TransformPoint(new Point(currData.ShadowStartX, currData.ShadowStartY)),
                End = TransformPoint(new Point(currData.ShadowEndX, currData.ShadowEndY)),
            };

            // Every event element gets the same three handlers: selection through the main window,
            // plus the hover pair that maintains hoveredEvent.
            line.MouseDown += MainWindow.mainWindow.SelectFromShape;
            line.MouseEnter += EnterHover;
            line.MouseLeave += LeaveHover;
            line.ClipToBounds = true;
            // Clipping to the plotting rectangle stops the line from drawing outside it.
            line.Clip = toolDic.GetTool<RectangleGeometry>(new Tuple<double, double, double, double>(x1, y1, width, height));
            MainWindow.mainWindow.GraphGrid.Children.Add(line);
        }

        /// <summary>
        ///     Creates a <see cref="StreamGeometry"/> for drawing a PolyBezier curve on the <see cref="MainWindow.GraphGrid"/>.
        /// </summary>
        /// <param name="points"> List of <see cref="Point"/>s containing the PolyBezier points. </param>
        /// <param name="startPoint"> <see cref="Point"/> where this PolyBezier begins. </param>
        /// <param name="eventNumber"> Integer to tag this curve with. It should be this <see cref="Data.EventNumber"/>.</param>
        private void AddPolyBezier(List<Point> points, Point startPoint, int eventNumber) {
            // More than two points are drawn as cubic segments in groups of three. Exactly two
            // points are drawn as one quadratic, with points[0] as the control and points[1] as
            // the end. Fewer than two points make the list indexer throw.
            StreamGeometry streamGeometry = new StreamGeometry();
            using (StreamGeometryContext ctx = streamGeometry.Open()) {
                ctx.BeginFigure(startPoint, false, false);
                if (points.Count > 2) {
                    ctx.PolyBezierTo(points, true, false);
                } else {
                    ctx.QuadraticBezierTo(points[0], points[1], true, false);
                }
            }

            // Disposing the context at the end of the using block commits the figure; freezing
            // afterwards makes the geometry read-only.
            streamGeometry.Freeze();

            AddStreamGeometry(streamGeometry, eventNumber);
        }

        /// <summary>
        ///     Draws <see cref="CustomGeometry"/> contained by a <see cref="StreamGeometry"/>.
        /// </summary>
        /// <param name="streamGeometry"> <see cref="StreamGeometry"/> passed to a <see cref="CustomGeometry"/>.</param>
        /// <param name="eventNumber">Integer to tag this curve with. It should be this <see cref="Data.EventNumber"/>.</param>
        private void AddStreamGeometry(StreamGeometry streamGeometry, int eventNumber) {
            // Shared by curves and crosshairs. They get the GraphTHCOn pen, the event tag, the
            // plotting clip and the same handlers as lines, so highlighting treats them all alike.
            CustomGeometry customGeometry = new CustomGeometry(streamGeometry) {
                Pen = toolDic.GetTool<Pen>(new Tuple<Brush, double>(mainWindowContext.GraphTHCOn, strokeThickness)),
                Tag = eventNumber
            };
            customGeometry.Clip = toolDic.GetTool<RectangleGeometry>(new Tuple<double, double, double, double>(x1, y1, width, height));
            customGeometry.ClipToBounds = true;
            customGeometry.MouseDown += MainWindow.mainWindow.SelectFromShape;
            customGeometry.MouseEnter += EnterHover;
            customGeometry.MouseLeave += LeaveHover;

            MainWindow.mainWindow.GraphGrid.Children.Add(customGeometry);
        }

        /// <summary>
        ///     Creates the <see cref="StreamGeometry"/> of the crosshairs used for a frame marking <see cref="Constants.FrameTypes"/>.
        /// </summary>
        /// <param name="center"> Center <see cref="Point"/> of the crosshair. </param>
        private void AddCrossHair(Point center, int eventNumber) {
            // Marks a point with a circle of radius KerfWidth / 2 and its vertical and horizontal
            // diameters, all in drawing units, so the mark scales with zoom. For example, a kerf
            // of 1.5 gives a radius of 0.75 and a diameter of 1.5 × scaleFactor pixels.
            var streamGeometry = new StreamGeometry();
            StreamGeometryContext ctx = streamGeometry.Open();

            // streamPoint and circleStart are the top of the circle, KerfWidth / 2 above the
            // centre in drawing units. lineVerEnd is the bottom, and the horizontal diameter runs
            // from left to right.
            Point streamPoint = new Point(center.X, center.Y + mainWindowContext.KerfWidth / 2.0);
            Point circleStart = streamPoint;
            Point lineVerEnd = new Point(center.X, center.Y - mainWindowContext.KerfWidth / 2.0);
            Point lineHorEnd = new Point(center.X + mainWindowContext.KerfWidth / 2.0, center.Y);

            Point lineHorStart = new Point(center.X - mainWindowContext.KerfWidth / 2.0, center.Y);

            // A 360 degree arc that starts and ends at the top point. The Bezier points come back
            // in drawing units, and AdjustedBezierPoints maps them to pixels.
            List<Point> bezierPoints = ArcCalc.CalculateBezierPoints(center, streamPoint, streamPoint, mainWindowContext.KerfWidth / 2.0, 360, true);
            List<Point> shiftedPoints = AdjustedBezierPoints(bezierPoints);

            ctx.BeginFigure(TransformPoint(streamPoint), false, false);
            ctx.PolyBezierTo(shiftedPoints, true, false);

            // Each diameter is its own figure, so no stroke joins the circle to the lines. The
            // vertical diameter starts at the same top point as the circle.
            ctx.BeginFigure(TransformPoint(circleStart), false, false);
            ctx.LineTo(TransformPoint(lineVerEnd), true, false);
            ctx.BeginFigure(TransformPoint(lineHorStart), false, false);
            ctx.LineTo(TransformPoint(lineHorEnd), true, false);
            // Close ends the context and commits the figures before Freeze.
            ctx.Close();

            streamGeometry.Freeze();

            AddStreamGeometry(streamGeometry, eventNumber);
        }

        /// <summary>
        /// Draws a crosshair with arms of a fixed 20 pixels at a point given in drawing units,
        /// replacing any earlier one. It remembers the point so UpdateGraph can redraw it.
        /// </summary>
        public void AddOriginCrossHair(Point originCenter) {
            var streamGeometry = new StreamGeometry();
            StreamGeometryContext ctx = streamGeometry.Open();
            crossHairCenter = originCenter;

            // The arm ends are found in pixels, converted back to drawing units with RevertPoint
            // and mapped forward again by TransformPoint. With the angles at 0 this round trip
            // returns the same pixels, so the arms stay 20 pixels long at any zoom.
            Point a = TransformPoint(crossHairCenter);
            Point aVert = RevertPoint(new Point(a.X, a.Y + 20));
            Point aVert2 = RevertPoint(new Point(a.X, a.Y - 20));
            Point aHor = RevertPoint(new Point(a.X - 20, a.Y));
            Point aHor2 = RevertPoint(new Point(a.X + 20, a.Y));

            ctx.BeginFigure(TransformPoint(aVert), false, false);
            ctx.LineTo(TransformPoint(aVert2), true, false);
            ctx.BeginFigure(TransformPoint(aHor), false, false);
            ctx.LineTo(TransformPoint(aHor2), true, false);
            ctx.Close();

            streamGeometry.Freeze();

            // The string tag marks the element for UpdateGraph and the removal loop, and
            // HighlightGraphElement skips it because the tag does not parse as an integer. It gets
            // no mouse handlers and no clip.
            CustomGeometry customGeometry = new CustomGeometry(streamGeometry) {
                Pen = toolDic.GetTool<Pen>(new Tuple<Brush, double>(mainWindowContext.GraphCrossHair, strokeThickness)),
                Tag = "originCrossHair"
            };
            // Any earlier origin crosshair is removed, so only one is ever added. After a removal
            // the next child has moved into index i, so i is stepped back to look at it.
            for (int i = 0; i < MainWindow.mainWindow.GraphGrid.Children.Count; i++) {
                if ((MainWindow.mainWindow.GraphGrid.Children[i] as CustomUIElement).Tag.ToString() == "originCrossHair") {
                    MainWindow.mainWindow.GraphGrid.Children.RemoveAt(i);
                    i--;
                }
            }
            MainWindow.mainWindow.GraphGrid.Children.Add(customGeometry);
        }

        /// <summary>
        /// Returns a new list of the points mapped to pixels, leaving the input list unchanged.
        /// </summary>
        private List<Point> AdjustedBezierPoints(List<Point> bezierPoints) {
            var shiftedPoints = new List<Point>();

            for (int i = 0; i < bezierPoints.Count; i++) {
                shiftedPoints.Add(TransformPoint(bezierPoints[i]));
            }

            return shiftedPoints;
        }
        /// <summary>
        /// Maps a drawing point to grid pixels. It subtracts the centre, rotates about Z and tilts
        /// about X, adds the pan, scales, shifts X by graphCenter.X, and flips Y so that larger
        /// drawing Y is higher on screen. Example with the angles at 0, centre (50, 25), no pan,
        /// scale 2 and a grid 1000 high: (60, 35) gives X = 10 × 2 + 432.5 = 452.5 and Y = 1000 −
        /// 20 − 457 = 523.
        /// </summary>
        private Point TransformPoint(Point oldPoint) {
            Geometry.Point3D point3D = new Geometry.Point3D {
                X = oldPoint.X,
                Y = oldPoint.Y,
                Z = 0
            };

            Point newPoint = new Point {
                X = (point3D.X - center.X) * cosZ - (point3D.Y - center.Y) * sinZ + panHorizontal,
                Y = (point3D.X - center.X) * sinZCosX + (point3D.Y - center.Y) * cosZCosX - (point3D.Z - center.Z) * sinX - panVertical
            };

            newPoint.X *= scaleFactor;
            newPoint.Y *= scaleFactor;
            newPoint.X += graphCenter.X;
            // Y is measured from the bottom of the grid, using the grid's current Height on each
            // call.
            newPoint.Y = MainWindow.mainWindow.GraphGrid.Height - newPoint.Y - graphCenter.Y;

            return newPoint;
        }


        /// <summary>
        /// Maps grid pixels back to drawing units, for example a mouse position. With both angles
        /// at 0 it gives X = (x − graphCenter.X) / scale − pan + centre.X and Y = (Height −
        /// graphCenter.Y − y) / scale + pan + centre.Y. So the pixel point (452.5, 523) from the
        /// TransformPoint example returns (60, 35).
        /// </summary>
        public Point RevertPoint(Point mousePoint) {
            return new Point {
                X = ((mousePoint.X - graphCenter.X - center.Y * sinZ * scaleFactor - panHorizontal * scaleFactor) / (cosZ * scaleFactor)) + center.X,
                Y = ((-graphCenter.Y - mousePoint.Y + scaleFactor * (panVertical + center.X * sinZCosX - center.Z * sinX + center.Y * cosZCosX)) / (cosZCosX * scaleFactor)) + (MainWindow.mainWindow.GraphGrid.Height * (1 / (cosZCosX * scaleFactor)))
            }; ;
        }

        /// <summary>
        ///     Graphs a line with all of it's leadins and leadouts from a <see cref="PlasmaInterconStandalone.Data"/> object and adds
        ///     them to <see cref="MainWindow.GraphGrid"/>.
        /// </summary>
        /// <param name="data"> <see cref="List{Data}"/> being graphed.</param>
        /// <param name="i"> Current element of <paramref name="data"/> being evaluated. This evaluated element must be from a line. </param>
        public void GraphLine(List<Data> data, int i) {
            // The previous position event decides whether a connecting rapid is drawn. If that
            // event was a rapid, GraphRapid has already drawn the move.
            Data lastPos = HelperFunctions.GetLastPositionEvent(data, i);

            // Both leads are handled only when a lead-in type is set, and that type also chooses
            // the lead-out's shape. The connecting rapid additionally needs a lead-in of non-zero
            // length.
            if (data[i].LeadInType != Constants.LeadType.None) {
                if (lastPos.Type != Data.Shape.Rapid && data[i].LeadInLengthOrRadius > 0) {
                    DrawRapidBetweenThisAndPreviousEvent(data, i);
                }

                switch (data[i].LeadInType) {
                    case Constants.LeadType.Arc:
                        // Arc lead-in: a Bezier curve beginning at LeadInStart, mapped to pixels.
                        if (data[i].LeadInLengthOrRadius > 0) {
                            List<Point> lPoints = AdjustedBezierPoints(data[i].LeadInArcBezierPoints);

                            AddPolyBezier(lPoints, TransformPoint(data[i].LeadInStart), data[i].EventNumber);
                        }

                        if (data[i].LeadOutLengthOrRadius > 0) {
                            List<Point> lPoints = AdjustedBezierPoints(data[i].LeadOutArcBezierPoints);

                            // When a connecting radius exists, the lead-out begins where it ends,
                            // because that radius is drawn from the line's shadow end below.
                            // Otherwise the lead-out begins at the shadow end.
                            if (data[i].ConnRad > 0) {
                                AddPolyBezier(lPoints, TransformPoint(data[i].ConnRadEnd), data[i].EventNumber);
                            } else {
                                AddPolyBezier(lPoints, TransformPoint(new Point(data[i].ShadowEndX, data[i].ShadowEndY)), data[i].EventNumber);
                            }
                        }
                        break;
                    case Constants.LeadType.Tangential:
                    case Constants.LeadType.Perpendicular:
                        if (data[i].LeadInLengthOrRadius > 0) {
                            // Straight leads: the lead-in runs from LeadInStart to the line's
                            // shadow start, and the lead-out from the line's end to LeadOutEnd.
                            Point lStart = TransformPoint(data[i].LeadInStart);
                            Point lEnd = TransformPoint(new Point(data[i].ShadowStartX, data[i].ShadowStartY));

                            DrawLine(lStart, lEnd, data[i].EventNumber);
                        }

                        if (data[i].LeadOutLengthOrRadius > 0) {
                            Point lStart;
                            if (data[i].ConnRad > 0) {
                                lStart = TransformPoint(data[i].ConnRadEnd);
                            } else {
                                lStart = TransformPoint(new Point(data[i].ShadowEndX, data[i].ShadowEndY));
                            }
                            Point lEnd = TransformPoint(data[i].LeadOutEnd);

                            DrawLine(lStart, lEnd, data[i].EventNumber);
                        }
                        break;
                }
            }

            // The cut itself always runs from the shadow start to the shadow end, whatever the
            // leads are.
            Point xy0 = TransformPoint(new Point(data[i].ShadowStartX, data[i].ShadowStartY));
            Point xy1 = TransformPoint(new Point(data[i].ShadowEndX, data[i].ShadowEndY));

            DrawLine(xy0, xy1, data[i].EventNumber);

            // The connecting radius curve continues from the line's shadow end.
            if (data[i].ConnRadBezierPoints.Count > 0) {
                List<Point> cPoints = AdjustedBezierPoints(data[i].ConnRadBezierPoints);
                AddPolyBezier(cPoints, TransformPoint(new Point(data[i].ShadowEndX, data[i].ShadowEndY)), data[i].EventNumber);
            }
        }

        /// <summary>
        ///     Renders a <see cref="CustomLine"/> into <see cref="MainWindow.GraphGrid"/>.
        /// </summary>
        /// <param name="start"> Point where the line will start. </param>
        /// <param name="end"> Point where the line will end. </param>
        /// <param name="eventNumber"> Integer to tag this UI element with. This <paramref name="eventNumber"/> should be an <see cref="Data.EventNumber"/>.</param>
        private void DrawLine(Point start, Point end, int eventNumber) {
            // All cut elements share the GraphTHCOn pen and the plotting-rectangle clip. The tag
            // is the event number used for selection and highlighting.
            CustomLine currElement = new CustomLine() {
                Pen = toolDic.GetTool<Pen>(new Tuple<Brush, double>(mainWindowContext.GraphTHCOn, strokeThickness)),
                ClipToBounds = true,
                Clip = toolDic.GetTool<RectangleGeometry>(new Tuple<double, double, double, double>(x1, y1, width, height)),
                Tag = eventNumber
            };
            currElement.MouseDown += MainWindow.mainWindow.SelectFromShape;
            currElement.MouseEnter += EnterHover;
            currElement.MouseLeave += LeaveHover;

            currElement.Start = start;
            currElement.End = end;

            MainWindow.mainWindow.GraphGrid.Children.Add(currElement);
        }

        /// <summary>
        ///     Graphs an Arc with all of it's leadins and leadouts from a <see cref="PlasmaInterconStandalone.Data"/> object and adds
        ///     them to <see cref="MainWindow.GraphGrid"/>.
        /// </summary>
        /// <param name="data"> <see cref="List{Data}"/> being graphed.</param>
        /// <param name="i"> Current element of <paramref name="data"/> being evaluated. This evaluated element must be from an arc. </param>
        public void GraphArc(List<Data> data, int i) {
            Data lastPos = HelperFunctions.GetLastPositionEvent(data, i);

            var streamGeometry = new StreamGeometry();
            StreamGeometryContext ctx = streamGeometry.Open();

            // Unlike GraphLine, all of these conditions form one test, and Bezier events never get
            // a connecting rapid.
            if (data[i].LeadInType != Constants.LeadType.None && lastPos.Type != Data.Shape.Rapid && data[i].LeadInLengthOrRadius > 0 && data[i].Type != Data.Shape.Bezier) {
                DrawRapidBetweenThisAndPreviousEvent(data, i);
            }

            // Lead-ins and lead-outs go into the same geometry as the arc, so they share its tag,
            // pen and highlight.
            AddLeadInOutToStreamGeometryContext(ref ctx, data[i]);

            List<Point> bezierPoints = AdjustedBezierPoints(data[i].EventBezierPoints);

            // The arc figure is begun after the lead figures, so the connecting radius below
            // continues from the arc's end point.
            ctx.BeginFigure(TransformPoint(new Point(data[i].ShadowStartX, data[i].ShadowStartY)), false, false);
            // Point counts divisible by 3 are drawn as cubic segments; any other count is drawn as
            // quadratic pairs. For example, 6 points give two cubics and 4 points give two
            // quadratics.
            if (bezierPoints.Count % 3 == 0) {
                ctx.PolyBezierTo(bezierPoints, true, false);
            } else {
                ctx.PolyQuadraticBezierTo(bezierPoints, true, false);
            }

            if (data[i].ConnRadBezierPoints.Count > 0) {
                List<Point> cPoints = AdjustedBezierPoints(data[i].ConnRadBezierPoints);
                ctx.PolyBezierTo(cPoints, true, false);
            }

            // Close commits all figures to the geometry before it is frozen and added.
            ctx.Close();

            streamGeometry.Freeze();

            AddStreamGeometry(streamGeometry, data[i].EventNumber);
        }

        /// <summary>
        ///     Causes <see cref="StreamGeometryContext"/> to start new figures and draw the lead-in and lead-out geometry of a <see cref="Data"/>,
        ///     from <see cref="Data.LeadInStart"/> to <see cref="Data.LeadOutEnd"/>.
        /// </summary>
        /// <param name="ctx"> The <see cref="StreamGeometryContext"/> that will receive the figures. </param>
        /// <param name="currData"> <see cref="Data"/> containing geometry data (i.e. the actual coordinates of the leadins, leadouts, and
        /// the actual geometry being referenced. </param>
        private void AddLeadInOutToStreamGeometryContext(ref StreamGeometryContext ctx, Data currData) {
            // Each lead gets its own figure, so nothing is stroked between a lead and the main
            // path. The caller must begin the main figure separately.
            if (currData.LeadInType != Constants.LeadType.None) {
                switch (currData.LeadInType) {
                    case Constants.LeadType.Arc:
                        if (currData.LeadInLengthOrRadius > 0) {
                            var lPoints = AdjustedBezierPoints(currData.LeadInArcBezierPoints);

                            ctx.BeginFigure(TransformPoint(currData.LeadInStart), false, false);
                            ctx.PolyBezierTo(lPoints, true, false);
                        }

                        if (currData.LeadOutLengthOrRadius > 0) {
                            // Same start rule as GraphLine: after a connecting radius, the
                            // lead-out starts at ConnRadEnd.
                            if (currData.ConnRad > 0) {
                                ctx.BeginFigure(TransformPoint(currData.ConnRadEnd), false, false);
                            } else {
                                ctx.BeginFigure(TransformPoint(new Point(currData.ShadowEndX, currData.ShadowEndY)), false, false);
                            }

                            var lPoints = AdjustedBezierPoints(currData.LeadOutArcBezierPoints);

                            ctx.PolyBezierTo(lPoints, true, false);
                        }
                        break;
                    case Constants.LeadType.Tangential:
                    case Constants.LeadType.Perpendicular:
                        if (currData.LeadInLengthOrRadius > 0) {
                            ctx.BeginFigure(TransformPoint(currData.LeadInStart), false, false);
                            ctx.LineTo(TransformPoint(new Point(currData.ShadowStartX, currData.ShadowStartY)), true, false);
                        }

                        if (currData.LeadOutLengthOrRadius > 0) {
                            if (currData.ConnRad > 0) {
                                ctx.BeginFigure(TransformPoint(currData.ConnRadEnd), false, false);
                            } else {
                                ctx.BeginFigure(TransformPoint(new Point(currData.ShadowEndX, currData.ShadowEndY)), false, false);
                            }

                            ctx.LineTo(TransformPoint(currData.LeadOutEnd), true, false);
                        }
                        break;
                }
            }
        }

        /// <summary>
        ///     Creates a little graph element for the rapid line in between the end of the last position event and the start of the current position event.
        /// </summary>
        /// <param name="data"> <see cref="List{Data}"/> being graphed.</param>
        /// <param name="i"> Current element of <paramref name="data"/> being evaluated. This evaluated element must be from a position event. </param>
        private void DrawRapidBetweenThisAndPreviousEvent(List<Data> data, int i) {
            // The rapid's ends follow any leads. It starts at the previous event's LeadOutEnd when
            // that event has a lead-in type and a lead-out length, and otherwise at its shadow
            // end. It ends at this event's LeadInStart when this event has a lead-in, and
            // otherwise at its shadow start.
            Data lastPos = HelperFunctions.GetLastPositionEvent(data, i);

            CustomLine line = new CustomLine() {
                IsRapid = true
            };

            if (lastPos.LeadInType != Constants.LeadType.None && lastPos.LeadOutLengthOrRadius > 0) {
                line.Start = TransformPoint(lastPos.LeadOutEnd);
            } else {
                line.Start = TransformPoint(new Point(lastPos.ShadowEndX, lastPos.ShadowEndY));
            }

            if (data[i].LeadInType != Constants.LeadType.None && data[i].LeadInLengthOrRadius > 0) {
                line.End = TransformPoint(data[i].LeadInStart);
            } else {
                line.End = TransformPoint(new Point(data[i].ShadowStartX, data[i].ShadowStartY));
            }

            // The rapid is tagged with the current event, so hovering or selecting it acts on the
            // event it leads into.
            line.Tag = data[i].EventNumber;
            line.Pen = toolDic.GetTool<Pen>(new Tuple<Brush, double>(mainWindowContext.GraphRapid, strokeThickness));
            line.MouseDown += MainWindow.mainWindow.SelectFromShape;
            line.MouseEnter += EnterHover;
            line.MouseLeave += LeaveHover;
            line.Clip = toolDic.GetTool<RectangleGeometry>(new Tuple<double, double, double, double>(x1, y1, width, height));
            MainWindow.mainWindow.GraphGrid.Children.Add(line);
        }

        /// <summary>
        /// Graphs an Circle with all of it's leadins and leadouts from a <see cref="PlasmaInterconStandalone.Data"/> object and adds
        /// them to <see cref="MainWindow.GraphGrid"/>.
        /// </summary>
        /// <param name="data"> <see cref="List{Data}"/> being graphed.</param>
        /// <param name="i"> Current element of <paramref name="data"/> being evaluated. This evaluated element must be from a circle. </param>
        public void GraphCircle(List<Data> data, int i) {
            // Circles draw the connecting rapid whenever the previous position event is not a
            // rapid, without the lead-in condition that GraphLine uses.
            if (HelperFunctions.GetLastPositionEvent(data, i).Type != Data.Shape.Rapid) {
                DrawRapidBetweenThisAndPreviousEvent(data, i);
            }

            // Marking frames draw only a crosshair at the centre, sized by kerf width, with no
            // leads and no circle.
            if (data[i].FrameType == Constants.FrameTypes.Marking) {
                AddCrossHair(new Point(data[i].CircFrameCentX, data[i].CircFrameCentY), data[i].EventNumber);
                return;
            }

            var streamGeometry = new StreamGeometry();
            StreamGeometryContext ctx = streamGeometry.Open();

            AddLeadInOutToStreamGeometryContext(ref ctx, data[i]);

            List<Point> bezierPoints = AdjustedBezierPoints(data[i].EventBezierPoints);

            ctx.BeginFigure(TransformPoint(new Point(data[i].ShadowStartX, data[i].ShadowStartY)), false, false);
            // Circles always use PolyBezierTo, so EventBezierPoints is read as cubic segments of
            // three points each.
            ctx.PolyBezierTo(bezierPoints, true, false);

            ctx.Close();

            streamGeometry.Freeze();

            AddStreamGeometry(streamGeometry, data[i].EventNumber);
        }

        /// <summary>
        /// Graphs an Rectangle with all of it's leadins and leadouts from a <see cref="PlasmaInterconStandalone.Data"/> object and adds
        /// them to <see cref="MainWindow.GraphGrid"/>.
        /// </summary>
        /// <param name="data"> <see cref="List{Data}"/> being graphed.</param>
        /// <param name="i"> Current element of <paramref name="data"/> being evaluated. This evaluated element must be from a rectangle. </param>
        public void GraphRectangle(List<Data> data, int i) {
            if (HelperFunctions.GetLastPositionEvent(data, i).Type != Data.Shape.Rapid) {
                DrawRapidBetweenThisAndPreviousEvent(data, i);
            }

            // Marking frames show the outline as three rapid-styled edges, 0–1, 1–2 and 2–3, with
            // a crosshair at each corner. IsRapid makes highlighting restore the rapid colour on
            // these edges.
            if (data[i].FrameType == Constants.FrameTypes.Marking) {
                CustomLine[] lines = new CustomLine[] {
                    new CustomLine(TransformPoint(data[i].RecCorners[0]), TransformPoint(data[i].RecCorners[1])),
                    new CustomLine(TransformPoint(data[i].RecCorners[1]), TransformPoint(data[i].RecCorners[2])),
                    new CustomLine(TransformPoint(data[i].RecCorners[2]), TransformPoint(data[i].RecCorners[3])),
                };

                for (int j = 0; j < lines.Count(); j++) {
                    lines[j].Tag = data[i].EventNumber;
                    // This Pen is built directly instead of through toolDic. HighlightGraphElement
                    // later replaces it with the pen for the rapid colour.
                    lines[j].Pen = new Pen(mainWindowContext.GraphRapid, strokeThickness);
                    lines[j].MouseDown += MainWindow.mainWindow.SelectFromShape;
                    lines[j].MouseEnter += EnterHover;
                    lines[j].MouseLeave += LeaveHover;
                    lines[j].Clip = toolDic.GetTool<RectangleGeometry>(new Tuple<double, double, double, double>(x1, y1, width, height));
                    lines[j].IsRapid = true;
                }

                // Crosshairs and edges are added alternately, so each edge lies above the
                // crosshair at its starting corner in drawing order.
                AddCrossHair(data[i].RecCorners[0], data[i].EventNumber);
                MainWindow.mainWindow.GraphGrid.Children.Add(lines[0]);
                AddCrossHair(data[i].RecCorners[1], data[i].EventNumber);
                MainWindow.mainWindow.GraphGrid.Children.Add(lines[1]);
                AddCrossHair(data[i].RecCorners[2], data[i].EventNumber);
                MainWindow.mainWindow.GraphGrid.Children.Add(lines[2]);
                AddCrossHair(data[i].RecCorners[3], data[i].EventNumber);
            } else {
                // Non-marking rectangles form one geometry: the lead figures, then the rectangle
                // path from shadow start to shadow end.
                var streamGeometry = new StreamGeometry();
                StreamGeometryContext ctx = streamGeometry.Open();

                AddLeadInOutToStreamGeometryContext(ref ctx, data[i]);

                ctx.BeginFigure(TransformPoint(new Point(data[i].ShadowStartX, data[i].ShadowStartY)), false, false);

                // With rounded corners, the path alternates a straight run and a corner curve.
                // CutDir "CW" visits corners 2, 3, 0, 1, and any other value visits 1, 0, 3, 2.
                // Each straight run ends at ShadowRecCornersStart of the corner whose Bezier
                // points follow.
                if (data[i].RectFrameCornRad > 0) {
                    if (data[i].CutDir.Equals("CW")) {
                        ctx.LineTo(TransformPoint(data[i].ShadowRecCornersStart[2]), true, false);
                        ctx.PolyBezierTo(AdjustedBezierPoints(data[i].RecCornersBezierPoints[2]), true, false);

                        ctx.LineTo(TransformPoint(data[i].ShadowRecCornersStart[3]), true, false);
                        ctx.PolyBezierTo(AdjustedBezierPoints(data[i].RecCornersBezierPoints[3]), true, false);

                        ctx.LineTo(TransformPoint(data[i].ShadowRecCornersStart[0]), true, false);
                        ctx.PolyBezierTo(AdjustedBezierPoints(data[i].RecCornersBezierPoints[0]), true, false);

                        ctx.LineTo(TransformPoint(data[i].ShadowRecCornersStart[1]), true, false);
                        ctx.PolyBezierTo(AdjustedBezierPoints(data[i].RecCornersBezierPoints[1]), true, false);

                        ctx.LineTo(TransformPoint(new Point(data[i].ShadowEndX, data[i].ShadowEndY)), true, false);
                    } else {
                        ctx.LineTo(TransformPoint(data[i].ShadowRecCornersStart[1]), true, false);
                        ctx.PolyBezierTo(AdjustedBezierPoints(data[i].RecCornersBezierPoints[1]), true, false);

                        ctx.LineTo(TransformPoint(data[i].ShadowRecCornersStart[0]), true, false);
                        ctx.PolyBezierTo(AdjustedBezierPoints(data[i].RecCornersBezierPoints[0]), true, false);

                        ctx.LineTo(TransformPoint(data[i].ShadowRecCornersStart[3]), true, false);
                        ctx.PolyBezierTo(AdjustedBezierPoints(data[i].RecCornersBezierPoints[3]), true, false);

                        ctx.LineTo(TransformPoint(data[i].ShadowRecCornersStart[2]), true, false);
                        ctx.PolyBezierTo(AdjustedBezierPoints(data[i].RecCornersBezierPoints[2]), true, false);
                        ctx.LineTo(TransformPoint(new Point(data[i].ShadowEndX, data[i].ShadowEndY)), true, false);
                    }
                } else {
                    // Sharp corners: straight lines through corners 1, 0, 3 and 2 and on to the
                    // shadow end, whatever CutDir is.
                    ctx.LineTo(TransformPoint(data[i].RecCorners[1]), true, false);
                    ctx.LineTo(TransformPoint(data[i].RecCorners[0]), true, false);
                    ctx.LineTo(TransformPoint(data[i].RecCorners[3]), true, false);
                    ctx.LineTo(TransformPoint(data[i].RecCorners[2]), true, false);
                    ctx.LineTo(TransformPoint(new Point(data[i].ShadowEndX, data[i].ShadowEndY)), true, false);
                }

                ctx.Close();

                streamGeometry.Freeze();

                AddStreamGeometry(streamGeometry, data[i].EventNumber);
            }
        }

        /// <summary>
        /// Highlights the geometry in the view that belongs to one event.
        /// </summary>
        /// <param name="eventNumber"> <see cref="Int32"/> representing the corresponding <see cref="PlasmaInterconStandalone.Data.EventNumber"/>. </param>
        public void HighlightGraphElement(int eventNumber) {
            // Wraps a single event number in a list. This replaces the stored highlight instead of
            // adding to it.
            var eventNumbers = new List<int>() { eventNumber };
            HighlightGraphElement(eventNumbers);
        }
        /// <summary>
        /// Reapplies the last highlight, for example after UpdateGraph has rebuilt the grid with
        /// default pens.
        /// </summary>
        public void PersistHighlight() {
            HighlightGraphElement(highlightedEventNumbers);
        }

        /// <summary>
        /// Highlights the geometry in the view that corresponds to these <see cref="Data"/> event numbers.
        /// </summary>
        /// <param name="eventNumbers"> List of <see cref="Int32"/> representing the corresponding <see cref="PlasmaInterconStandalone.Data.EventNumber"/>. </param>
        public void HighlightGraphElement(List<int> eventNumbers) {
            // The list reference itself is stored, so any later changes the caller makes to that
            // list show up in PersistHighlight.
            highlightedEventNumbers = eventNumbers;

            // Walks every child of GraphGrid, treating each one as a CustomUIElement.
            for (int i = 0; i < MainWindow.mainWindow.GraphGrid.Children.Count; i++) {
                // Only elements whose tag parses as an integer are restyled; the origin
                // crosshair's string tag is skipped.
                if (int.TryParse((MainWindow.mainWindow.GraphGrid.Children[i] as CustomUIElement).Tag.ToString(), out int tmp)) {
                    // Pen priority runs as follows. The hovered event comes first, then
                    // highlighted events, then rapids keep the rapid colour, and everything else
                    // gets the cut colour. An element that is both hovered and highlighted shows
                    // the hover colour.
                    if (hoveredEvent == (int)(MainWindow.mainWindow.GraphGrid.Children[i] as CustomUIElement).Tag) {
                        (MainWindow.mainWindow.GraphGrid.Children[i] as CustomUIElement).Pen = toolDic.GetTool<Pen>(new Tuple<Brush, double>(mainWindowContext.GraphHover, strokeThickness));
                    } else if (eventNumbers.Contains((int)(MainWindow.mainWindow.GraphGrid.Children[i] as CustomUIElement).Tag)) {
                        (MainWindow.mainWindow.GraphGrid.Children[i] as CustomUIElement).Pen = toolDic.GetTool<Pen>(new Tuple<Brush, double>(mainWindowContext.GraphHighlight, strokeThickness));
                    } else if (MainWindow.mainWindow.GraphGrid.Children[i] is CustomLine && (MainWindow.mainWindow.GraphGrid.Children[i] as CustomLine).IsRapid) {
                        (MainWindow.mainWindow.GraphGrid.Children[i] as CustomLine).Pen = toolDic.GetTool<Pen>(new Tuple<Brush, double>(mainWindowContext.GraphRapid, strokeThickness));
                    } else {
                        (MainWindow.mainWindow.GraphGrid.Children[i] as CustomUIElement).Pen = toolDic.GetTool<Pen>(new Tuple<Brush, double>(mainWindowContext.GraphTHCOn, strokeThickness));
                    }

                    // Each restyled element is invalidated so its new pen is drawn.
                    MainWindow.mainWindow.GraphGrid.Children[i].InvalidateVisual();
                }
            }
        }

        /// <summary>
        /// −1 means nothing is hovered; HighlightGraphElement compares each element's event number
        /// against it.
        /// </summary>
        private int hoveredEvent = -1;
        /// <summary>
        /// Hovering only records the event number from the tag. Pens change only the next time
        /// HighlightGraphElement runs.
        /// </summary>
        private void EnterHover(object sender, EventArgs e) {
            hoveredEvent = Convert.ToInt32((sender as CustomUIElement).Tag);
        }

        private void LeaveHover(object sender, EventArgs e) {
            hoveredEvent = -1;
        }
    }
}
