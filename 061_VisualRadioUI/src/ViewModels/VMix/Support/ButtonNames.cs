namespace VisualRadio.UI.ViewModels.VMix.Support
{
    /// <summary>ButtonNames class.</summary>
    public static class ButtonNames
    {
        /// <summary>Guest1Camera field.</summary>
        public const string Guest1Camera = "Guest1";

        /// <summary>Guest2Camera field.</summary>
        public const string Guest2Camera = "Guest2";

        /// <summary>HostCamera field.</summary>
        public const string HostCamera = "Host";

        /// <summary>WideshotCamera field.</summary>
        public const string WideshotCamera = "Wideshot";

        /// <summary>AutoLowerMode field.</summary>
        public const string AutoLowerMode = "AutoLowerMode";

        /// <summary>CGMode field.</summary>
        public const string CGMode = "CGMode";

        /// <summary>StreamMode field.</summary>
        public const string StreamMode = "StreamMode";

        /// <summary>RecMode field.</summary>
        public const string RecMode = "RecMode";

        /// <summary>AutoMode field.</summary>
        public const string AutoMode = "AutoMode";

        /// <summary>EmergencyMode field.</summary>
        public const string EmergencyMode = "EmergencyMode";
    }
}
