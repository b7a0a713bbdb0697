/*
 * Keeps a pairing id per ear side in a plain text file under a shared folder in public external
 * storage, one key=value line per entry. Keys join the brand name from AppData, a fixed prefix and
 * the EnumEarSide name, so several brands can share one file without clashing. Every read reparses
 * the whole file; SavePairingId reads it, replaces one entry and writes all entries it read back,
 * so other brands and sides are kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Logger;
using Foundation.Core.BusinessLayer.Manager;
using Environment = Android.OS.Environment;

namespace Foundation.Droid.ApplicationLayer.Manager
{
	public class SharedPairingChannel : ISharedPairingChannel
	{
		private const string SharedFolderName = "Taltalin";
		private const string DictionaryKeyPrefix = "_SharedPairingId_";
		private const string SharedFileName = "Settings.txt";
		private const string LogTag = "SharedPairingChannel";

		private readonly ILogger _logger;
		private string _filePath;

		public SharedPairingChannel(ILogger logger)
		{
			_logger = logger;
			// The path is recomputed from a Java file object before each write, in
			// CreateExternalStorageDirectory.
			_filePath = Environment.GetExternalStoragePublicDirectory(SharedFolderName) + "/" + SharedFileName;
		}

		public bool IsPairingIdExists(EnumEarSide hiSide)
		{
			var result = false;

			var dict = ParseFileContent();

			if ((dict != null) && (dict.Count > 0))
			{
				if (dict.ContainsKey(GetAppBrandString() + DictionaryKeyPrefix + Enum.GetName(typeof(EnumEarSide), hiSide)))
				{
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// A side with no stored id, or an unreadable one, counts as 0, so passing 0 then reports
		/// no change.
		/// </summary>
		public bool IsPairingIdChanged(byte pairingId, EnumEarSide hiSide)
		{
			if (pairingId != GetPairingId(hiSide))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns 0 when the file, the key or a valid value is missing; a stored value above 255,
		/// such as "300", throws OverflowException in Convert.ToByte, is logged and also yields 0.
		/// </summary>
		public byte GetPairingId(EnumEarSide hiSide)
		{
			var dict = ParseFileContent();

			byte result = 0;

			if ((dict != null) && (dict.Count > 0))
			{
				try
				{
					if (dict.ContainsKey(GetAppBrandString() + DictionaryKeyPrefix + Enum.GetName(typeof(EnumEarSide), hiSide)))
					{
						result = Convert.ToByte(dict[GetAppBrandString() + DictionaryKeyPrefix + Enum.GetName(typeof(EnumEarSide), hiSide)]);
					}
				}
				catch (System.InvalidCastException ex)
				{
					_logger.Log(LogTag, "Convert.ToByte : " + ex.Message);
				}
				catch (System.FormatException ex)
				{
					_logger.Log(LogTag, "Convert.ToByte : " + ex.Message);
				}
				catch (System.OverflowException ex)
				{
					_logger.Log(LogTag, "Convert.ToByte : " + ex.Message);
				}
			}

			return result;
		}

		public void SavePairingId(int pairingNumber, EnumEarSide hiSide)
		{
			var dict = ParseFileContent();

			if (dict == null)
			{
				dict = new Dictionary<string, string>();
			}

			// Removing first lets Add replace an existing entry instead of throwing on a duplicate
			// key.
			dict.Remove(GetAppBrandString() + DictionaryKeyPrefix + Enum.GetName(typeof(EnumEarSide), hiSide));
			dict.Add(GetAppBrandString() + DictionaryKeyPrefix + Enum.GetName(typeof(EnumEarSide), hiSide), pairingNumber.ToString());

			// The file is written only if the directory exists or could be made.
			if (CreateExternalStorageDirectory())
			{
				WriteToFile(dict);
			}
		}

		private void WriteToFile(Dictionary<string, string> dict)
		{
			ClearFileContents();

			var lines = dict
				.Select(kvp => kvp.Key + "=" + kvp.Value)
				.ToArray();

			File.WriteAllLines(_filePath, lines);
		}

		private string[] ReadFile()
		{
			string[] lines = null;
			try
			{
				if (FileExists())
				{
					lines = File.ReadAllLines(_filePath);
				}
			}
			catch (System.Exception ex)
			{
				_logger.Log(LogTag, "External Storage : Error writing " + _filePath + ex.Message);
			}

			return lines;
		}

		private bool ClearFileContents()
		{
			var result = true;
			try
			{
				File.WriteAllText(_filePath, string.Empty);
			}
			catch (System.Exception ex)
			{
				result = false;
				_logger.Log(LogTag, "External Storage : Error clearing " + _filePath + ex.Message);
			}

			return result;
		}


		private bool FileExists()
		{
			return File.Exists(_filePath);
		}


		/// <summary>
		/// Returns null, not an empty dictionary, when the file is missing, unreadable or has no
		/// lines. Each line is split at its first '=' only, so "a=b=c" gives key a and value b=c;
		/// lines without '=' are skipped and a repeated key keeps its last value.
		/// </summary>
		private Dictionary<string, string> ParseFileContent()
		{
			Dictionary<string, string> dict = null;

			var lines = ReadFile();

			if ((lines != null) && (lines.Length > 0))
			{
				dict = new Dictionary<string, string>();
				foreach (var line in lines)
				{
					if (line == null)
					{
						continue;
					}

					var parts = line.Split(new[] { '=' }, 2);
					if (parts.Length == 2)
					{
						dict[parts[0]] = parts[1];
					}
				}
			}

			return dict;
		}



		private bool CreateExternalStorageDirectory()
		{
			var result = true;
			var dir = Environment.GetExternalStoragePublicDirectory(SharedFolderName);
			try
			{
				if (!dir.Exists())
				{
					dir.Mkdirs();
				}

				var file = new Java.IO.File(dir, SharedFileName);
				_filePath = file.AbsolutePath;
			}
			catch (IOException ex)
			{
				result = false;
				_logger.Log(LogTag, "External Storage : Unable to create " + dir + ex.Message);
			}

			return result;
		}

		private string GetAppBrandString()
		{
			return AppData.ApplicationBrand.ToString();
		}
	}

}
