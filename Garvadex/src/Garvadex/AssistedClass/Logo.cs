/*
 * Holds the lines of a logo in a string array copied at construction, so later element changes in
 * the caller's array do not affect it.
 */
using System;
using System.Diagnostics;

namespace Garvadex.AssistedClass
{
    public class Logo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string[] logostring;

        public string[] GetLogoString()
        {
            return logostring;
        }

        public Logo(string[] logostring)
        {
            this.logostring = new string[logostring.Length];
            logostring.CopyTo(this.logostring, 0);
        }
    }
}
