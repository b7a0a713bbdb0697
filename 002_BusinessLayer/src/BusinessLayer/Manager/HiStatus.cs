/*
 * Reports the current program, IntelliZoom, sound balance, mute states, streaming source and cross
 * level for whichever side is paired. Each property asks the configuration manager for the app
 * mode. In TinnitusRelief mode it reads the latest per-ear active-program info from the
 * active-program manager and picks the entry for the paired side. In other modes it uses
 * configuration values, the current program's settings or a fixed default. When both sides are
 * paired, most properties read only the left entry, while the two mute properties combine left and
 * right with OR.
 */
using System.Collections.Generic;
using BluetoothLE.Core.BusinessLayer.DataStructures.ActiveProgramInfo;
using Foundation.Core.BusinessLayer;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DataStructures;
using BluetoothLE.Core.BusinessLayer.Communication;
using Foundation.Core.BusinessLayer.DBManager;

namespace BluetoothLE.Core.BusinessLayer.Manager
{
    /// <summary>
    /// Caches nothing: every getter queries the injected managers again, so two reads in a row can
    /// differ if the managers' data changed in between.
    /// </summary>
    public class HiStatus : IHiStatus
    {
        /// <summary>
        /// Supplies AppMode and PairedHiSide, which steer every getter, plus the CurrentProgram and
        /// IsReceiverMuted values used outside TinnitusRelief mode.
        /// </summary>
        private readonly IFoundationConfigurationManager _foundationConfigurationManager;
        /// <summary>
        /// Consulted only in TinnitusRelief mode; the getters allow for its dictionary, keyed by
        /// ear side, being null or lacking a side.
        /// </summary>
        private readonly IActiveProgramInfoManager _activeProgramInfoManager;
        /// <summary>
        /// Turns a program number into the Program object that CurrentProgram returns.
        /// </summary>
        private readonly IProgramManager _programManager;

        /// <summary>
        /// Only stores the managers; nothing is fetched until a property is read.
        /// </summary>
        public HiStatus(IFoundationConfigurationManager foundationConfigurationManager, IActiveProgramInfoManager activeProgramInfoManager, IProgramManager programManager)
        {
            _foundationConfigurationManager = foundationConfigurationManager;
            _activeProgramInfoManager = activeProgramInfoManager;
            _programManager = programManager;
        }


        #region IHiStatus Members

        /// <summary>
        /// Resolves a program number and hands it to the program manager. In TinnitusRelief mode
        /// the number comes from the paired side's UserControl.CurrentProgram, or the left side's
        /// when both are paired; in other modes it comes from configuration. Example:
        /// TinnitusRelief, PairedHiSide RIGHT, right entry with CurrentProgram 3, so GetProgram(3)
        /// is called.
        /// </summary>
        public Program CurrentProgram
        {
            get
            {
                // Stays 0 when the dictionary is null, the wanted side is absent, or PairedHiSide
                // matches none of the three branches, so GetProgram(0) is requested in those
                // cases.
                int currentProgramNumber = 0;
                if (EnumAppMode.TinnitusRelief == _foundationConfigurationManager.AppMode)
                {
                    // Fetched anew on every read and never stored; CrosVcValue can fetch it twice
                    // in one read because its fallback evaluates CurrentProgram.
                    Dictionary<EnumEarSide, ActiveProgramInfo> list = _activeProgramInfoManager.GetLatestActiveProgramInfo();
                    if(null != list)
                    {
                        //Right Ear
                        if(EnumEarSide.RIGHT == _foundationConfigurationManager.PairedHiSide)
                        {  
                            ActiveProgramInfo ai = null;
                            // TryGetValue sets ai to null when the key is missing, so the null
                            // check below covers an absent side.
                            list.TryGetValue(EnumEarSide.RIGHT, out ai);
                            if (null != ai)
                            {
                                currentProgramNumber = ai.UserControl.CurrentProgram; 
                            }
                        }
                        //Left Ear
                        else if (EnumEarSide.LEFT == _foundationConfigurationManager.PairedHiSide)
                        {
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.LEFT, out ai);
                            if (null != ai)
                            {
                                currentProgramNumber = ai.UserControl.CurrentProgram;
                            }
                        }
                        //Right + Left Ear
                        else if (EnumEarSide.BOTH == _foundationConfigurationManager.PairedHiSide)
                        {
                            // With both sides paired only the left entry is used; a missing left
                            // entry leaves 0 even if a right entry exists.
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.LEFT, out ai);
                            if (null != ai)
                            {
                                currentProgramNumber = ai.UserControl.CurrentProgram;
                            }
                        }
                    }
                }
                else
                {
                    // Outside TinnitusRelief mode the configured value is used and the
                    // active-program manager is not called.
                    currentProgramNumber = _foundationConfigurationManager.CurrentProgram;
                }

