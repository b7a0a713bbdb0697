/*
 * Picks the active program info parser that matches the connected device's firmware. Revisions
 * beginning "6." or "7." get the D10 V6 parser, and every other revision gets the D10 V5 one, so
 * "7.0" gives V6 and "5.9" gives V5. The revision is read at each call, so the choice follows the
 * current device information.
 */
using System;
using BluetoothLE.Core.BusinessLayer.AnswerParser.ActiveProgramInfoParser.D10.V5;
using BluetoothLE.Core.BusinessLayer.AnswerParser.ActiveProgramInfoParser.D10.V6;
using BluetoothLE.Core.BusinessLayer.DBManager;

namespace BluetoothLE.Core.BusinessLayer.AnswerParser.ActiveProgramInfoParser
{
    public class ActiveProgramInfoFactory
    {
        private readonly IDeviceInformationManager _deviceInformationManager;
        /// <summary>
        /// Holds only the parser most recently returned; each call replaces it.
        /// </summary>
        private IActiveProgramInfoParser _factoryActiveProgramInfoParser;

        public ActiveProgramInfoFactory(IDeviceInformationManager devInfoManager)
        {
            _deviceInformationManager = devInfoManager;
        }

        public IActiveProgramInfoParser GetActiveProgramInfoParser()
        {
            if (_deviceInformationManager.FirmwareRevision.StartsWith("7.")
                || _deviceInformationManager.FirmwareRevision.StartsWith("6."))
            {
                _factoryActiveProgramInfoParser = new D10.V6.ActiveProgramInfoParser();
            }
            else
            {
                _factoryActiveProgramInfoParser = new D10.V5.ActiveProgramInfoParser();
            }

            return _factoryActiveProgramInfoParser;
        }
    }
}
