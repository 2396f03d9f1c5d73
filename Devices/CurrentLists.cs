namespace Devices
{
    /// <summary>
    /// List numbers inside the main list (E_LID.LID_MAIN) of an external device. Clips and folders
    /// are subscribed on the same LID and DID, so only the list number tells them apart.
    /// </summary>
    public enum CurrentLists : ushort
    {
        Clips = 1,
        Folders = 2
    }
}
