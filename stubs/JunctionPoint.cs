// Stand-in for the Monitor.Core.Utilities junction library, which no registry here serves: Create makes a real
// NTFS junction (a mount-point reparse point) through the Windows API. It holds only what the launcher calls.
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace Monitor.Core.Utilities
{
    public static class JunctionPoint
    {
        private const uint GenericWrite = 0x40000000;
        private const uint OpenExisting = 3;
        private const uint BackupSemantics = 0x02000000;
        private const uint OpenReparsePoint = 0x00200000;
        private const uint SetReparsePoint = 0x000900A4;
        private const uint MountPointTag = 0xA0000003;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string fileName, uint access, uint share, IntPtr security, uint disposition, uint flags, IntPtr template);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool DeviceIoControl(SafeFileHandle device, uint code, byte[] input, int inputSize, IntPtr output, int outputSize, out int returned, IntPtr overlapped);

        /// <summary>
        /// Creates a junction at junctionPoint that points at targetDir. An existing folder at junctionPoint is
        /// used only when overwrite is true, and it must be empty.
        /// </summary>
        public static void Create(string junctionPoint, string targetDir, bool overwrite)
        {
            targetDir = Path.GetFullPath(targetDir);
            if (!Directory.Exists(targetDir))
                throw new IOException("Target path does not exist or is not a directory.");
            if (Directory.Exists(junctionPoint) && !overwrite)
                throw new IOException("Directory already exists and overwrite parameter is false.");
            Directory.CreateDirectory(junctionPoint);

            var substitute = Encoding.Unicode.GetBytes(@"\??\" + targetDir);
            var print = Encoding.Unicode.GetBytes(targetDir);
            var data = new MemoryStream();
            using (var writer = new BinaryWriter(data))
            {
                writer.Write(MountPointTag);
                writer.Write((ushort)(8 + substitute.Length + 2 + print.Length + 2));
                writer.Write((ushort)0);
                writer.Write((ushort)0);
                writer.Write((ushort)substitute.Length);
                writer.Write((ushort)(substitute.Length + 2));
                writer.Write((ushort)print.Length);
                writer.Write(substitute);
                writer.Write((ushort)0);
                writer.Write(print);
                writer.Write((ushort)0);
            }
            var buffer = data.ToArray();

            using (var handle = CreateFile(junctionPoint, GenericWrite, 0, IntPtr.Zero, OpenExisting, BackupSemantics | OpenReparsePoint, IntPtr.Zero))
            {
                if (handle.IsInvalid)
                    throw new IOException("Unable to open the junction point.", new Win32Exception(Marshal.GetLastWin32Error()));
                int returned;
                if (!DeviceIoControl(handle, SetReparsePoint, buffer, buffer.Length, IntPtr.Zero, 0, out returned, IntPtr.Zero))
                    throw new IOException("Unable to create the junction point.", new Win32Exception(Marshal.GetLastWin32Error()));
            }
        }
    }
}
