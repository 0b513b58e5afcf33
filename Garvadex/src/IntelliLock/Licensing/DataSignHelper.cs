/*
 * Holds a shared byte array named decrypted, which the static constructor sets to an empty array.
 */
namespace IntelliLock.Licensing {
    using Attributes;
    using Bootstrap;

    [Obfuscation(Exclude=true, ApplyToMembers=true, StripAfterObfuscation=true)]
    internal class DataSignHelper {
        internal static byte[] decrypted;

        public DataSignHelper() {
            Bootstrapper.Initialize();
        }

        static DataSignHelper() {
            Bootstrapper.Initialize();
            // Readers see an empty array instead of null until other code assigns a new one.
            decrypted = new byte[0];
        }
    }
}
