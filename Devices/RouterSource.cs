/*
 * Device wrapper for a router source whose properties read State entries by parameter ID. Its
 * constructor also registers for suite changes and subscribes to the router acquire list.
 */
using CplClient;

using Devices.CplParameters;
using System.ComponentModel;


namespace Devices
{
	public class RouterSource : DeviceBase
	{
		public RouterSource(string Name, E_DID DID) : base(Name, DID, true)
		{
			(Frame.Instance.Surface_Global.WhatSuiteAmI as INotifyPropertyChanged).PropertyChanged += new PropertyChangedEventHandler(OnWhatSuiteAmIPropertyChanged);
			SubscribeToRouterAcquireList();
		}

		/// <summary>
		/// Returns a stored field rather than a State entry, unlike the other two properties.
		/// </summary>
		public IProperty IsEnabled
		{
			get
			{
				return this.isEnabledProperty;
			}
		}

		public IProperty RouterName
		{
			get
			{
				return this.State[(E_PID)4609];
			}
		}

		public IProperty RMemEnable
		{
			get
			{
				return this.State[(E_PID)4900];
			}
		}
	}
}
