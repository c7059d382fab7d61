/*
 * Keeps state shared by every MainWindow instance as static members: an event counter, a skinning
 * object, mode flags, machine-kind flags, and the Menu enum.
 */
using System.Windows;
using System.Windows.Markup;
using CncSkinning;

namespace PlasmaInterconStandalone
{
  public partial class MainWindow : Window, IComponentConnector
  {
    public static int currEvent = 0;
    /// <summary>
    /// One instance is created when the class is first used.
    /// </summary>
    public static CncSkinning.Skinning m_skin = new CncSkinning.Skinning();
    public static bool isNumberIssue = false;
    public static bool checking = false;
    public static bool insertingFromHeader = false;
    public static bool outdatedFileNeedsHelp = false;

    /// <summary>
    /// The defaults select plasma, and nothing here keeps the four machine flags mutually
    /// exclusive.
    /// </summary>
    public static bool IsPlasma { get; set; } = true;
    public static bool IsMill { get; set; } = false;
    public static bool IsRouter { get; set; } = false;
    public static bool IsLathe { get; set; } = false;

    public enum Menu
    {
      /// <summary>
      /// None is zero, so an unassigned Menu field holds None.
      /// </summary>
      None,
      Insert,
      Line,
      Arc,
      CircFrame,
      RecFrame,
      Main,
      File,
      Setup,
      New,
      Header,
      Rapid,
      Footer,
      Group,
      GroupEnd,
      Repeat,
      Rotate,
      Mirror,
      Nest,
      Unmodifiable,
      LeadInOut,
      MathHelp,
      TriangleRight,
      TriangleOther,
      TangentLineArc,
      TangentArcArc,
      TangentLineArcArc,
      TangentArcArcArc,
      IntersectionLineLine,
      IntersectionLineArc,
      IntersectionArcArc
    }
  }
}
