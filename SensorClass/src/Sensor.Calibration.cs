/*
 * Reads and writes a sensor's calibration values: three coefficients per mode, a fit error, four
 * sugar-content coefficients, and per-calibration name, identifier, type and rules. Each value is
 * handled in one of two ways. It can be sent at once, through a protected helper that talks to
 * hydrolinkcomms, with a cached field updated only after the call reports success. Or it can be
 * queued, by appending a SensorUpdate item with the parameter number to taskqueue and returning at
 * once with a placeholder. GetModeInt maps mode letters to one of six cache slots per coefficient.
 * Per-calibration values are exchanged only for the listed customconfigs values.
 */
using System;
using System.IO.Ports;


namespace SensorClass
{
	public partial class Sensor
	{
		#region Sensorvariable Read Write Functions

		#region Sensor Calibration Read/Write


		#region Internal communications

		//Commands used by all calibration functions

		protected HS_STATUS WriteToSensor(int Parameter, char Mode, string SensorValue)
		{
			// Sends one WRITE message for Parameter. It reports HS_SUCCESS only when the link
			// status is zero and the reply is exactly "!". Any other reply, even over a clean
			// link, counts as a failure. errortext always reflects the last attempt: it is cleared
			// on success, copied from hydrolinkcomms on a rejected reply, or set to a message
			// naming the parameter if anything throws. Callers can therefore read it after any
			// HS_FAIL.
			try
			{
				//Add the Mode character and a space to the start of the argument 
				if (Mode != (char)0)
				{
					SensorValue = Convert.ToString(Mode) + " " + SensorValue;
				}

				// sensoraddress, txnum and sensortimeout are shared fields of the class. The reply
				// text lands in the shared data field, which the next check reads, so data is only
				// meaningful right after this call.
				HLStatus = hydrolinkcomms.SendMessage(sensoraddress, txnum, HydroLinkProtocol.HydroLink.MessageType.WRITE, Parameter, SensorValue, out data, sensortimeout);

				// Both tests are needed. A zero status only shows that the exchange completed,
				// while the "!" reply is what marks the write as accepted. Dropping either would
				// report writes the sensor refused as successful.
				if (HLStatus != 0 || data != "!")
				{
					errortext = hydrolinkcomms.ErrorText;
					return HS_STATUS.HS_FAIL;
				}
				errortext = "";
				return HS_STATUS.HS_SUCCESS;
			}
			catch
			{
				// Every exception is caught, so a port or conversion error never reaches the
				// caller. Only the parameter number is kept in the text, and the exception details
				// are discarded.
				errortext = "Parameter " + Convert.ToString(Parameter) + " Write Exception";
				return HS_STATUS.HS_FAIL;
			}
		}

		protected string ActionToSensor(int Parameter)
		{
			// Sends an ACTION_ARG message for Parameter and returns the sensor's reply text
			// unchanged. Failures come back as text rather than a status: "-99" when the link
			// reports a nonzero status and "?" when an exception is thrown. Callers must check for
			// both before using the result. Convert.ToInt32 leaves an int as it is.
			try
			{
				HLStatus = hydrolinkcomms.SendMessage(sensoraddress, txnum, HydroLinkProtocol.HydroLink.MessageType.ACTION_ARG, Convert.ToInt32(Parameter), out data, sensortimeout);
				if (HLStatus != 0)
				{
					errortext = hydrolinkcomms.ErrorText;
					// A real reply of "-99" looks the same to the caller as this failure marker.
					// errortext tells them apart, because it is emptied only when the exchange
					// succeeds.
					return "-99";
				}
				errortext = "";
				return data;
			}
			catch
			{
				// Here the marker is "?" rather than "-99", so the two failure kinds stay
				// distinguishable by the returned text.
				errortext = "Parameter " + Convert.ToString(Parameter) + " Action Exception";
				return "?";
			}
		}

		protected string ActionToSensor(int Parameter, string value)
		{
			// Same as the overload above, except that value is passed as the message argument. The
			// "-99" and "?" return conventions and the errortext handling are identical.
			try
			{
				HLStatus = hydrolinkcomms.SendMessage(sensoraddress, txnum, HydroLinkProtocol.HydroLink.MessageType.ACTION_ARG, Convert.ToInt32(Parameter), value, out data, sensortimeout);
				if (HLStatus != 0)
				{
					errortext = hydrolinkcomms.ErrorText;
					return "-99";
				}
				errortext = "";
				return data;
			}
			catch
			{
				errortext = "Parameter " + Convert.ToString(Parameter) + " Action Exception";
				return "?";
			}
		}

		/// <summary>
		/// Turns a mode letter into a cache slot index, ignoring case: F→0, A→1, V→2, E→3, I→4.
		/// Every other character maps to 5, including the (char)0 passed by the bool-only
		/// overloads. Slot 5 is also the one the no-mode Read and Write methods use. The
		/// coefficient arrays therefore need at least six elements. An unrecognised letter such as
		/// 'X' shares slot 5 rather than raising an error.
		/// </summary>
		private int GetModeInt(char Mode)
		{

			switch (Mode)
			{
				case 'F':
				case 'f':
					return 0;
				case 'A':
				case 'a':
					return 1;
				case 'V':
				case 'v':
					return 2;
				case 'E':
				case 'e':
					return 3;
				case 'I':
				case 'i':
					return 4;
			}

			return 5;

		}

		#endregion

		/// <summary>
		/// Coefficient A calibration variable read access - This function sends a read message to the sensor unit to request the current coefficient value.
		/// </summary>
		/// <returns>Returns the value of the sensors calibration coefficient Coefficient A. A double value is returned.</returns>
		public double ReadCalibrationCoefficientA()
		{
			// Slot 5 holds the value read without a mode. It is overwritten with whatever
			// ReadSensorDouble returns, whether or not the read succeeded.
			calibcoeffA[5] = ReadSensorDouble(1);
			return calibcoeffA[5];
		}
		/// <summary>
		/// Reads coefficient A (parameter 1) for one mode and stores it in that mode's slot. For
		/// example, Mode 'v' stores into calibcoeffA[2].
		/// </summary>
		public double ReadCalibrationCoefficientA(char Mode)
		{
			calibcoeffA[GetModeInt(Mode)] = ReadSensorDouble(1, Mode);
			// GetModeInt depends only on its argument, so both calls index the same slot and the
			// returned value is the one just stored.
			return calibcoeffA[GetModeInt(Mode)];
		}
		/// <summary>
		/// Coefficient A calibration variable read access - This function sends a message to the sensor which request the current calibration coefficient. If the sensor calibration is not stable a calcualtion error is sent instead of a value the corresponding -1 error value is set for the function insted of the coefficient value..
		/// </summary>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns>Returns the value of the sensors calibration coefficient. A double value is returned.</returns>
		public double ReadCalibrationCoefficientA(bool AddToQueue)
		{
			// (char)0 stands for no mode and is passed on unchanged to the two-argument overload.
			return ReadCalibrationCoefficientA(AddToQueue, (char)0);
		}
		/// <summary>
		/// With AddToQueue true nothing is sent. A READ item for parameter 1 is appended to
		/// taskqueue, and 0.0 is returned only as a placeholder, so callers must not treat it as
		/// the coefficient.
		/// </summary>
		public double ReadCalibrationCoefficientA(bool AddToQueue,char Mode)
		{
			if (AddToQueue == false)
			{
				return Mode == (char)0 ? ReadCalibrationCoefficientA() : ReadCalibrationCoefficientA(Mode);
			}
			else
			{
				//Add a sensorupdate struct to the que
				SensorUpdate item1;

				// Every field of the struct local is assigned before it is passed to Add, as C#
				// requires for a struct declared without new. Leaving any field out would not
				// compile.
				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.READ;
				item1.ReturnValue = 0.0;
				item1.SendParameter = Parameter.CALIBCOEFFA;
				item1.ParamNumber = 1;
				// The mode travels as text in ExtraParameter, so a queued read can still name a
				// mode letter.
				item1.ExtraParameter = Convert.ToString(Mode);
				taskqueue.Add(item1);
			}
			return 0.0;
		}

