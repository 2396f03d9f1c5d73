/*
 * Models the surface panel's seventeen global buttons as devices with a readable color.
 * SurfacePanelGlobalButtons fills a list at construction with one SurfacePanelGlobalButton for
 * each enum value from Key1 to PvwPri. Each named accessor then indexes the list by its enum
 * value. Each button derives its device id from its offset, with ids spaced 16 apart from a fixed
 * base, and exposes its color from the inherited State.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CplClient;
using Devices.CplParameters;

namespace Devices
{
    /// <summary>
    /// The global buttons of the surface panel.
    /// </summary>
    public class SurfacePanelGlobalButtons
    {
        #region PanelButtonTypeDefines
        /// <summary>
        /// defintions of the panel buttons available for this suite.
        /// </summary>
        public enum ePanelGlobalButtons
        {
            /// <summary>
            /// Values run 0 to 16 in declaration order and double as list indices.
            /// PanelGlobalButtonFirst and PanelGlobalButtonLast equal Key1 and PvwPri, and
            /// PanelGlobalButtonCount is 17.
            /// </summary>
            Key1 = 0,
            Key2 = Key1 + 1,
            Key3 = Key2 + 1,
            Key4 = Key3 + 1,
            Key5 = Key4 + 1,
            Key6 = Key5 + 1,
            Aux = Key6 + 1,
            AuxDel = Aux + 1,
            EMEM = AuxDel + 1,
            Keypad = EMEM + 1,
            Macro = Keypad + 1,
            Router = Macro + 1,
            RouterDel = Router + 1,
            ImageStoreDel = RouterDel + 1,
            ClipStoreDel = ImageStoreDel + 1,
            EdpmDel = ClipStoreDel + 1,
            PvwPri = EdpmDel + 1,

            /// <summary>
            /// First button at vector location 0
            /// </summary>
            PanelGlobalButtonFirst = 0,

            /// <summary>
            /// Last button at this vector index.  See PvwPri
            /// </summary>
            PanelGlobalButtonLast = 16,

            /// <summary>
            /// Total number of buttons for this suite
            /// </summary>
            PanelGlobalButtonCount = PanelGlobalButtonLast + 1,
        }
        #endregion
        
        /// <summary>
        /// Index i holds the button built for offset i. This holds only because Subscribe adds in
        /// ascending order to an empty list.
        /// </summary>
        ObservableCollection<SurfacePanelGlobalButton> list = new ObservableCollection<SurfacePanelGlobalButton>();
        
        public SurfacePanelGlobalButtons()
        {
            // Fills the list before any accessor is used; an accessor on a shorter list would
            // throw ArgumentOutOfRangeException.
            this.Subscribe();
        }

        public ObservableCollection<SurfacePanelGlobalButton> List
        {
            get { return list; }
        }
        
        public SurfacePanelGlobalButton Key1
        {
            // Each accessor returns the element at its enum value, so repeated reads give the same
            // button instance.
            get { return list[(int)ePanelGlobalButtons.Key1]; }
        }
        
        public SurfacePanelGlobalButton Key2
        {
            get { return list[(int)ePanelGlobalButtons.Key2]; }
        }

        public SurfacePanelGlobalButton Key3
        {
            get { return list[(int)ePanelGlobalButtons.Key3]; }
        }
        
        public SurfacePanelGlobalButton Key4
        {
            get { return list[(int)ePanelGlobalButtons.Key4]; }
        }
        
        public SurfacePanelGlobalButton Key5
        {
            get { return list[(int)ePanelGlobalButtons.Key5]; }
        }
        
        public SurfacePanelGlobalButton Key6
        {
            get { return list[(int)ePanelGlobalButtons.Key6]; }
        }
        
        public SurfacePanelGlobalButton Aux
        {
            get { return list[(int)ePanelGlobalButtons.Aux]; }
        }
        
        public SurfacePanelGlobalButton AuxDel
        {
            get { return list[(int)ePanelGlobalButtons.AuxDel]; }
        }

        public SurfacePanelGlobalButton EMEM
        {
            get { return list[(int)ePanelGlobalButtons.EMEM]; }
        }

        public SurfacePanelGlobalButton Keypad
        {
            get { return list[(int)ePanelGlobalButtons.Keypad]; }
        }

        public SurfacePanelGlobalButton Macro
        {
            get { return list[(int)ePanelGlobalButtons.Macro]; }
        }

        public SurfacePanelGlobalButton Router
        {
            get { return list[(int)ePanelGlobalButtons.Router]; }
        }

        public SurfacePanelGlobalButton RouterDel
        {
            get { return list[(int)ePanelGlobalButtons.RouterDel]; }
        }

        public SurfacePanelGlobalButton ImageStoreDel
        {
            get { return list[(int)ePanelGlobalButtons.ImageStoreDel]; }
        }

        public SurfacePanelGlobalButton ClipStoreDel
        {
            get { return list[(int)ePanelGlobalButtons.ClipStoreDel]; }
        }
        
        public SurfacePanelGlobalButton EdpmDel
        {
            get { return list[(int)ePanelGlobalButtons.EdpmDel]; }
        }
        
        public SurfacePanelGlobalButton PvwPri
        {
            get { return list[(int)ePanelGlobalButtons.PvwPri]; }
        }

        /// <summary>
        /// Surface butons are 1 - 17'th physical respectively in system
        /// </summary>
        public void Subscribe()
        {
            // The loop runs up to PvwPri (16) inclusive, which creates 17 buttons. Calling
            // Subscribe again appends another 17, and the accessors keep returning the first set.
            for (int offset = 0; offset <= (int)ePanelGlobalButtons.PvwPri; offset++)
            {
                // The name and DID follow the offset: offset 3 gives SurfacePanelButtonMap3 with
                // DID GlobalButtonDidBase + 48.
                SurfacePanelGlobalButton button = new SurfacePanelGlobalButton(string.Format("SurfacePanelButtonMap{0}", offset), offset);
                list.Add(button);
            }
        }
    }

    /// <summary>
    /// A global button of the surface panel, exposing its color.
    /// </summary>
    public class SurfacePanelGlobalButton : DeviceBase, IPanelColorProperty
    {
        /// <summary>
        /// A button's DID is GlobalButtonDidBase plus offset times GlobalButtonDidDistance, so
        /// consecutive buttons are 16 ids apart. The sum is computed as int, then cast to E_DID.
        /// </summary>
        private const int GlobalButtonDidBase = -2046820352;
        private const int GlobalButtonDidDistance = 16;

        #region Constructors...
        /// <summary>
        /// C'tor.  Name is here for a catalyst for debugging.
        /// </summary>
        /// <param name="Name">string id and tracks the name in the master device manager</param>
        /// <param name="offset">offset in defines</param>
        internal SurfacePanelGlobalButton(string Name, int offset)
            : base(Name, (E_DID)(GlobalButtonDidBase + offset * GlobalButtonDidDistance))
        {
            
        }
        #endregion 

        /// <summary>
        /// RGBA color value
        /// </summary>
        public IProperty Color
        {
            // Read from the inherited State on each access.
            get { return base.State[E_PID.Panel_Button_Color]; }
        }
    }
}
