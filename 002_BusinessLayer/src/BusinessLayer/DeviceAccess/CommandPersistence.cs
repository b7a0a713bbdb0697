/*
 * Writes device-reported control values into the app configuration and into the stored program
 * that CurrentProgram selects. All save methods except SaveLowBatteryIntervalValue do nothing when
 * AppMode is ConfigurationClient. The per-program saves read the program at the current index,
 * change one or two fields and pass it back to SaveProgram. So the program index last stored
 * through SaveProgramValue decides which program later volume, tinnitus, sound or cross control
 * values land in.
 */
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;

namespace BluetoothLE.Core.BusinessLayer.DeviceAccess
{
    public class CommandPersistence : ICommandPersistence
    {
        private readonly IFoundationConfigurationManager _foundationConfigurationManager;
        private readonly IProgramManager _programManager;

        public CommandPersistence(IFoundationConfigurationManager foundationConfigurationManager, IProgramManager programManager)
        {
            _foundationConfigurationManager = foundationConfigurationManager;
            _programManager = programManager;
        }

        /// <summary>
        /// Stores the byte first, then checks the stored value against the program count and resets
        /// it to 0 when larger; with three programs, 3 is kept and 4 becomes 0.
        /// </summary>
        public void SaveProgramValue(byte value)
        {
            if (EnumAppMode.ConfigurationClient != _foundationConfigurationManager.AppMode)
            {
                _foundationConfigurationManager.CurrentProgram = value;

                if (_foundationConfigurationManager.CurrentProgram > _programManager.GetPrograms().Count)
                {
                    _foundationConfigurationManager.CurrentProgram = 0;
                }
            }
        }

        public void SaveReceiverMuteValue(byte value)
        {
            if (EnumAppMode.ConfigurationClient != _foundationConfigurationManager.AppMode)
            {
                // Only the value 1 counts as muted; 0 and every other byte store false.
                _foundationConfigurationManager.IsReceiverMuted = (value == 1 ? true : false);
            }
        }

        public void SaveVolumeValue(byte value)
        {
            if (EnumAppMode.ConfigurationClient != _foundationConfigurationManager.AppMode)
            {
                // When no program exists at that index, nothing is written and no error is raised.
                var program = _programManager.GetProgram(_foundationConfigurationManager.CurrentProgram);
                if (null != program)
                {
                    // The chained assignment gives both ears the same value.
                    program.VcValueRight = program.VcValueLeft = value;
                    _programManager.SaveProgram(program);
                }
            }
        }

        public void SaveVolumeValue(byte value, EnumEarSide hiSide)
        {
            if (EnumAppMode.ConfigurationClient != _foundationConfigurationManager.AppMode)
            {
                var program = _programManager.GetProgram(_foundationConfigurationManager.CurrentProgram);
                if (null != program)
                {
                    // A side that is neither Left nor Right changes no field, yet the unchanged
                    // program is still saved.
                    if (hiSide == EnumEarSide.Left)
                    {
                        program.VcValueLeft = value;
                    }
                    else if (EnumEarSide.Right == hiSide)
                    {
                        program.VcValueRight = value;
                    }
                    _programManager.SaveProgram(program);
                }
            }
        }

        public void SaveTinnitusVolumeValue(byte value)
        {
            if (EnumAppMode.ConfigurationClient != _foundationConfigurationManager.AppMode)
            {
                var program = _programManager.GetProgram(_foundationConfigurationManager.CurrentProgram);
                if (null != program)
                {
                    program.TinnitusValueRight = program.TinnitusValueLeft = value;
                    _programManager.SaveProgram(program);
                }
            }
        }

        public void SaveTinnitusVolumeValue(byte value, EnumEarSide hiSide)
        {
            if (EnumAppMode.ConfigurationClient != _foundationConfigurationManager.AppMode)
            {
                var program = _programManager.GetProgram(_foundationConfigurationManager.CurrentProgram);
                if (null != program)
                {
                    // Same side handling as the ear-specific volume save: Left and Right each
                    // touch only their own tinnitus field.
                    if (hiSide == EnumEarSide.Left)
                    {
                        program.TinnitusValueLeft = value;
                    }
                    else if (EnumEarSide.Right == hiSide)
                    {
                        program.TinnitusValueRight = value;
                    }
                    _programManager.SaveProgram(program);
                }
            }
        }

        public void SaveSoundControlValue(byte value)
        {
            if (EnumAppMode.ConfigurationClient != _foundationConfigurationManager.AppMode)
            {
                var program = _programManager.GetProgram(_foundationConfigurationManager.CurrentProgram);
                if (null != program)
                {
                    // Sound control holds one value per program, not one per ear.
                    program.ScValue = value;
                    _programManager.SaveProgram(program);
                }
            }
        }

        public void SaveCrossControlValue(byte value)
        {
            if (EnumAppMode.ConfigurationClient != _foundationConfigurationManager.AppMode)
            {
                var program = _programManager.GetProgram(_foundationConfigurationManager.CurrentProgram);
                if (null != program)
                {
                    // Cross control is likewise a single per-program field.
                    program.CrossVcValue = value;
                    _programManager.SaveProgram(program);
                }
            }
        }

        /// <summary>
        /// This setting skips the AppMode check, so it is stored in every mode, ConfigurationClient
        /// included.
        /// </summary>
        public void SaveLowBatteryIntervalValue(byte value)
        {
            _foundationConfigurationManager.LowBatteryInterval = value;
        }
    }
}
