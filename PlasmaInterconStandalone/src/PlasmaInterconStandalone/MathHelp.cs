/*
 * Provides small triangle and direction helpers that work in degrees, and fills the help panel's
 * diagram area with an embedded SVG drawing and text labels for the math help topic in view. The
 * numeric methods take no part in the drawing side: CalculateInternalAngle and MHFindAngle turn
 * points into angles, FindEndPoint turns a start, length and angle back into a point, and the two
 * Calculate-third methods finish a triangle from two known parts. MathHelpGraphics is the single
 * entry for the drawing side. It shows the image area, clears the help children, then picks one
 * private loader from the main window's sub-menu or from the last focused control's name. Every
 * loader writes into the same image and grid on MainWindow.mainWindow, so whichever runs last
 * decides what is shown.
 */
using netDxf;
using netDxf.Entities;
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Svg2Xaml;

namespace PlasmaInterconStandalone
{
	/// <summary>
	/// Holds only static methods and no fields, so all drawing state lives on MainWindow.mainWindow
	/// and its Context.
	/// </summary>
	class MathHelp
	{
		/// <summary>
		/// Returns the angle at focal between the rays to end1 and end2, from 0 to 180 degrees. For
		/// example, if the direction to end1 is 30 and the direction to end2 is 120, b is 90; with
		/// the ends swapped, b is -90 and the final Math.Abs still gives 90.
		/// </summary>
		public static double CalculateInternalAngle(Point focal, Point end1, Point end2)
		{
			double a = Geometry.Angle(1, focal, end1);	//angle to end 1
			// The raw difference of the two direction angles can pass 180 either way when the rays
			// straddle the wrap point. For example, directions of 10 and 350 give 340, and 350 and
			// 10 give -340; both are folded to 20 below.
			double b = Geometry.Angle(1, focal, end2) - a;    //angle to end 2 substract end to end angle
			// Folding anything beyond 180 either way keeps the result the smaller of the two angles
			// between the rays, the one a triangle corner uses.
			if (b > 180)									//angle fix
				b = 360 - b;
			else if (b < -180)
				b = 360 + b;
			// Math.Abs drops which ray came first, so the order of end1 and end2 never changes the
			// result.
			return Math.Abs(b);
		}
		/// <summary>
		/// Uses the triangle angle sum of 180 degrees: 40 and 60 give 80. Math.Abs keeps the result
		/// positive even when the two inputs already total more than 180. For example, 100 and 100
		/// give 20 instead of -20, so a caller can't spot that case from the result alone.
		/// </summary>
		public static double CalculateThirdAngle(double angle1, double angle2)
		{
			return Math.Abs(180 - angle1 - angle2);
		}
		/// <summary>
		/// Moves len along a direction given in degrees, measured from the positive X axis toward
		/// positive Y as Math.Cos and Math.Sin define it. From (2,3) with len 4 and angle 0 the
		/// result is (6,3). With angle 90 it is about (2,7); the X part carries a tiny rounding
		/// term because the cosine of the converted angle is not exactly zero. A negative len
		/// points the opposite way.
		/// </summary>
		public static Point FindEndPoint(Point start, double len, double angle)
		{
			return new Point(start.X + (len * Math.Cos(Geometry.Radians(angle))), start.Y + (len * Math.Sin(Geometry.Radians(angle))));
		}
		/// <summary>
		/// Gives the direction from p1 to p2 in degrees, counterclockwise from the positive X axis
		/// in the Math.Atan2 convention, within -180 to 180. From (0,0), the point (0,5) gives 90,
		/// (-1,0) gives 180 and (0,-5) gives -90.
		/// </summary>
		public static double MHFindAngle(Point p1, Point p2)
		{
			// Coincident points, within 1e-9 on both axes, have no direction, so 100000 is
			// returned as an out-of-range marker. Callers must test for it before using the value
			// as an angle, since any real result stays within 180 in magnitude.
			if (Geometry.RoundoffEqual(p1.X, p2.X, 1e-9) && Geometry.RoundoffEqual(p1.Y, p2.Y, 1e-9))
				return 100000; // error

			// Atan2 takes the Y difference first. Swapping the two arguments would mirror every
			// angle about the 45 degree line.
			return Geometry.Degrees(Math.Atan2(p2.Y - p1.Y, p2.X - p1.X));
		}
		/// <summary>
		/// Applies Pythagoras to two sides of a right triangle. When haveHypotenuse is false, len1
		/// and len2 are the legs and the hypotenuse is returned: 3 and 4 give 5.
		/// </summary>
		public static double CalculateThirdLength(double len1, double len2, bool haveHypotenuse)
		{
			if (haveHypotenuse == false) return Math.Sqrt(Math.Pow(len1, 2) + Math.Pow(len2, 2));
			// With the hypotenuse known, it must be passed as len1, and the other leg is returned:
			// 5 and 3 give 4. If len2 is larger, the value under the root is negative and
			// Math.Sqrt yields NaN, which Math.Abs leaves as NaN.
			return Math.Abs(Math.Sqrt(Math.Pow(len1, 2) - Math.Pow(len2, 2)));
		}
		/// <summary>
		/// Each call replaces the image source and appends a fresh set of labels for the chosen
		/// topic. The topic comes from the sub-menu, or from the focused control's name when the
		/// sub-menu is the math help menu itself.
		/// </summary>
		public static void MathHelpGraphics()
		{
			// The image area is made visible before the topic is known, so it stays visible even
			// when no case below matches.
			MainWindow.mainWindow.Context.GraphImageVis = Visibility.Visible;
			// Runs before any loader, because the loaders only append labels to GraphImageGrid and
			// never remove earlier ones themselves.
			Help.RemoveChildrenFromHelp();
			// Fetched once and handed to whichever loader runs; each loader reads its SVG from
			// this assembly's embedded resources.
			Assembly exe = Assembly.GetExecutingAssembly();
			switch (MainWindow.mainWindow.subMenu)
			{
				case MainWindow.Menu.MathHelp:
					// On the math help menu itself, the topic comes from the Name of the control
					// that last had focus. That element must be a FrameworkElement: otherwise the
					// as cast yields null and reading Name throws. A name not listed here loads
					// nothing, and this method leaves GraphImage.Source untouched.
					switch ((App.LastFocusedElement as FrameworkElement).Name)
					{
						case "TriangleRight":
							// Names are matched case-sensitively by the switch, and each one
							// selects the same loader as the sub-menu of the same name further
							// down.
							LoadTriangleRightGraphics(exe);
							break;
						case "TriangleOther":
							LoadTriangleOtherGraphics(exe);
							break;
						case "TangentLineArc":
							LoadTangentLineArcGraphics(exe);
							break;
						case "TangentArcArc":
							LoadTangentArcArcGraphics(exe);
							break;
						case "TangentLineArcArc":
							LoadTangentLineArcArcGraphics(exe);
							break;
						case "TangentArcArcArc":
							LoadTangentArcArcArcGraphics(exe);
							break;
						case "IntersectionLineLine":
							LoadIntersectionLineLineGraphics(exe);
							break;
						case "IntersectionLineArc":
							LoadIntersectionLineArcGraphics(exe);
							break;
						case "IntersectionArcArc":
							LoadIntersectionArcArcGraphics(exe);
							break;
					}
					break;
				// The other sub-menus name their topic directly and map one-to-one to the loaders.
				// A sub-menu value without a case here loads no image and adds no labels.
				case MainWindow.Menu.TriangleRight:
					LoadTriangleRightGraphics(exe);
					break;
				case MainWindow.Menu.TriangleOther:
					LoadTriangleOtherGraphics(exe);
					break;
				case MainWindow.Menu.TangentLineArc:
					LoadTangentLineArcGraphics(exe);
					break;

				case MainWindow.Menu.TangentArcArc:
					LoadTangentArcArcGraphics(exe);
					break;

				case MainWindow.Menu.TangentLineArcArc:
					LoadTangentLineArcArcGraphics(exe);
					break;
				case MainWindow.Menu.TangentArcArcArc:
					LoadTangentArcArcArcGraphics(exe);
					break;
				case MainWindow.Menu.IntersectionLineLine:
					LoadIntersectionLineLineGraphics(exe);
					break;
				case MainWindow.Menu.IntersectionLineArc:
					LoadIntersectionLineArcGraphics(exe);
					break;
				case MainWindow.Menu.IntersectionArcArc:
					LoadIntersectionArcArcGraphics(exe);
					break;
			}
		}
		/// <summary>
		/// Loads the right-triangle drawing and places three corner letters. Each label is aligned
		/// top-left, so its Margin left and top act as an absolute offset inside the grid. These
		/// offsets must follow the drawing's layout, so editing the SVG means moving them by hand.
		/// </summary>
		private static void LoadTriangleRightGraphics(Assembly exe)
		{
			using Stream stream = exe.GetManifestResourceStream("PlasmaInterconStandalone.img.MHRightTriangle.svg");
			// The using declaration disposes the stream only when the method returns, after
			// SvgReader.Load has read it. GetManifestResourceStream returns null when the name,
			// formed from the default namespace, folder and file name, matches no embedded
			// resource. Renaming the SVG or its folder therefore means updating the string above.
			MainWindow.mainWindow.GraphImage.Source = SvgReader.Load(stream);
			// Font size, weight and family are read from the shared Context when the label is
			// created, so every topic's labels use the same style taken at that moment.
			Label label1 = new Label() { Content = "A", Margin = new Thickness(179, 735, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label2 = new Label() { Content = "B", Margin = new Thickness(772, 735, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label3 = new Label() { Content = "C", Margin = new Thickness(179, 40, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			// Add order does not affect where a label appears, since each label carries its own
			// margins; it only sets drawing order among the labels.
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label1);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label2);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label3);
		}
		/// <summary>
		/// Reuses two of the right-triangle offsets, but C now sits where B was in that drawing and
		/// B takes a new spot. The letter positions therefore don't carry over between the two
		/// triangle drawings.
		/// </summary>
		private static void LoadTriangleOtherGraphics(Assembly exe)
		{
			using Stream stream = exe.GetManifestResourceStream("PlasmaInterconStandalone.img.MHOtherTriangle.svg");
			MainWindow.mainWindow.GraphImage.Source = SvgReader.Load(stream);
			Label label1 = new Label() { Content = "A", Margin = new Thickness(179, 735, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label2 = new Label() { Content = "B", Margin = new Thickness(552, 55, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label3 = new Label() { Content = "C", Margin = new Thickness(772, 735, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label1);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label2);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label3);
		}
		/// <summary>
		/// Adds four labels to the line-to-arc tangent drawing. Their text, such as C1, r, T1 and
		/// LP, is shown exactly as written and must match the markings drawn in the SVG.
		/// </summary>
		private static void LoadTangentLineArcGraphics(Assembly exe)
		{
			using Stream stream = exe.GetManifestResourceStream("PlasmaInterconStandalone.img.MHTanLineArc.svg");
			// The new image source is set before the labels are built, so the labels are added
			// over the freshly loaded drawing.
			MainWindow.mainWindow.GraphImage.Source = SvgReader.Load(stream);
			Label label1 = new Label() { Content = "C1", Margin = new Thickness(442, 620, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label2 = new Label() { Content = "r", Margin = new Thickness(467, 520, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label3 = new Label() { Content = "T1", Margin = new Thickness(637, 530, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label4 = new Label() { Content = "LP", Margin = new Thickness(517, 60, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label1);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label2);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label3);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label4);
		}
		/// <summary>
		/// Adds five labels, with r added twice at different offsets. If the drawing changes, both
		/// copies need moving.
		/// </summary>
		private static void LoadTangentArcArcGraphics(Assembly exe)
		{
			using Stream stream = exe.GetManifestResourceStream("PlasmaInterconStandalone.img.MHTanArcArc.svg");
			MainWindow.mainWindow.GraphImage.Source = SvgReader.Load(stream);
			Label label1 = new Label() { Content = "C1", Margin = new Thickness(295, 440, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label2 = new Label() { Content = "C2", Margin = new Thickness(682, 325, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label3 = new Label() { Content = "r", Margin = new Thickness(317, 300, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label4 = new Label() { Content = "r", Margin = new Thickness(707, 240, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label5 = new Label() { Content = "T1", Margin = new Thickness(507, 345, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label1);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label2);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label3);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label4);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label5);
		}
		/// <summary>
		/// Adds six labels, including T1 and T2. Their offsets differ from the arc-to-arc drawing
		/// even where the text is the same, because each SVG has its own layout.
		/// </summary>
		private static void LoadTangentLineArcArcGraphics(Assembly exe)
		{
			using Stream stream = exe.GetManifestResourceStream("PlasmaInterconStandalone.img.MHTanLineArcArc.svg");
			MainWindow.mainWindow.GraphImage.Source = SvgReader.Load(stream);
			Label label1 = new Label() { Content = "C1", Margin = new Thickness(295, 290, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label2 = new Label() { Content = "C2", Margin = new Thickness(697, 685, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label3 = new Label() { Content = "r", Margin = new Thickness(317, 150, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label4 = new Label() { Content = "r", Margin = new Thickness(722, 600, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label5 = new Label() { Content = "T1", Margin = new Thickness(577, 272, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label6 = new Label() { Content = "T2", Margin = new Thickness(507, 650, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label1);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label2);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label3);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label4);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label5);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label6);
		}
		/// <summary>
		/// Also adds six labels, with the same texts as the previous loader. Only the resource name
		/// and offsets differ, so margins tuned for one drawing must not be copied to the other.
		/// </summary>
		private static void LoadTangentArcArcArcGraphics(Assembly exe)
		{
			using Stream stream = exe.GetManifestResourceStream("PlasmaInterconStandalone.img.MHTanArcArcArc.svg");
			MainWindow.mainWindow.GraphImage.Source = SvgReader.Load(stream);
			Label label1 = new Label() { Content = "C1", Margin = new Thickness(212, 475, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label2 = new Label() { Content = "C2", Margin = new Thickness(727, 445, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label3 = new Label() { Content = "r", Margin = new Thickness(234, 380, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label4 = new Label() { Content = "r", Margin = new Thickness(752, 380, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label5 = new Label() { Content = "T1", Margin = new Thickness(327, 300, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label6 = new Label() { Content = "T2", Margin = new Thickness(667, 320, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label1);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label2);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label3);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label4);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label5);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label6);
		}
		/// <summary>
		/// Adds five labels for the two-line intersection drawing; L1P1 through L2P2 and I1 are
		/// shown as written.
		/// </summary>
		private static void LoadIntersectionLineLineGraphics(Assembly exe)
		{
			using Stream stream = exe.GetManifestResourceStream("PlasmaInterconStandalone.img.MHIntLineLine.svg");
			// As in every loader, a missing resource shows up here, when the null stream reaches
			// SvgReader.Load, before any label is added.
			MainWindow.mainWindow.GraphImage.Source = SvgReader.Load(stream);
			Label label1 = new Label() { Content = "L1P1", Margin = new Thickness(77, 125, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label2 = new Label() { Content = "L1P2", Margin = new Thickness(777, 720, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label3 = new Label() { Content = "L2P1", Margin = new Thickness(112, 520, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label4 = new Label() { Content = "L2P2", Margin = new Thickness(702, 215, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label5 = new Label() { Content = "I1", Margin = new Thickness(420, 365, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label1);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label2);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label3);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label4);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label5);
		}
		/// <summary>
		/// Adds six labels, with I1 and I2 among them, following the same create-then-add pattern
		/// as the other loaders.
		/// </summary>
		private static void LoadIntersectionLineArcGraphics(Assembly exe)
		{
			using Stream stream = exe.GetManifestResourceStream("PlasmaInterconStandalone.img.MHIntLineArc.svg");
			MainWindow.mainWindow.GraphImage.Source = SvgReader.Load(stream);
			Label label1 = new Label() { Content = "P1", Margin = new Thickness(52, 485, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label2 = new Label() { Content = "P2", Margin = new Thickness(817, 145, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label3 = new Label() { Content = "C1", Margin = new Thickness(572, 375, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label4 = new Label() { Content = "r", Margin = new Thickness(597, 230, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label5 = new Label() { Content = "I1", Margin = new Thickness(417, 345, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label6 = new Label() { Content = "I2", Margin = new Thickness(702, 245, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label1);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label2);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label3);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label4);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label5);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label6);
		}
		/// <summary>
		/// The last loader adds six labels. It is the only one whose add order puts an r between
		/// the C1 and C2 labels rather than after both, which affects only drawing order among the
		/// labels.
		/// </summary>
		private static void LoadIntersectionArcArcGraphics(Assembly exe)
		{
			using Stream stream = exe.GetManifestResourceStream("PlasmaInterconStandalone.img.MHIntArcArc.svg");
			MainWindow.mainWindow.GraphImage.Source = SvgReader.Load(stream);
			Label label1 = new Label() { Content = "C1", Margin = new Thickness(312, 490, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label2 = new Label() { Content = "r", Margin = new Thickness(337, 340, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label3 = new Label() { Content = "C2", Margin = new Thickness(647, 310, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label4 = new Label() { Content = "r", Margin = new Thickness(672, 200, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label5 = new Label() { Content = "I1", Margin = new Thickness(447, 300, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			Label label6 = new Label() { Content = "I2", Margin = new Thickness(582, 415, 0, 0), FontSize = MainWindow.mainWindow.Context.FontSizeLarge, FontWeight = MainWindow.mainWindow.Context.fontWeight, FontFamily = MainWindow.mainWindow.Context.fontFam, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left };
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label1);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label2);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label3);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label4);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label5);
			MainWindow.mainWindow.GraphImageGrid.Children.Add(label6);
		}
	}
}