		/// <summary>
		/// Coefficient A calibration variable write access - This function sends a write message to the sensor unit with the number passed as an argument appended to the message. The value written is the nearest whole number and does not allow decimal places as the function is for integer val
		/// ues only. To write to the coefficient value on the sensor - i.e. to change the calibration use this function and set the value to the desired correction factor.  
		/// </summary>
		/// <param name="Number">The value to be written to the calibration variable</param>
		/// <returns>A Sensor calibration status is returned.</returns>
		public HS_STATUS WriteCalibrationCoefficientA(double Number)
		{
			// The cache slot is updated only after the immediate write reports HS_SUCCESS. A
			// failed write leaves the last known value in calibcoeffA[5].
			if(WriteToSensor(1,Number) == HS_STATUS.HS_SUCCESS)
			{
				calibcoeffA[5] = Number;
                return HS_STATUS.HS_SUCCESS;
			}

			return HS_STATUS.HS_FAIL;
			
		}

		/// <summary>
		/// Writes coefficient A for one mode. On success it updates the matching slot; for example,
		/// Mode 'E' updates calibcoeffA[3]. On failure the cache is left alone.
		/// </summary>
		public HS_STATUS WriteCalibrationCoefficientA(char Mode, double Number)
		{
			if (WriteToSensor(1, Mode, Number) == HS_STATUS.HS_SUCCESS)
			{
				calibcoeffA[GetModeInt(Mode)] = Number;
				return HS_STATUS.HS_SUCCESS;
			}

			return HS_STATUS.HS_FAIL;

		}

		/// <summary>
		/// Coefficient A calibration variable write access - This function sends a write message to the sensor unit with the number passed as an argument appended to the message. The value written is the nearest whole number and does not allow decimal places as the function is for integer val
		/// ues only. To write to the coefficient value on the sensor - i.e. to change the calibration use this function and set the value to the desired correction factor.  
		/// </summary>
		/// <param name="Number">The value to be written to the calibration variable</param>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns>A Sensor calibration status is returned.</returns>
		public HS_STATUS WriteCalibrationCoefficientA(double Number, bool AddToQueue)
		{
			
			// A queued write returns HS_SUCCESS as soon as the item is in taskqueue, which says
			// nothing about whether the sensor will accept the value. calibcoeffA is not changed
			// on this path.
			if (AddToQueue == false)
			{
				return WriteCalibrationCoefficientA(Number);
			}
			else
			{
				SensorUpdate item1;

				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.WRITE;
				item1.ReturnValue = (double)Number;
				item1.SendParameter = Parameter.CALIBCOEFFA;
				item1.ParamNumber = 1;
				// ExtraParameter is null here, so a queued coefficient write carries no mode
				// letter, unlike a queued read.
				item1.ExtraParameter = null;
				taskqueue.Add(item1);
                return HS_STATUS.HS_SUCCESS;
			}
		}

		/// <summary>
		/// Coefficient B calibration variable read access - This function sends a read message to the sensor unit to request the current coefficient value.
		/// </summary>
		/// <returns>Returns the value of the sensors calibration coefficient Coefficient B. A double value is returned.</returns>
		public double ReadCalibrationCoefficientB()
		{
			// Parameter 2 is coefficient B. The no-mode result always goes into slot 5 of
			// calibcoeffB.
			calibcoeffB[5] = ReadSensorDouble(2);
			return calibcoeffB[5];
		}
		/// <summary>
		/// Reads coefficient B for one mode. For example, Mode 'I' reads into calibcoeffB[4], and
		/// an unknown letter falls back to slot 5.
		/// </summary>
		public double ReadCalibrationCoefficientB(char Mode)
		{
			calibcoeffB[GetModeInt(Mode)] = ReadSensorDouble(2, Mode);
			return calibcoeffB[GetModeInt(Mode)];
		}
		/// <summary>
		/// Coefficient B calibration variable read access - This function sends a message to the sensor which request the current calibration coefficient. If the sensor calibration is not stable a calcualtion error is sent instead of a value the corresponding -1 error value is set for the function insted of the coefficient value..
		/// </summary>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns>Returns the value of the sensors calibration coefficient. A double value is returned.</returns>
		public double ReadCalibrationCoefficientB(bool AddToQueue)
		{
			return ReadCalibrationCoefficientB(AddToQueue, (char)0);
		}
		/// <summary>
		/// Immediate reads go through the Mode overload, so the value lands in the slot GetModeInt
		/// chooses, which is slot 5 when Mode is (char)0.
		/// </summary>
		public double ReadCalibrationCoefficientB(bool AddToQueue, char Mode)
		{
			if (AddToQueue == false)
			{
				return ReadCalibrationCoefficientB(Mode);
			}
			else
			{
				//Add a sensorupdate struct to the que
				SensorUpdate item1;

				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.READ;
				item1.ReturnValue = 0.0;
				item1.SendParameter = Parameter.CALIBCOEFFB;
				item1.ParamNumber = 2;
				// Convert.ToString on a char gives a one-character string. For the (char)0 default
				// that string holds the null character.
				item1.ExtraParameter = Convert.ToString(Mode);
				taskqueue.Add(item1);
			}
			// Returned for both paths that reach here. The immediate path already returned
			// earlier, so only a queued read gets this placeholder.
			return 0.0;
		}

