using System;
using System.Runtime.InteropServices;

namespace IxsaNor
{
    /// <summary>
    /// EtherCAT Slaves Information (SOEM)
    /// </summary>
    [Serializable]
    public struct ECAT_SOEM_Device
    {
        /// <summary>
        /// ELME Manufacturer Code
        /// </summary>
        public UInt32 man;

        /// <summary>
        /// Product ID
        /// </summary>
        public UInt32 id;

        /// <summary>
        /// product name
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 41)]
        public byte[] name;

        /// <summary>
        /// DC bits
        /// </summary>
        public byte Dtype;

        /// <summary>
        /// Bits of input data ,By default, one byte has been space-aligned
        /// </summary>
        public UInt16 Ibits;

        /// <summary>
        /// Bits of output data ,By default, one byte has been space-aligned
        /// </summary>
        public UInt16 Obits;

        /// <summary>
        /// Starting address of output data
        /// </summary>
        public UInt16 Sm2Address;

        /// <summary>
        /// Flag word for sync manager 2, the output area whose start address is Sm2Address.
        /// </summary>
        public UInt32 Sm2Flags;

        /// <summary>
        /// Two padding bytes. Field order and array sizes must match the native layout byte for
        /// byte, or every later field is read at the wrong offset.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Reserved1;

        /// <summary>
        /// Starting address of input data
        /// </summary>
        public UInt16 Sm3Address;

        /// <summary>
        /// Flag word for sync manager 3, the input area whose start address is Sm3Address.
        /// </summary>
        public UInt32 Sm3Flags;

        /// <summary>
        /// FMMU access byte, kept exactly as the native side supplies it.
        /// </summary>
        public byte Fmmu0Access;

        public byte Fmmu1Access;

        /// <summary>
        /// Synchronous type,When 0x03 is fixed-circle mode
        /// </summary>
        public byte DcMode;

        /// <summary>
        /// Single padding byte. SizeConst must stay 1 so that startNum keeps its native offset.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] Reserved2;

        /// <summary>
        /// Start byte of mapped data
        /// </summary>
        public UInt16 startNum;

        /// <summary>
        /// Bits of input mapping data
        /// </summary>
        public UInt16 inMapNum;

        /// <summary>
        /// Bits of output mapping data
        /// </summary>
        public UInt16 outMapNum;

        /// <summary>
        /// Trailing padding so the struct size matches the native record.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Reserved3;
    }
}
