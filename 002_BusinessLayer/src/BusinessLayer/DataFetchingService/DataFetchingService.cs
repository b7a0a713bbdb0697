/*
 * Reads multi-frame data files from an HI over BLE and hands the joined bytes to the answer
 * parser. Each public read first sets the frame count, the byte limit, the file type and the ear
 * side. ReadDataFromHi then creates a fresh completion source and buffer and requests frame 0
 * through the command processor. The notification callbacks add each expected frame, request the
 * next one, and complete the task on the last frame. A registered timeout callback faults the task
 * if it is still pending. All per-read state lives in instance fields, so each read relies on no
 * other read running at the same time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using BluetoothLE.Core.BusinessLayer.AnswerParser;
using BluetoothLE.Core.BusinessLayer.Communication;
using BluetoothLE.Core.BusinessLayer.Configuration;
using BluetoothLE.Core.BusinessLayer.DBManager;
using BluetoothLE.Core.BusinessLayer.DataStructures;
using Foundation.Core.BusinessLayer.AnswerParser;
using Foundation.Core.BusinessLayer.CommandProcessor;
using Foundation.Core.BusinessLayer.Commands;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using Foundation.Core.BusinessLayer.Logger;
using EarSide = Foundation.Core.BusinessLayer.Configuration.EnumEarSide;
using ConfigFile = Foundation.Core.BusinessLayer.DataStructures.ConfigFile;
using Plugin.BLE.Abstractions.Contracts;

namespace BluetoothLE.Core.BusinessLayer.DataFetchingService
{
   public class DataFetchingService : IDataFetchingService
   {
      /// <summary>
      /// Resolved on first access through the _bleAdapter property, which logs any resolution
      /// exception and returns null instead.
      /// </summary>
      private readonly Lazy<IBleAdapter> _bleAdapterObj;

      private readonly IBleAnswerParser _bleAnswerParser;

      private readonly IFoundationConfigurationManager _configurationManager;

      private readonly IFb4HDataManager _fb4HDataManager;

      private readonly AnswerParserUtils _answerParserUtils;

      private readonly ILogger _logger;

      /// <summary>
      /// One timeout source per read; cancelling it, on expiry or through Dispose, runs the
      /// registered callback that faults a still-pending read.
      /// </summary>
      private CancellationTokenSource _cancellationToken;

      /// <summary>
      /// Filled by ResolveContainerObjects on the first GetFrame call and reused afterwards.
      /// </summary>
      private ICommandProcessor _commandProcessor;

      /// <summary>
      /// Kept so the config callback and Dispose can stop notifications on the same characteristic
      /// that ReadConfigFile subscribed to.
      /// </summary>
      private ICharacteristic _configFileChar;

      /// <summary>
      /// Set per read by GetEarSide and sent with every frame request command.
      /// </summary>
      private EarSide _hiSide = EarSide.Both;

      private readonly PairedHis _pairedHis;

      public DataFetchingService(Lazy<IBleAdapter> bleAdapter, IBleAnswerParser bleAnswerParser, IFoundationConfigurationManager configurationManager, ILogger logger, IFb4HDataManager fb4HDataManager, AnswerParserUtils answerParserUtils, PairedHis pairedHis)
      {
         _bleAdapterObj = bleAdapter;
         _bleAnswerParser = bleAnswerParser;
         _configurationManager = configurationManager;
         _logger = logger;
         _fb4HDataManager = fb4HDataManager;
         _answerParserUtils = answerParserUtils;
         _pairedHis = pairedHis;
      }

      private IBleAdapter _bleAdapter
      {
         get
         {
            try
            {
               return _bleAdapterObj.Value;
            }
            catch (Exception ex)
            {
               _logger.Log(LogTag, "Exception accessing the lazy object of IBleAdapter : " + ex.StackTrace);
               return null;
            }
         }
      }

      private const string LogTag = "DataFetchingService";

      /// <summary>
      /// Timeout in seconds for a whole multi-frame read.
      /// </summary>
      private const int TimeOut = 120;

      /// <summary>
      /// Count of bytes kept from the joined Fb4H payloads, after each frame's leading frame-number
      /// byte has been stripped.
      /// </summary>
      private const int NumberOfFitbitBytes = 93;

      private const int NumberOfConfigFileBytes = 75;

      /// <summary>
      /// Fb4H frames are indexed 0 to 4; the last one also carries the operation timer.
      /// </summary>
      private const int NumberOfFitbitFrames = 5;

      private const int NumberOfConfigFileFrames = 4;

      private EnumFileType _currentFileType;

      private int _lastKnownOperationTimer;

      private List<byte> _dataInputBuffer;

      /// <summary>
      /// Index of the next frame the callbacks will accept; frames with any other number are
      /// ignored.
      /// </summary>
      private int _frameToBeCollected;

      private int _numberOfFrames;

      private int _numberOfValidBytes;

      private TaskCompletionSource<byte[]> _taskCompletionSource;

      /// <summary>
      /// Unlike the Fb4H read, this subscribes to its own characteristic, and the config callback
      /// unsubscribes once the last frame is in.
      /// </summary>
      public async Task<ConfigFile> ReadConfigFile(IDevice hiDevice)
      {
         _logger.File(LogTag, "ReadConfigFile invoked");
         try
         {
            //Because User can do a pairing with non-paired HI also. The below 2 steps are added to make sure the charateristic is from the character list of the selected HI
            var service = await _bleAdapter.GetService(hiDevice, Configuration.Services.TaltalinHi);
            
            // The same UUID string is passed to the parser below, so both must stay equal.
            _configFileChar = await _bleAdapter.GetCharacteristic(service, "C8F76C20-21B2-45B8-87F8-BD49A13EFF49");

            // Subscribing comes before ReadDataFromHi requests frame 0, so the handler is in place
            // when the first answer arrives.
            await _bleAdapter.StartNotify(_configFileChar, ConfigFileDataReceived);
            var timeOut = new TimeSpan(0, 0, TimeOut);
            _cancellationToken = new CancellationTokenSource(timeOut);
            // TrySetException together with the IsCompleted check makes a late timeout harmless
            // once the read has already finished.
            _cancellationToken.Token.Register(() =>
            {
               if (!_taskCompletionSource.Task.IsCompleted)
               {
                  _taskCompletionSource.TrySetException(new DataFetchingException("Read config file runs into timeout"));
               }
            });

            // These fields must be set before ReadDataFromHi, because GetFrame and the callbacks
            // read them.
            _numberOfFrames = NumberOfConfigFileFrames;
            _numberOfValidBytes = NumberOfConfigFileBytes;
            _currentFileType = EnumFileType.ConfigFile;
            _hiSide = GetEarSide(hiDevice.Id.ToString());
            var configFileData = await ReadDataFromHi();
            _logger.File(LogTag, "ConfigFile Data (Hex) : " + BitConverter.ToString(configFileData));
            return _bleAnswerParser.Parse("C8F76C20-21B2-45B8-87F8-BD49A13EFF49", configFileData);
         }
         catch (Exception ex)
         {
            _logger.File(LogTag, "Exception occured in ReadConfigFile()" + "\n" + ex.Message + "\n" + ex.StackTrace);
            // Dispose cancels the timeout and stops the config notifications, so no further
            // callbacks act on this failed read.
            Dispose();
            throw new DataFetchingException("Exception occured in ReadConfigFile()", ex);
         }
         finally
         {
            _logger.File(LogTag, "Dispose cancellation token after successful/failed config file read from HI");
            // Clearing the buffer does not touch the returned data, because the callback copied it
            // out with ToArray.
            _dataInputBuffer?.Clear();
            _cancellationToken?.Dispose();
         }
      }

      /// <summary>
      /// No subscription happens here; RegisterFb4HNotification must already have attached
      /// Fb4HDataReceived, or no frame is ever processed.
      /// </summary>
      public async Task<List<Fb4HPackage>> ReadFb4HData(IDevice hiDevice)
      {
         _logger.File(LogTag, "ReadFb4HData invoked");
         try
         {
            var timeOut = new TimeSpan(0, 0, TimeOut);
            _cancellationToken = new CancellationTokenSource(timeOut);
            _cancellationToken.Token.Register(() =>
            {
               if (!_taskCompletionSource.Task.IsCompleted)
               {
                  _taskCompletionSource.TrySetException(new DataFetchingException("Read fitbit data runs into timeout"));
               }
            });

            _numberOfFrames = NumberOfFitbitFrames;
            _numberOfValidBytes = NumberOfFitbitBytes;
            _currentFileType = EnumFileType.Fb4H;
            // Read before frame 0 is requested; Fb4HDataReceived accepts the last frame only if
            // its timer exceeds this value.
            _lastKnownOperationTimer = GetLastKnownOperationTimer();
            _hiSide = GetEarSide(hiDevice.Id.ToString());
            var fb4HData = await ReadDataFromHi();
            _logger.File(LogTag, "FB4H Data (Hex) : " + BitConverter.ToString(fb4HData));
            return _bleAnswerParser.Parse("C8F73C59-21B2-45B8-87F8-BD49A13EFF49", fb4HData);
         }
         catch (Exception ex)
         {
            _logger.File(LogTag, "Exception occured in ReadFb4HData()" + "\n" + ex.Message + "\n" + ex.StackTrace);
            Dispose();
            throw new DataFetchingException("Exception occured in ReadFb4HData()", ex);
         }
         finally
         {
            _logger.File(LogTag, "Dispose cancellation token after successful/failed Fitbit data read from HI");
            _dataInputBuffer?.Clear();
            _cancellationToken.Dispose();
         }
      }

      /// <summary>
      /// Looks up today's stored details by a MMddyyyy date key. With no entry it returns 0, so any
      /// positive timer in the last frame is accepted.
      /// </summary>
      private int GetLastKnownOperationTimer()
      {
         var lastKnownOperationTimer = 0;
         var calendar = DateTime.Now.ToString("MMddyyyy");
         Fb4HCalculationDetails fb4HCalculationDetails = _fb4HDataManager.GetFb4HCalculationDetails(calendar);
         if (null != fb4HCalculationDetails)
         {
            lastKnownOperationTimer = fb4HCalculationDetails.LastKnownOpTimer;
         }
         _logger.File("Fb4h : ", "LastKnownOperationTimer : " + lastKnownOperationTimer.ToString());
         return lastKnownOperationTimer;
      }

      /// <summary>
      /// Returns false for a null device, otherwise whatever StartNotify reports; the
      /// characteristic comes from _pairedHis rather than a fresh service lookup.
      /// </summary>
      public async Task<bool> RegisterFb4HNotification(IDevice hiDevice)
      {
         bool result = false;
         if (hiDevice != null)
         {
            var fb4HChar = _pairedHis.GetCharacteristic(hiDevice, "C8F73C59-21B2-45B8-87F8-BD49A13EFF49");
            _logger.File(LogTag, "Register for notification of fb4h char  :" + fb4HChar.Id.ToString() + " in HI : "  + hiDevice.Id.ToString()); 
            result = await _bleAdapter.StartNotify(fb4HChar, Fb4HDataReceived);
            if (result)
            {
               _logger.File(LogTag, "Fb4h notification registration is successfull");
            }
            else
            {
               _logger.File(LogTag, "Fb4h notification registration FAILED");
            }
         }

         return result;
      }

      public async Task UnregisterFb4HNotification(IDevice hiDevice)
      {
         if (hiDevice != null)
         {
            var fb4HChar = _pairedHis.GetCharacteristic(hiDevice, "C8F73C59-21B2-45B8-87F8-BD49A13EFF49");
            _logger.File(LogTag, "Unsubscribe FB4H notification in HI : " + hiDevice.Id.ToString());
            _bleAdapter.StopNotify(fb4HChar);
         }
      }

      /// <summary>
      /// Resets the buffer and the expected frame index, then asks for frame 0. The awaited task is
      /// completed by a data callback or faulted by the timeout callback.
      /// </summary>
      private async Task<byte[]> ReadDataFromHi()
      {
         _logger.File(LogTag, "ReadDataFromHi invoked");
         _taskCompletionSource = new TaskCompletionSource<byte[]>();
         _dataInputBuffer = new List<byte>();
         _frameToBeCollected = 0;
         GetFrame(_currentFileType, _frameToBeCollected);
         return await _taskCompletionSource.Task;
      }

      /// <summary>
      /// The frame index is cast to byte for the command; ConfigFile maps to ConfigReadWrite, Fb4H
      /// to AudiogramReadWrite, and any other type throws.
      /// </summary>
      private void GetFrame(EnumFileType protocol, int frame)
      {
         _logger.File("GetFrame : ", "Requested Frame number : " + frame.ToString());
         ResolveContainerObjects();
         switch (protocol)
         {
            case EnumFileType.ConfigFile:
               _commandProcessor.Process(new Command(EnumCommand.ConfigReadWrite, (byte)frame, _hiSide,
                  EnumAppMode.Linked));
               break;
            case EnumFileType.Fb4H:
               _commandProcessor.Process(new Command(EnumCommand.AudiogramReadWrite, (byte)frame, _hiSide,
                  EnumAppMode.Linked));
               break;
            default:
               throw new DataFetchingException("GetFrame() failed " + protocol);
         }
      }

      /// <summary>
      /// Byte 0 of each notification is the frame number and the rest is payload. For example, four
      /// accepted frames are joined in order 0 to 3, and only the first 75 bytes of the result are
      /// returned.
      /// </summary>
      private void ConfigFileDataReceived(string uuid, string hiId, byte[] data)
      {
         _logger.File(LogTag, "DataReceived from HI : " + hiId + " from characteristic : " + uuid);

         try
         {
            _logger.File("ReceivedFrame : ",
               "Received number of bytes : " + data.Count().ToString());
            _logger.File("ReceivedFrame : ", "bytes : " + BitConverter.ToString(data));
            // An empty array makes this index throw, which lands in the catch and faults the read.
            var frameNumber = data[0];
            var frameData = data.Skip(1).ToArray();

            _logger.File("ReceivedFrame : ",
               "Received Frame number : " + frameNumber.ToString());
            // Duplicate or out-of-order frames fall through without effect and without a new
            // request.
            if (_frameToBeCollected == frameNumber)
            {
               _dataInputBuffer.AddRange(frameData);
               _frameToBeCollected++;
               if (_numberOfFrames == _frameToBeCollected)
               {
                  // Notifications are stopped before the result is set, so no further frames reach
                  // this handler for a finished read.
                  if (_configFileChar != null)
                  {
                     _bleAdapter.StopNotify(_configFileChar);
                  }

                  _taskCompletionSource.TrySetResult(_dataInputBuffer.Take(_numberOfValidBytes).ToArray());
                  return;
               }
               GetFrame(_currentFileType, _frameToBeCollected);
            }
         }
         catch (Exception ex)
         {
            // Dispose cancels the timeout source first; TrySetException then has no effect if the
            // timeout callback has already faulted the task.
            Dispose();
            _taskCompletionSource.TrySetException(new DataFetchingException("Exception occured in ConfigFileDataReceived", ex));
         }
      }

      /// <summary>
      /// Same frame layout as the config callback, but the last frame (index 4) is accepted only
      /// when its operation timer is newer than the stored one.
      /// </summary>
      private void Fb4HDataReceived(string uuid, string hiId, byte[] data)
      {
         _logger.File(LogTag, "Fb4HDataReceived from HI : " + hiId + " from characteristic : " + uuid);

         try
         {
            // Null or empty notifications are only logged; the expected frame index stays
            // unchanged.
            if (data != null && data.Length > 0)
            {
               _logger.File("ReceivedFrame : ",
                  "Received number of bytes : " + data.Count().ToString());
               _logger.File("ReceivedFrame : ", "bytes : " + BitConverter.ToString(data));
               var frameNumber = data[0];
               var frameData = data.Skip(1).ToArray();
               data = null;
               _logger.File("ReceivedFrame : ",
                  "Received Frame number : " + frameNumber.ToString());
               if (frameNumber == _frameToBeCollected)
               {
                  if (NumberOfFitbitFrames - 1 == frameNumber)
                  {
                     // The timer is taken from the last three payload bytes; a payload shorter
                     // than three bytes makes the indexing below throw into the catch.
                     var frameDataWithTimer = frameData.Skip(frameData.Length - 3).ToArray();
                     var frameDataCopy = new byte[3];
                     //Small endian to big endian. Timer bytes in the back from HI. That is why this copy in reverse order
                     frameDataCopy[0] = frameDataWithTimer[2];
                     frameDataCopy[1] = frameDataWithTimer[1];
                     frameDataCopy[2] = frameDataWithTimer[0];
                     var opTimer = _answerParserUtils.ByteArrayToInt(frameDataCopy);
                     // Strictly greater: with a stored timer of 500, a frame timer of 500 is
                     // ignored and 501 is accepted. An ignored frame triggers no new request, so
                     // the read waits for another frame 4 or for the timeout.
                     if (opTimer > _lastKnownOperationTimer)
                     {
                        // The whole last payload, timer bytes included, is appended before the
                        // first 93 bytes are taken.
                        _dataInputBuffer.AddRange(frameData);
                        _logger.File("Fb4h : ", "Added frame " + frameNumber.ToString() + " to the buffer");
                        _logger.File("Fb4h : ", "Buffer length " + _dataInputBuffer.Count().ToString());
                        _logger.File("Fb4h : ", "Collected all required frames");
                        _taskCompletionSource.TrySetResult(_dataInputBuffer.Take(_numberOfValidBytes).ToArray());
                        return;
                     }
                     else
                     {
                        _logger.File("Fb4h : ", "Ignored the frame data as it is not valid");
                     }
                  }
                  else
                  {
                     _dataInputBuffer.AddRange(frameData);
                     _logger.File("Fb4h : ", "Added frame " + frameNumber.ToString() + " to the buffer");
                     _logger.File("Fb4h : ", "Buffer length " + _dataInputBuffer.Count().ToString());
                     _frameToBeCollected++;
                     GetFrame(_currentFileType, _frameToBeCollected);
                  }
               }
            }
            else
            {
               _logger.File("Fb4h : ", "Invalid frame data received");
            }
         }
         catch (Exception ex)
         {
            Dispose();
            _taskCompletionSource.TrySetException(new DataFetchingException("Exception occured in Fb4HDataReceived", ex));
         }
      }

      /// <summary>
      /// Swallows every exception so it can run from catch blocks and callbacks without masking the
      /// original error.
      /// </summary>
      private void Dispose()
      {
         try
         {
            if (_cancellationToken != null)
            {
               _cancellationToken.Cancel();
            }
            if (_configFileChar != null)
            {
               _bleAdapter.StopNotify(_configFileChar);
            }
            _configFileChar = null;
         }
         catch (Exception) { }
      }

      /// <summary>
      /// The processor is resolved once from a short-lived scope and cached; later calls only open
      /// and close a scope.
      /// </summary>
      private void ResolveContainerObjects()
      {
         using (ILifetimeScope scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
         {
            if (_commandProcessor == null)
            {
               _commandProcessor = scope.Resolve<ICommandProcessor>();
            }
         }
      }

      /// <summary>
      /// Exact string comparison against the configured left and right addresses; a device matching
      /// neither gets Undefined, which is then sent in the frame commands.
      /// </summary>
      private EarSide GetEarSide(string hiId)
      {
         if(hiId.Equals(_configurationManager.RfAddressLeft))
         {
            return EarSide.Left;
         }
         if(hiId.Equals(_configurationManager.RfAddressRight))
         {
            return EarSide.Right;
         }
         return EarSide.Undefined;
      }
   }
}
