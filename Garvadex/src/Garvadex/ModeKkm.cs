namespace Garvadex {
    /// <summary>Represents Mode Kkm</summary>
    public enum ModeKkm {
        /// <summary>Represents Online</summary>
        Online,
        /// <summary>Represents Offline</summary>
        Offline
    }
}
