namespace BelteDex.JamLogic.Model.Constants
{
    /// <summary>
    /// Each portable value is the fixed value plus 0x80, for example Bos 2 and PortableBos 130.
    /// </summary>
    public enum DmsSignType
    {
        Undefined = 0,
        Other = 1,
        Bos = 2,
        Cms = 3,
        VmsChar = 4,
        VmsLine = 5,
        VmsFull = 6,
        /// <summary>
        /// 0x81 is 129, one below PortableBos 130, so the portable range runs 129-134.
        /// </summary>
        PortableOther = 0x81,
        PortableBos = 130,
        PortableCms = 131,
        PortableVmsChar = 132,
        PortableVmsLine = 133,
        PortableVmsFull = 134,
        // Vendor sign types the MULTI engine lays out or adapts messages for.
        ISign = 200,
        LsRs232 = 201,
        Ccb = 202,
        CcbC = 203,
        Tsdlb = 204,
        Tl6b = 205,
        SkyStarPo2 = 206,
        Beltedex4SkyStarPo2 = 207,
        SkyStarPo4 = 208,
        Beltedex4SkyStarPo4 = 209,
        VmsDmsPavicom = 210,
        VmsDmsSevc = 211,
        VmsDmsSevcWithFilter = 212,
        VmsLinSevc = 213,
        VmsLinSevcWithFilter = 214,
        // Card-built signs the preview draws with gaps between cards: columns and rows of cards,
        // or rows only.
        FiberOptics = 215,
        ForeweAndRearward = 216,
        RollupSign = 217,
        UpwardOpening = 218,
        // Card and corner signs, sized with one pixel of gap between adjacent cards.
        CardSign = 219,
        CornerSign = 220
    }
}
