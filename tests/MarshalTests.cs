/*
 * Checks the structs' native layouts: each slave-record field reads its own offset of an 80-byte
 * record and writes back unchanged, Tcp_t packs three 4-byte arrays in order and refuses other
 * lengths, and PDO types are 4-byte ints.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

namespace IxsaNor.Tests
{
    public class MarshalTests
    {
        [Fact]
        public void SlaveRecordReadsEachFieldAtItsNativeOffsetAndWritesTheSameBytes()
        {
            // Byte i of the native record holds i, so each field reads the bytes at its own offset.
            byte[] native = Enumerable.Range(0, 80).Select(i => (byte)i).ToArray();
            // Pinning keeps the array from moving while its address is read; PtrToStructure makes
            // a managed copy, so the handle can be freed straight after.
            var handle = GCHandle.Alloc(native, GCHandleType.Pinned);
            ECAT_SOEM_Device dev;
            try { dev = Marshal.PtrToStructure<ECAT_SOEM_Device>(handle.AddrOfPinnedObject()); }
            finally { handle.Free(); }

            Assert.Equal(80, Marshal.SizeOf<ECAT_SOEM_Device>());
            // Fields read little-endian, so bytes 00 01 02 03 give 0x03020100.
            Assert.Equal(0x03020100u, dev.man);
            Assert.Equal(0x07060504u, dev.id);
            // name spans bytes 8 to 48, so Dtype is byte 49 and Ibits starts at byte 50 (bytes
            // 0x32 and 0x33 give 0x3332).
            Assert.Equal(native.Skip(8).Take(41), dev.name);
            Assert.Equal(49, dev.Dtype);
            Assert.Equal(0x3332, dev.Ibits);
            Assert.Equal(0x3534, dev.Obits);
            Assert.Equal(0x3736, dev.Sm2Address);
            Assert.Equal(0x3B3A3938u, dev.Sm2Flags);
            Assert.Equal(0x3F3E, dev.Sm3Address);
            Assert.Equal(0x43424140u, dev.Sm3Flags);
            Assert.Equal(68, dev.Fmmu0Access);
            Assert.Equal(69, dev.Fmmu1Access);
            Assert.Equal(70, dev.DcMode);
            Assert.Equal(0x4948, dev.startNum);
            Assert.Equal(0x4B4A, dev.inMapNum);
            Assert.Equal(0x4D4C, dev.outMapNum);
            // Marshalling the read struct back must give the original 80 bytes.
            Assert.Equal(native, ToNative(dev));
        }

        [Fact]
        public void TcpMarshalsAddressMaskAndGatewayInOrder()
        {
            var tcp = new Tcp_t { tcp_addr = new byte[] { 1, 2, 3, 4 }, tcp_mask = new byte[] { 5, 6, 7, 8 }, tcp_gate = new byte[] { 9, 10, 11, 12 } };
            Assert.Equal(Enumerable.Range(1, 12).Select(i => (byte)i), ToNative(tcp));
        }

        [Fact]
        public void TcpRefusesAnAddressThatIsNotFourBytes()
        {
            var tcp = new Tcp_t { tcp_addr = new byte[3], tcp_mask = new byte[4], tcp_gate = new byte[4] };
            // The marshaller throws ArgumentException for a 3-byte array where four are expected.
            Assert.Throws<ArgumentException>(() => ToNative(tcp));
        }

        [Fact]
        public void PdoTypesPassAsFourByteInts()
        {
            Assert.Equal(typeof(int), Enum.GetUnderlyingType(typeof(ECAT_PDO_TYPE)));
            Assert.Equal(0, (int)ECAT_PDO_TYPE.RPDO);
            Assert.Equal(1, (int)ECAT_PDO_TYPE.TPDO);
        }

        /// <summary>
        /// Marshals value into an unmanaged buffer of SizeOf&lt;T&gt; bytes and copies them out,
        /// freeing the buffer even when StructureToPtr throws.
        /// </summary>
        static byte[] ToNative<T>(T value)
        {
            var bytes = new byte[Marshal.SizeOf<T>()];
            IntPtr ptr = Marshal.AllocHGlobal(bytes.Length);
            try
            {
                Marshal.StructureToPtr(value, ptr, false);
                Marshal.Copy(ptr, bytes, 0, bytes.Length);
            }
            finally { Marshal.FreeHGlobal(ptr); }
            return bytes;
        }
    }
}
