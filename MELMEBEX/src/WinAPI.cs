using System;
using System.Runtime.InteropServices;

class WinAPI
{
    public const int SW_HIDE = 0;

    /// <summary>
    /// Moves window p0 under p1; returns the previous parent, or zero on failure.
    /// </summary>
    [DllImport("User32.dll")]
    public static extern IntPtr SetParent(IntPtr p0, IntPtr p1);
}
