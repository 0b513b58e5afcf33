/*
 * Resolves metadata tokens to runtime type and field handles. The static constructor stores the
 * handle of the first module of the assembly that holds this class before either resolver can run.
 */
namespace Handles {
    using Bootstrap;
    using System;
    using System.Reflection;

    internal class MetadataTokenResolver {
        internal static ModuleHandle moduleHandle;

        public MetadataTokenResolver() {
            Bootstrapper.Initialize();
        }

        static MetadataTokenResolver() {
            Bootstrapper.Initialize();
            // Both resolvers read tokens against this single module, so callers must pass tokens
            // that belong to it.
            moduleHandle = typeof(MetadataTokenResolver).Assembly.GetModules()[0].ModuleHandle;
        }

        internal static RuntimeTypeHandle ResolveTypeHandle(int token) {
            return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
        }

        internal static RuntimeFieldHandle ResolveFieldHandle(int token) {
            return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
        }
    }
}
