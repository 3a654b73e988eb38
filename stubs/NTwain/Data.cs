// Stand-in for the TWAIN library NTwain (vendor build) and the scanner: the TWAIN data types
// (namespace NTwain.Data) that the program uses, written from its call sites.
using System;
using System.Reflection;

namespace NTwain.Data
{
    /// <summary>
    /// Imitates the TWAIN data types the program uses: return codes, item and pixel types,
    /// capability ids, fixed-point numbers and single-value capability containers, all held as
    /// plain managed values.
    /// </summary>
    public enum ReturnCode : ushort
    {
        Success = 0,
        Failure = 1,
        Cancel = 3
    }

    public enum ItemType : ushort
    {
        Int8 = 0,
        Int16 = 1,
        UInt8 = 3,
        Bool = 6,
        Fix32 = 7
    }

    public enum ContainerType : ushort
    {
        OneValue = 5
    }

    public enum PixelType : ushort
    {
        BlackWhite = 0,
        Gray = 1,
        RGB = 2
    }

    [Flags]
    public enum DataGroups : uint
    {
        Image = 0x2
    }

    public enum CapabilityId : ushort
    {
        CapXferCount = 0x0001,
        CapFeederEnabled = 0x1002,
        CapDuplexEnabled = 0x1013,
        ICapXResolution = 0x1118,
        ICapYResolution = 0x1119,
        ICapBitDepth = 0x112B
    }

    /// <summary>TWAIN fixed-point number: Whole is the low word of the 32-bit item, Frac the high word.</summary>
    public struct TWFix32
    {
        short whole;
        ushort frac;

        public short Whole { get { return whole; } set { whole = value; } }
        public ushort Frac { get { return frac; } set { frac = value; } }

        public static implicit operator TWFix32(float value)
        {
            TWFix32 fix = new TWFix32();
            int scaled = (int)Math.Round(value * 65536.0);
            fix.whole = (short)(scaled >> 16);
            fix.frac = (ushort)(scaled & 0xFFFF);
            return fix;
        }
    }

    /// <summary>A single-value container. ConvertToFix32 reads Item as the type ItemType names.</summary>
    public class TWOneValue
    {
        public uint Item { get; set; }
        public ItemType ItemType { get; set; }

        public TWFix32 ConvertToFix32()
        {
            TWFix32 fix = new TWFix32();
            switch (ItemType)
            {
                case ItemType.Fix32:
                    fix.Whole = (short)(Item & 0xFFFF);
                    fix.Frac = (ushort)(Item >> 16);
                    break;
                case ItemType.Int8:
                    fix.Whole = (sbyte)Item;
                    break;
                default:
                    fix.Whole = (short)Item;
                    break;
            }
            return fix;
        }

        internal int ToInt32()
        {
            return ItemType == ItemType.Int8 || ItemType == ItemType.Fix32 ? ConvertToFix32().Whole : (int)Item;
        }

        internal static TWOneValue FromInt32(int value)
        {
            return new TWOneValue { Item = (ushort)value, ItemType = ItemType.Fix32 };
        }
    }

    public class TWCapability : IDisposable
    {
        public TWCapability(CapabilityId capability)
        {
            Capability = capability;
        }

        public TWCapability(CapabilityId capability, TWOneValue value)
        {
            Capability = capability;
            Value = value;
        }

        internal CapabilityId Capability { get; private set; }
        internal TWOneValue Value { get; set; }

        /// <summary>
        /// This stub only clears Value, while the library's Dispose frees the capability's native
        /// container memory.
        /// </summary>
        public void Dispose()
        {
            Value = null;
        }
    }

    public class TWIdentity
    {
        internal string ProductName { get; private set; }
        internal DataGroups Groups { get; private set; }

        /// <summary>
        /// Keeps only the name and groups, while the library also fills version and manufacturer
        /// fields from the assembly.
        /// </summary>
        public static TWIdentity CreateFromAssembly(DataGroups supportedGroups, Assembly assembly)
        {
            string name = assembly == null ? "application" : assembly.GetName().Name;
            return new TWIdentity { ProductName = name, Groups = supportedGroups };
        }
    }
}