		/// <summary>
		/// Coefficient B calibration variable write access - This function sends a write message to the sensor unit with the number passed as an argument appended to the message. The value written is the nearest whole number and does not allow decimal places as the function is for integer val
		/// ues only. To write to the coefficient value on the sensor - i.e. to change the calibration use this function and set the value to the desired correction factor.  
		/// </summary>
		/// <param name="Number">The value to be written to the calibration variable</param>
		/// <returns>A Sensor calibration status is returned.</returns>
		public HS_STATUS WriteCalibrationCoefficientB(double Number)
		{
			// Coefficient B's no-mode write updates calibcoeffB[5] only when the write reports
			// HS_SUCCESS.
			if(WriteToSensor(2,Number) == HS_STATUS.HS_SUCCESS)
			{
				calibcoeffB[5] = Number;
				return HS_STATUS.HS_SUCCESS;
			}

			return HS_STATUS.HS_FAIL;
			
		}
		/// <summary>
		/// Mode-specific write for coefficient B. For example, Mode 'F' updates calibcoeffB[0]
		/// after a successful write.
		/// </summary>
		public HS_STATUS WriteCalibrationCoefficientB(char Mode, double Number)
		{
			if (WriteToSensor(2, Mode, Number) == HS_STATUS.HS_SUCCESS)
			{
				calibcoeffB[GetModeInt(Mode)] = Number;
				return HS_STATUS.HS_SUCCESS;
			}

			return HS_STATUS.HS_FAIL;

		}
		/// <summary>
		/// Coefficient B calibration variable write access - This function sends a write message to the sensor unit with the number passed as an argument appended to the message. The value written is the nearest whole number and does not allow decimal places as the function is for integer val
		/// ues only. To write to the coefficient value on the sensor - i.e. to change the calibration use this function and set the value to the desired correction factor.  
		/// </summary>
		/// <param name="Number">The value to be written to the calibration variable</param>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns>A Sensor calibration status is returned.</returns>
		public HS_STATUS WriteCalibrationCoefficientB(double Number, bool AddToQueue)
		{
			// The queued path stores the value in ReturnValue, reports success at once and leaves
			// calibcoeffB unchanged.
			if(AddToQueue == false)
			{
				return WriteCalibrationCoefficientB(Number);
			}
			else
			{
				SensorUpdate item1;

				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.WRITE;
				item1.ReturnValue = (double)Number;
				item1.SendParameter = Parameter.CALIBCOEFFB;
				item1.ParamNumber = 2;
				item1.ExtraParameter = null;
				taskqueue.Add(item1);
				return HS_STATUS.HS_SUCCESS;
			}
		}

		/// <summary>
		/// Coefficient C calibration variable read access - This function sends a read message to the sensor unit to request the current coefficient value.
		/// </summary>
		/// <returns>Returns the value of the sensors calibration coefficient Coefficient C. A double value is returned.</returns>
		public double ReadCalibrationCoefficientC()
		{
			// Parameter 3 is coefficient C. Like A and B, the no-mode value lives in slot 5.
			calibcoeffC[5] = ReadSensorDouble(3);
			return calibcoeffC[5];
		}
		/// <summary>
		/// Reads coefficient C for one mode. For example, Mode 'a' reads into calibcoeffC[1].
		/// </summary>
		public double ReadCalibrationCoefficientC(char Mode)
		{
			calibcoeffC[GetModeInt(Mode)] = ReadSensorDouble(3, Mode);
			return calibcoeffC[GetModeInt(Mode)];
		}
		/// <summary>
		/// Coefficient C calibration variable read access - This function sends a message to the sensor which request the current calibration coefficient. If the sensor calibration is not stable a calcualtion error is sent instead of a value the corresponding -1 error value is set for the function insted of the coefficient value..
		/// </summary>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns>Returns the value of the sensors calibration coefficient. A double value is returned.</returns>
		public double ReadCalibrationCoefficientC(bool AddToQueue)
		{
			return ReadCalibrationCoefficientC(AddToQueue, (char)0);
		}
		/// <summary>
		/// Queued reads of coefficient C carry the mode in ExtraParameter and return the 0.0
		/// placeholder.
		/// </summary>
		public double ReadCalibrationCoefficientC(bool AddToQueue, char Mode)
		{
			if (AddToQueue == false)
			{
				return Mode == (char)0 ? ReadCalibrationCoefficientC() : ReadCalibrationCoefficientC(Mode);
			}
			else
			{
				//Add a sensorupdate struct to the que
				SensorUpdate item1;

				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.READ;
				item1.ReturnValue = 0.0;
				item1.SendParameter = Parameter.CALIBCOEFFC;
				item1.ParamNumber = 3;
				item1.ExtraParameter = Convert.ToString(Mode);
				taskqueue.Add(item1);
			}
			return 0.0;
		}

		/// <summary>
		/// Coefficient C calibration variable write access - This function sends a write message to the sensor unit with the number passed as an argument appended to the message. The value written is the nearest whole number and does not allow decimal places as the function is for integer val
		/// ues only. To write to the coefficient value on the sensor - i.e. to change the calibration use this function and set the value to the desired correction factor.  
		/// </summary>
		/// <param name="Number">The value to be written to the calibration variable</param>
		/// <returns>A Sensor calibration status is returned.</returns>
		public HS_STATUS WriteCalibrationCoefficientC(double Number)
		{
			// calibcoeffC[5] changes only after a write that reports HS_SUCCESS.
			if(WriteToSensor(3,Number) == HS_STATUS.HS_SUCCESS)
			{
			    calibcoeffC[5] = Number;
				return HS_STATUS.HS_SUCCESS;
			}


			return HS_STATUS.HS_FAIL;
			
		}
		/// <summary>
		/// Writes coefficient C for one mode and caches it in that mode's slot on success. For
		/// example, Mode 'V' updates calibcoeffC[2].
		/// </summary>
		public HS_STATUS WriteCalibrationCoefficientC(char Mode, double Number)
		{
			if (WriteToSensor(3, Mode, Number) == HS_STATUS.HS_SUCCESS)
			{
			    calibcoeffC[GetModeInt(Mode)] = Number;
				return HS_STATUS.HS_SUCCESS;
			}


			return HS_STATUS.HS_FAIL;

		}
		/// <summary>
		/// Coefficient C calibration variable write access - This function sends a write message to the sensor unit with the number passed as an argument appended to the message. The value written is the nearest whole number and does not allow decimal places as the function is for integer val
		/// ues only. To write to the coefficient value on the sensor - i.e. to change the calibration use this function and set the value to the desired correction factor.  
		/// </summary>
		/// <param name="Number">The value to be written to the calibration variable</param>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns>A Sensor calibration status is returned.</returns>
		public HS_STATUS WriteCalibrationCoefficientC(double Number, bool AddToQueue)
		{
			// Queued coefficient C writes report HS_SUCCESS once the item is added, without
			// contacting the sensor.
			if (AddToQueue == false)
			{
				return WriteCalibrationCoefficientC(Number);
			}
			else
			{
				SensorUpdate item1;
				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.WRITE;
				item1.ReturnValue = (double)Number;
				item1.SendParameter = Parameter.CALIBCOEFFC;
				item1.ParamNumber = 3;
				item1.ExtraParameter = null;
				taskqueue.Add(item1);
				return HS_STATUS.HS_SUCCESS;
			}
		}

