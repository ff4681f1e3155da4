/*
 * Holds mutable layout measurements and mouse drag and resize flags for a window, with two methods
 * that sum height fields into a menu bottom edge and an overall height.
 */
namespace ClientLayout {
  using System.Windows.Forms;
  using System.Drawing;
  using System.Runtime.CompilerServices;

  using DevExpress.XtraBars;
  using DevExpress.XtraEditors;
  using DevExpress.LookAndFeel;
  using DevExpress.Skins;

  class LayoutState {
    #region Fields
    public bool IsMenuOpen;
    public int NoteImageWidth = 250,
      NoteImageHeight = 250,
      HeaderHeight,
      ContentHeight,
      ContentWidth,
      CarouselDistance = 300,
      Menu1PaneHeight = 346,
      Menu2PaneHeight = 346,
      FormTopPadding = 300;
    /// <summary>
    /// Adds only Menu2PaneHeight to HeaderHeight; Menu1PaneHeight does not enter it. With
    /// HeaderHeight 0 and the defaults, this returns 346.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetMenuBottom() { return HeaderHeight + Menu2PaneHeight; }
    /// <summary>
    /// With HeaderHeight and ContentHeight still 0, the defaults give 0 + 346 + 0 + 300 = 646.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetTotalHeight() { return HeaderHeight + Menu2PaneHeight + ContentHeight + FormTopPadding; }

    public bool IsMouseDown;
    public bool IsDragging;
    public bool IsResizing;
    public System.Drawing.Point StartCursor = new Point();
    public System.Drawing.Point StartLocation;
    public System.Drawing.Point RestoreLocation;
    public System.Drawing.Size StartSize;
    public System.Drawing.Size CurrentSize;
    #endregion
  }
}
