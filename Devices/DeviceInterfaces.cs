/*
 * Small contracts shared by device objects: parameters keyed by PID and DID, devices that hold
 * that parameter state, hooks to start and stop PID subscriptions, dispatcher and id access, and
 * subscribable item lists that raise ListReady. The generic list interface uses new to hide the
 * object-typed ItemList behind a typed sequence, so callers that hold the non-generic type still
 * see the untyped one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;

using CplClient;

namespace Devices
{
    /// <summary>
    /// A single parameter of a device state
    /// </summary>
    public interface IProperty
    {
        string Name { get; }
        object Property { get; set; }
        E_PID PID { get; }
        E_DID DID { get; }
        E_Cpl2SetType SetType { get; set; }

        void Reset(E_SubscribeFlags flag);
        void SetDefaultProperty(Type type);
    }

    /// <summary>
    /// A device that holds a parameter state
    /// </summary>
    public interface IStatefulDevice
    {
        Devices.CplParameters.DeviceState State { get; }
    }

    public interface IPIDSubscriber
    {
        void UnsubscribePIDs();
        void SubscribePIDs();
    }

    public interface IDispatcherObject
    {
        Dispatcher Dispatcher { get; }
    }

    public interface IHasImageID
    {
        uint ImageID { get; set; }
    }

    public interface IVideoSource
    {
        int VideoSourceID { get; set; }
    }

    public interface IItemList
    {
        object ItemList { get; }

        void Subscribe();
        void Unsubscribe();

        event EventHandler ListReady;
    }

    public interface IItemList<T> : IItemList
    {
        new IEnumerable<T> ItemList { get; }
    }
}
