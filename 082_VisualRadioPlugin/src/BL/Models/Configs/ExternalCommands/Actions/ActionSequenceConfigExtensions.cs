namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
    public static class ActionSequenceConfigExtensions
    {
        /// <summary>
        /// Copies a condition's sequence: what an external action has, and when it runs against
        /// the element.
        /// </summary>
        public static ActionSequenceConfig UpdateFrom(ActionSequenceConfig dst, ActionSequenceConfig src)
        {
            ExternalActionConfigExtension.UpdateFrom(dst, src);
            dst.ExecuteType = src.ExecuteType;
            dst.OffsetType = src.OffsetType;
            dst.Offset = src.Offset;
            dst.EarlyCompletionType = src.EarlyCompletionType;
            return dst;
        }
    }
}
