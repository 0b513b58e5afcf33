using System;

class COMError
{
    /// <summary>
    /// Failure codes have the top bit set, so they are held as UInt32.
    /// </summary>
    public const UInt32 E_UNEXPECTED = 0x8000FFFF;
    public const UInt32 E_POINTER = 0x80004003;
    public const UInt32 E_FAIL = 0x80004005;
    public const UInt32 S_FALSE = 1;
    public const UInt32 S_OK = 0;
}