		/// <summary>
		/// Calibration Sum of Squared Deviations calibration variable read access - This function sends a message to the sensor which request the current calibration ssd.
		/// </summary>
		/// <returns>Returns the value of the sensors calibration ssd. A double value is returned.</returns>
		public double ReadCalibrationSSD()
		{
			// The fit error (parameter 4) has no per-mode storage. The single calibssd field is
			// overwritten by every immediate read.
			calibssd = ReadSensorDouble(4);
			return calibssd;
		}
		/// <summary>
		/// Calibration Sum of Squared Deviations calibration variable read access - This function sends a message to the sensor which request the current calibration ssd.
		/// </summary>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns>Returns the value of the sensors calibration ssd. A double value is returned.</returns>
		public double ReadCalibrationSSD(bool AddToQueue)
		{
			// A queued SSD read adds a READ item with no extra argument and returns 0.0 as a
			// placeholder.
			if (AddToQueue == false)
			{
				return ReadCalibrationSSD();
			}
			else
			{
				//Add a sensorupdate struct to the que
				SensorUpdate item1;

				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.READ;
				item1.ReturnValue = 0.0;
				item1.SendParameter = Parameter.CALIBSSD;
				item1.ParamNumber = 4;
				item1.ExtraParameter = null;
				taskqueue.Add(item1);
			}
			return 0.0;
		}

		/// <summary>
		/// Calibration Sum of Squared Deviations calibration variable write access - This function sends a write message to the sensor unit with the number passed as an argument appended to the message. The value written is the nearest whole number and does not allow decimal places as the function is for integer values only. To write to the SSD value on the sensor - i.e. to change the calibration use this function and set the value to the desired correction factor.  
		/// </summary>
		/// <param name="Number">The value to be written to the calibration variable</param>
		/// <returns>A Sensor calibration status is returned.</returns>
		public HS_STATUS WriteCalibrationSSD(double Number)
		{
			// calibssd takes the new value only when the write reports HS_SUCCESS.
			if(WriteToSensor(4,Number) == HS_STATUS.HS_SUCCESS)
			{
				calibssd = Number;
                return HS_STATUS.HS_SUCCESS;
			}

			return HS_STATUS.HS_FAIL;
			
		}
		/// <summary>
		/// Calibration Sum of Squared Deviations calibration variable write access - This function sends a write message to the sensor unit with the number passed as an argument appended to the message. The value written is the nearest whole number and does not allow decimal places as the function is for integer values only. To write to the SSD value on the sensor - i.e. to change the calibration use this function and set the value to the desired correction factor.  
		/// </summary>
		/// <param name="Number">The value to be written to the calibration variable</param>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns>A Sensor calibration status is returned.</returns>
		public HS_STATUS WriteCalibrationSSD(double Number, bool AddToQueue)
		{
			// A queued SSD write reports HS_SUCCESS on queueing alone and leaves calibssd
			// unchanged.
			if (AddToQueue == false)
			{
				return WriteCalibrationSSD(Number);
			}
			else
			{
				SensorUpdate item1;
				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.WRITE;
				item1.ReturnValue = (double)Number;
				item1.SendParameter = Parameter.CALIBSSD;
				item1.ParamNumber = 4;
				item1.ExtraParameter = null;
				taskqueue.Add(item1);
                return HS_STATUS.HS_SUCCESS;
			}
		}

		/// <summary>
		/// BRIX Coefficient A calibration variable read access - This function sends a message to the sensor which request the current calibration BRIX coefficient A.
		/// </summary>
		/// <returns>Returns the value of the sensors BRIX A coefficient. A double value is returned.</returns>
		public double ReadBRIXCoefficientA()
		{
			// Parameters 25 to 28 are BRIX coefficients A to D. Each has a single cached field and
			// no mode variant.
			brixcoeffA = ReadSensorDouble(25);
			return brixcoeffA;
		}
		/// <summary>
		/// BRIX Coefficient A calibration variable read access - This function sends a message to the sensor which request the current calibration BRIX coefficient A.
		/// </summary>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns>Returns the value of the sensors calibration BRIX coefficient. A double value is returned.</returns>
		public double ReadBRIXCoefficientA(bool AddToQueue)
		{
			// Queues a READ for parameter 25 when asked. Otherwise it reads at once and returns
			// the value.
			if (AddToQueue == false)
			{
				return ReadBRIXCoefficientA();
			}
			else
			{
				//Add a sensorupdate struct to the que
				SensorUpdate item1;
				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.READ;
				item1.ReturnValue = 0.0;
				item1.SendParameter = Parameter.BRIXCOEFFA;
				item1.ParamNumber = 25;
				item1.ExtraParameter = null;
				taskqueue.Add(item1);
			}
			return 0.0;
		}

		/// <summary>
		/// BRIX Coefficient A calibration variable write access - This function sends a write message to the sensor unit with the number passed as an argument appended to the message. The value written is the nearest whole number and does not allow decimal places as the function is for integer values only. To write to the BRIX A coefficient value on the sensor - i.e. to change the calibration use this function and set the value to the desired correction factor.  
		/// </summary>
		/// <param name="Number">The value to be written to the calibration variable</param>
		/// <returns>A Sensor calibration status is returned.</returns>
		public HS_STATUS WriteBRIXCoefficientA(double Number)
		{
			// brixcoeffA is updated only after a write that reports HS_SUCCESS.
			if(WriteToSensor(25,Number) == HS_STATUS.HS_SUCCESS)
			{
			    brixcoeffA = Number;
				return HS_STATUS.HS_SUCCESS;
			}

			return HS_STATUS.HS_FAIL;
			
		}
		/// <summary>
		/// BRIX Coefficient A calibration variable write access - This function sends a write message to the sensor unit with the number passed as an argument appended to the message. The value written is the nearest whole number and does not allow decimal places as the function is for integer values only. To write to the BRIX A coefficient value on the sensor - i.e. to change the calibration use this function and set the value to the desired correction factor.  
		/// </summary>
		/// <param name="Number">The value to be written to the calibration variable</param>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns>A Sensor calibration status is returned.</returns>
		public HS_STATUS WriteBRIXCoefficientA(double Number, bool AddToQueue)
		{
			// A queued write returns success as soon as it is added to taskqueue. brixcoeffA stays
			// as it was.
			if (AddToQueue == false)
			{
				return WriteBRIXCoefficientA(Number);
			}
			else
			{

				SensorUpdate item1;

				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.WRITE;
				item1.ReturnValue = (double)Number;
				item1.SendParameter = Parameter.BRIXCOEFFA;
				item1.ParamNumber = 25;
				item1.ExtraParameter = null;
				taskqueue.Add(item1);
                return HS_STATUS.HS_SUCCESS;
			}
		}

