/*
 * Wraps one Clock connection and sends every fingerprint and user operation down a branch chosen
 * by the device type fixed at construction (ST_PRO, ST_PROR2, ST_Shine, ST_Vision) and, for
 * ST_Shine, by the sensor protocol (Sonmat or Zk). Enroll, Verify and Identify store their result
 * in a shared SensorRecord and signal completion through IsOperationCompleted. Some branches
 * finish before returning, while ST_Vision and ST_Shine with Zk finish later in event handlers, so
 * callers poll IsOperationCompleted and then read SensorRecrd. ST_Shine sensor calls need the
 * clock in PC mode, entered with WaitForPcControlStShine(true, …), while its clock user-table
 * calls need PC mode left with WaitForPcControlStShine(false, …). IsClockInPcMode tracks that
 * state between calls, so it must be kept accurate around each switch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BrirariaClocks;

namespace BRIRARIA.FingerDataAccess.Other
{
	/// <summary>
	/// The instance owns the Clock created in its constructor; Dispose passes disposal on to it, so
	/// the Clock must not be used after this object is disposed.
	/// </summary>
	public class ClockDeviceControl : IDisposable
	{
		/// <summary>SensorInfo</summary>
		public struct SensorInfo
		{
			/// <summary>UserId</summary>
			public long UserId;

			/// <summary>FingerIndex</summary>
			public Int32 FingerIndex;

			/// <summary>_fingerPerson</summary>
			Models.Person _fingerPerson;

			/// <summary>FingPerson</summary>
			public Models.Person FingPerson
			{
				get { return _fingerPerson; }
				set 
				{
					_fingerPerson = value; 
					// A non-null person overwrites UserId with its Perno, while assigning null
					// keeps the old UserId. In an object initializer that also sets UserId, the
					// later assignment wins.
					if (_fingerPerson != null)
						UserId = value.Perno;
				}
			}

			/// <summary>FingerNo</summary>
			public Int32 FingerNo;

			///<summary>Template</summary>
			public byte[] Template;
		}

		/// <summary>Adds the section to the clock when no section with the same name exists</summary>
		/// <param name="section">section</param>
		/// <returns>Id of the section in the clock</returns>
		int AddSection(Models.Section section)
		{
			int sectionId;
			SectionRecord tmpSection = new SectionRecord();
			// Every section id on the clock is read back one by one so names can be compared; the
			// clock is only written to when no name matches.
			List<int> userSections = _clock.GetSectionList();
			foreach (int sectionNo in userSections)
			{
				_clock.GetSectionInfo(sectionNo, ref tmpSection);
				// The ordinal comparison is case-sensitive, so "Sales" and "sales" count as
				// different sections. The first match returns its clock id unchanged, whatever
				// section.Id the model carries.
				if (string.CompareOrdinal(section.Name, tmpSection.Name) == 0) 
				{
					sectionId = tmpSection.Id;
					return sectionId;
				}
			}
			tmpSection = new SectionRecord();
			// The model's id is kept unless the clock already uses it for a differently named
			// section, in which case the highest existing id plus one is taken. With ids {1, 2,
			// 5}, a model id of 2 becomes 6 and a model id of 3 stays 3. When the clock has no
			// sections, Any is false, so Max is never called on the empty list.
			tmpSection.Id = userSections.Any(s => s.Equals(section.Id)) ? userSections.Max() + 1 : section.Id;
			tmpSection.Name = section.Name;
			HdlcResults hdlcResults = _clock.AddUpdateSection(tmpSection);
			if (hdlcResults == HdlcResults.ERROR_OK)
			{
				sectionId = tmpSection.Id;
				return sectionId;
			}
			// Any result other than ERROR_OK throws a plain Exception with no message; AddUser
			// does not catch it, so a failed section write aborts adding the user.
			throw new Exception();
		}
		/// <summary>Get user Section by use section Id</summary>
		/// <param name="sectionId">section Id</param>
		/// <returns></returns>
		Models.Section GetUserSection(int sectionId)
		{
			SectionRecord sectionRecord = new SectionRecord();
			// The clock fills the record through ref, and a false return throws. GetUser calls
			// this inside a per-user try, so a missing section skips that user.
			bool result = _clock.GetSectionInfo(sectionId, ref sectionRecord);
			if (!result)
				throw new Exception();
			return new Models.Section { Id = sectionRecord.Id, Name = sectionRecord.Name };
		}

		/// <summary>ClockDeviceType</summary>
		readonly Enums.ClockDeviceType _clockType;
		/// <summary>_clock</summary>
		readonly Clock _clock;
		/// <summary>_sensorRecord</summary>
		SensorRecord _sensorRecord;
		/// <summary>_sensorProtocolType</summary>
		ProtocolType _sensorProtocolType;

		/// <summary>ClockType</summary>
		public Enums.ClockDeviceType ClockType
		{
			get { return _clockType; }
		}

		/// <summary>SensorProtocolType</summary>
		public ProtocolType SensorProtocolType
		{
			get { return _sensorProtocolType; }
		}

		/// <summary>SensorRecrd</summary>
		public SensorRecord SensorRecrd
		{
			// Holds the record last written by Enroll, Verify, Identify or their completion
			// handlers. It is only meaningful once IsOperationCompleted is true, and after Verify
			// or Identify it can still be null when no attempt got an answer.
			get { return _sensorRecord; }
		}

		/// <summary>ScanState</summary>
		public ScanState ScanState { get; private set; }

		/// <summary>Get Firmware Version</summary>
		public string FirmWareVersion
		{
			get
			{
				// Reads the version from the device on every access, so each get is a round trip
				// to the clock.
				return _clock.GetFirmwareVersion();
			}
		}

		/// <summary>Clock</summary>
		public Clock Clock
		{
			get { return _clock; }
		}

		/// <summary>Clock RetryCount</summary>
		public int RetryCount
		{
			get
			{
				// Taken from the clock each time and used as the attempt bound in the ST_Shine
				// branch of Disconnect.
				return _clock.RetryCount;
			}
		}
		/// <summary>IsOperationCompleted</summary>
		public bool IsOperationCompleted { get; set; }
		/// <summary>IsClockInPcMode</summary>
		public bool IsClockInPcMode { get; set; }

		/// <summary>
		/// Alternates between SaveTemplateHigh and Save1Template across EnrollByTemplate calls in
		/// two-template modes. It starts at SaveTemplateHigh, so the first template of a pair is
		/// saved high and the second as a single template. The state lives on the instance, so
		/// pairs must be sent in order through one object.
		/// </summary>
		private EnrollOptions _flagEnrollOptionsForEnrollByTemplate = EnrollOptions.SaveTemplateHigh;
		/// <summary>
		/// Result of the previous two-template EnrollByTemplate call. The second call of a pair
		/// only reaches the sensor when this is still Scanned.
		/// </summary>
		private ScanState _lastScanResultForTwoTemplate = ScanState.Scanned;

		/// <summary>
		/// #1 constructor
		/// </summary>
		/// <param name="connection">connection</param>
		/// <param name="protocolType">protocolType</param>
		/// <param name="trtNumber">trtNumber</param>
		/// <param name="sensorProtocolType">sensorProtocolType</param>
		/// <param name="changeBaudRate">changeBaudRate</param>
		public ClockDeviceControl(Connection connection, ProtocolType protocolType, int trtNumber, ProtocolType sensorProtocolType, bool changeBaudRate)
		{
			// This constructor always sets the ST_PRO type and leaves protocol, terminal number
			// and sensor protocol to the caller. changeBaudRate is copied into the clock's
			// ClockSensor265AutoBaudRate setting.
			_clockType = Enums.ClockDeviceType.ST_PRO;
			_clock = new Clock(connection, protocolType, trtNumber, sensorProtocolType) { ClockSensor265AutoBaudRate = changeBaudRate };
			_sensorProtocolType = sensorProtocolType;
		}
		/// <summary>
		/// #2 constructor
		/// </summary>
		/// <param name="connection">connection</param>
		/// <param name="clockType">clockType</param>
		public ClockDeviceControl(Connection connection, Enums.ClockDeviceType clockType)
		{
			_clockType = clockType;
			// Uses HDLC with XOR encryption and the Sonmat sensor protocol, whatever device type
			// is passed in.
			_clock = new Clock(connection, ProtocolType.Hdlc, 1, 1, EncryptionMode.Xor, ProtocolType.Sonmat);
			_sensorProtocolType = ProtocolType.Sonmat;
		}
		/// <summary>
		/// #3 constructor
		/// </summary>
		/// <param name="connection">connection</param>
		/// <param name="clockType">clockType</param>
		/// <param name="fingerPrintType">fingerPrintType</param>
		public ClockDeviceControl(Connection connection, Enums.ClockDeviceType clockType, Enums.SensorType fingerPrintType)
		{
			_clockType = clockType;
			// SensorType.ZK selects the Zk sensor protocol, and any other value falls back to the
			// same Sonmat setup as the two-argument constructor.
			if (fingerPrintType == Enums.SensorType.ZK)
			{
				_clock = new Clock(connection, ProtocolType.Hdlc, 1, ProtocolType.Zk);
				_sensorProtocolType = ProtocolType.Zk;
			}
			else
			{
				_clock = new Clock(connection, ProtocolType.Hdlc, 1, 1, EncryptionMode.Xor, ProtocolType.Sonmat);
				_sensorProtocolType = ProtocolType.Sonmat;
			}
		}

		#region Control Event Connection

		/// <summary>Test Connection</summary>
		public bool TestConnection()
		{
			// ST_Vision first releases PC control, and any failure there is ignored so that the
			// connection test below still runs.
			if (_clockType == Enums.ClockDeviceType.ST_Vision)
			{
				try
				{
					_clock.WaitForPcControl(false);
				}
				catch
				{ }
			}
			else if (_clockType == Enums.ClockDeviceType.ST_Shine)
			{
				try
				{
					// When the code passes false (leave PC mode), it treats a true return as
					// success, so the flag is the negation. If that call throws, the fallback call
					// without opening a session is made and the flag is left unchanged.
					IsClockInPcMode = !Clock.WaitForPcControlStShine(false, false, false);
				}
				catch (Exception)
				{
					Clock.WaitForPcControlStShineWithoutOpenSession();
				}
			}

			// Every device type ends with the clock's own connection test, and its result is what
			// the caller gets.
			return _clock.TestConnection();
		}
		/// <summary>Connect and Prepare Clock</summary>
		public bool ConnectAndPrepareClock()
		{
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_PRO:
				case Enums.ClockDeviceType.ST_PROR2:
					bool connection;
					try
					{
						// ST_PRO and ST_PROR2 try a plain sensor connect first, with any exception
						// counted as failure. Only after that do they retry with
						// ConnectToSensor(true), and an exception during the retry returns false.
						connection = _clock.ConnectToSensor();
					}
					catch
					{
						connection = false;
					}
					if (!connection)
					{
						try
						{
							connection = _clock.ConnectToSensor(true);
						}
						catch
						{
							return false;
						}
					}
					return connection;

				case Enums.ClockDeviceType.ST_Shine:
					if (_sensorProtocolType == ProtocolType.Zk)
					{
						// For Zk, PC mode is entered if needed, but true is returned whatever the
						// outcome. Sonmat below returns the actual flag and turns exceptions into
						// false.
						if (!IsClockInPcMode)
							IsClockInPcMode = Clock.WaitForPcControlStShine(true, true, false);
						return true;
					}
					try
					{
						if (!IsClockInPcMode)
							IsClockInPcMode = _clock.WaitForPcControlStShine(true, true, false);
						return IsClockInPcMode;
					}
					catch
					{
						return false;
					}
				default:
					// ST_Vision and any other unlisted type start sensor management and wait 500
					// ms before returning its result.
					bool result = _clock.StartSensorManagement();
					Thread.Sleep(500);
					return result;
			}
		}
		///<summary>Try To disconnect</summary>
		public void Disconnect()
		{
			int cntRetry;
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_PRO:
					try
					{
						// ST_PRO cancels any pending operation, then disconnects the sensor and
						// finally the clock, with a 1 s pause between steps. Any failure is
						// swallowed after a short sleep.
						_clock.CancelOperation();
						Thread.Sleep(1000);
						_clock.DisconnectFromSensor();
						Thread.Sleep(1000);
						_clock.Disconnect();
					}
					catch
					{
						Thread.Sleep(100);
					}
					break;
				case Enums.ClockDeviceType.ST_PROR2:
					try
					{
						// ST_PROR2 only drops the sensor link, and the clock connection is left as
						// it is.
						_clock.DisconnectFromSensor();
					}
					catch (Exception) { }
					break;
				case Enums.ClockDeviceType.ST_Shine:
					cntRetry = 0;
					// Tries to leave PC mode, with RetryCount attempts in total. The inner loop
					// keeps counting and sleeping 1 s per attempt until the count is used up,
					// calling the device only while still in PC mode. With RetryCount 3 and
					// success on the first try, this still waits about 3 s.
					while (IsClockInPcMode && cntRetry < RetryCount)
					{
						while (cntRetry < RetryCount)
						{
							try
							{
								cntRetry++;
								if (IsClockInPcMode)
								{
									IsClockInPcMode = !Clock.WaitForPcControlStShine(false, true, true);
								}
								Thread.Sleep(1000);
							}
							catch (Exception)
							{
							}
						}

					}
					// If PC mode could not be left, the call that does not open a session is made
					// as a last step.
					if (IsClockInPcMode)
						_clock.WaitForPcControlStShineWithoutOpenSession();
					break;
				default:
					// ST_Vision and any other unlisted type stop sensor management and pause 500
					// ms.
					bool result = _clock.StopSensorManagement();
					Thread.Sleep(500);
					break;
			}
		}
		/// <summary>Connect To Clock And Sensor</summary>
		public bool TryConnectToSensor()
		{
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
					// Unlike ConnectAndPrepareClock, no branch here catches exceptions, so device
					// errors reach the caller.
					return _clock.StartSensorManagement();
				case Enums.ClockDeviceType.ST_Shine:
					if (_sensorProtocolType == ProtocolType.Zk)
					{
						if (!IsClockInPcMode)
							IsClockInPcMode = _clock.WaitForPcControlStShine(true, true, false);
						return IsClockInPcMode;
					}
					else
					{
						if (!IsClockInPcMode)
							IsClockInPcMode = _clock.WaitForPcControlStShine(true, true, false);
						return IsClockInPcMode;
					}
			}
			// ST_PRO, ST_PROR2 and any unlisted type connect straight away with
			// ConnectToSensor(true), without first trying the plain call.
			return _clock.ConnectToSensor(true);
		}
		/// <summary>ConnectToClock</summary>
		public void ConnectToClock()
		{
			switch (_clockType)
			{
				// Only ST_PRO opens the clock connection explicitly, and every other type returns
				// without doing anything.
				case Enums.ClockDeviceType.ST_PRO:
					_clock.Connect();
					break;
			}
		}
		/// <summary>Set,Save And Get Enroll</summary>
		/// <param name="enrollMode">new Enroll mode</param>
		/// <returns></returns>
		public bool SetAndSaveEnrollMode(SensorEnrollMode enrollMode)
		{
			switch (_clockType)
			{
				// ST_Vision has no sensor enroll mode to set, so it reports success without
				// contacting the device.
				case Enums.ClockDeviceType.ST_Vision:
					break;
				default:
					return _clock.SetAndSaveSensorEnrollMode(enrollMode);
			}
			return true;
		}
		/// <summary>Get Model</summary>
		/// <returns></returns>
		public string GetModel()
		{
			switch (_clockType)
			{
				// Only the ST_PRO types ask the device. The fixed strings for the other types are
				// lower-cased and searched by ShouldTemplateRotate: "St_Shine" becomes "st_shine".
				case Enums.ClockDeviceType.ST_PRO:
				case Enums.ClockDeviceType.ST_PROR2:
					return _clock.GetModel();
				case Enums.ClockDeviceType.ST_Shine:
					return "St_Shine";
				default:
					return "ST_Vision";
			}
		}
		/// <summary>GetClockEnrollMode</summary>
		/// <returns></returns>
		public SensorEnrollMode GetClockEnrollMode()
		{
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_PRO:
				case Enums.ClockDeviceType.ST_PROR2:
					return _clock.Sensor.GetEnrollMode();
				case Enums.ClockDeviceType.ST_Shine:
					// The ST_Shine Zk sensor is never queried and always reports one-scan
					// high-quality mode. ST_Vision and unlisted types always report
					// Save2TemplatesLow.
					if (_sensorProtocolType == ProtocolType.Zk)
						return SensorEnrollMode.OneTimeScanSaveTemplateaHigh;
					return _clock.Sensor.GetEnrollMode();
				default:
					return SensorEnrollMode.Save2TemplatesLow;
			}
		}
		/// <summary>GetClockRotateImageMode</summary>
		public RotateImageMode GetClockRotateImageMode()
		{
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
					break;
				default:
					// The ST_Shine Sonmat sensor is only reachable in PC mode, so PC mode is
					// entered before the rotate-mode query. The ST_Vision branch returns No
					// without asking the device.
					if (_clockType == Enums.ClockDeviceType.ST_Shine && SensorProtocolType == ProtocolType.Sonmat)
					{
						if (!IsClockInPcMode)
							IsClockInPcMode = _clock.WaitForPcControlStShine(true, true, false);
					}
					return _clock.Sensor.GetRotateImageMode();
			}
			return RotateImageMode.No;
		}
		/// <summary>GetSensorType</summary>
		/// <returns></returns>
		public SensorType GetSensorType()
		{
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
				case Enums.ClockDeviceType.ST_Shine:
					// ST_Vision and ST_Shine are reported as STMicrotouchChip without asking the
					// device.
					return SensorType.STMicrotouchChip;
				default:
					return _clock.Sensor.SensorType;
			}
		}
		/// <summary>GetSensorVersion</summary>
		/// <returns></returns>
		public string GetSensorVersion()
		{
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
				case Enums.ClockDeviceType.ST_Shine:
					// These two types have no sensor version query, so an empty string is
					// returned.
					return String.Empty;
				default:
					return _clock.Sensor.SensorVersion;
			}
		}
		///<summary>SetClockSensorImageFormat</summary>
		public void SetClockSensorImageFormat(Enums.FingerprintQuality fingerQuality)
		{
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
				case Enums.ClockDeviceType.ST_Shine:
					break;
				default:
					// The requested quality maps one-to-one onto the sensor image format. Any
					// other enum value leaves the current format unchanged, and ST_Vision and
					// ST_Shine ignore this call.
					switch (fingerQuality)
					{
						case Enums.FingerprintQuality.High:
							_clock.Sensor.ImageFormat = ImageFormat.High;
							break;
						case Enums.FingerprintQuality.Medium:
							_clock.Sensor.ImageFormat = ImageFormat.Medium;
							break;
						case Enums.FingerprintQuality.Low:
							_clock.Sensor.ImageFormat = ImageFormat.Low;
							break;
					}
					break;
			}
		}
		/// <summary>Check clockType For Transfer Template As Rotate</summary>
		/// <param name="rotateImageMode">rotateImageMode</param>
		/// <param name="clockType">clockType</param>
		/// <param name="sensorType">sensorType</param>
		/// <returns></returns>
		public bool ShouldTemplateRotate(RotateImageMode rotateImageMode, string clockType, string sensorType)
		{
			// Decides by case-insensitive substring tests on the model and sensor type strings,
			// and the first block that matches with a Yes or No mode returns. "St_Shine" with Yes
			// gives true, "ST-PRO R2" with Yes matches "r2" and gives false, and "ST-PRO" with an
			// "Optical" sensor and No gives true. Both strings must be non-null, because ToLower
			// is called on them.
			if (clockType.ToLower().Contains("st_shine") || clockType.ToLower().Contains("st_vision"))
			{
				if (rotateImageMode == RotateImageMode.Yes)
					return true;
				if (rotateImageMode == RotateImageMode.No)
					return false;
			}

			if (clockType.ToLower().Contains("r2"))
			{
				if (rotateImageMode == RotateImageMode.Yes)
					return false;
				if (rotateImageMode == RotateImageMode.No)
					return true;
			}
			if (sensorType.ToLower().Contains("stmicrotouchchip"))
			{
				if (rotateImageMode == RotateImageMode.Yes)
					return true;
				if (rotateImageMode == RotateImageMode.No)
					return false;
			}
			if (clockType.ToLower().Contains("st-pro") && sensorType.ToLower().Contains("optical"))
			{
				if (rotateImageMode == RotateImageMode.Yes)
					return false;
				if (rotateImageMode == RotateImageMode.No)
					return true;
			}

			// Only reached when no earlier block matched or the mode is neither Yes nor No. For
			// example, clockType "abc" with mode No satisfies the third clause and returns true.
			return clockType.ToLower().Equals("st_vision") ||
					(clockType.ToLower().Contains("st-pro") && sensorType.ToLower().Contains("optical") && rotateImageMode == RotateImageMode.Yes) ||
					(!clockType.ToLower().Contains("st-pro") && rotateImageMode == RotateImageMode.No) ||
					(clockType.ToLower().Contains("st-pro") && !sensorType.ToLower().Contains("optical") && rotateImageMode == RotateImageMode.No);
		}
		///<summary>GetEnrolledFigerPrintTemplateCount</summary>
		///<returns>return enrolled TemplateCount</returns>
		public int GetEnrolledFigerPrintTemplateCount()
		{
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
					// ST_Vision derives the enrolled count from capacity minus free capacity: a
					// capacity of 3000 with 2950 free gives 50.
					int clockCapacity = _clock.ReadSensorCapacity();
					int clockFreeCapacity = _clock.ReadSensorFreeCapacity();
					return clockCapacity - clockFreeCapacity;
				case Enums.ClockDeviceType.ST_Shine:
					try
					{
						// ST_Shine enters PC mode first, and any failure, including failing to
						// enter PC mode, is reported as 0 enrolled templates.
						if (!IsClockInPcMode)
							IsClockInPcMode = _clock.WaitForPcControlStShine(true, true, false);
						return _clock.Sensor.GetEnrolledFingerprintTemplatesCount();
					}
					catch (Exception)
					{
						return 0;
					}
			}
			return _clock.Sensor.GetEnrolledFingerprintTemplatesCount();
		}
		///<summary>GetAvailableFingerPrintTemplatesCount</summary>
		public int GetAvailableFingerPrintTemplatesCount()
		{
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_PRO:
				case Enums.ClockDeviceType.ST_PROR2:
				case Enums.ClockDeviceType.ST_Shine:
					try
					{
						// Sensor-based types ask the sensor directly, and a failure reads as 0
						// available. ST_Vision and unlisted types use the clock's free capacity
						// and do not catch errors.
						return _clock.Sensor.GetAvailableFingerprintTemplatesCount();
					}
					catch (Exception)
					{
						return 0;
					}
				default:
					return _clock.ReadSensorFreeCapacity();
			}
		}
		#endregion

		#region Sensor Event

		/// <summary>Enroll Finger</summary>
		public void Enroll(long perno, int fingerNo)
		{
			// Cleared first, so a caller polling after this call waits for the branch below or its
			// event handler to set it again.
			IsOperationCompleted = false;
			EmployeeRecord employeeRecord;
			long number;
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
					try
					{
						// FirstOrDefault yields 0 when perno is not in the clock's user list, so
						// the user lookup then runs for number 0.
						number = _clock.GetUserList().FirstOrDefault(l => l.Equals(perno));
						_clock.GetUserInfo(number, out employeeRecord);
						// The handler is attached before the asynchronous enroll starts so its
						// completion cannot be missed. If anything throws, the handler is detached
						// and the operation is marked complete before rethrowing, so a polling
						// caller does not wait forever.
						_clock.EnrollFingerprintCompleted += EnrollCompleted;
						_clock.EnrollFingerprintAsync(perno, fingerNo);
					}
					catch (Exception)
					{
						_clock.EnrollFingerprintCompleted -= EnrollCompleted;
						IsOperationCompleted = true;
						throw;
					}
					break;
				case Enums.ClockDeviceType.ST_Shine:
					if (!IsClockInPcMode)
						IsClockInPcMode = _clock.WaitForPcControlStShine(true, true, false);
					if (_sensorProtocolType == ProtocolType.Sonmat)
					{
						// In Save2TemplatesLow mode, a user who already has 10 templates on the
						// sensor gets a synthesized SensorAlreadyHasFiveTemplates record and no
						// scan starts. Convert.ToInt32 throws OverflowException for a perno
						// outside the int range.
						if (_clock.Sensor.GetEnrollMode() == SensorEnrollMode.Save2TemplatesLow)
						{
							_sensorRecord = _clock.Sensor.GetUserTemplatesCount(Convert.ToInt32(perno)) != 10 ? _clock.Sensor.EnrollByScan(Convert.ToInt32(perno), EnrollOptions.SaveTemplateHigh) : new SensorRecord { ScanState = ScanState.SensorAlreadyHasFiveTemplates };
						}
						else
							_sensorRecord = _clock.Sensor.EnrollByScan((int)perno, EnrollOptions.SaveTemplateHigh);
						// The Sonmat path scans synchronously, so the result is final when the
						// flag is set here.
						IsOperationCompleted = true;
					}
					else if (_sensorProtocolType == ProtocolType.Zk)
					{
						// The record is reset to Size 0 before the asynchronous Zk enroll so
						// progress values start fresh. Completion and progress handlers are
						// attached before starting, and IsOperationCompleted stays false until the
						// completion handler runs.
						_sensorRecord = new SensorRecord { Size = 0 };
						_clock.EnrollFingerprintCompleted += ClockOnEnrollFingerprintCompleted;
						_clock.EnrollFingerprintChangedProgress += ClockOnEnrollFingerprintChangeProgress;
						_clock.EnrollFingerprintShineZkAsync(perno, fingerNo);
					}
					break;
				default:
					int intperno;
					try { intperno = Convert.ToInt32(perno); }
					catch { throw; }
					// Same 10-template guard as the ST_Shine Sonmat branch, but each scan is saved
					// with Save1Template instead of SaveTemplateHigh.
					if (_clock.Sensor.GetEnrollMode() == SensorEnrollMode.Save2TemplatesLow)
					{
						_sensorRecord = _clock.Sensor.GetUserTemplatesCount(intperno) != 10 ? _clock.Sensor.EnrollByScan(intperno, EnrollOptions.Save1Template) : new SensorRecord { ScanState = ScanState.SensorAlreadyHasFiveTemplates };
					}
					else
						_sensorRecord = _clock.Sensor.EnrollByScan((int)perno, EnrollOptions.Save1Template);
					IsOperationCompleted = true;
					break;
			}

		}

		public SensorRecord EnrollZk(long perno, int fingerNo, EnrollOptions enrollOptions)
		{
			// A synchronous pass-through where the caller chooses the enroll options. It does not
			// touch _sensorRecord or IsOperationCompleted, and fingerNo is not used.
			return _clock.Sensor.EnrollByScan(Convert.ToInt32(perno), enrollOptions);
		}

		/// <summary>Completed Enroll</summary>
		void EnrollCompleted(object sender, EnrollFingerprintEventArgs e)
		{
			// Detached first so the handler runs once per Enroll call. On cancellation, whatever
			// record was stored before is kept and only completion is signalled.
			_clock.EnrollFingerprintCompleted -= EnrollCompleted;
			if (e.Cancelled)
			{
				IsOperationCompleted = true;
				return;
			}
			_sensorRecord = new SensorRecord { ScanState = e.SensorResult.ScanState, Quality = e.SensorResult.Quality };
			IsOperationCompleted = true;
		}
		/// <summary>Completed Enroll</summary>
		void ClockOnEnrollFingerprintCompleted(object sender, EnrollFingerprintEventArgs e)
		{
			// Same pattern as EnrollCompleted for the ST_Shine Zk path. Only this completion
			// handler detaches itself, and the progress handler stays attached.
			_clock.EnrollFingerprintCompleted -= ClockOnEnrollFingerprintCompleted;
			if (e.Cancelled)
			{
				IsOperationCompleted = true;
				return;
			}
			_sensorRecord = new SensorRecord { ScanState = e.SensorResult.ScanState, Quality = e.SensorResult.Quality };
			IsOperationCompleted = true;
		}
		/// <summary>Enroll progress changed</summary>
		void ClockOnEnrollFingerprintChangeProgress(object sender, EnrollFingerprintEventArgs e)
		{
			// Each progress event replaces the record with a new one carrying only Size. ScanState
			// and Quality stay at their defaults until the completion handler writes the final
			// record.
			_sensorRecord = new SensorRecord { Size = 0 };
			_sensorRecord.Size = e.SensorResult.Size;
		}
		/// <summary>Enroll by template</summary>
		/// <param name="cardNumer">cardNumer</param>
		/// <param name="fingerNo">fingerNo</param>
		/// <param name="template">template</param>
		/// <param name="templateNo">templateNo</param>
		/// <param name="enrollMode">enrollMode</param>
		/// <returns></returns>
		public ScanState EnrollByTemplate(long cardNumer, int fingerNo, byte[] template, int templateNo, SensorEnrollMode enrollMode)
		{
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
					ScanState scanState = default(ScanState);
					// ST_Vision stores the template through the clock under the given finger and
					// template number, and reports the result through the ref ScanState.
					_clock.AddTemplate(cardNumer, fingerNo, templateNo, template, ref scanState);
					return scanState;
			}
			if (_sensorProtocolType == ProtocolType.Zk)
				return _clock.Sensor.EnrollByTemplate((int)cardNumer, template, EnrollOptions.SaveTemplateMedium).ScanState;
			else
			{
				// Two-template modes alternate calls. Starting fresh, call 1 saves with
				// SaveTemplateHigh and the flag flips to Save1Template. Call 2 then sends with
				// Save1Template only if call 1 returned Scanned; otherwise it sends nothing and
				// returns call 1's result again. Either way the flag flips back to
				// SaveTemplateHigh for the next pair.
				if (enrollMode == SensorEnrollMode.Save2TemplatesHigh
					|| enrollMode == SensorEnrollMode.Save2TemplatesLow)
				{
					if (_flagEnrollOptionsForEnrollByTemplate == EnrollOptions.Save1Template && _lastScanResultForTwoTemplate == ScanState.Scanned)
					{
						_lastScanResultForTwoTemplate = _clock.Sensor.EnrollByTemplate((int)cardNumer, template, EnrollOptions.Save1Template).ScanState;
					}

					else if (_flagEnrollOptionsForEnrollByTemplate == EnrollOptions.SaveTemplateHigh)
					{
						_lastScanResultForTwoTemplate = _clock.Sensor.EnrollByTemplate((int)cardNumer, template, EnrollOptions.SaveTemplateHigh).ScanState;
					}
					if (_flagEnrollOptionsForEnrollByTemplate == EnrollOptions.SaveTemplateHigh)
						_flagEnrollOptionsForEnrollByTemplate = EnrollOptions.Save1Template;
					else if (_flagEnrollOptionsForEnrollByTemplate == EnrollOptions.Save1Template)
						_flagEnrollOptionsForEnrollByTemplate = EnrollOptions.SaveTemplateHigh;
				}
				else
				{
					// Single-template modes always save high, and the alternating flag keeps its
					// current position.
					_lastScanResultForTwoTemplate = _clock.Sensor.EnrollByTemplate((int)cardNumer, template, EnrollOptions.SaveTemplateHigh).ScanState;
				}
				return _lastScanResultForTwoTemplate;
			}

		}

		/// <summary>EnableDisableZkSensor</summary>
		/// <returns></returns>
		public bool EnableDisableZkSensor(bool Enable)
		{
			// Not limited to any device type. An exception from the sensor call returns false, and
			// true only means no exception was raised.
			try
			{
				if (Enable)
					_clock.Sensor.EnableSensor();
				else
					_clock.Sensor.DisableSensor();
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		#region New Methods STVisionDLL

		public HdlcFullPersonItemResults AddFullPersonItem(SectionRecord section, EmployeeRecord employee, bool moveEmployeeImage, bool moveFingerprintImage)
		{
			// Only ST_Vision supports this command; other types get UnknownCommand without
			// contacting the device.
			if (_clockType != Enums.ClockDeviceType.ST_Vision)
				return HdlcFullPersonItemResults.UnknownCommand;
			return _clock.AddFullPersonItem(section, employee, moveEmployeeImage, moveFingerprintImage);
		}

		#endregion

		#endregion

		#region sensorManagmentEvents

		/// <summary>Verify By Card PerNo</summary>
		/// <param name="perno">PerNo</param>
		public void Verify(long perno)
		{
			// Both are cleared first, so a null record after completion means no attempt produced
			// an answer.
			_sensorRecord = null;
			IsOperationCompleted = false;
			int cnt;
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
					// ST_Vision verifies asynchronously, and VerifyCompleted sets the record and
					// the completion flag.
					_clock.VerifyFingerprintCompleted += VerifyCompleted;
					_clock.VerifyFingerprintAsync(perno);
					break;
				case Enums.ClockDeviceType.ST_Shine:
					try
					{
						cnt = 0;
						// A null result is treated as no answer. Sonmat re-enters PC mode if
						// needed before retrying.
						_sensorRecord = _clock.Sensor.Verify((int)perno);
						if (_sensorRecord == null)
						{
							var cntr = 0;
							if (SensorProtocolType == ProtocolType.Sonmat)
								if (!IsClockInPcMode)
									IsClockInPcMode = _clock.WaitForPcControlStShine(true, true, false);
							// Retries every 200 ms and stops at the first non-null result or after
							// RetryCount retries, testing the link between attempts. With
							// RetryCount 3 there are at most four Verify calls and two connection
							// tests. The stop test only triggers for a positive RetryCount.
							while (true)
							{
								Thread.Sleep(200);

								_sensorRecord = _clock.Sensor.Verify((int)perno);
								if (_sensorRecord != null)
								{
									break;
								}
								cntr++;
								if (cntr == _clock.Sensor.RetryCount)
								{
									break;
								}
								_clock.Sensor.TestConnection();
							}
						}
					}
					catch
					{ }
					// Exceptions are swallowed above, so completion is always signalled and the
					// record may still be null.
					IsOperationCompleted = true;
					break;
				default:
					try
					{
						_sensorRecord = _clock.Sensor.Verify((int)perno);
						if (_sensorRecord == null)
						{
							int cntRetry = 0;
							// Non-Shine sensor types reconnect with ConnectToSensor(true) before
							// the same 200 ms retry loop.
							_clock.ConnectToSensor(true);
							while (true)
							{
								Thread.Sleep(200);
								_sensorRecord = _clock.Sensor.Verify((int)perno);
								if (_sensorRecord != null)
								{
									break;
								}
								cntRetry++;
								if (cntRetry == _clock.Sensor.RetryCount)
								{
									break;
								}
								_clock.Sensor.TestConnection();
							}
						}
					}
					catch
					{ }
					IsOperationCompleted = true;
					break;
			}
		}
		/// <summary>Completed Verify Event</summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		void VerifyCompleted(object sender, VerifyFingerprintEventArgs e)
		{
			_clock.VerifyFingerprintCompleted -= VerifyCompleted;
			// Here the event's SensorResult is used directly as the ScanState, so only the state
			// is filled in.
			_sensorRecord = new SensorRecord
			{
				ScanState = e.SensorResult
			};
			IsOperationCompleted = true;
		}

		/// <summary>Identify Finger</summary>
		public void Identify()
		{
			_sensorRecord = null;
			IsOperationCompleted = false;
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
					_clock.IdentifyFingerprintCompleted += IdentifyCompleted;
					// ST_Vision identifies asynchronously, and IdentifyCompleted fills in the
					// record and the completion flag.
					_clock.IdentifyFingerprintAsync();
					break;
				case Enums.ClockDeviceType.ST_Shine:
					_sensorRecord = _clock.Sensor.Identify();
					if (_sensorRecord == null)
					{
						int cntRetry = 0;
						if (SensorProtocolType == ProtocolType.Sonmat)
						{
							if (!IsClockInPcMode)
								IsClockInPcMode = _clock.WaitForPcControlStShine(true, true, false);
						}
						else
						{
							if (!IsClockInPcMode)
								IsClockInPcMode = _clock.WaitForPcControlStShine(true, true, false);
						}
						// Same retry scheme as Verify: a 200 ms pause, at most RetryCount retries
						// and a stop on the first non-null result. This method has no try/catch,
						// so a device exception reaches the caller and leaves IsOperationCompleted
						// false.
						while (true)
						{
							Thread.Sleep(200);
							_sensorRecord = _clock.Sensor.Identify();
							if (_sensorRecord != null)
							{
								break;
							}
							cntRetry++;
							if (cntRetry == _clock.Sensor.RetryCount)
							{
								break;
							}
							// The connection test between retries only runs for Sonmat.
							if (SensorProtocolType == ProtocolType.Sonmat)
								_clock.Sensor.TestConnection();
						}
					}
					IsOperationCompleted = true;
					break;
				default:
					_sensorRecord = _clock.Sensor.Identify();
					if (_sensorRecord == null)
					{
						int cntRetry = 0;
						// Non-Shine sensor types reconnect with ConnectToSensor(true) before
						// retrying.
						_clock.ConnectToSensor(true);
						while (true)
						{
							Thread.Sleep(200);
							_sensorRecord = _clock.Sensor.Identify();
							if (_sensorRecord != null)
							{
								break;
							}
							cntRetry++;
							if (cntRetry == _clock.Sensor.RetryCount)
							{
								break;
							}
							_clock.Sensor.TestConnection();
						}
					}
					IsOperationCompleted = true;
					break;
			}
		}
		/// <summary>CompletedIdentifyEvent</summary>
		void IdentifyCompleted(object sender, IdentifyFingerprintEventArgs e)
		{
			try
			{
				// Detached on arrival so one handler call serves one Identify. The record carries
				// only ScanState and the matched ID. If reading the event data throws, the error
				// is swallowed and IsOperationCompleted stays false.
				_clock.IdentifyFingerprintCompleted -= IdentifyCompleted;
				_sensorRecord = new SensorRecord
				{
					ScanState = e.SensorResult.ScanState,
					ID = e.SensorResult.ID
				};
				IsOperationCompleted = true;
			}
			catch (Exception)
			{ }
		}

		#endregion

		#region Manage Clock Events
		/// <summary>UploadUserPic</summary>
		/// <param name="person">userData</param>
		public bool AddUserPic(Models.Person person)
		{
			MemoryStream memoryStream = new MemoryStream();
			// If the clock already returns a picture for this person, nothing is uploaded and true
			// is returned, so an existing picture is never replaced here.
			if (_clock.GetUserPicture(person.Perno, ref memoryStream))
				return true;
			// The MemoryStream constructor throws ArgumentNullException when PersonelImage is
			// null.
			MemoryStream imageStream = new MemoryStream(person.PersonelImage);
			return _clock.SendUserPicture(person.Perno, imageStream);
		}
		/// <summary>WriteLog</summary>
		/// <param name="Message">Message</param>
		static public void WriteLog(string Message)
		{

			try
			{
				// Writes to ProcessLog.log in the current working directory. OpenOrCreate followed
				// by a seek to the end appends, and every failure is ignored.
				using (FileStream fileStream = new FileStream(@"ProcessLog.log", FileMode.OpenOrCreate))
				{
					fileStream.Seek(fileStream.Length, SeekOrigin.Begin);
					// The '/' characters in this format are replaced by the current culture's date
					// separator. ASCII encoding below writes any non-ASCII character as '?'.
					Message = string.Format("{0:yyyy/MM/dd HH:mm:ss} {1}", DateTime.Now, Message);
					var byteMessage = Encoding.ASCII.GetBytes(Message);
					fileStream.Write(byteMessage, 0, byteMessage.Count());
					// Disposing the StreamWriter writes the newline and closes the underlying file
					// stream.
					using (StreamWriter streamWriter = new StreamWriter(fileStream))
					{
						streamWriter.WriteLine();
					}
					fileStream.Close();
				}
			}
			catch
			{ }
		}

		/// <summary>Add User</summary>
		/// <param name="person">person</param>
		/// <param name="MoveEmployeeImage">MoveEmployeeImage</param>
		public void AddUser(Models.Person person, bool MoveEmployeeImage)
		{
			// Only ST_Vision and ST_Shine store users; any other type returns without doing
			// anything.
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
				case Enums.ClockDeviceType.ST_Shine:
					int sectionId = 0;
					// Only ST_Vision syncs the person's section; ST_Shine users are written with
					// section id 0.
					if (_clockType == Enums.ClockDeviceType.ST_Vision)
						sectionId = AddSection(person.Section);
					// ST_Shine leaves PC mode before writing to the clock's user table.
					if (_clockType == Enums.ClockDeviceType.ST_Shine)
						if (IsClockInPcMode)
							IsClockInPcMode = !Clock.WaitForPcControlStShine(false, true, false);
					List<long> currentUserList = _clock.GetUserList();
					EmployeeRecord employeeRecord = new EmployeeRecord
					{
						EmployeeId = person.Perno,
						FirstName = person.FirstName,
						LastName = person.LastName,
						GetIoImage = person.GetIoImage,
						IsIoAllowed = person.IsIoAllowed,
						Manager = person.Manager,
						ManagerPassword = person.ManagerPassword,
						SectionId = sectionId,
						CardId = person.CardNumber,
						IsRelayAllowed = person.IsRelayAllowed
					};
					// Finger numbers 1 to 10 map to flags 0 to 9, so finger 3 sets
					// Fingerprints[2]. Numbers outside that range are skipped.
					if (person.FingerPrints != null)
					{
						foreach (var fingerPrint in person.FingerPrints)
							if (fingerPrint.FingerNumber >= 1 && fingerPrint.FingerNumber <= 10)
								employeeRecord.Fingerprints[fingerPrint.FingerNumber - 1] = true;
					}
					HdlcResults hdlcResults = HdlcResults.ERROR_UNKNOWN;
					if (_clockType == Enums.ClockDeviceType.ST_Vision)
						hdlcResults = _clock.AddUpdateUser(employeeRecord);
					else if (_clockType == Enums.ClockDeviceType.ST_Shine)
						hdlcResults = _clock.AddUpdateUserStShine(employeeRecord);
					switch (hdlcResults)
					{
						case HdlcResults.ERROR_OK:
							// The picture is sent only for ST_Vision, when requested and
							// non-empty. If it fails, the newly added user is deleted before
							// throwing so that no user is left without a picture.
							if (person.PersonelImage != null && person.PersonelImage.Length != 0 &&
								MoveEmployeeImage
								&& _clockType == Enums.ClockDeviceType.ST_Vision)
							{
								// The stream is created writable and publicly visible over the
								// whole image array.
								MemoryStream imageStream = new MemoryStream(person.PersonelImage, 0, person.PersonelImage.Length, true, true);
								if (!_clock.SendUserPicture(person.Perno, imageStream))
								{
									_clock.DeleteUser(person.Perno);
									throw new Exception();
								}
							}
							break;
						// Memory full and every other non-OK result throw the same plain
						// Exception, so the caller cannot tell them apart.
						case HdlcResults.ERROR_MEMORYFULL:
							throw new Exception();
						default:
							throw new Exception();
					}

					try
					{
						// ST_Shine goes back into PC mode after the user write. A failure is
						// retried once in the catch, and a second failure propagates.
						if (_clockType == Enums.ClockDeviceType.ST_Shine)
							if (!IsClockInPcMode)
								IsClockInPcMode = Clock.WaitForPcControlStShine(true, true, false);
					}
					catch (Exception)
					{
						if (_clockType == Enums.ClockDeviceType.ST_Shine)
							if (!IsClockInPcMode)
								IsClockInPcMode = Clock.WaitForPcControlStShine(true, true, false);
					}
					break;
			}
		}
		/// <summary>GetUser</summary>
		/// <param name="fingerPrintModel">fingerPrintModel</param>
		/// <param name="_InTransferTemplate">_InTransferTemplate</param>
		/// <returns></returns>
		public List<InTransferingFormatTemplate> GetUser(FingFaceContext fingerPrintModel,
			out List<InTransferingFormatTemplate> _InTransferTemplate)
		{
			EmployeeRecord employeeRecord = new EmployeeRecord();
			List<SensorInfo> sensorInfoList = new List<SensorInfo>();
			List<InTransferingFormatTemplate> inTransferingFormatTemplates = new List<InTransferingFormatTemplate>();
			_InTransferTemplate = new List<InTransferingFormatTemplate>();
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Shine:
					try
					{
						// The ST_Shine sensor data is read in PC mode, and PC mode is then left to
						// read the clock's user table. The finally block re-enters it on every
						// exit, including exceptions.
						if (!IsClockInPcMode)
							IsClockInPcMode = Clock.WaitForPcControlStShine(true, true, false);

						List<Models.Person> users = new List<Models.Person>();
						List<SensorUser> sensorUserIdList = _clock.Sensor.GetUserIDList();
						// A left outer join keeps every sensor entry. fingPerson is null when no
						// known person has that UserId.
						var sensorUserList =
							from sensorUser in sensorUserIdList
							join person in fingerPrintModel.Persons on sensorUser.UserId equals person.Perno into personGroup
							from fingPerson in personGroup.DefaultIfEmpty()
							select new { sensorUser.UserId, sensorUser.SubID, fingPerson };

						var enrllMode = _clock.Sensor.GetEnrollMode();
						if (IsClockInPcMode)
							IsClockInPcMode = !Clock.WaitForPcControlStShine(false, true, false);
						var employeeNoList = _clock.GetUserList();
						foreach (var employee in employeeNoList)
						{
							try
							{
								var result = _clock.GetUserInfoStShine(
									employee, ref employeeRecord);
								// A false read throws into the per-user catch, so that user is
								// silently skipped.
								if (!result)
									throw new Exception();
								Models.Person person = new Models.Person()
								{
									FirstName = employeeRecord.FirstName,
									LastName = employeeRecord.LastName,
									Perno = employee,
									GetIoImage = employeeRecord.GetIoImage,
									IsIoAllowed = employeeRecord.IsIoAllowed,
									Manager = employeeRecord.Manager,
									ManagerPassword = employeeRecord.ManagerPassword,
									CardNumber = string.IsNullOrEmpty(employeeRecord.CardId.Trim()) ? "0" : employeeRecord.CardId.Trim()
								};
								// Only the employee record is changed here, and the Person built
								// above is left as it is.
								if (employeeRecord.SectionId == 0)
									employeeRecord.SectionId = 1;
								users.Add(person);
							}
							catch (Exception)
							{ }
						}
						foreach (Models.Person user in users)
						{
							try
							{
								// Numbers one user's sensor entries. In two-template modes, SubIDs
								// 0, 1, 2, 3 give fingers 1, 1, 2, 2, because only even SubIDs
								// start a new finger. In other modes every entry is a new finger:
								// 1, 2, 3, 4. pernoForFingerCount restarts at 0 for each user, so
								// the user's first entry resets the finger number to 1.
								int finger_No = 1;
								int finger_Count = 0;
								long pernoForFingerCount = 0;
								foreach (var sensorUser in sensorUserList)
								{
									if (sensorUser.UserId == user.Perno)
									{
										if (user.Perno == pernoForFingerCount)
										{
											if (enrllMode == SensorEnrollMode.Save2TemplatesLow ||
												enrllMode == SensorEnrollMode.Save2TemplatesHigh)
											{
												if (sensorUser.SubID % 2 == 0)
													finger_No++;
											}
											else
												finger_No++;
										}
										else
										{
											pernoForFingerCount = user.Perno;
											finger_No = 1;
										}
										sensorInfoList.Add(new SensorInfo()
										{
											FingerIndex = sensorUser.SubID,
											FingPerson = user,
											UserId = user.Perno,
											FingerNo = finger_No
										});
										InTransferingFormatTemplate inTransferingFormatTemplate = new InTransferingFormatTemplate()
										{
											FingerIndex = sensorUser.SubID,
											Person = user,
											PersonId = user.Perno,
											FingerNumber = finger_No,
											CardNumber = user.CardNumber,
											SensorType = Enums.SensorType.ZK,
											Identification = Enums.IdentificationMode.FingerPrintOnly
										};
										inTransferingFormatTemplates.Add(inTransferingFormatTemplate);
										finger_Count++;
									}

								}
								// A user with no sensor entries but a card gets a card-only
								// placeholder with FingerIndex and FingerNumber -1. DeleteTemplate
								// treats finger number -1 as a request to delete the whole user.
								if (finger_Count == 0 && !String.IsNullOrEmpty(user.CardNumber.Trim()))
								{
									sensorInfoList.Add(new SensorInfo()
									{
										FingerIndex = 0,
										FingPerson = user,
										UserId = user.Perno,
										FingerNo = -1
									});
									InTransferingFormatTemplate inTransferingFormatTemplate = new InTransferingFormatTemplate()
									{
										FingerIndex = -1,
										Person = user,
										PersonId = user.Perno,
										FingerNumber = -1,
										CardNumber = user.CardNumber,
										SensorType = Enums.SensorType.ZK,
										Identification = Enums.IdentificationMode.CardOnly
									};
									inTransferingFormatTemplates.Add(inTransferingFormatTemplate);

									InTransferingFormatTemplate inTransferingFormatTemplateCard = new InTransferingFormatTemplate
									{
										Person = new Models.Person
										{
											Perno = user.Perno,
											CardNumber = user.CardNumber,
											ClockDevices = user.ClockDevices,
											Authority = user.Authority,
											CardNumberHex = user.CardNumberHex,
											CheckMethodType = user.CheckMethodType,
											Description = user.Description,
											FirstName = user.FirstName,
											FullName = user.FullName,
											GetIoImage = user.GetIoImage,
											IdentificationMode = user.IdentificationMode,
											InClockName = user.InClockName,
											IsIoAllowed = user.IsIoAllowed,
											IsRelayAllowed = user.IsRelayAllowed,
											LastName = user.LastName,
											Manager = user.Manager,
											ManagerPassword = user.ManagerPassword,
											Password = user.Password,
											PersonelImage = user.PersonelImage,
											Section = user.Section,
											TempraryCheckMethodType = user.TempraryCheckMethodType,
											TempraryIdentificationMode = user.TempraryIdentificationMode,
											TempraryOpenDoorType = user.TempraryOpenDoorType
										},
										FingerPrint = new FingerDataAccess.Models.FingerPrint
										{
											CardNumber = inTransferingFormatTemplate.CardNumber,
											FingerIndex = inTransferingFormatTemplate.FingerIndex,
											FingerNumber = inTransferingFormatTemplate.FingerNumber,
											Image = inTransferingFormatTemplate.Image,
											Perno = inTransferingFormatTemplate.PersonId,
											PersonName = inTransferingFormatTemplate.PersonName,
											Quality = inTransferingFormatTemplate.Quality,
											Template = inTransferingFormatTemplate.TemplateFing
										},
										Identification = Enums.IdentificationMode.FingerPrintOnly
									};
								}
							}
							catch (Exception)
							{ }
						}
						// The out parameter and the return value are the same list instance.
						_InTransferTemplate.AddRange(inTransferingFormatTemplates);
						return _InTransferTemplate;
					}
					finally
					{
						// PC mode is restored even when an exception is leaving the method. An
						// exception thrown here replaces the original one.
						if (!IsClockInPcMode)
							IsClockInPcMode = Clock.WaitForPcControlStShine(true, true, false);
					}
				case Enums.ClockDeviceType.ST_Vision:
					try
					{
						// PC control is held for the whole read and released in the finally block,
						// even if the read fails.
						_clock.WaitForPcControl(true);
						var employeeNoList = _clock.GetUserList();
						foreach (var employee in employeeNoList)
						{
							try
							{
								int fingerIndex = 0;
								var result = _clock.GetUserInfo(
									employee, out employeeRecord);
								if (!result)
									throw new Exception();
								Models.Person person = new Models.Person()
								{
									FirstName = employeeRecord.FirstName,
									LastName = employeeRecord.LastName,
									Perno = employee,
									GetIoImage = employeeRecord.GetIoImage,
									IsIoAllowed = employeeRecord.IsIoAllowed,
									Manager = employeeRecord.Manager,
									ManagerPassword = employeeRecord.ManagerPassword,
									CardNumber = string.IsNullOrEmpty(employeeRecord.CardId.Trim()) ? "0" : employeeRecord.CardId.Trim()
								};
								if (employeeRecord.SectionId == 0)
									employeeRecord.SectionId = 1;
								person.Section = GetUserSection(employeeRecord.SectionId);
								int fingCnt = 0;
								int fingerNo;
								// Each set finger flag adds two entries with consecutive indexes,
								// while the index advances by only one per finger. Fingers 1 and 2
								// therefore get indexes 0, 1 and 1, 2.
								for (fingerNo = 0; fingerNo < employeeRecord.Fingerprints.Count(); fingerNo++)
								{
									if (employeeRecord.Fingerprints[fingerNo])
									{
										sensorInfoList.Add(new SensorInfo()
										{
											FingerIndex = fingerIndex,
											FingPerson = person,
											UserId = employee,
											FingerNo = fingerNo + 1
										});
										sensorInfoList.Add(new SensorInfo()
										{
											FingerIndex = fingerIndex + 1,
											FingPerson = person,
											UserId = employee,
											FingerNo = fingerNo + 1
										});
										fingerIndex++;
										fingCnt++;
									}
								}
								// A user with no fingers but a card id gets a single card entry
								// with FingerNo -1.
								if (fingCnt == 0 && !String.IsNullOrEmpty(employeeRecord.CardId.Trim()))
								{
									sensorInfoList.Add(new SensorInfo()
									{
										FingerIndex = fingerIndex,
										FingPerson = person,
										UserId = employee,
										FingerNo = -1
									});
									fingerIndex++;
								}
								try
								{
									// One template per user is returned, with the last index
									// handed out minus one. Two fingers give index 1, and a user
									// with neither fingers nor a card gets -1.
									InTransferingFormatTemplate inTransferingFormatTemplate = new InTransferingFormatTemplate()
									{
										FingerIndex = fingerIndex - 1,
										Person = person,
										PersonId = employee,
										FingerNumber = -1,
										CardNumber = person.CardNumber,
										Identification = Enums.IdentificationMode.FingerPrintOnly
									};
									inTransferingFormatTemplates.Add(inTransferingFormatTemplate);
								}
								catch (Exception)
								{ }
							}
							catch (Exception)
							{ }
						}
						_InTransferTemplate.AddRange(inTransferingFormatTemplates);
						return _InTransferTemplate;
					}
					finally
					{
						_clock.WaitForPcControl(false);
					}
			}
			// ST_PRO and other sensor-only types have no clock user table, so each sensor entry
			// yields a person whose card number is the UserId as text.
			List<SensorUser> sensorUserIdList1 = _clock.Sensor.GetUserIDList();
			var query =
						from sensorUser in sensorUserIdList1
						join person in fingerPrintModel.Persons on sensorUser.UserId equals person.Perno into personGroup
						from fingPerson in personGroup.DefaultIfEmpty()
						select new { sensorUser.UserId, sensorUser.SubID, fingPerson };
			foreach (var work in query)
			{
				try
				{
					Models.Person person =
						new Models.Person()
						{
							Perno = work.UserId,
							CardNumber = work.UserId.ToString(),
							IdentificationMode = Enums.IdentificationMode.FingerPrintOnly
						};
					sensorInfoList.Add(new SensorInfo() { UserId = work.UserId, FingerIndex = work.SubID, FingPerson = person });
					InTransferingFormatTemplate inTransferingFormatTemplate = new InTransferingFormatTemplate()
					{
						FingerIndex = work.SubID,
						TemplateFing = null,
						Person = person,
						PersonId = work.UserId,
						FingerNumber = 0,
						Identification = Enums.IdentificationMode.FingerPrintOnly
					};
					inTransferingFormatTemplates.Add(inTransferingFormatTemplate);
					// Each returned item wraps a copy of the person and a FingerPrint whose
					// Template is null and whose FingerNumber is 0. Templates have to be fetched
					// separately with GetUserTemplate.
					InTransferingFormatTemplate inTransferingFormatTemplate1 = new InTransferingFormatTemplate
					{
						Person = new Models.Person
						{
							Perno = person.Perno,
							CardNumber = person.CardNumber,
							ClockDevices = person.ClockDevices,
							Authority = person.Authority,
							CardNumberHex = person.CardNumberHex,
							CheckMethodType = person.CheckMethodType,
							Description = person.Description,
							FirstName = person.FirstName,
							FullName = person.FullName,
							GetIoImage = person.GetIoImage,
							IdentificationMode = person.IdentificationMode,
							InClockName = person.InClockName,
							IsIoAllowed = person.IsIoAllowed,
							IsRelayAllowed = person.IsRelayAllowed,
							LastName = person.LastName,
							Manager = person.Manager,
							ManagerPassword = person.ManagerPassword,
							Password = person.Password,
							PersonelImage = person.PersonelImage,
							Section = person.Section,
							TempraryCheckMethodType = person.TempraryCheckMethodType,
							TempraryIdentificationMode = person.TempraryIdentificationMode,
							TempraryOpenDoorType = person.TempraryOpenDoorType
						},
						FingerPrint = new FingerDataAccess.Models.FingerPrint
						{
							CardNumber = inTransferingFormatTemplate.CardNumber,
							FingerIndex = inTransferingFormatTemplate.FingerIndex,
							FingerNumber = inTransferingFormatTemplate.FingerNumber,
							Image = inTransferingFormatTemplate.Image,
							Perno = inTransferingFormatTemplate.PersonId,
							PersonName = inTransferingFormatTemplate.PersonName,
							Quality = inTransferingFormatTemplate.Quality,
							Template = inTransferingFormatTemplate.TemplateFing
						},
						Identification = Enums.IdentificationMode.FingerPrintOnly
					};
					_InTransferTemplate.Add(inTransferingFormatTemplate1);
				}
				catch (Exception)
				{ }
			}
			return _InTransferTemplate;
		}
		#endregion

		/// <summary>TransferFingerPrintFromDevice</summary>
		/// <param name="personNo">personNo.</param>
		/// <param name="templateIndex">templateIndex</param>
		public byte[] GetUserTemplate(int personNo, int templateIndex)
		{
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
					// ST_Vision has no per-index sensor template, so callers get null and must
					// handle it.
					return null;
			}
			return _clock.Sensor.GetUserTemplate(personNo, templateIndex);
		}
		///<summary>GetUserTemplate</summary>
		/// <param name="perno">perno</param>
		/// <returns></returns>
		public List<byte[]> GetUserTemplate(long perno)
		{
			int dataSize = 0;
			int keepDataFlags = 0;
			byte[] data = null;

			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
					List<byte[]> listTemplate = new List<byte[]>();
					// The ST_Vision branch of ConnectAndPrepareClock starts sensor management
					// before the template slots are read.
					ConnectAndPrepareClock();
					// Tries slots 0 to 9 and skips any slot that does not return ERROR_OK.
					for (int templateIndex = 0; templateIndex < 10; templateIndex++)
					{
						var result = _clock.GetTemplate(
							perno,
							templateIndex,
							ref dataSize,
							ref data,
							ref keepDataFlags);
						if (result != HdlcResults.ERROR_OK) continue;
						listTemplate.Add(data);
					}
					// When more than one slot is found, only the last two are returned, newest
					// first. Slots 0, 1 and 4 give [slot 4, slot 1].
					if (listTemplate.Count > 1)
						return new List<byte[]> { listTemplate[listTemplate.Count - 1], listTemplate[listTemplate.Count - 2] };
					return listTemplate;
				default:
					return _clock.Sensor.GetUserTemplates((int)perno);
			}
		}

		/// <summary>Get Figer Print Image</summary>
		/// <param name="enrollPrgBox">Enroll process bar</param>
		/// <param name="perno">perno</param>
		/// <param name="fingerNo">fingerNo</param>
		public byte[] GetFingerPrintImageByte(ProgressBar enrollPrgBox, long perno, int fingerNo)
		{
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
					{
						MemoryStream memoryStreamImage;
						// ST_Vision reads the stored image from the clock, and a failed read
						// returns null.
						var result1 = _clock.GetFingerprintImage(perno, fingerNo, out memoryStreamImage);
						if (!result1)
							return null;
						// GetBuffer returns the stream's underlying array, which can be longer
						// than its Length. ToArray, used in GetFingerPrintForStVision, copies
						// exactly Length bytes.
						return memoryStreamImage.GetBuffer();
					}
			}
			// Other types read a live image from the sensor and pass the progress bar through.
			return _clock.Sensor.GetFingerPrintImage(enrollPrgBox);
		}

		#region Delete Figers
		/// <summary>Delete Match Template</summary>
		/// <param name="index">finger Number</param>
		/// <param name="fingerNo">User1 FingerNumbers</param>
		/// <param name="personNo">User1 Per No</param>
		public void DeleteTemplate(int index, int fingerNo, long personNo)
		{
			ScanState scanState1 = default(ScanState);
			SensorRecord deleteFingerResult;
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
					// ST_Vision deletes by finger number, and index is not used.
					_clock.DeleteTemplate(personNo, fingerNo, ref scanState1);
					break;
				case Enums.ClockDeviceType.ST_Shine:
					// Finger number -1 marks the card-only placeholder built by GetUser, so the
					// whole user is deleted in user-table mode. Otherwise the sensor template at
					// index is deleted in PC mode.
					if (fingerNo != -1)
					{
						if (!IsClockInPcMode)
							IsClockInPcMode = Clock.WaitForPcControlStShine(true, true, false);
						deleteFingerResult = _clock.Sensor.DeleteTemplate((int)personNo, index);
					}
					else
					{
						if (IsClockInPcMode)
							IsClockInPcMode = !Clock.WaitForPcControlStShine(false, true, false);
						_clock.DeleteUserStShine(personNo);
					}
					break;
				default:
					int n = index;
					// Starts at index and walks the slots modulo 10 until one reports Deleted or
					// the walk returns to the start. Index 7 tries 7, 8, 9, 0, … 6, at most ten
					// calls, and the sensor is reconnected before any attempt if it is not
					// connected.
					while (true)
					{
						if (!_clock.Sensor.Connected)
							_clock.ConnectToSensor();
						deleteFingerResult = _clock.Sensor.DeleteTemplate((int)personNo, n);
						n = (++n) % 10;
						if (deleteFingerResult.ScanState == ScanState.Deleted || n == index)
						{
							break;
						}
					}
					break;
			}
		}

		/// <summary>Delete Match Template For ZK</summary>
		/// <param name="fingerPrint">Finger Person</param>
		/// <param name="enrollMode"></param>
		public void DeleteTemplate(Models.FingerPrint fingerPrint, SensorEnrollMode enrollMode)
		{
			ScanState scanState1 = default(ScanState);
			int num;
			SensorRecord deleteFingerResult;
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
					// ST_Vision deletes by finger number, and the cast to int limits Perno to the
					// int range.
					_clock.DeleteTemplate((int)fingerPrint.Person.Perno, fingerPrint.FingerNumber, ref scanState1);
					break;
				case Enums.ClockDeviceType.ST_Shine:
					if (!IsClockInPcMode)
						IsClockInPcMode = Clock.WaitForPcControlStShine(true, true, false);
					// ST_Shine deletes the highest template index: a count of 3 deletes index 2.
					// When that succeeds, PC mode is left and the whole user is deleted from the
					// clock.
					num = _clock.Sensor.GetUserTemplatesCount((int)fingerPrint.Person.Perno);
					deleteFingerResult = _clock.Sensor.DeleteTemplate((int)fingerPrint.Person.Perno, num - 1);
					if (deleteFingerResult.ScanState == ScanState.Deleted)
					{
						if (IsClockInPcMode)
							IsClockInPcMode = !Clock.WaitForPcControlStShine(false, true, false);
						_clock.DeleteUserStShine((int)fingerPrint.Person.Perno);
					}
					break;
				default:
					// Deletes the last template, and in two-template modes the one before it too:
					// a count of 4 deletes indexes 3 and 2. A count of 0 produces index -1.
					int num1 = _clock.Sensor.GetUserTemplatesCount((int)fingerPrint.Person.Perno);
					_clock.Sensor.DeleteTemplate((int)fingerPrint.Person.Perno, num1 - 1);
					if (enrollMode == SensorEnrollMode.Save2TemplatesHigh
						|| enrollMode == SensorEnrollMode.Save2TemplatesLow)
						_clock.Sensor.DeleteTemplate((int)fingerPrint.Person.Perno, num1 - 2);
					break;
			}
		}
		/// <summary>Delete All Tamplate from device</summary>
		public void DeleteAllTemplate()
		{
			ScanState scanState = default(ScanState);
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
					try
					{
						// ST_Vision deletes all templates under PC control and releases it in the
						// finally block.
						Clock.WaitForPcControl(true);
						_clock.DeleteAllTemplates(0L, ref scanState);
					}
					finally
					{
						Clock.WaitForPcControl(false);
					}
					break;
				case Enums.ClockDeviceType.ST_Shine:
					if (!IsClockInPcMode)
						IsClockInPcMode = Clock.WaitForPcControlStShine(true, true, false);
					// The clock user table is emptied user by user only when the sensor wipe
					// reports Deleted. The method always ends with PC mode left.
					SensorRecord deleteAllFingerResult = _clock.Sensor.DeleteAllTemplates();
					if (deleteAllFingerResult.ScanState == ScanState.Deleted)
					{
						if (IsClockInPcMode)
							IsClockInPcMode = !Clock.WaitForPcControlStShine(false, true, false);
						var result = _clock.GetUserList();
						foreach (var person in result)
						{
							_clock.DeleteUser(person);
						}
					}
					if (IsClockInPcMode)
						IsClockInPcMode = !Clock.WaitForPcControlStShine(false, true, false);
					break;
				default:
					// Sensor-only types clear the sensor and leave any clock user records alone.
					_clock.Sensor.DeleteAllTemplates();
					break;
			}
		}
		#endregion

		/// <summary>Save Enrolled FingerPrint for new clock</summary>
		/// <param name="fingerPrint">finger Person</param>
		public void SaveEnrolledFingerPrint(Models.FingerPrint fingerPrint)
		{
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
					return;
			}
			// The same template is enrolled twice with Save1Template, and then template slots 0
			// and 1 of the fixed user number are deleted, in that order. ST_Vision returns without
			// doing anything.
			_clock.Sensor.EnrollByTemplate((int)fingerPrint.Person.Perno, fingerPrint.Template, EnrollOptions.Save1Template);
			_clock.Sensor.EnrollByTemplate((int)fingerPrint.Person.Perno, fingerPrint.Template, EnrollOptions.Save1Template);
			_clock.Sensor.DeleteTemplate(999999999, 0);
			_clock.Sensor.DeleteTemplate(999999999, 1);
		}

		/// <summary>
		/// Gets bitmap of the fingerprint image
		/// </summary>
		public Bitmap GetFingerPrintImage(Models.FingerPrint fingerprint)
		{
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
					ImageConverter ic = new ImageConverter();
					// For ST_Vision the stored bytes are an encoded image file, which
					// ImageConverter decodes before they are copied into a new Bitmap.
					object img = ic.ConvertFrom(fingerprint.Image);
					return new Bitmap((Image)img);
			}
			// Other types hold raw sensor image data, which the sensor's own converter turns into
			// a Bitmap.
			return Sensor.ConvertToBitmap(fingerprint.Image);
		}
		///<summary>GetFingerPrintForStVision</summary>
		public Models.FingerPrint GetFingerPrintForStVision(long employeeNumber, int NeededIndex, bool transferFingerPrintImage)
		{
			Models.FingerPrint fingerPrint = null;
			int fingerNumber = 0;
			int quality = 0;
			byte[] data = null;
			// Scans slots 0 to 9, and the clock reports each slot's finger number through the ref
			// parameter. A later matching slot overwrites an earlier one: with slots 0 and 1 both
			// on finger 2 and slot 2 empty, asking for finger 2 returns slot 1.
			for (int i = 0; i < 10; i++)
			{
				switch (_clock.GetTemplate(employeeNumber, i, ref fingerNumber, ref data, ref quality))
				{
					case HdlcResults.ERROR_OK:
						if (fingerNumber == NeededIndex)
						{
							fingerPrint = new Models.FingerPrint();
							fingerPrint.FingerNumber = fingerNumber;
							fingerPrint.FingerIndex = i;
							fingerPrint.Template = data;
							fingerPrint.Quality = quality;
							if (_sensorProtocolType == ProtocolType.Sonmat)
							{
								fingerPrint.SensorType = Enums.SensorType.Suprema;
								fingerPrint.SensorType = Enums.SensorType.Suprema;
							}
							else if (_sensorProtocolType == ProtocolType.Zk)
							{
								fingerPrint.SensorType = Enums.SensorType.ZK;
							}
							// The image is fetched only for ST_Vision and only when requested; a
							// failure leaves Image null. With two bool operands, & gives the same
							// result as &&.
							if (_clockType == Enums.ClockDeviceType.ST_Vision & transferFingerPrintImage)
							{
								try
								{
									MemoryStream imageStream;
									if (_clock.GetFingerprintImage(employeeNumber, NeededIndex, out imageStream))
										fingerPrint.Image = imageStream.ToArray();
								}
								catch (Exception)
								{

								}

							}

						}
						break;
					// An empty slot ends the scan early and returns whatever was found so far.
					case HdlcResults.ERROR_NOFINGERTEMPLATE:
						return fingerPrint;
					case HdlcResults.ERROR_OP_CANCELLED:
					// Cancelled and unknown errors throw, while any other result just skips the
					// slot.
					case HdlcResults.ERROR_UNKNOWN:
						throw new Exception();
				}
			}
			return fingerPrint;
		}
		/// <summary>Cancel Operation</summary>
		public void CancelOperation()
		{
			// This method never sets the flag back to true. For ST_Vision, the asynchronous
			// completion handler that sees the cancel sets it, but nothing does so for the
			// synchronous sensor cancel.
			IsOperationCompleted = false;
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
					_clock.CancelAsync();
					return;
			}
			_clock.Sensor.CancelOperation();
		}

		/// <summary>Prepare sensor</summary>
		public void PrepareSensor()
		{
			// Only the ST_PRO types and unlisted types have a sensor to prepare; ST_Vision and
			// ST_Shine return straight away.
			switch (_clockType)
			{
				case Enums.ClockDeviceType.ST_Vision:
				case Enums.ClockDeviceType.ST_Shine:
					return;
			}
			_clock.Sensor.Prepare();
		}
		///<summary>Loosen of resources</summary>
		public void Dispose()
		{
			// Disposes the owned clock, so every other member fails or misbehaves after this.
			_clock.Dispose();
		}
	}
}
