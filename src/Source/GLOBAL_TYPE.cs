/*
 * Shared enums for mutex kinds and page sets; PageSetType values start at 1.
 */
namespace InstallerWpfApp.Source
{
    public enum MutexType
    {
        SingleAppInstancePerUser
    }

    public enum PageSetType
    {
        PageSet1 = 1,
        PageSet2 = 2
    }
}
