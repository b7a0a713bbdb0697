/*
 * Builds the pair's configuration file from the left and right instruments' files. A single
 * present side is returned as it is. Two sides must match in program count and brand code. The
 * left object is then changed in place, taking the right CRC and the right per-program values.
 */
using System.Collections.Generic;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DataStructures;

namespace Foundation.Core.BusinessLayer.AnswerParser
{
    /// <summary>
    /// Merges the configuration files of the paired hearing instruments into the one file of the pair: the left file's
    /// settings with each side's CRC and each side's per-ear program values.
    /// </summary>
    public class ConfigFileProcessor
    {
        public EnumConfigFileMergeStatus MergeConfigFiles(IDictionary<EnumEarSide, ConfigFile> configFiles, out ConfigFile configFile)
        {
            configFile = null;
            ConfigFile left = null;
            ConfigFile right = null;
            // A null dictionary or a missing key leaves that side null.
            configFiles?.TryGetValue(EnumEarSide.Left, out left);
            configFiles?.TryGetValue(EnumEarSide.Right, out right);
            if (left == null && right == null)
            {
                // The out file stays null on failure.
                return EnumConfigFileMergeStatus.Failed;
            }
            if (left == null || right == null)
            {
                // With one side only, nothing is merged and that side's file is returned
                // unchanged.
                configFile = left ?? right;
                return EnumConfigFileMergeStatus.Success;
            }
            // Programs are paired by index, so mismatched counts would misalign them. The out file
            // stays null here.
            if (left.ProgramList.Count != right.ProgramList.Count || left.BrandCode != right.BrandCode)
            {
                return EnumConfigFileMergeStatus.Failed;
            }

            // ConfigFile is a reference type, so the left file object in the dictionary is
            // modified and returned.
            configFile = left;
            // The parser sets both CRCs to its own side's CRC, so right.CrcRight is the right
            // instrument's CRC.
            configFile.CrcRight = right.CrcRight;
            for (int i = 0; i < configFile.ProgramList.Count; i++)
            {
                // Only the right-side volume, tinnitus and CROS values come from the right file.
                // Every other program value stays the left one.
                Program rightProgram = right.ProgramList[i];
                configFile.ProgramList[i].VcValueRight = rightProgram.VcValueRight;
                configFile.ProgramList[i].TinnitusValueRight = rightProgram.TinnitusValueRight;
                configFile.ProgramList[i].CrosEnabledRight = rightProgram.CrosEnabledRight;
            }
            return EnumConfigFileMergeStatus.Success;
        }
    }
}
