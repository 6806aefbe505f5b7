namespace brimeto.file
{
    /// <summary>
    /// Messages of the tcom records, looked up by name in the main string resource.
    /// </summary>
    internal static class StringResources
    {
        /// <summary>
        /// A received tcom message is not built for sending.
        /// </summary>
        internal static string CtcomSend
        {
            get
            {
                return CtcomTypex55.m_LocRM.GetString("CtcomSend");
            }
        }
    }
}
