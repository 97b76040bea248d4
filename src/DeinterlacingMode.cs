namespace PlaybackLibrary
{
    /// <summary>
    /// The tags from media player NMP framework for the deinterlacing modes.
    /// </summary>
    public static class DeinterlacingModeInternal
    {
        /// <summary>
        /// Deinterlacing is turned off.
        /// </summary>
        public const string Disabled = "NMPC.Settings.Value.Deinterlacing.Mode.Disabled..{1A6BB061-A299-4C72-8B8B-BF78FD58354F}";

        /// <summary>
        /// Bob Deinterlacing
        /// </summary>
        public const string Bob = "NMPC.Settings.Value.Deinterlacing.Mode.Bob..{A3C85D0C-5290-484A-B931-54152ACC7346}";

        /// <summary>
        /// Weave Deinterlacing
        /// </summary>
        public const string Weave = "NMPC.Settings.Value.Deinterlacing.Mode.Weave..{E85BDD78-E5ED-4351-967D-D791FEA1BC23}";

        /// <summary>
        /// Blend Deinterlacing
        /// </summary>
        public const string Blend = "NMPC.Settings.Value.Deinterlacing.Mode.Blend..{E123D33D-B136-41DE-A471-3BCD8E54A8CA}";

        /// <summary>
        /// Adaptive Deinterlacing
        /// </summary>
        public const string Adaptive = "NMPC.Settings.Value.Deinterlacing.Mode.Adaptive..{64ACEC0E-2C2A-4870-920B-1A973BC731BA}";
    }
}
