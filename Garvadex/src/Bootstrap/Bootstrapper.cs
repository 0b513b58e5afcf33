/*
 * Provides Initialize, an empty static method that other types call from their constructors.
 */
namespace Bootstrap {
    internal class Bootstrapper {
        private static bool initialized;

        public Bootstrapper() {
        }

        internal static void Initialize() {
        }
    }
}
