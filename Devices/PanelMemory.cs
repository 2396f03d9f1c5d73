/*
 * Sends a panel-memory rename to the panel's UCPP provider (PanelInstance, not
 * PanelConfigInstance). Register and workplace are passed as strings, and the name is "pmem" plus
 * the number, so regName 7 gives "pmem7".
 */
using Devices.UcppDotNet;

namespace Devices
{
    public class PanelMemory
    {
        public void SendPanelMemoryRename(int workPlace, int reg, int regName)
        {
            ParameterListDotNet panelMemoryRenameValue = new ParameterListDotNet();
            panelMemoryRenameValue.AddValue("REG", reg.ToString());
            panelMemoryRenameValue.AddValue("WP", workPlace.ToString());
            panelMemoryRenameValue.AddValue("NAME", "pmem" + regName.ToString());
            UCPPProviderFactory.PanelInstance.CallFunctionId("PANEL.MEMORY.RENAME", panelMemoryRenameValue);
        }
    }
}
