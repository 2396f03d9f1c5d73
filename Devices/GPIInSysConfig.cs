/*
 * Gives named access to one device's GPI input system-configuration settings. Each property looks
 * up the matching E_PID entry in the State collection inherited from DeviceBase and returns that
 * IProperty, so reads and writes go through the shared device state rather than through fields of
 * this class.
 */
using CplClient;
using Devices.CplParameters;
using System;

namespace Devices
{
  /// <summary>
  /// Adds no state of its own; every property below is a getter-only lookup keyed by a distinct
  /// E_PID value.
  /// </summary>
  public class GPIInSysConfig : DeviceBase
  {
    /// <summary>
    /// Name and DID pass straight to DeviceBase, which supplies the State collection the properties
    /// read.
    /// </summary>
    public GPIInSysConfig(String Name, E_DID DID)
      : base(Name, DID)
    {
    }

    public IProperty TriggerName
    {
      get
      {
          return base.State[E_PID.SPID_GPI_I_SYSCONFIG_ACTION_TRIGGER_NAME];
      }
    }

    public IProperty Action
    {
        get
        {
            return base.State[E_PID.SPID_GPI_I_SYSCONFIG_ACTION];
        }
    }

    public IProperty Enable
    {
        get
        {
            return base.State[E_PID.SPID_GPI_I_SYSCONFIG_ENABLE];
        }
    }

    public IProperty TriggerTransAction
    {
      get
      {
          return base.State[E_PID.SPID_GPI_I_TRIGGER_TRANS_ACTION];
      }
    }

    public IProperty TriggerTransResource
    {
      get
      {
          return base.State[E_PID.SPID_GPI_I_TRIGGER_TRANS_RESOURCE];
      }
    }
    /// <summary>
    /// The recall properties return the IProperty object itself, not its value, so callers read or
    /// change the setting through it.
    /// </summary>
    public IProperty RecallEmemRegister
    {
      get
      {
          return base.State[E_PID.SPID_GPI_I_RECALL_EMEM_REGISTER];
      }
    }

    public IProperty RecallMacroRegister
    {
      get
      {
          return base.State[E_PID.SPID_GPI_I_RECALL_MACRO_REGISTER];
      }
    }

    public IProperty RecallEmemAutoRunOn
    {
      get
      {
          return base.State[E_PID.SPID_GPI_I_RECALL_EMEM_AUTORUN_ON];
      }
    }

    public IProperty SelectSourceInput
    {
      get
      {
          return base.State[E_PID.SPID_GPI_I_SELECT_SOURCE_INPUT];
      }
    }

    public IProperty SelectSourceResource
    {
      get
      {
          return base.State[E_PID.SPID_GPI_I_SELECT_SOURCE_RESOURCE];
      }
    }

    public IProperty RegEnabledLevels
    {
      get
      {
          return base.State[E_PID.SPID_GPI_I_REG_ENABLED_LEVELS];
      }
    }

    public IProperty EDPMRegEnabledLevels
    {
      get
      {
          return base.State[E_PID.SPID_GPI_I_EDPM_REG_ENABLED_LEVELS];
      }
    }
  }
}