		/// <summary>
		/// BRIX Coefficient B calibration variable read access - This function sends a message to the sensor which request the current calibration BRIX coefficient B.
		/// </summary>
		/// <returns>Returns the value of the sensors BRIX B coefficient. A double value is returned.</returns>
		public double ReadBRIXCoefficientB()
		{
			// Reads parameter 26 and caches it in brixcoeffB, overwriting any earlier value.
			brixcoeffB = ReadSensorDouble(26);
			return brixcoeffB;
		}
		/// <summary>
		/// BRIX Coefficient B calibration variable read access - This function sends a message to the sensor which request the current calibration BRIX coefficient B.
		/// </summary>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns>Returns the value of the sensors calibration BRIX coefficient. A double value is returned.</returns>
		public double ReadBRIXCoefficientB(bool AddToQueue)
		{
			// The queued path returns 0.0 as a placeholder, not the coefficient.
			if (AddToQueue == false)
			{
				return ReadBRIXCoefficientB();
			}
			else
			{

				SensorUpdate item1;

				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.READ;
				item1.ReturnValue = 0.0;
				item1.SendParameter = Parameter.BRIXCOEFFB;
				item1.ParamNumber = 26;
				item1.ExtraParameter = null;
				taskqueue.Add(item1);
			}
			return 0.0;
		}

		/// <summary>
		/// BRIX Coefficient B calibration variable write access - This function sends a write message to the sensor unit with the number passed as an argument appended to the message. The value written is the nearest whole number and does not allow decimal places as the function is for integer values only. To write to the BRIX B coefficient value on the sensor - i.e. to change the calibration use this function and set the value to the desired correction factor.  
		/// </summary>
		/// <param name="Number">The value to be written to the calibration variable</param>
		/// <returns>A Sensor calibration status is returned.</returns>
		public HS_STATUS WriteBRIXCoefficientB(double Number)
		{
			// brixcoeffB keeps its old value if the write does not report HS_SUCCESS.
			if(WriteToSensor(26,Number) == HS_STATUS.HS_SUCCESS)
			{
				brixcoeffB = Number;
                return HS_STATUS.HS_SUCCESS;
			}

			return HS_STATUS.HS_FAIL;
			
		}
		/// <summary>
		/// BRIX Coefficient B calibration variable write access - This function sends a write message to the sensor unit with the number passed as an argument appended to the message. The value written is the nearest whole number and does not allow decimal places as the function is for integer values only. To write to the BRIX B coefficient value on the sensor - i.e. to change the calibration use this function and set the value to the desired correction factor.  
		/// </summary>
		/// <param name="Number">The value to be written to the calibration variable</param>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns>A Sensor calibration status is returned.</returns>
		public HS_STATUS WriteBRIXCoefficientB(double Number, bool AddToQueue)
		{
			// The queued path leaves brixcoeffB unchanged and reports only that the item was
			// queued.
			if (AddToQueue == false)
			{
				return WriteBRIXCoefficientB(Number);
			}
			else
			{

				SensorUpdate item1;

				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.WRITE;
				item1.ReturnValue = (double)Number;
				item1.SendParameter = Parameter.BRIXCOEFFB;
				item1.ParamNumber = 26;
				item1.ExtraParameter = null;
				item1.ExtraParameter = null;
				taskqueue.Add(item1);
                return HS_STATUS.HS_SUCCESS;
			}
		}

		/// <summary>
		/// BRIX Coefficient C calibration variable read access - This function sends a message to the sensor which request the current calibration BRIX coefficient C.
		/// </summary>
		/// <returns>Returns the value of the sensors BRIX C coefficient. A double value is returned.</returns>
		public double ReadBRIXCoefficientC()
		{
			// Reads parameter 27 and caches it in brixcoeffC.
			brixcoeffC = ReadSensorDouble(27);
			return brixcoeffC;
		}
		/// <summary>
		/// BRIX Coefficient C calibration variable read access - This function sends a message to the sensor which request the current calibration BRIX coefficient C.
		/// </summary>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns>Returns the value of the sensors calibration BRIX coefficient. A double value is returned.</returns>
		public double ReadBRIXCoefficientC(bool AddToQueue)
		{
			// Queues a READ for parameter 27 or reads at once, as chosen by AddToQueue.
			if (AddToQueue == false)
			{
				return ReadBRIXCoefficientC();
			}
			else
			{

				SensorUpdate item1;
				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.READ;
				item1.ReturnValue = 0.0;
				item1.SendParameter = Parameter.BRIXCOEFFC;
				item1.ParamNumber = 27;
				item1.ExtraParameter = null;
				taskqueue.Add(item1);
			}
			return 0.0;
		}

		/// <summary>
		/// BRIX Coefficient C calibration variable write access - This function sends a write message to the sensor unit with the number passed as an argument appended to the message. The value written is the nearest whole number and does not allow decimal places as the function is for integer values only. To write to the BRIX C coefficient value on the sensor - i.e. to change the calibration use this function and set the value to the desired correction factor.  
		/// </summary>
		/// <param name="Number">The value to be written to the calibration variable</param>
		/// <returns>A Sensor calibration status is returned.</returns>
		public HS_STATUS WriteBRIXCoefficientC(double Number)
		{
			// brixcoeffC is set only after a write that reports HS_SUCCESS.
			if(WriteToSensor(27,Number) == HS_STATUS.HS_SUCCESS)
			{
				brixcoeffC = Number;
                return HS_STATUS.HS_SUCCESS;
			}

			return HS_STATUS.HS_FAIL;
			
		}
		/// <summary>
		/// BRIX Coefficient C calibration variable write access - This function sends a write message to the sensor unit with the number passed as an argument appended to the message. The value written is the nearest whole number and does not allow decimal places as the function is for integer values only. To write to the BRIX C coefficient value on the sensor - i.e. to change the calibration use this function and set the value to the desired correction factor.  
		/// </summary>
		/// <param name="Number">The value to be written to the calibration variable</param>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns>A Sensor calibration status is returned.</returns>
		public HS_STATUS WriteBRIXCoefficientC(double Number, bool AddToQueue)
		{
			// A queued write for parameter 27 reports success without contacting the sensor.
			if (AddToQueue == false)
			{
				return WriteBRIXCoefficientC(Number);
			}
			else
			{

				SensorUpdate item1;

				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.WRITE;
				item1.ReturnValue = (double)Number;
				item1.SendParameter = Parameter.BRIXCOEFFC;
				item1.ParamNumber = 27;
				item1.ExtraParameter = null;
				taskqueue.Add(item1);
                return HS_STATUS.HS_SUCCESS;
			}
		}

		/// <summary>
		/// BRIX Coefficient D calibration variable read access - This function sends a message to the sensor which request the current calibration BRIX coefficient D.
		/// </summary>
		/// <returns>Returns the value of the sensors BRIX D coefficient. A double value is returned.</returns>
		public double ReadBRIXCoefficientD()
		{
			// Reads parameter 28 and caches it in brixcoeffD.
			brixcoeffD = ReadSensorDouble(28);
			return brixcoeffD;
		}
		/// <summary>
		/// BRIX Coefficient D calibration variable read access - This function sends a message to the sensor which request the current calibration BRIX coefficient D.
		/// </summary>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns>Returns the value of the sensors calibration BRIX coefficient. A double value is returned.</returns>
		public double ReadBRIXCoefficientD(bool AddToQueue)
		{
			// The queued path for parameter 28 returns the 0.0 placeholder.
			if (AddToQueue == false)
			{
				return ReadBRIXCoefficientD();
			}
			else
			{
				SensorUpdate item1;

				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.READ;
				item1.ReturnValue = 0.0;
				item1.SendParameter = Parameter.BRIXCOEFFD;
				item1.ParamNumber = 28;
				item1.ExtraParameter = null;
				taskqueue.Add(item1);
			}
			return 0.0;
		}

