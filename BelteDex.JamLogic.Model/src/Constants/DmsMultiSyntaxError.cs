/*
 * MULTI syntax results: the NTCIP codes 0 to 15, aliases that give the engine's own names to those
 * same numbers, and engine-only results 16 to 18.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum DmsMultiSyntaxError
    {
        Ok = 0,
        Other = 1,
        None = 2,
        UnsupportedTag = 3,
        UnsupportedTagValue = 4,
        TextTooBig = 5,
        FontNotDefined = 6,
        CharacterNotDefined = 7,
        FieldDeviceNotExist = 8,
        FieldDeviceError = 9,
        FlashRegionError = 10,
        TagConflict = 11,
        TooManyPages = 12,
        FontVersionId = 13,
        GraphicVersionId = 14,
        GraphicNotDefined = 15,
        // The MULTI engine's names: aliases of the NTCIP values, then its own results.
        NoError = Ok,
        MultiNoError = Ok,
        SyntaxError = Other,
        ColorOutOfRange = UnsupportedTagValue,
        InvalidFont = FontNotDefined,
        CharNotInFont = CharacterNotDefined,
        NumberOfPagesExceeded = TooManyPages,
        GraphicNotFound = GraphicNotDefined,
        /// <summary>
        /// Numbering resumes at 16, after GraphicNotDefined (15), so the engine-only results never
        /// collide with an NTCIP code.
        /// </summary>
        JustificationChanged = 16,
        NoPageBackgroundBeforeRectangles = 17,
        NoPageBackgroundBeforeChars = 18,
    }
}
