using System;

namespace EvviMex.Tools
{
    /// <summary>
    /// Bitness of the running program.
    /// </summary>
    public static class OSVersionInfo
    {
        public enum SoftwareArchitecture
        {
            Bits32 = 32,
            Bits64 = 64
        }

        /// <summary>
        /// 64 bits when pointers take 8 bytes, else 32.
        /// </summary>
        public static SoftwareArchitecture ProgramBits
        {
            get { return IntPtr.Size == 8 ? SoftwareArchitecture.Bits64 : SoftwareArchitecture.Bits32; }
        }
    }
}
