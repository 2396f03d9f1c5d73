/*
 * Wraps one Newton knob by its index and forwards every read, write and rotation to the
 * NewtonProvider singleton with that index.
 */
using System;
using Devices.NewtonDotNet;

namespace Devices
{
    // Newton Knob Properties and Functions
    public class NewtonKnob
    {
        /// <summary>
        /// Passed to the provider, which converts it with Convert.ToByte, so it must be in the
        /// range 0 to 255.
        /// </summary>
        private int knobIndex;

        public string Text
        {
            get { return NewtonProvider.Instance.GetKnobText(knobIndex); }
        }

        public string Description
        {
            get { return NewtonProvider.Instance.GetKnobDescription(knobIndex); }
        }

        public string Value
        {
            get { return NewtonProvider.Instance.GetKnobValue(knobIndex); }

            set
            {
                NewtonProvider.Instance.SetKnobValue(knobIndex, value);
            }
        }

        public string[] Enums
        {
            get 
            {
                // The provider returns one comma-separated string, and a null result would throw
                // at Split.
                String enumStr = NewtonProvider.Instance.GetKnobEnum(knobIndex);

                String[] enumStrArray = enumStr.Split(',');
                String[] efinalEnumStrArray = new String[enumStrArray.Length];

                for (int i = 0; i < enumStrArray.Length; i++)
                {
                    // Only double quotes at each item's ends are stripped, and spaces are kept. So
                    // "\"On\",\"Off\"" gives On and Off, but a space after a comma leaves that
                    // item starting with a space and a quote.
                    efinalEnumStrArray[i] = enumStrArray[i].Trim(new char[] { '\"' });
                }

                return efinalEnumStrArray; 
            }
        }

        public KnobConnectionStatus ConnectionStatus
        {
            get { return NewtonProvider.Instance.GetKnobConnectionStatus(knobIndex); }
        }

        public KnobType Type
        {
            get { return NewtonProvider.Instance.GetKnobType(knobIndex); }
        }

        public void Rotate(int delta)
        {
            NewtonProvider.Instance.RotateKnob(knobIndex, delta);
        }

        public NewtonKnob(int knobIndex)
        {
            this.knobIndex = knobIndex;
        }
    }
}
