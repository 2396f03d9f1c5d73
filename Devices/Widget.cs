/*
 * Describes one panel widget by workplace, group, module, RC number, widget ID and level. It owns
 * three macro attachments for the pre, replace and post positions, each created with a reference
 * back to this widget and its AttachmentType.
 */
using System.Windows.Automation;
using System.Windows.Markup;

using Devices.CplParameters;
using CplClient;
using Devices.UcppDotNet;

namespace Devices
{
    public class Widget : PanelDevice, IWidget
    {
        private int widgetID;
        private string level;
        private MacroAttachment pre;
        private MacroAttachment replace;
        private MacroAttachment post;
        private int rcNumber;

        public int WidgetID
        {
            get { return widgetID; }
            set { widgetID = value; }
        }

        public string Level
        {
            get { return level; }
            set { level = value; }
        }

        public MacroAttachment Pre
        {
            get { return pre; }
        }

        public MacroAttachment Replace
        {
            get { return replace; }
        }

        public MacroAttachment Post
        {
            get { return post; }
        }

        public int RCNumber
        {
            get { return rcNumber; }
            set { rcNumber = value; }
        }

        /// <summary>
        /// The first three IDs go to the PanelDevice base. The attachments are built last, after
        /// the fields are set, and stay the same for the widget's lifetime because their properties
        /// have no setters.
        /// </summary>
        public Widget(int workplaceID, int groupID, int moduleID, int rcNumber, int widgetID, string level)
            : base(workplaceID, groupID, moduleID)
        {
            this.widgetID = widgetID;
            this.level = level;
            this.rcNumber = rcNumber;

            pre = new MacroAttachment(this, AttachmentType.PRE);
            replace = new MacroAttachment(this, AttachmentType.REPLACE);
            post = new MacroAttachment(this, AttachmentType.POST);
        }

        /// <summary>
        /// Leaves out level and RC number; workplace 1, group 2, module 3 and widget 4 give wp:1
        /// gp:2 md:3 wg:4.
        /// </summary>
        public override string ToString()
        {
            return "wp:" + WorkplaceID.ToString() + " gp:" + GroupID.ToString() + " md:" + ModuleID.ToString() +
                " wg:" + WidgetID.ToString();
        }
    }
}
