/*
 * Struct holding three four-byte fields, each marshalled inline as a fixed-length byte array for
 * native interop.
 */
using System.Runtime.InteropServices;

namespace IxsaNor
{
    public struct Tcp_t
    {
        /// <summary>
        /// Marshalling copies exactly SizeConst bytes for each array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] tcp_addr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] tcp_mask;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] tcp_gate;
    }
}
