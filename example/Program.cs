/*
 * Prints each native slave record from a file field by field, then the native bytes of a Tcp_t
 * built from the dotted address, mask and gateway arguments, then each PDO type's number; bad
 * input prints to standard error and returns 1.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using IxsaNor;

if (args.Length < 4)
    return Fail("usage: Example <slave-records-file> <ip> <mask> <gateway>");

// Slave records, back to back as the native library writes an array of them.
byte[] data = File.ReadAllBytes(args[0]);
int size = Marshal.SizeOf<ECAT_SOEM_Device>();
// A 160-byte file holds two 80-byte records, while an empty or 100-byte file is refused.
if (data.Length == 0 || data.Length % size != 0)
    return Fail($"{args[0]}: {data.Length} bytes is not a whole number of {size}-byte records");
IntPtr records = Marshal.AllocHGlobal(data.Length);
try
{
    Marshal.Copy(data, 0, records, data.Length);
    for (int i = 0; i < data.Length / size; i++)
    {
        var dev = Marshal.PtrToStructure<ECAT_SOEM_Device>(records + i * size);
        Console.WriteLine($"slave {i}");
        foreach (var field in typeof(ECAT_SOEM_Device).GetFields())
        {
            object value = field.GetValue(dev);
            // name is a NUL-padded ASCII buffer, so it is cut at the first NUL; other byte arrays
            // print as space-separated numbers.
            if (field.Name == "name") value = Encoding.ASCII.GetString(dev.name).Split('\0')[0];
            else if (value is byte[] bytes) value = string.Join(" ", bytes);
            Console.WriteLine($"  {field.Name}: {value}");
        }
    }
}
finally { Marshal.FreeHGlobal(records); }

// Controller address, as the native side receives it.
int tcpSize = Marshal.SizeOf<Tcp_t>();
IntPtr tcpPtr = Marshal.AllocHGlobal(tcpSize);
try
{
    // An address such as "10.0.0" gives a 3-byte array, which StructureToPtr rejects with
    // ArgumentException; a part such as "256" or "a" fails in byte.Parse.
    var tcp = new Tcp_t { tcp_addr = Octets(args[1]), tcp_mask = Octets(args[2]), tcp_gate = Octets(args[3]) };
    Marshal.StructureToPtr(tcp, tcpPtr, false);
    var native = new byte[tcpSize];
    Marshal.Copy(tcpPtr, native, 0, tcpSize);
    Console.WriteLine($"Tcp_t: {string.Join(" ", native)}");
}
catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException)
{
    return Fail(e.Message);
}
finally { Marshal.FreeHGlobal(tcpPtr); }

foreach (ECAT_PDO_TYPE type in Enum.GetValues(typeof(ECAT_PDO_TYPE)))
    Console.WriteLine($"{type}: {(int)type}");
return 0;

static byte[] Octets(string address) => Array.ConvertAll(address.Split('.'), byte.Parse);

static int Fail(string message)
{
    Console.Error.WriteLine(message);
    return 1;
}
