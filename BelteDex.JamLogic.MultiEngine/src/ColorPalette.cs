/*
 * Holds named lists of 32-bit color values and decides whether a given color may be used. Each
 * palette copies the items passed in and exposes them only as a read-only view, so the three
 * shared built-in palettes cannot be changed through this class. Validation depends on
 * ColorScheme: ConfigurableRGB accepts any value whose top byte is 0xFF, other schemes accept only
 * listed values, and zero passes either way.
 */
namespace BelteDex.JamLogic.MultiEngine {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Model.Constants;

  public class ColorPalette {
    private readonly List<ColorPaletteItem> _colors;

    /// <summary>
    /// Builds a new list and a new item for each entry, so later changes to the caller's array do
    /// not reach the palette. A null array throws at colors.Length. IsSystemPalette stays false on
    /// this path.
    /// </summary>
    public ColorPalette(string name, DmsColorScheme colorScheme, ColorPaletteItem[] colors) {
      Name      = name;
      ColorScheme = colorScheme;
      _colors   = new List<ColorPaletteItem>(colors.Length);
      foreach (ColorPaletteItem item in colors) {
        _colors.Add(new ColorPaletteItem(item.ColorValue, item.ResourceName));
      }
    }

    /// <summary>
    /// Used only by the built-in palettes below; it runs the public constructor first and then sets
    /// the flag.
    /// </summary>
    private ColorPalette(string name, DmsColorScheme colorScheme, bool isSystemPalette, ColorPaletteItem[] colors)
      : this(name, colorScheme, colors) {
      IsSystemPalette = isSystemPalette;
    }

    public string Name {
      get;
      private set;
    }

    public DmsColorScheme ColorScheme {
      get;
      private set;
    }

    /// <summary>
    /// Returns a fresh wrapper on each call that reads the live list but rejects Add, Remove and
    /// index assignment.
    /// </summary>
    public IList<ColorPaletteItem> Colors => _colors.AsReadOnly();

    public bool IsSystemPalette {
      get;
      private set;
    }

    /// <summary>
    /// Zero is accepted before the scheme is checked. For ConfigurableRGB only the top byte counts,
    /// so 0xFF123456 is valid and 0x80123456 is not, listed or not. Other schemes need an exact
    /// match with a listed value.
    /// </summary>
    public bool IsValidColor(uint color) {
      if (color == 0x00000000) {
        return true;
      }

      if (ColorScheme == DmsColorScheme.ConfigurableRGB) {
        return (0xFF000000 & color) == 0xFF000000;
      }
      return _colors.Any(p => p.ColorValue == color);
    }

    /// <summary>
    /// Judged from the item count alone, not from ColorScheme, so any palette with two or fewer
    /// items counts as monochrome.
    /// </summary>
    public bool IsMonochrome => _colors.Count <= 2;

    public int ColorCount => _colors.Count;

    public bool AllowCustomColors => ColorScheme == DmsColorScheme.ConfigurableRGB;

    public static ColorPalette MutcdColors => MutcdColorPalette;

    public static ColorPalette Beltedex4Colors => Beltedex4ColorPalette;

    public static ColorPalette ClassicColors => ClassicColorPalette;

    /// <summary>
    /// The scheme is ConfigurableRGB, so IsValidColor never searches this list for this palette.
    /// </summary>
    private static readonly ColorPalette MutcdColorPalette = new ColorPalette("MUTCD", DmsColorScheme.ConfigurableRGB, true, new[] {
        new ColorPaletteItem(0xFF000000, "Black"),
        new ColorPaletteItem(0xFF6C276A, "MUTCDColor_Purple"),
        new ColorPaletteItem(0xFF001996, "MUTCDColor_Blue"),
        new ColorPaletteItem(0xFF00AEEF, "MUTCDColor_LightBlue"),
        new ColorPaletteItem(0xFF205030, "MUTCDColor_DarkGreen"),
        new ColorPaletteItem(0xFF006F51, "MUTCDColor_Green"),
        new ColorPaletteItem(0xFFC1D72E, "MUTCDColor_FluoGreen"),
        new ColorPaletteItem(0xFFF4BE00, "MUTCDColor_Yellow"),
        new ColorPaletteItem(0xFFF64700, "MUTCDColor_Orange"),
        new ColorPaletteItem(0xFF3C1E00, "MUTCDColor_Brown"),
        new ColorPaletteItem(0xFFF15E7C, "MUTCDColor_FluoPink"),
        new ColorPaletteItem(0xFFEC008C, "MUTCDColor_Coral"),
        new ColorPaletteItem(0xFF7D0000, "MUTCDColor_Red"),
        new ColorPaletteItem(0xFFFFFFFF, "White")});

    private static readonly ColorPalette Beltedex4ColorPalette = new ColorPalette("Beltedex4", DmsColorScheme.Beltedex4, true, new[] {
        new ColorPaletteItem(0xFF000000, "Black"),
        new ColorPaletteItem(0xFFFF7E00, "Amber"),
        new ColorPaletteItem(0xFF000000 + (255 << 16), "Red"),//0xFFFF0000
        new ColorPaletteItem(0xFF000000 + (255 << 8), "Green"),//0xFF00FF00
        new ColorPaletteItem(0xFFFFFFFF, "White")});

    /// <summary>
    /// The + binds tighter than |. Yellow is therefore (0xFF000000 + 0x00FF0000) | 0x0000FF00 =
    /// 0xFFFFFF00, and because the parts share no bits the result equals a plain bitwise OR.
    /// </summary>
    private static readonly ColorPalette ClassicColorPalette = new ColorPalette("Classic", DmsColorScheme.Monochrome, true, new[] {
        new ColorPaletteItem(0xFF000000, "Black"),
        new ColorPaletteItem(0xFF000000 + (255 << 16), "Red"),//0xFFFF0000
        new ColorPaletteItem(0xFF000000 + (255 << 16) | (255 << 8), "Yellow"),//0xFFFFFF00
        new ColorPaletteItem(0xFF000000 + (255 << 8), "Green"),//0xFF00FF00
        new ColorPaletteItem(0xFF000000 + (255 << 8) | (255), "Cyan"),//0xFF00FFFF
        new ColorPaletteItem(0xFF000000 + 255, "Blue"),//0xFF0000FF
        new ColorPaletteItem(0xFF000000 + (255 << 16) | (255), "Magenta"),//0xFFFF00FF
        new ColorPaletteItem(0xFFFFFFFF, "White"),
        new ColorPaletteItem(0xFFFFA500, "Orange"),
        new ColorPaletteItem(0xFFFF7E00, "Amber")});
  }
}
