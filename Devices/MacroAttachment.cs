/*
 * Wraps one widget's macro attachment. The constructor builds an attach and a detach panel
 * function from the widget's IDs and the attachment type. Attach and Detach run those functions,
 * and Macro looks up the matching state property on the panel.
 */
namespace Devices
{
    /// <summary>
    /// Macro Attachment class - records macro attachments and detachments, and
    /// calls the appropriate panel device function for each type of attachment.
    /// </summary>
    public class MacroAttachment : IMacroAttach
    {
        private IWidget widgetInfo;
        private AttachmentType attachmentType;

        private PanelDeviceFunction attachFunction;
        private PanelDeviceFunction detachFunction;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="widgetInfo"></param>
        /// <param name="attachmentType"></param>
        public MacroAttachment(IWidget widgetInfo, AttachmentType attachmentType)
        {
            this.widgetInfo = widgetInfo;
            this.attachmentType = attachmentType;

            // Both functions share this one parameter array, which names the workplace, group,
            // module and widget plus the type's enum name.
            Parameter[] stateArray = { new Parameter("WORKPLACE", widgetInfo.WorkplaceID),
                                       new Parameter("GROUP", widgetInfo.GroupID),
                                       new Parameter("MODULE", widgetInfo.ModuleID),
                                       new Parameter("WIDGET", widgetInfo.WidgetID),
                                       new Parameter("TYPE", attachmentType.ToString()) };

            // The function name embeds the workplace ID, e.g. workplace 2 gives
            // PANEL.MACRO2.ATTACH and PANEL.MACRO2.DETACH.
            attachFunction = new PanelDeviceFunction("PANEL.MACRO" + widgetInfo.WorkplaceID + ".ATTACH", stateArray);
            detachFunction = new PanelDeviceFunction("PANEL.MACRO" + widgetInfo.WorkplaceID + ".DETACH", stateArray);
        }

        /// <summary>
        /// Macro Device Property
        /// </summary>
        public PanelDeviceProperty Macro
        {
            // Recomputes the state ID on every read, widget level included, from whatever the
            // widget object reports at that moment.
            get
            {
                return Panel.Instance.StateList[PanelHelper.GetMacroSID
                    (widgetInfo.WorkplaceID, widgetInfo.GroupID, widgetInfo.ModuleID, widgetInfo.WidgetID, widgetInfo.Level, attachmentType.ToString())];
            }
        }

        public void Attach(int reg)
        {
            // Only Attach passes an extra REG parameter carrying the register number; Detach
            // passes null.
            attachFunction.Execute(new Parameter("REG", reg));
        }

        public void Detach()
        {
            detachFunction.Execute(null);
        }
    }
}
