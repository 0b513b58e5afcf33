namespace Attributes {
    using Bootstrap;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// AllowMultiple=true lets several instances sit on one target, and Inherited=false keeps an
    /// instance from passing to derived classes or overriding members.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple=true, Inherited=false)]
    [Obfuscation(Exclude=true, ApplyToMembers=true, StripAfterObfuscation=true)]
    [ComVisible(true)]
    internal sealed class ObfuscationAttribute : Attribute {
        private bool applyToMembers;
        private bool exclude;
        private bool strip;

        /// <summary>
        /// Because every flag starts true, writing the attribute with no named arguments means
        /// exclude, apply to members and strip.
        /// </summary>
        public ObfuscationAttribute() {
            Bootstrapper.Initialize();
            this.applyToMembers = true;
            this.exclude = true;
            this.strip = true;
        }

        public bool ApplyToMembers {
            get {
                return this.applyToMembers;
            }
            set {
                this.applyToMembers = value;
            }
        }

        public bool Exclude {
            get {
                return this.exclude;
            }
            set {
                this.exclude = value;
            }
        }

        public bool StripAfterObfuscation {
            get {
                return this.strip;
            }
            set {
                this.strip = value;
            }
        }
    }
}
