using NTwain.Data;

namespace GartaVan
{
    /// <summary>
    /// The scanner driver's own capability ids. Ids that also appear as numbers or vendor names
    /// elsewhere in the program keep those values; the six ids used nowhere else are in the
    /// custom range 0x8600-0x8605, which the scanner stand-in (stubs/NTwain) answers.
    /// </summary>
    public static class MICapability
    {
        public const CapabilityId CAP_AUTOSNAP = (CapabilityId)0x83FE;
        public const CapabilityId DEVICE_COMBINE_IMAGE = (CapabilityId)0x83FA;
        public const CapabilityId DEVICE_DATA_STREAM_TYPES = (CapabilityId)0x8428;
        public const CapabilityId DEVICE_HAVE_ASSL = (CapabilityId)0x8429;
        public const CapabilityId DEVICE_HAVE_HALL_SENSOR = (CapabilityId)0x845C;
        public const CapabilityId DEVICE_HAVE_AUTO_COVER_SENSOR = (CapabilityId)0x845F;
        public const CapabilityId DEVICE_HAVE_JPEG = (CapabilityId)0x8600;
        public const CapabilityId ICAP_FASTJPEGENABLE = (CapabilityId)0x8601;
        public const CapabilityId DEVICE_HAVE_BOOKSCAN = (CapabilityId)0x8602;
        public const CapabilityId DEVICE_PINCH_BOOKSCAN = (CapabilityId)0x8603;
        public const CapabilityId DEVICE_HAVE_SOFTDUPLEX = (CapabilityId)0x8604;
        public const CapabilityId DEVICE_HAVE_CARDSCAN = (CapabilityId)0x8605;
    }

    /// <summary>Scanner-specific (TWSS) capability ids, cast to CapabilityId where used.</summary>
    public enum TWSS_EX : ushort
    {
        REMOVEBLANKPAGE = 0x83FA,
        AUTOSCAN = 0x83FE,
        AUTOMATEDSENSING = 0x8425,
        GETAUTOMATEDSENSING = 0x8429,
        GETPREFEEDSENSING = 0x845F
    }

    /// <summary>Scanner-specific capability ids of the scanner-separate (hall sensor) switch.</summary>
    public enum TWSSE_EX : ushort
    {
        SCANNERSEPARATE_ENABLE = 0x845C,
        SCANNERSEPARATE_DET = 0x845D
    }
}