		/// <summary>
		/// BRIX Coefficient D calibration variable write access - This function sends a write message to the sensor unit with the number passed as an argument appended to the message. The value written is the nearest whole number and does not allow decimal places as the function is for integer values only. To write to the BRIX D coefficient value on the sensor - i.e. to change the calibration use this function and set the value to the desired correction factor.  
		/// </summary>
		/// <param name="Number">The value to be written to the calibration variable</param>
		/// <returns>A Sensor calibration status is returned.</returns>
		public HS_STATUS WriteBRIXCoefficientD(double Number)
		{

			// brixcoeffD changes only when the write reports HS_SUCCESS.
			if(WriteToSensor(28,Number) == HS_STATUS.HS_SUCCESS)
			{
				brixcoeffD = Number;
                return HS_STATUS.HS_SUCCESS;
			}

			return HS_STATUS.HS_FAIL;
			
		}
		/// <summary>
		/// BRIX Coefficient D calibration variable write access - This function sends a write message to the sensor unit with the number passed as an argument appended to the message. The value written is the nearest whole number and does not allow decimal places as the function is for integer values only. To write to the BRIX D coefficient value on the sensor - i.e. to change the calibration use this function and set the value to the desired correction factor.  
		/// </summary>
		/// <param name="Number">The value to be written to the calibration variable</param>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns>A Sensor calibration status is returned.</returns>
		public HS_STATUS WriteBRIXCoefficientD(double Number, bool AddToQueue)
		{
			// A queued write for parameter 28 leaves brixcoeffD unchanged until it is handled
			// elsewhere through taskqueue.
			if (AddToQueue == false)
			{
				return WriteBRIXCoefficientD(Number);
			}
			else
			{

				SensorUpdate item1;

				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.WRITE;
				item1.ReturnValue = (double)Number;
				item1.SendParameter = Parameter.BRIXCOEFFD;
				item1.ParamNumber = 28;
				item1.ExtraParameter = null;
				taskqueue.Add(item1);
                return HS_STATUS.HS_SUCCESS;
			}
		}

		#endregion

		#region Calibration Extras


		#region Calibration Name

		/// <summary>
		/// Sensor Calibration Name variable read access - This function sends a message to the probe that requests the name
		/// of the calibration currently active from it. The name is a string that is used for data organisation so that the
		/// name of the sensor is also logged and displayed and may be useful in fault finding. The length of data names may be
		/// limited on the sensor and will be truncated to this length. 
		/// </summary>
		/// <param name="Calibration">The ID / Number of the calibration whose name is to be read</param>
		/// <returns>A string variable containing the calibration name as sent from the sensor - truncated to 20 characters.</returns>
		public string ReadCalibrationName(int Calibration)
		{
			// Only the configurations listed below exchange calibration names. Any other
			// customconfigs value sets calibname to "?" and returns it without contacting the
			// sensor.
			switch (customconfigs)
			{
				case SensorConfig.HP04:
				case SensorConfig.HPXT2:
				case SensorConfig.HM08:
				case SensorConfig.HMXT:
				case SensorConfig.HMXT_EX:
				case SensorConfig.HT03:
				case SensorConfig.HPSE2:
				case SensorConfig.HPORB3:
				case SensorConfig.HITEMPMIX:
				case SensorConfig.HITEMPPROBE:
				case SensorConfig.UNSPECIFIED:

					// The calibration number goes with parameter 303 to select which calibration's
					// name is read.
					calibname = ReadSensorString(303, Calibration);

					// "-99" is treated as a failed read and becomes an empty string. A caller then
					// sees "" both for a failure and for a blank name, while "?" marks an
					// unsupported configuration.
					if (calibname == "-99")
					{
						calibname = "";
					}
					break;
				default:
					calibname = "?";
					break;

			}

			return calibname;
		}
		/// <summary>
		/// Sensor Calibration Name variable read access - This function sends a message to the probe that requests the name
		/// of the calibration currently active from it. The name is a string that is used for data organisation so that the
		/// name of the sensor is also logged and displayed and may be useful in fault finding. The length of data names may be
		/// limited on the sensor and will be truncated to this length. 
		/// </summary>
		/// <param name="Calibration">The ID / Number of the calibration whose name is to be read</param>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns></returns>
		public string ReadCalibrationName(int Calibration, bool AddToQueue)
		{
			// A queued name read adds a READ item for parameter 303 and returns "" at once.
			// calibname is not touched on this path.
			if (AddToQueue == false)
			{
				return ReadCalibrationName(Calibration);
			}
			else
			{
				//Add a sensorupdate struct to the que
				SensorUpdate item1;

				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.READ;
				item1.ReturnValue = 0;
				item1.SendParameter = Parameter.CALIBRATIONNAME;
				item1.ParamNumber = 303;
				// Unlike queued coefficient reads, ExtraParameter here holds the calibration
				// number as text, for example "2", not a mode letter.
				item1.ExtraParameter = Convert.ToString(Calibration);
				taskqueue.Add(item1);
			}
			return "";
		}

