using System;

class COMError
{
    /// <summary>
    /// Failure codes have the top bit set, so they are held as UInt32.
    /// </summary>
    public const UInt32 E_UNEXPECTED = (UInt32)0x8000FFFF;
    public const UInt32 E_POINTER = (UInt32)0x80004003;
    public const UInt32 E_FAIL = (UInt32)0x80004005;
    public const UInt32 S_FALSE = (UInt32)1;
    public const UInt32 S_OK = (UInt32)0;
}
