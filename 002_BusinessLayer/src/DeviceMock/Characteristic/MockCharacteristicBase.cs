using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Foundation.Core.BusinessLayer.Logger;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;

namespace BluetoothLE.Core.DeviceMock.Characteristic
{
    /// <summary>
    /// Base-Mock Characteristic to act as Characteristic.
    /// </summary>
    internal class MockCharacteristicBase : ICharacteristic
    {
        #region private fields

        private bool _updatesEnabled;

        #endregion

        #region protected fields

        /// <summary>
        /// The package's logger
        /// </summary>
        protected readonly ILogger Logger;

        /// <summary>
        /// The class's log tag that will be used when using the logger
        /// </summary>
        protected string LogTag;

        /// <summary>
        /// The class's internal value
        /// </summary>
        protected byte[] InternalValue;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of <see cref="MockCharacteristicBase"/>.
        /// </summary>
        /// <param name="id">The mock's Uui</param>
        /// <param name="name">The mock characteristic's name</param>
        /// <param name="value">The mock characteristic's Value as byte array</param>
        /// <param name="service">The mock characteristic's service reference</param>
        /// <param name="logger" >The package's log wrapper</param>
        public MockCharacteristicBase(Guid id, string name, byte[] value, IService service, ILogger logger)
        {
            Id = id;
            Name = name;
            // The array is stored without copying, so later changes by the caller show through
            // reads.
            Value = value;
            Service = service;
            Logger = logger;
            // Per-instance tag, e.g. name "Battery" gives "MockCharacteristic_Battery".
            LogTag = "MockCharacteristic_" + name;

            // Logged through both Log and File so each instance's creation appears in both
            // outputs.
            var logMessage = $"Init Characteristic with ID - {Id}; Name - {Name}";
            Logger.Log(LogTag, logMessage);
            Logger.File(LogTag, logMessage);
        }

        #endregion

        /// <summary>
        /// Gets the characteristic's unique identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public Guid Id { get; }

        /// <summary>
        /// Gets the characteristic's UUID.
        /// </summary>
        /// <value>The UUID.</value>
        public string Uuid { get; }

        /// <summary>
        /// Gets the characteristic's name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; }

        /// <summary>
        /// Gets the characteristic's value as a byte array.
        /// </summary>
        /// <value>The value.</value>
        public byte[] Value
        {
            get
            {
                // Returns a fresh copy on every read so callers cannot change the stored bytes;
                // each read allocates an array of the value's length.
                var tempValue = new byte[InternalValue.Length];
                Array.Copy(InternalValue, tempValue, InternalValue.Length);
                return tempValue;
            }
            // Stores the reference as given; only the getter copies.
            protected set { InternalValue = value; }
        }

        /// <summary>
        /// A string representation of the the characteristic's value.
        /// </summary>
        /// <value>The string value.</value>
        public string StringValue => Value == null ? string.Empty : Encoding.UTF8.GetString(Value, 0, Value.Length);

        /// <summary>
        /// Gets the char's properties, such as read, write permissions.
        /// </summary>
        /// <value>The properties.</value>
        public CharacteristicPropertyType Properties { get; }

        /// <summary>
        /// Returns the type of the characteristic write .
        /// </summary>
        /// <value>The writer type.</value>
        public CharacteristicWriteType WriteType { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ICharacteristic"/> is readable.
        /// </summary>
        /// <value><c>true</c> if readable; otherwise, <c>false</c>.</value>
        public bool CanRead { get; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ICharacteristic"/> is writable.
        /// </summary>
        /// <value><c>true</c> if writable; otherwise, <c>false</c>.</value>
        public bool CanWrite { get; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ICharacteristic"/> can be updated.
        /// </summary>
        /// <value><c>true</c> if it can update; otherwise, <c>false</c>.</value>
        public bool CanUpdate { get; }

        /// <summary>
        /// Gets the service that owns this characteristic.
        /// </summary>
        /// <value>The service.</value>
        public IService Service { get; }

        /// <summary>
        /// Occurs when value updated event.
        /// </summary>
        public event EventHandler<CharacteristicUpdatedEventArgs> ValueUpdated;

        /// <summary>
        /// Forces a read of the current characteristic value.
        /// </summary>
        /// <returns></returns>
        public Task<byte[]> ReadAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // Completes synchronously with a copy of the value; the cancellation token is not
            // consulted.
            return Task.FromResult(Value);
        }

        /// <summary>
        /// Writes a byte array to the characteristic
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public Task<bool> WriteAsync(byte[] data, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            // The body runs on a thread-pool thread, so ValueUpdated handlers run there too, not
            // on the caller's thread. A token already cancelled stops the write from starting.
            return Task.Run(() =>
            {
                // Null is rejected with false and leaves the stored value unchanged.
                if (data == null)
                    return false;

                // Stored before the event is raised so handlers reading Value see the new bytes;
                // the written array is kept, not copied.
                Value = data;
                if (ValueUpdated != null)
                {
                    ValueUpdated(this, new CharacteristicUpdatedEventArgs(this));
                }
                return true;
            }, cancellationToken);
        }

        /// <summary>
        /// Dummy Start-Updates handler
        /// </summary>
        /// <returns></returns>
        public async Task StartUpdatesAsync()
        {
            // With no await, this body runs synchronously on the caller's thread.
            _updatesEnabled = true;
            // Raises the current value immediately so a new subscriber gets a first notification
            // without waiting for a write.
            ValueUpdated?.Invoke(this, new CharacteristicUpdatedEventArgs(this));
        }

        /// <summary>
        /// Dummy Stop-Updates handler
        /// </summary>
        /// <returns></returns>
        public async Task StopUpdatesAsync()
        {
            _updatesEnabled = false;
        }

        /// <summary>
        /// Gets the descriptors for this characteristic
        /// </summary>
        /// <returns></returns>
        public Task<IList<IDescriptor>> GetDescriptorsAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            return null;
        }

        /// <summary>
        /// Find a descriptor on this characteristic
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Task<IDescriptor> GetDescriptorAsync(Guid id, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            return null;
        }

        /// <summary>
        /// This method raises the ValueUpdated-Event
        /// Allows correct derived classes to raise the Event.
        /// </summary>
        protected void RaiseValueUpdated( ICharacteristic characteristic)
        {
            // Sender and event args both use the given characteristic rather than this, so a
            // derived class can report another characteristic as the source.
            ValueUpdated?.Invoke(characteristic, new CharacteristicUpdatedEventArgs(characteristic));
        }
    }
}