		/// <summary>
		/// Sensor Calibration Name variable write access - This function sends a write message to the probe to write the value of
		/// the name string which is used to identify the sensor in data logging and other applications. The length of data names
		/// may be limited on the sensor and will be truncated to this length. 
		/// </summary>
		/// <param name="Calibration"></param>
		/// <param name="Name">A string variable containing the name which is to be written to the sensor.</param>
		/// <returns>A HS_Status variable containing the communications status for the write operation.</returns>
		public HS_STATUS WriteCalibrationName(int Calibration, string Name)
		{
			// Unsupported configurations return HS_FAIL without sending anything. For supported
			// ones the name is shortened, prefixed with the calibration number and written to
			// parameter 303.
			switch (customconfigs)
			{
				case SensorConfig.HP04:
				case SensorConfig.HPXT2:
				case SensorConfig.HM08:
				case SensorConfig.HMXT:
				case SensorConfig.HMXT_EX:
				case SensorConfig.HT03:
				case SensorConfig.HPSE2:
				case SensorConfig.HPORB3:
				case SensorConfig.HITEMPMIX:
				case SensorConfig.HITEMPPROBE:
				case SensorConfig.UNSPECIFIED:
					string name;
					// Names keep only their first 19 characters. For example, "Sugar beet line one
					// wet" (23 characters) becomes "Sugar beet line one". A null Name throws at
					// Name.Length, and nothing here catches it.
					if (Name.Length > 19)
					{
						name = Name.Substring(0, 19);
					}
					else
					{
						// string.Copy gives a new string with the same text, so the shorter-name
						// branch sends Name exactly as given.
						name = string.Copy(Name);
					}
					// The payload is the calibration number, a space, then the name. For example,
					// Calibration 3 gives "3 Sugar beet line one".
					name = Calibration.ToString() + " " + name;

					if (WriteToSensor(303, name) == HS_STATUS.HS_SUCCESS)
					{
						// The cache keeps the full, untruncated Name, so calibname can differ from
						// what the sensor stored when Name is longer than 19 characters.
						calibname = Name;
						return HS_STATUS.HS_SUCCESS;
					}
					else
					{
						return HS_STATUS.HS_FAIL;
					}
				default:
					return HS_STATUS.HS_FAIL;
			}
		}
		/// <summary>
		/// Sensor Calibration Name variable write access - This function sends a write message to the probe to write the value of
		/// the name string which is used to identify the sensor in data logging and other applications. The length of data names
		/// may be limited on the sensor and will be truncated to this length. 
		/// </summary>
		/// <param name="Calibration"></param>
		/// <param name="Name">A string variable containing the name which is to be written to the sensor.</param>
		/// <param name="AddToQueue">A boolean variable which determines whether the function sends the message immediatelly or added to the parameter queue for sending in the next cycle.</param>
		/// <returns>A HS_Status variable containing the communications status for the write operation.</returns>
		public HS_STATUS WriteCalibrationName(int Calibration, string Name, bool AddToQueue)
		{
			// Queued name writes apply the same configuration check, 19-character cut and
			// calibration prefix before queueing. The finished payload goes in ReturnValue, and
			// calibname is not updated.
			if (AddToQueue == false)
			{
				return WriteCalibrationName(Calibration, Name);
			}
			else
			{
                switch (customconfigs)
                {
                    case SensorConfig.HP04:
                    case SensorConfig.HPXT2:
                    case SensorConfig.HM08:
                    case SensorConfig.HMXT:
                    case SensorConfig.HMXT_EX:
                    case SensorConfig.HT03:
                    case SensorConfig.HPSE2:
                    case SensorConfig.HPORB3:
                    case SensorConfig.HITEMPMIX:
                    case SensorConfig.HITEMPPROBE:
                    case SensorConfig.UNSPECIFIED:
                        SensorUpdate item1;

                        string name;
                        if (Name.Length > 19)
                        {
                            name = Name.Substring(0, 19);
                        }
                        else
                        {
                            name = string.Copy(Name);
                        }
                        name = Calibration.ToString() + " " + name;

                        item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.WRITE;
                        item1.ReturnValue = name;
                        item1.SendParameter = Parameter.CALIBRATIONNAME;
                        item1.ParamNumber = 303;
                        // ExtraParameter stays null because the calibration number is already
                        // inside the payload.
                        item1.ExtraParameter = null;
                        taskqueue.Add(item1);
                        return HS_STATUS.HS_SUCCESS;
                    default:
                        return HS_STATUS.HS_FAIL;
                }
            }
        }

		#endregion

		#region Calibration GUID

		/// <summary>
		/// Works like ReadCalibrationName but uses parameter 304 and the calibguid cache. "-99"
		/// becomes "", and unsupported configurations give "?" without any message.
		/// </summary>
		public string ReadCalibrationGUID(int Calibration)
		{
			switch (customconfigs)
			{
				case SensorConfig.HP04:
				case SensorConfig.HPXT2:
				case SensorConfig.HM08:
				case SensorConfig.HMXT:
				case SensorConfig.HMXT_EX:
				case SensorConfig.HT03:
				case SensorConfig.HPSE2:
				case SensorConfig.HPORB3:
				case SensorConfig.HITEMPMIX:
				case SensorConfig.HITEMPPROBE:
				case SensorConfig.UNSPECIFIED:

					calibguid = ReadSensorString(304, Calibration);

					if (calibguid == "-99")
					{
						calibguid = "";
					}
					break;
				default:
					calibguid = "?";
					break;

			}

			return calibguid;
		}

		/// <summary>
		/// A queued identifier read puts the calibration number in ExtraParameter and returns "" as
		/// a placeholder, leaving calibguid as it was.
		/// </summary>
		public string ReadCalibrationGUID(int Calibration, bool AddToQueue)
		{
			if (AddToQueue == false)
			{
				return ReadCalibrationGUID(Calibration);
			}
			else
			{
				//Add a sensorupdate struct to the que
				SensorUpdate item1;
				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.READ;
				item1.ReturnValue = 0;
				item1.SendParameter = Parameter.CALIBRATIONGUID;
				item1.ParamNumber = 304;
				item1.ExtraParameter = Convert.ToString(Calibration);
				taskqueue.Add(item1);
			}
			return "";
		}

		/// <summary>
		/// Identifiers are cut to 36 characters before the calibration prefix is added. For
		/// example, Calibration 1 with a 40-character GUID sends "1 " plus its first 36 characters,
		/// 38 characters in all. A null GUID throws at GUID.Length.
		/// </summary>
		public HS_STATUS WriteCalibrationGUID(int Calibration, string GUID)
		{
			switch (customconfigs)
			{
				case SensorConfig.HP04:
				case SensorConfig.HPXT2:
				case SensorConfig.HM08:
				case SensorConfig.HMXT:
				case SensorConfig.HMXT_EX:
				case SensorConfig.HT03:
				case SensorConfig.HPSE2:
				case SensorConfig.HPORB3:
				case SensorConfig.HITEMPMIX:
				case SensorConfig.HITEMPPROBE:
				case SensorConfig.UNSPECIFIED:
					string guid;
					if (GUID.Length > 36)
					{
						guid = GUID.Substring(0, 36);
					}
					else
					{
						guid = string.Copy(GUID);
					}
					guid = Calibration.ToString() + " " + guid;

					if (WriteToSensor(304, guid) == HS_STATUS.HS_SUCCESS)
					{
						// calibguid stores the full GUID argument, not the truncated text sent,
						// and only after the write reports HS_SUCCESS.
						calibguid = GUID;
						return HS_STATUS.HS_SUCCESS;
					}
					else
					{
						return HS_STATUS.HS_FAIL;
					}
				default:
					return HS_STATUS.HS_FAIL;
			}
		}

		/// <summary>
		/// Queued identifier writes build the same truncated, prefixed payload before queueing and
		/// return HS_SUCCESS at once. Unsupported configurations return HS_FAIL and queue nothing.
		/// </summary>
		public HS_STATUS WriteCalibrationGUID(int Calibration, string GUID, bool AddToQueue)
		{
			if (AddToQueue == false)
			{
				return WriteCalibrationGUID(Calibration, GUID);
			}
			else
			{
				switch (customconfigs)
				{
					case SensorConfig.HP04:
					case SensorConfig.HPXT2:
					case SensorConfig.HM08:
					case SensorConfig.HMXT:
					case SensorConfig.HMXT_EX:
					case SensorConfig.HT03:
					case SensorConfig.HPSE2:
					case SensorConfig.HPORB3:
					case SensorConfig.HITEMPMIX:
					case SensorConfig.HITEMPPROBE:
					case SensorConfig.UNSPECIFIED:
						SensorUpdate item1;

						string guid;
						if (GUID.Length > 36)
						{
							guid = GUID.Substring(0, 36);
						}
						else
						{
							guid = string.Copy(GUID);
						}
						guid = Calibration.ToString() + " " + guid;

						item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.WRITE;
						item1.ReturnValue = guid;
						item1.SendParameter = Parameter.CALIBRATIONGUID;
						item1.ParamNumber = 304;
						item1.ExtraParameter = null;
						taskqueue.Add(item1);
						return HS_STATUS.HS_SUCCESS;
					default:
						return HS_STATUS.HS_FAIL;
				}
			}
		}