                return _programManager.GetProgram(currentProgramNumber);
            }
        }

        /// <summary>
        /// Reads IntelliZoom from the paired side's UserControl in TinnitusRelief mode, or the left
        /// side's when both are paired. Any other mode, and any missing data, gives 0 because there
        /// is no configuration fallback.
        /// </summary>
        public int CurrentIzoomValue
        {
            get
            {
                int izoom = 0;
                if (EnumAppMode.TinnitusRelief == _foundationConfigurationManager.AppMode)
                {
                    Dictionary<EnumEarSide, ActiveProgramInfo> list = _activeProgramInfoManager.GetLatestActiveProgramInfo();
                    if (null != list)
                    {
                        //Right Ear
                        if (EnumEarSide.RIGHT == _foundationConfigurationManager.PairedHiSide)
                        {
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.RIGHT, out ai);
                            if (null != ai)
                            {
                                // The UserControl value is returned as is, with no range check.
                                izoom = ai.UserControl.IntelliZoom; 
                            }
                        }
                        //Left Ear
                        else if (EnumEarSide.LEFT == _foundationConfigurationManager.PairedHiSide)
                        {
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.LEFT, out ai);
                            if (null != ai)
                            {
                                izoom = ai.UserControl.IntelliZoom;
                            }
                        }
                        //Right + Left Ear
                        else if (EnumEarSide.BOTH == _foundationConfigurationManager.PairedHiSide)
                        {
                            // Both sides paired: the left value only, and the right entry is
                            // ignored.
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.LEFT, out ai);
                            if (null != ai)
                            {
                                izoom = ai.UserControl.IntelliZoom;
                            } 
                        }
                    }
                }
                return izoom;
            }
        }

        /// <summary>
        /// In TinnitusRelief mode returns the paired side's UserControl.SoundBalance, or 0 when
        /// data is missing. Only other modes fall back to the current program's ScValue, so a
        /// missing entry in TinnitusRelief mode never reaches that fallback.
        /// </summary>
        public int CurrentSoundBalanceValue
        {
            get
            {
                int sVal = 0;
                if (EnumAppMode.TinnitusRelief == _foundationConfigurationManager.AppMode)
                {
                    Dictionary<EnumEarSide, ActiveProgramInfo> list = _activeProgramInfoManager.GetLatestActiveProgramInfo();
                    if (null != list)
                    {
                        //Right Ear
                        if (EnumEarSide.RIGHT == _foundationConfigurationManager.PairedHiSide)
                        {
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.RIGHT, out ai);
                            if (null != ai)
                            {
                                sVal = ai.UserControl.SoundBalance; 
                            }
                        }
                        //Left Ear
                        else if (EnumEarSide.LEFT == _foundationConfigurationManager.PairedHiSide)
                        {
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.LEFT, out ai);
                            if (null != ai)
                            {
                                sVal = ai.UserControl.SoundBalance; 
                            }
                        }
                        //Right + Left Ear
                        else if (EnumEarSide.BOTH == _foundationConfigurationManager.PairedHiSide)
                        {
                            // Left entry only when both sides are paired, the same as the other
                            // single-value getters.
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.LEFT, out ai);
                            if (null != ai)
                            {
                                sVal = ai.UserControl.SoundBalance;
                            } 
                        }
                    }
                }
                else
                {
                    // Evaluates CurrentProgram, which here takes its configuration branch and asks
                    // the program manager for that program, then reads its ScValue.
                    sVal = CurrentProgram.ScValue;
                }
                return sVal;
            }
        }

        /// <summary>
        /// Reports the paired side's UserControl.MicMuted in TinnitusRelief mode, and false in
        /// every other mode or when data is missing.
        /// </summary>
        public bool IsMicMuted
        {
            get
            {
                bool isMuted = false;
                if (EnumAppMode.TinnitusRelief == _foundationConfigurationManager.AppMode)
                {
                    Dictionary<EnumEarSide, ActiveProgramInfo> list = _activeProgramInfoManager.GetLatestActiveProgramInfo();
                    if (null != list)
                    {
                        //Right Ear
                        if (EnumEarSide.RIGHT == _foundationConfigurationManager.PairedHiSide)
                        {
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.RIGHT, out ai);
                            if (null != ai)
                            {
                                isMuted = ai.UserControl.MicMuted; 
                            }
                        }
                        //Left Ear
                        else if (EnumEarSide.LEFT == _foundationConfigurationManager.PairedHiSide)
                        {
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.LEFT, out ai);
                            if (null != ai)
                            {
                                isMuted = ai.UserControl.MicMuted;
                            }
                        }
                        //Right + Left Ear
                        else if (EnumEarSide.BOTH == _foundationConfigurationManager.PairedHiSide)
                        {
                            // Unlike the value getters, both sides count here: the result is muted
                            // if either ear is muted. Example: left false and right true give
                            // true; a side with no entry counts as not muted.
                            bool right, left;
                            right = left = false;
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.LEFT, out ai);
                            if (null != ai)
                            {
                                left = ai.UserControl.MicMuted;
                            }
                            ActiveProgramInfo ai1 = null;
                            list.TryGetValue(EnumEarSide.RIGHT, out ai1);
                            if (null != ai1)
                            {
                                right = ai1.UserControl.MicMuted;
                            }
                            isMuted = right || left;
                        }
                    }
                }
                return isMuted;
            }
        }

        /// <summary>
        /// Uses the same side logic as IsMicMuted in TinnitusRelief mode, but other modes use the
        /// configuration's IsReceiverMuted instead of false; missing TinnitusRelief data still
        /// gives false.
        /// </summary>
        public bool IsReceiverMuted
        {
            get
            {
                bool isMuted = false;
                if (EnumAppMode.TinnitusRelief == _foundationConfigurationManager.AppMode)
                {
                    Dictionary<EnumEarSide, ActiveProgramInfo> list = _activeProgramInfoManager.GetLatestActiveProgramInfo();
                    if (null != list)
                    {
                        //Right Ear
                        if (EnumEarSide.RIGHT == _foundationConfigurationManager.PairedHiSide)
                        {
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.RIGHT, out ai);
                            if (null != ai)
                            {
                                isMuted = ai.UserControl.ReceiverMuted; 
                            }
                        }
                        //Left Ear
                        else if (EnumEarSide.LEFT == _foundationConfigurationManager.PairedHiSide)
                        {
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.LEFT, out ai);
                            if (null != ai)
                            {
                                isMuted = ai.UserControl.ReceiverMuted;
                            }
                        }
                        //Right + Left Ear
                        else if (EnumEarSide.BOTH == _foundationConfigurationManager.PairedHiSide)
                        {
                            // OR of both sides: with right muted and no left entry, the result is
                            // true.
                            bool right, left;
                            right = left = false;
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.RIGHT, out ai);
                            if (null != ai)
                            {
                                right = ai.UserControl.ReceiverMuted;
                            }
                            ActiveProgramInfo ai1 = null;
                            list.TryGetValue(EnumEarSide.LEFT, out ai1);
                            if (null != ai1)
                            {
                                left = ai1.UserControl.ReceiverMuted;
                            }
                            isMuted = right || left;
                        }
                    }
                }
                else
                {
                    isMuted = _foundationConfigurationManager.IsReceiverMuted;
                }
                return isMuted;
            }
        }

        /// <summary>
        /// Returns directly from the matching branch with the paired side's
        /// AudioStreamingSourceValue, or the left side's when both are paired; any path that finds
        /// no entry falls through to Inactive.
        /// </summary>
        public EnumAudioStreamingSource AudioStreamingSource
        {
            get
            {
                if (EnumAppMode.TinnitusRelief == _foundationConfigurationManager.AppMode)
                {
                    Dictionary<EnumEarSide, ActiveProgramInfo> list = _activeProgramInfoManager.GetLatestActiveProgramInfo();
                    if (null != list)
                    {
                        //Right Ear
                        if (EnumEarSide.RIGHT == _foundationConfigurationManager.PairedHiSide)
                        {
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.RIGHT, out ai);
                            if (null != ai)
                            {
                                return ai.AudioStreamingSource.AudioStreamingSourceValue;
                            }
                        }
                        //Left Ear
                        else if (EnumEarSide.LEFT == _foundationConfigurationManager.PairedHiSide)
                        {
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.LEFT, out ai);
                            if (null != ai)
                            {
                                return ai.AudioStreamingSource.AudioStreamingSourceValue;
                            }
                        }
                        //Right + Left Ear
                        else if (EnumEarSide.BOTH == _foundationConfigurationManager.PairedHiSide)
                        {
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.LEFT, out ai);
                            if (null != ai)
                            {
                                return ai.AudioStreamingSource.AudioStreamingSourceValue;
                            }
                        }
                    }
                }
                // Default for modes other than TinnitusRelief, a null dictionary, a missing side
                // or an unmatched PairedHiSide.
                return EnumAudioStreamingSource.Inactive;
            }
        }

        /// <summary>
        /// In TinnitusRelief mode returns the paired side's AudioLevel.CrossLevel, or the left
        /// side's when both are paired; otherwise returns the current program's CrossVcValue.
        /// </summary>
        public int CrosVcValue
        {
            get
            {
                if (EnumAppMode.TinnitusRelief == _foundationConfigurationManager.AppMode)
                {
                    Dictionary<EnumEarSide, ActiveProgramInfo> list = _activeProgramInfoManager.GetLatestActiveProgramInfo();
                    if (null != list)
                    {
                        //Right Ear
                        if (EnumEarSide.RIGHT == _foundationConfigurationManager.PairedHiSide)
                        {
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.RIGHT, out ai);
                            if (null != ai)
                            {
                                // The cross level is returned directly as the integer result,
                                // without going through the program manager.
                                return ai.AudioLevel.CrossLevel;
                            }
                        }
                        //Left Ear
                        else if (EnumEarSide.LEFT == _foundationConfigurationManager.PairedHiSide)
                        {
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.LEFT, out ai);
                            if (null != ai)
                            {
                                return ai.AudioLevel.CrossLevel;
                            }
                        }
                        //Right + Left Ear
                        else if (EnumEarSide.BOTH == _foundationConfigurationManager.PairedHiSide)
                        {
                            ActiveProgramInfo ai = null;
                            list.TryGetValue(EnumEarSide.LEFT, out ai);
                            if (null != ai)
                            {
                                return ai.AudioLevel.CrossLevel;
                            }
                        }
                    }
                }
                else
                {
                    // Outside TinnitusRelief mode, CurrentProgram resolves the program number from
                    // configuration.
                    return CurrentProgram.CrossVcValue;
                }
                // Reached only in TinnitusRelief mode when no entry was found. CurrentProgram then
                // repeats the same lookup by side, and unless the data changed in between it also
                // finds nothing and resolves GetProgram(0), so this returns program 0's
                // CrossVcValue.
                return CurrentProgram.CrossVcValue;
            }
        }

        #endregion


    }
}
