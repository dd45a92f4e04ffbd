namespace InstallerWpfApp.Source.ChildVerticals
{
    public enum ChildVerticalType
    {
        generic,
        /// <summary>
        /// Parsing can still produce these two values, so they are kept in the enum.
        /// </summary>
        general, // Should not be used (mapped to generic)
        print,
        converter,
        pro // Should not be used (mapped to generic)
    }
}