		#endregion

		#region Calibration Type

		/// <summary>
		/// Reads parameter 323 as an integer for the given calibration. Unsupported configurations
		/// get 0 without contacting the sensor. Because 0 is also an accepted type, a 0 result
		/// alone does not show whether the sensor was asked.
		/// </summary>
		public int ReadCalibrationType(int Calibration)
		{
			switch (customconfigs)
			{
				case SensorConfig.HP04:
				case SensorConfig.HPXT2:
				case SensorConfig.HM08:
				case SensorConfig.HMXT:
				case SensorConfig.HMXT_EX:
				case SensorConfig.HT03:
				case SensorConfig.HPSE2:
				case SensorConfig.HPORB3:
				case SensorConfig.HITEMPMIX:
				case SensorConfig.HITEMPPROBE:
				case SensorConfig.UNSPECIFIED:

					calibtype = ReadSensorInt(323, Calibration);

					break;
				default:
					calibtype = 0;
					break;

			}

			return calibtype;
		}

		/// <summary>
		/// A queued type read carries the calibration number in ExtraParameter and returns 0 as a
		/// placeholder.
		/// </summary>
		public int ReadCalibrationType(int Calibration, bool AddToQueue)
		{
			if (AddToQueue == false)
			{
				return ReadCalibrationType(Calibration);
			}
			else
			{
				//Add a sensorupdate struct to the que
				SensorUpdate item1;

				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.READ;
				item1.ReturnValue = 0;
				item1.SendParameter = Parameter.CALIBRATIONTYPE;
				item1.ParamNumber = 323;
				item1.ExtraParameter = Convert.ToString(Calibration);
				taskqueue.Add(item1);
			}
			return 0;
		}

		public HS_STATUS WriteCalibrationType(int Calibration, int NewType)
		{
			switch (customconfigs)
			{
				case SensorConfig.HP04:
				case SensorConfig.HPXT2:
				case SensorConfig.HM08:
				case SensorConfig.HMXT:
				case SensorConfig.HMXT_EX:
				case SensorConfig.HT03:
				case SensorConfig.HPSE2:
				case SensorConfig.HPORB3:
				case SensorConfig.HITEMPMIX:
				case SensorConfig.HITEMPPROBE:
				case SensorConfig.UNSPECIFIED:
					// Only types 0 to 3 are accepted. For example, NewType 4 or -1 returns HS_FAIL
					// without sending and leaves calibtype unchanged.
					if ((NewType >= 0) && NewType < 4)
					{
						// The payload is two numbers separated by a space. For example,
						// Calibration 2 with NewType 1 sends "2 1".
						string guid = Convert.ToString(Calibration) + " " + Convert.ToString(NewType);

						if (WriteToSensor(323, guid) == HS_STATUS.HS_SUCCESS)
						{
							// calibtype is updated only after the write reports HS_SUCCESS.
							calibtype = NewType;
							return HS_STATUS.HS_SUCCESS;
						}
						else
						{
							return HS_STATUS.HS_FAIL;
						}
					}
					else
					{
						return HS_STATUS.HS_FAIL;
					}
				default:
					return HS_STATUS.HS_FAIL;
			}
		}

		/// <summary>
		/// Queued type writes run the same configuration check and 0–3 range check first, so an
		/// out-of-range type is never queued. calibtype is not updated on this path.
		/// </summary>
		public HS_STATUS WriteCalibrationType(int Calibration, int NewType, bool AddToQueue)
		{
			if (AddToQueue == false)
			{
				return WriteCalibrationType(Calibration, NewType);
			}
			else
			{
				switch (customconfigs)
				{
					case SensorConfig.HP04:
					case SensorConfig.HPXT2:
					case SensorConfig.HM08:
					case SensorConfig.HMXT:
					case SensorConfig.HMXT_EX:
					case SensorConfig.HT03:
					case SensorConfig.HPSE2:
					case SensorConfig.HPORB3:
					case SensorConfig.HITEMPMIX:
					case SensorConfig.HITEMPPROBE:
					case SensorConfig.UNSPECIFIED:
						if ((NewType >= 0) && NewType < 4)
						{
							SensorUpdate item1;


							// Same "calibration type" text layout as the immediate write, for
							// example "0 3". It is placed in ReturnValue so the queued item needs
							// no ExtraParameter.
							string guid = Convert.ToString(Calibration) + " " + Convert.ToString(NewType);

							item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.WRITE;
							item1.ReturnValue = guid;
							item1.SendParameter = Parameter.CALIBRATIONTYPE;
							item1.ParamNumber = 323;
							item1.ExtraParameter = null;
							taskqueue.Add(item1);
							return HS_STATUS.HS_SUCCESS;
						}
						else
						{
							return HS_STATUS.HS_FAIL;
						}

					default:
						return HS_STATUS.HS_FAIL;
				}
			}
		}

		#endregion

		#region Calibration Rules

		/// <summary>
		/// Rules can only be read here. Parameter 324 is fetched as an integer for one calibration,
		/// and unsupported configurations set calibrules to 0 without contacting the sensor.
		/// </summary>
		public int ReadCalibrationRules(int Calibration)
		{
			switch (customconfigs)
			{
				case SensorConfig.HP04:
				case SensorConfig.HPXT2:
				case SensorConfig.HM08:
				case SensorConfig.HMXT:
				case SensorConfig.HMXT_EX:
				case SensorConfig.HT03:
				case SensorConfig.HPSE2:
				case SensorConfig.HPORB3:
				case SensorConfig.HITEMPMIX:
				case SensorConfig.HITEMPPROBE:
				case SensorConfig.UNSPECIFIED:

					calibrules = ReadSensorInt(324, Calibration);

					break;
				default:
					calibrules = 0;
					break;

			}

			return calibrules;
		}

		/// <summary>
		/// A queued rules read adds a READ item for parameter 324 with the calibration number in
		/// ExtraParameter and returns 0 as a placeholder, leaving calibrules unchanged.
		/// </summary>
		public int ReadCalibrationRules(int Calibration, bool AddToQueue)
		{
			if (AddToQueue == false)
			{
				return ReadCalibrationRules(Calibration);
			}
			else
			{
				//Add a sensorupdate struct to the que
				SensorUpdate item1;

				item1.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.READ;
				item1.ReturnValue = 0;
				item1.SendParameter = Parameter.CALIBRATIONRULES;
				item1.ParamNumber = 324;
				item1.ExtraParameter = Convert.ToString(Calibration);
				taskqueue.Add(item1);
			}
			return 0;
		}

		#endregion

		#endregion

		#endregion
	}
}
