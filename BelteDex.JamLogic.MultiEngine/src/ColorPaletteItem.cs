/*
 * Immutable pair of a 32-bit color value and a resource name, both fixed in the constructor.
 */
namespace BelteDex.JamLogic.MultiEngine {
  public class ColorPaletteItem {
    private readonly uint _colorValue;

    private readonly string _resourceName;

    public ColorPaletteItem(uint colorValue, string resourceName) {
      _colorValue   = colorValue;
      _resourceName = resourceName;
    }

    public uint ColorValue => _colorValue;

    public string ResourceName => _resourceName;
  }
}
