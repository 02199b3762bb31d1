using System;
using System.IO;
using System.Text;

namespace EvviMex.Shell
{
    /// <summary>
    /// Reads and writes a Windows shortcut file (*.lnk, MS-SHLLINK format) without the shell's COM objects.
    /// Save writes the header and the Unicode string data; the target goes to the relative path string,
    /// which Windows resolves against the folder of the shortcut (an absolute target stays as it is).
    /// </summary>
    public class ShellLink
    {
        private const int HeaderSize = 0x4C;
        private const int HasLinkTargetIDList = 0x1;
        private const int HasLinkInfo = 0x2;
        private const int HasName = 0x4;
        private const int IsUnicode = 0x80;
        private static readonly Guid LinkCLSID = new Guid("00021401-0000-0000-C000-000000000046");

        public ShellLink()
        {
        }

        /// <summary>
        /// Loads the fields of an existing shortcut file
        /// </summary>
        /// <param name="file">The *.lnk file</param>
        public ShellLink(string file)
        {
            using (var reader = new BinaryReader(File.OpenRead(file)))
            {
                if (reader.ReadInt32() != HeaderSize || new Guid(reader.ReadBytes(16)) != LinkCLSID)
                    throw new InvalidDataException("Kein gültiges *.lnk File: " + file);
                var flags = reader.ReadInt32();
                reader.BaseStream.Position = 0x38;
                IconIndex = reader.ReadInt32();
                reader.BaseStream.Position = HeaderSize;

                if ((flags & HasLinkTargetIDList) != 0)
                {
                    int idListSize = reader.ReadUInt16();
                    reader.BaseStream.Position += idListSize;
                }

                // LinkInfo: the local base path (+ common path suffix) is the target
                var linkInfoPath = string.Empty;
                if ((flags & HasLinkInfo) != 0)
                {
                    var start = reader.BaseStream.Position;
                    var size = reader.ReadInt32();
                    reader.BaseStream.Position = start;
                    var info = reader.ReadBytes(size);
                    if ((BitConverter.ToInt32(info, 8) & 0x1) != 0)
                        linkInfoPath = ReadAnsiZ(info, BitConverter.ToInt32(info, 16)) + ReadAnsiZ(info, BitConverter.ToInt32(info, 24));
                }

                // StringData in the order of the flags HasName .. HasIconLocation
                var values = new string[5];
                for (var i = 0; i < values.Length; i++)
                {
                    values[i] = string.Empty;
                    if ((flags & (HasName << i)) == 0)
                        continue;
                    int count = reader.ReadUInt16();
                    values[i] = (flags & IsUnicode) != 0
                        ? Encoding.Unicode.GetString(reader.ReadBytes(count * 2))
                        : Encoding.Default.GetString(reader.ReadBytes(count));
                }
                Description = values[0];
                Target = linkInfoPath != string.Empty ? linkInfoPath : values[1];
                WorkingDirectory = values[2];
                Arguments = values[3];
                IconPath = values[4];
            }
        }

        public string Target { get; set; } = string.Empty;
        public string Arguments { get; set; } = string.Empty;
        public string WorkingDirectory { get; set; } = string.Empty;
        public string IconPath { get; set; } = string.Empty;
        public int IconIndex { get; set; }
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Writes the shortcut file (an existing file is overwritten)
        /// </summary>
        /// <param name="path">The *.lnk file</param>
        public void Save(string path)
        {
            // same order as the flags HasName, HasRelativePath, HasWorkingDir, HasArguments, HasIconLocation
            var values = new[] { Description, Target, WorkingDirectory, Arguments, IconPath };
            var flags = IsUnicode;
            for (var i = 0; i < values.Length; i++)
                if (!string.IsNullOrEmpty(values[i]))
                    flags |= HasName << i;

            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write(HeaderSize);
                writer.Write(LinkCLSID.ToByteArray());
                writer.Write(flags);
                writer.Write(0);              // FileAttributes
                writer.Write(new byte[24]);   // CreationTime, AccessTime, WriteTime
                writer.Write(0);              // FileSize
                writer.Write(IconIndex);
                writer.Write(1);              // ShowCommand: SW_SHOWNORMAL
                writer.Write(new byte[12]);   // HotKey, Reserved1-3
                foreach (var value in values)
                {
                    if (string.IsNullOrEmpty(value))
                        continue;
                    writer.Write((ushort)value.Length);
                    writer.Write(Encoding.Unicode.GetBytes(value));
                }
                writer.Write(0);              // TerminalBlock
            }
        }

        /// <summary>
        /// Reads a zero terminated ANSI string
        /// </summary>
        private static string ReadAnsiZ(byte[] data, int offset)
        {
            var end = Array.IndexOf(data, (byte)0, offset);
            return Encoding.Default.GetString(data, offset, (end < 0 ? data.Length : end) - offset);
        }
    }
}
