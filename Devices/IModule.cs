namespace Devices
{
    /// <summary>
    /// Marks a panel module, the part of a panel that holds widgets.
    /// </summary>
    public interface IModule
    {
    }
}
