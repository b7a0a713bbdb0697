using System.Collections.Generic;
using Foundation.Core.BusinessLayer.DataStructures;
using BluetoothLE.Core.BusinessLayer.DataStructures.VolumeControl;
using Foundation.Core.BusinessLayer.Commands;

namespace BluetoothLE.Core.BusinessLayer.Manager
{
    /// <summary>
    /// Selects a generic program on the instrument by switching it to program 0 and sending the
    /// iZoom level mapped to that program.
    /// </summary>
    public class GenericProgramManager
    {
        private readonly IHiStatus _hiStatus;

        private readonly BluetoothLE.Core.BusinessLayer.DeviceAccess.IBleDeviceAccess _bleDeviceAccess;

        private GenericProgram _currentGenericPrgoram;

        Dictionary<GenericProgram, int> _genericProgramIzoomValuMapping = new Dictionary<GenericProgram, int>();

        public GenericProgramManager(IHiStatus hiStatus, BluetoothLE.Core.BusinessLayer.DeviceAccess.IBleDeviceAccess bleDeviceAccess)
        {
            _hiStatus = hiStatus;
            _bleDeviceAccess = bleDeviceAccess;
            //updating FW expected Izoom levels for every genrice program
            SetIzoomValueForGenericProgram();
        }

		public GenericProgram GetCurrentGenericProgram(){
			return _currentGenericPrgoram;
		}

        /// <summary>
        /// Sends the signal to set Generic program in HI
        /// </summary>
        /// <param name="genericProgram">Generic program Id</param>
        public void SetGenericProgram(GenericProgram genericProgram)
        {
			_currentGenericPrgoram = genericProgram;
            //inform FW about generic program 
            //we shall now explicetely set the current GP to 0
            var hiProgram = _hiStatus.CurrentProgram;
            // The instrument is moved to program 0 first, and only if it is not already there, so
            // the iZoom value applies to program 0.
            if (hiProgram.ProgramID != 0)
            {
                _bleDeviceAccess.SendProgramCommand(0, SoundIndicator.NoSound);
            }
            // A program with no entry in the mapping sends iZoom 0.
            _bleDeviceAccess.SendIZoomCommand((byte)IzoomValueForGenericProgram(genericProgram));
        }

        /// <summary>
        /// Method to check if generic program is set 
        /// </summary>
        /// <returns><c>true</c>, if generic program set was ised, <c>false</c> otherwise.</returns>
        public bool isGenericProgramSetInHi()
        {
            // Both the program label and the iZoom level must match. The iZoom level is taken from
            // the program last set through this manager, which is the enum default until
            // SetGenericProgram is called.
            if( (int)(Configuration.TreatmentProgram.GenericProgram) == _hiStatus.CurrentProgram.ProgramNameLabel
               && this.IzoomValueForGenericProgram(_currentGenericPrgoram) == _hiStatus.CurrentIzoomValue)
            {
                return true;
            }
            return false;
        }

        private void SetIzoomValueForGenericProgram()
        {
            // Dictionary.Add throws on a duplicate key. This runs only once, from the constructor.
            _genericProgramIzoomValuMapping.Add(GenericProgram.Loud1, 7);
            _genericProgramIzoomValuMapping.Add(GenericProgram.Music, 3);
            _genericProgramIzoomValuMapping.Add(GenericProgram.Voice, 5);
        }

        public int IzoomValueForGenericProgram(GenericProgram genericProgram) {
			var izoomValue = 0;
			if (_genericProgramIzoomValuMapping != null && _genericProgramIzoomValuMapping.Count > 0) {
                // TryGetValue leaves izoomValue at 0 when the program is not mapped.
                _genericProgramIzoomValuMapping.TryGetValue(genericProgram, out izoomValue);
			}
			return izoomValue;
		}
    }
}
