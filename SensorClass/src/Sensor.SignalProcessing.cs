/*
 * Reads and writes one group of sensor settings, each identified by a firmware parameter number,
 * with two overloads per setting and direction. The one-argument form talks to the sensor at once
 * through WriteToSensor or ReadSensorInt, ReadSensorDouble or ReadSensorString. A write copies the
 * value into a cached field of the partial Sensor class only when it reports HS_SUCCESS, while a
 * read always overwrites that field with what came back. The AddToQueue form delegates to the
 * immediate form when the flag is false; otherwise it builds a SensorUpdate task and appends it to
 * taskqueue, so no cached field changes and a queued read returns only a placeholder. Most range
 * checks appear in both forms, so a changed limit has to be edited in both places.
 */
using System;
using System.IO.Ports;
using HydroLinkProtocol;

namespace SensorClass
{
   public partial class Sensor
   {
       #region Commands

       /// <summary>
       /// Accepts only 0 or 1, because the bound is a strict less-than 2. For example 2 or -1
       /// return HS_FAIL without contacting the sensor. averagemode changes only after
       /// WriteToSensor reports HS_SUCCESS, so a failed write leaves the previous cached value in
       /// place.
       /// </summary>
       public HS_STATUS WriteAverageMode(int Number)
       {
           HS_STATUS Status;

           if(Number >= 0 && Number < 2)
           {
               Status = WriteToSensor(49, Number); //49 is the parameter value that identifies in the sensor firmware what we are trying to change '           
               if(Status == HS_STATUS.HS_SUCCESS)
               {
                   averagemode = Number;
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
       }

       /// <summary>
       /// With AddToQueue false this simply delegates to the immediate write above. With true, a
       /// value in 0..1 becomes an HL_GIVEVALUE task for parameter 49. averagemode is left
       /// untouched here because nothing has been sent yet.
       /// </summary>
       public HS_STATUS WriteAverageMode(int Number, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WriteAverageMode(Number);
           }

           if (Number >= 0 && Number < 2)
           {
               // SensorUpdate is declared without new and then filled field by field, which C#
               // allows only for a struct, and only once every field is assigned. That is why
               // ExtraParameter is set to null even though no extra value is used; leaving any
               // field unassigned would stop the call to Add from compiling.
               SensorUpdate task;

               task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE; 
               task.ParamNumber = 49; 
               task.SendParameter = SensorClass.Sensor.Parameter.AVERAGEMODE;
               task.ExtraParameter = null;
               // For a write task, ReturnValue carries the value to be sent rather than a result.
               task.ReturnValue = Number;

               // Add receives a copy of the struct value, so later changes to the local variable
               // would not alter the queued entry.
               taskqueue.Add(task);
           }

           return HS_STATUS.HS_SUCCESS;

       }

       /// <summary>
       /// Reads parameter 14 straight from the sensor and overwrites smoothtime with whatever
       /// ReadSensorInt returns before handing it back. The cache therefore reflects the most
       /// recent read as well as the most recent successful write.
       /// </summary>
       public int ReadSmoothTime() 
       {
         
           smoothtime = ReadSensorInt(14); //14 is the parameter value that identifies in the sensor firmware what we are trying to change '           

           return smoothtime;
       }

       /// <summary>
       /// With AddToQueue true the read is only scheduled: an HL_REQUESTVALUE task for parameter 14
       /// is queued and 0 is returned at once. That 0 is a placeholder, not a smoothing time of
       /// zero, and smoothtime is not changed by this call.
       /// </summary>
       public int ReadSmoothTime(bool AddToQueue) 
       {

           if (AddToQueue == false)
           {
               return ReadSmoothTime();
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_REQUESTVALUE; //0 is read required.
           task.ParamNumber = 14; //14 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.SMOOTHTIME;
           task.ExtraParameter = null;
           // A read task carries no outgoing value; 0 only fills the field so the struct is fully
           // assigned.
           task.ReturnValue = 0;

           taskqueue.Add(task);

           // No value is available instantly (return value is not used)
           return 0;

       }

       /// <summary>
       /// Two checks run in order. First, a value above 5 is refused when customconfigs is HM05 or
       /// HM05V1PRE15; then any negative value is refused. Example: 8 returns HS_FAIL on an HM05
       /// but is sent on any other configuration, while 5 passes the first check everywhere.
       /// smoothtime is updated only after a successful WriteToSensor.
       /// </summary>
       public HS_STATUS WriteSmoothTime(int Number)
       {
           HS_STATUS Status;

           // The configuration test is reached only for values above 5, so 0..5 go on to the
           // non-negative check whatever customconfigs holds.
           if (Number > 5)
           {
               if ((customconfigs == SensorConfig.HM05) || (customconfigs == SensorConfig.HM05V1PRE15))
               {
                   return HS_STATUS.HS_FAIL;
               }
           }


           if (Number >= 0)
           {
               Status = WriteToSensor(14, Number); //14 is the parameter value that identifies in the sensor firmware what we are trying to change '           
               if (Status == HS_STATUS.HS_SUCCESS)
               {
                   smoothtime = Number;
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

       }

       /// <summary>
       /// The queued form applies the same HM05 and non-negative checks before adding an HL_GIVEVALUE
       /// task for parameter 14. It returns HS_SUCCESS straight away, and smoothtime is not changed
       /// by this call.
       /// </summary>
       public HS_STATUS WriteSmoothTime(int Number, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WriteSmoothTime(Number);
           }

           if (Number >= 0 && !(Number > 5 && ((customconfigs == SensorConfig.HM05) || (customconfigs == SensorConfig.HM05V1PRE15))))
           {
               SensorUpdate task;

               task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE;
               task.ParamNumber = 14; //14 is the parameter value that identifies in the sensor firmware what we are trying to change
               task.SendParameter = SensorClass.Sensor.Parameter.SMOOTHTIME;
               task.ExtraParameter = null;
               task.ReturnValue = Number;

               taskqueue.Add(task);
           }

           return HS_STATUS.HS_SUCCESS;

       }

       /// <summary>
       /// Reads parameter 15 as text. The string is stored in mixermask and returned unchanged,
       /// with no trimming or parsing.
       /// </summary>
       public string ReadMixerMask()
       {

           mixermask = ReadSensorString(15);
           return mixermask;//15 is the parameter value that identifies in the sensor firmware what we are trying to change '           
  
       }

       /// <summary>
       /// Queues an HL_REQUESTVALUE task for parameter 15 and returns an empty string as a
       /// placeholder; the mask is not known when this returns and mixermask is left unchanged.
       /// </summary>
       public string ReadMixerMask(bool AddToQueue)
       {

           if (AddToQueue == false)
           {
               return ReadMixerMask();
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_REQUESTVALUE; //0 is read required.
           task.ParamNumber = 15; //15 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.MIXERMASK;
           task.ExtraParameter = null;
           // An empty string fills ReturnValue for this read task, in line with the string type
           // this parameter uses.
           task.ReturnValue = "";

           taskqueue.Add(task);

           // No value is available instantly (return value is not used)
           return "";     
       }

       /// <summary>
       /// No format or length check is made on the mask here: whatever string is given goes to
       /// WriteToSensor for parameter 15. On success, mixermask receives a fresh copy made with
       /// String.Copy rather than the caller's reference.
       /// </summary>
       public HS_STATUS WriteMixerMask(string NewValue)
       {
           HS_STATUS Status;

           Status = WriteToSensor(15, NewValue); //15 is the parameter value that identifies in the sensor firmware what we are trying to change '           
           
           if (Status == HS_STATUS.HS_SUCCESS)
           {
                   mixermask = String.Copy(NewValue);
                   return HS_STATUS.HS_SUCCESS;
           }
           else
           {
                   return HS_STATUS.HS_FAIL;
           }
       }

       /// <summary>
       /// Any string is queued as an HL_GIVEVALUE task for parameter 15 without validation, and
       /// HS_SUCCESS is returned immediately.
       /// </summary>
       public HS_STATUS WriteMixerMask(string NewValue, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WriteMixerMask(NewValue);
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE;
           task.ParamNumber = 15; //15 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.MIXERMASK;
           task.ExtraParameter = null;
           // The mask text itself is stored in ReturnValue as the value to write.
           task.ReturnValue = NewValue;

           taskqueue.Add(task);

           return HS_STATUS.HS_SUCCESS;

       }

       /// <summary>
       /// Reads parameter 16 into slewpos and returns it; the cache is overwritten on every call.
       /// </summary>
       public int ReadPositiveSlew()
       {
         
           slewpos = ReadSensorInt(16);//16 is the parameter value that identifies in the sensor firmware what we are trying to change '           
           return slewpos;

       }

       /// <summary>
       /// Schedules a read of parameter 16 and returns 0 at once, so callers must not treat that 0
       /// as a real slew limit of zero. slewpos is not touched.
       /// </summary>
       public int ReadPositiveSlew(bool AddToQueue)
       {

           if (AddToQueue == false)
           {
               return ReadPositiveSlew();
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_REQUESTVALUE; //0 is read required.
           task.ParamNumber = 16; //16 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.SLEWPOS;
           task.ExtraParameter = null;
           task.ReturnValue = 0;

           taskqueue.Add(task);

           // No value is available instantly (return value is not used)
           return 0;

       }

       /// <summary>
       /// Accepts 0 to 50 inclusive. Unlike the average mode check, the upper bound here is
       /// inclusive: 50 is sent, while 51 returns HS_FAIL without contacting the sensor. slewpos
       /// changes only on a successful write.
       /// </summary>
       public HS_STATUS WritePositiveSlew(int Number)
       {
           HS_STATUS Status;

           if (Number >= 0 && Number <= 50)
           {
               Status = WriteToSensor(16, Number); //16 is the parameter value that identifies in the sensor firmware what we are trying to change '           
               if (Status == HS_STATUS.HS_SUCCESS)
               {
                   slewpos = Number;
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
       }

       /// <summary>
       /// Uses the same 0..50 inclusive bound as the immediate write; a value in range becomes an
       /// HL_GIVEVALUE task for parameter 16.
       /// </summary>
       public HS_STATUS WritePositiveSlew(int Number, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WritePositiveSlew(Number);
           }

           if (Number >= 0 && Number <= 50)
           {
           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE; 
           task.ParamNumber = 16; 
           task.SendParameter = SensorClass.Sensor.Parameter.SLEWPOS;
           task.ExtraParameter = null;
           task.ReturnValue = Number;

           taskqueue.Add(task);
           }

           return HS_STATUS.HS_SUCCESS;

       }

       /// <summary>
       /// Reads parameter 17 into slewneg, overwriting the cache on each call, and returns the
       /// value read.
       /// </summary>
       public int ReadNegativeSlew()
       {
         
           slewneg = ReadSensorInt(17);//17 is the parameter value that identifies in the sensor firmware what we are trying to change '           
           return slewneg;

       }

       /// <summary>
       /// Queues an HL_REQUESTVALUE task for parameter 17 and returns a placeholder 0 immediately;
       /// slewneg is not updated here.
       /// </summary>
       public int ReadNegativeSlew(bool AddToQueue)
       {

           if (AddToQueue == false)
           {
               return ReadNegativeSlew();
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_REQUESTVALUE; //0 is read required.
           task.ParamNumber = 17; //17 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.SLEWNEG;
           task.ExtraParameter = null;
           task.ReturnValue = 0;

           taskqueue.Add(task);

           // No value is available instantly (return value is not used)
           return 0;
       }

       /// <summary>
       /// Uses the same 0 to 50 inclusive range as WritePositiveSlew. For example 25 is sent, while
       /// -5 or 60 fail before any communication. slewneg is updated only when WriteToSensor
       /// reports success.
       /// </summary>
       public HS_STATUS WriteNegativeSlew(int Number)
       {
           HS_STATUS Status;

           if (Number >= 0 && Number <= 50)
           {
               Status = WriteToSensor(17, Number); //17 is the parameter value that identifies in the sensor firmware what we are trying to change '           
               if (Status == HS_STATUS.HS_SUCCESS)
               {
                   slewneg = Number;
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

       }

       /// <summary>
       /// Queued form with the same 0..50 range; a value in range becomes an HL_GIVEVALUE task for
       /// parameter 17.
       /// </summary>
       public HS_STATUS WriteNegativeSlew(int Number, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WriteNegativeSlew(Number);
           }

           if (Number >= 0 && Number <= 50)
           {
               SensorUpdate task;

               task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE;
               task.ParamNumber = 17;
               task.SendParameter = SensorClass.Sensor.Parameter.SLEWNEG;
               task.ExtraParameter = null;
               task.ReturnValue = Number;

               taskqueue.Add(task);
           }

           return HS_STATUS.HS_SUCCESS;

       }

       /// <summary>
       /// Reads parameter 320 as a double and caches it in filterinclude before returning it.
       /// </summary>
       public Double ReadFilterInclude()
       {
         
           filterinclude = ReadSensorDouble(320);//320 is the parameter value that identifies in the sensor firmware what we are trying to change '           
           return filterinclude;

       }

       /// <summary>
       /// Queues a read of parameter 320 and returns 0.0 straight away without touching
       /// filterinclude.
       /// </summary>
       public Double ReadFilterInclude(bool AddToQueue)
       {

           if (AddToQueue == false)
           {
               return ReadFilterInclude();
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_REQUESTVALUE; //0 is read required.
           task.ParamNumber = 320; //320 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.FILTERINCLUDE;
           task.ExtraParameter = null;
           task.ReturnValue = 0.0;

           taskqueue.Add(task);

           // No value is available instantly (return value is not used)
           return 0.0;
       }

       /// <summary>
       /// No range check is made: any double, including a negative one, is passed to WriteToSensor
       /// for parameter 320. filterinclude follows the new value only on success.
       /// </summary>
       public HS_STATUS WriteFilterInclude(Double Number)
       {
           HS_STATUS Status;

           Status = WriteToSensor(320, Number); //320 is the parameter value that identifies in the sensor firmware what we are trying to change '           
           if (Status == HS_STATUS.HS_SUCCESS)
           {
               filterinclude = Number;
               return HS_STATUS.HS_SUCCESS;
           }
           else
           {
               return HS_STATUS.HS_FAIL;
           }


       }

       /// <summary>
       /// Queues any double for parameter 320 as an HL_GIVEVALUE task without a check, and returns
       /// HS_SUCCESS.
       /// </summary>
       public HS_STATUS WriteFilterInclude(Double Number, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WriteFilterInclude(Number);
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE;
           task.ParamNumber = 320; 
           task.SendParameter = Parameter.FILTERINCLUDE;
           task.ExtraParameter = null;
           task.ReturnValue = Number;

           taskqueue.Add(task);

           return HS_STATUS.HS_SUCCESS;

       }

       /// <summary>
       /// The value is fetched with ReadSensorDouble and converted to int. Convert.ToInt32 rounds
       /// to the nearest integer, with exact halves going to the even neighbour: 12.6 gives 13,
       /// 12.5 gives 12 and 13.5 gives 14. The rounded int, not the raw double, is what
       /// autotracktime keeps.
       /// </summary>
       public int ReadAutotrackTime()
       {

           double tempDouble;

           tempDouble = ReadSensorDouble(18);
           autotracktime = Convert.ToInt32(tempDouble);   // This takes care of the problem where autotracktime on a remote instrument can be a decimal 'value,eg. 12.0' //18 is the parameter value that identifies in the sensor firmware what we are trying to change '           
           return autotracktime;

       }

       /// <summary>
       /// Queues an HL_REQUESTVALUE task for parameter 18 and returns 0 at once; autotracktime is
       /// not updated by this call.
       /// </summary>
       public int ReadAutotrackTime(bool AddToQueue)
       {

           if (AddToQueue == false)
           {
               return ReadAutotrackTime();
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_REQUESTVALUE; //0 is read required.
           task.ParamNumber = 18; //18 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.AUTOTRACKTIME;
           task.ExtraParameter = null;
           task.ReturnValue = 0;

           taskqueue.Add(task);

           // No value is available instantly (return value is not used)
           return 0;


       }

       /// <summary>
       /// Accepts 0 to 30 inclusive, since the test is a strict less-than 31: 30 is sent, while 31
       /// returns HS_FAIL. The write sends an int, even though the read path parses the reply as a
       /// double.
       /// </summary>
       public HS_STATUS WriteAutotrackTime(int Number)
       {
           HS_STATUS Status;
           
           if (Number >= 0 && Number < 31)      //  <31 is from the MCFW limit check for this command 
           {
            Status = WriteToSensor(18, Number); //18 is the parameter value that identifies in the sensor firmware what we are trying to change '           
            if (Status == HS_STATUS.HS_SUCCESS)
            {
               autotracktime = Number;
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

       }

       /// <summary>
       /// Queued write with the same 0..30 bound as the immediate form; a value in range becomes an
       /// HL_GIVEVALUE task for parameter 18.
       /// </summary>
       public HS_STATUS WriteAutotrackTime(int Number, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WriteAutotrackTime(Number);
           }

           if (Number >= 0 && Number < 31)      //  <31 is from the MCFW limit check for this command 
           {
               SensorUpdate task;

               task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE;
               task.ParamNumber = 18; //18 is the parameter value that identifies in the sensor firmware what we are trying to change
               task.SendParameter = SensorClass.Sensor.Parameter.AUTOTRACKTIME;
               task.ExtraParameter = null;
               task.ReturnValue = Number;

               taskqueue.Add(task);
           }

           return HS_STATUS.HS_SUCCESS;

       }

       public Double ReadAutotrackDeviationThreshold()
       {
           string retstr = "";

           retstr = ReadSensorString(19);//19 is the parameter value that identifies in the sensor firmware what we are trying to change '          

           try
           {
               autotrackdeviationthreshold = Convert.ToDouble(retstr);
           }
           catch
           {
               // should never happen unless bad data returned from sensor
               autotrackdeviationthreshold = CommsError;
           }

           return autotrackdeviationthreshold;

       }

       /// <summary>
       /// Queues a read of parameter 19 and returns 0.0 immediately. The string parsing and
       /// CommsError fallback of the immediate read do not run on this path.
       /// </summary>
       public Double ReadAutotrackDeviationThreshold(bool AddToQueue)
       {

           if (AddToQueue == false)
           {
               return ReadAutotrackDeviationThreshold();
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_REQUESTVALUE; //0 is read required.
           task.ParamNumber = 19; //19 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.AUTOTRACKDEVIATIONTHRESHOLD;
           task.ExtraParameter = null;
           task.ReturnValue = 0.0;

           taskqueue.Add(task);

           // No value is available instantly (return value is not used)
           return 0.0;

       }

       /// <summary>
       /// Accepts 0.0 to 100.0 inclusive. The value goes out with a '.' decimal point, as the
       /// other numeric writes send theirs, so 12.5 goes out as 12.5 under any culture.
       /// </summary>
       public HS_STATUS WriteAutotrackDeviationThreshold(Double Number)
       {
           HS_STATUS Status;

           if (Number >= 0.0 && Number <= 100.0)
           {
               Status = WriteToSensor(19, Number); //19 is the parameter value that identifies in the sensor firmware what we are trying to change '           
               if (Status == HS_STATUS.HS_SUCCESS)
               {
                   autotrackdeviationthreshold = Number;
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



       }

       /// <summary>
       /// Queued form with the same 0..100 inclusive range. Here the double itself goes into
       /// ReturnValue rather than the string form the immediate write sends.
       /// </summary>
       public HS_STATUS WriteAutotrackDeviationThreshold(Double Number, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WriteAutotrackDeviationThreshold(Number);
           }

           if (Number >= 0.0 && Number <= 100.0)
           {
               SensorUpdate task;

               task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE;
               task.ParamNumber = 19;
               task.SendParameter = SensorClass.Sensor.Parameter.AUTOTRACKDEVIATIONTHRESHOLD;
               task.ExtraParameter = null;
               task.ReturnValue = Number;

               taskqueue.Add(task);
           }

           return HS_STATUS.HS_SUCCESS;

       }

       /// <summary>
       /// Takes the first character of the parameter 326 reply after trimming blanks, and keeps it
       /// only if it is one of the ten listed letters in either case; anything else becomes '\0'.
       /// The result is returned as an int character code, so a reply of "  E" returns 69 and an
       /// unrecognised reply returns 0.
       /// </summary>
       public int ReadAlarmMode()
       {
           alarmmode = (ReadSensorString(326).Trim() + "\0")[0]; //326 is the parameter value that identifies in the sensor firmware what we are trying to change '           

           // This case list matches the one in both WriteAlarmMode overloads; if they drift apart,
           // a mode that can be written would read back as '\0'.
           switch (alarmmode)
           {
               case 'A':
               case 'E':
               case 'F':
               case 'I':
               case 'V':
               case 'a':
               case 'e':
               case 'f':
               case 'i':
               case 'v':
                  break;
               default:
                  alarmmode = '\0';
                  break;
           }

           return alarmmode;
       }

       /// <summary>
       /// Queues a read of parameter 326 and returns 0. That is also the value ReadAlarmMode gives
       /// for an unrecognised mode, so the placeholder cannot be told apart from a real result by
       /// value.
       /// </summary>
       public int ReadAlarmMode(bool AddToQueue)
       {

           if (AddToQueue == false)
           {
               return ReadAlarmMode();
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_REQUESTVALUE; //0 is read required.
           task.ParamNumber = 326; //326 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.ALARMMODE;
           task.ExtraParameter = null;
           task.ReturnValue = 0;

           taskqueue.Add(task);

           // No value is available instantly (return value is not used)
           return 0;

       }

       /// <summary>
       /// A listed letter is written as it is. Any other character, '\0' included, is replaced by a
       /// space before sending, and on success the cache becomes '\0'. An unrecognised mode
       /// therefore blanks the setting instead of being rejected.
       /// </summary>
       public HS_STATUS WriteAlarmMode(char NewMode)
       {
           HS_STATUS Status;

           switch (NewMode)
           {
               case 'A':
               case 'E':
               case 'F':
               case 'I':
               case 'V':
               case 'a':
               case 'e':
               case 'f':
               case 'i':
               case 'v':
                  Status = WriteToSensor(326, NewMode); //326 is the parameter value that identifies in the sensor firmware what we are trying to change
                  if (Status == HS_STATUS.HS_SUCCESS)
                  {
                     alarmmode = NewMode;
                     return HS_STATUS.HS_SUCCESS;
                  }
                  else
                  {
                     return HS_STATUS.HS_FAIL;
                  }

               // This branch returns HS_FAIL only when sending the space fails, never because the
               // character was unrecognised.
               default:
                  Status = WriteToSensor(326, ' ');
                  if (Status == HS_STATUS.HS_SUCCESS)
                  {
                     alarmmode = '\0';
                     return HS_STATUS.HS_SUCCESS;
                  }
                  else
                  {
                     return HS_STATUS.HS_FAIL;
                  }
           }


       }

       /// <summary>
       /// Only the ten listed letters produce an HL_GIVEVALUE task for parameter 326; any other
       /// character adds nothing to the queue and still returns HS_SUCCESS.
       /// </summary>
       public HS_STATUS WriteAlarmMode(char NewMode, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WriteAlarmMode(NewMode);
           }

           switch (NewMode)
           {
               case 'A':
               case 'E':
               case 'F':
               case 'I':
               case 'V':
               case 'a':
               case 'e':
               case 'f':
               case 'i':
               case 'v':
                   {
                       SensorUpdate task;

                       task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE;
                       task.ParamNumber = 326; //326 is the parameter value that identifies in the sensor firmware what we are trying to change
                       task.SendParameter = SensorClass.Sensor.Parameter.ALARMMODE;
                       task.ExtraParameter = null;
                       task.ReturnValue = NewMode;

                       taskqueue.Add(task);
                   }

                   break;

               default:
                   break;
           }


           return HS_STATUS.HS_SUCCESS;
       }

       /// <summary>
       /// Reads parameter 20 as a double into averageincludelow, overwriting the cache on each
       /// call.
       /// </summary>
       public Double ReadAverageIncludeLow()
       {
         
           averageincludelow = ReadSensorDouble(20);//20 is the parameter value that identifies in the sensor firmware what we are trying to change '           
           return averageincludelow;

       }

       /// <summary>
       /// Queues an HL_REQUESTVALUE task for parameter 20 and returns a placeholder 0.0;
       /// averageincludelow is unchanged.
       /// </summary>
       public Double ReadAverageIncludeLow(bool AddToQueue)
       {

           if (AddToQueue == false)
           {
               return ReadAverageIncludeLow();
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_REQUESTVALUE; //0 is read required.
           task.ParamNumber = 20; //20 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.AVERAGEINCLUDELOW;
           task.ExtraParameter = null;
           task.ReturnValue = 0.0;

           taskqueue.Add(task);

           // No value is available instantly (return value is not used)
           return 0.0;

       }

       /// <summary>
       /// Any double is sent to parameter 20 without a range check, and it is not compared with
       /// averageincludehigh. The cache follows only a successful write.
       /// </summary>
       public HS_STATUS WriteAverageIncludeLow(Double Number)
       {
           HS_STATUS Status;

           Status = WriteToSensor(20, Number); //20 is the parameter value that identifies in the sensor firmware what we are trying to change '           
           if (Status == HS_STATUS.HS_SUCCESS)
           {
               averageincludelow = Number;
               return HS_STATUS.HS_SUCCESS;
           }
           else
           {
               return HS_STATUS.HS_FAIL;
           }

       }

       /// <summary>
       /// Queues any double for parameter 20 as an HL_GIVEVALUE task and returns HS_SUCCESS.
       /// </summary>
       public HS_STATUS WriteAverageIncludeLow(Double Number, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WriteAverageIncludeLow(Number);
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE;
           task.ParamNumber = 20;
           task.SendParameter = SensorClass.Sensor.Parameter.AVERAGEINCLUDELOW;
           task.ExtraParameter = null;
           task.ReturnValue = Number;

           taskqueue.Add(task);

           return HS_STATUS.HS_SUCCESS;

       }

       /// <summary>
       /// Reads parameter 21 as a double into averageincludehigh and returns it, replacing the
       /// cached value every time.
       /// </summary>
       public Double ReadAverageIncludeHigh()
       {
         
           averageincludehigh = ReadSensorDouble(21);//21 is the parameter value that identifies in the sensor firmware what we are trying to change '           
           return averageincludehigh;

       }

       /// <summary>
       /// Queues a read of parameter 21 and returns 0.0 at once; the real value is not available
       /// when this returns.
       /// </summary>
       public Double ReadAverageIncludeHigh(bool AddToQueue)
       {

           if (AddToQueue == false)
           {
               return ReadAverageIncludeHigh();
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_REQUESTVALUE; //0 is read required.
           task.ParamNumber = 21; //21 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.AVERAGEINCLUDEHIGH;
           task.ExtraParameter = null;
           task.ReturnValue = 0.0;

           taskqueue.Add(task);

           // No value is available instantly (return value is not used)
           return 0.0;

       }

       /// <summary>
       /// Sends any double to parameter 21 without a bound check. averageincludehigh is updated
       /// only when WriteToSensor reports HS_SUCCESS.
       /// </summary>
       public HS_STATUS WriteAverageIncludeHigh(Double Number)
       {
           HS_STATUS Status;

           Status = WriteToSensor(21, Number); //21 is the parameter value that identifies in the sensor firmware what we are trying to change '           
           if (Status == HS_STATUS.HS_SUCCESS)
           {
               averageincludehigh = Number;
               return HS_STATUS.HS_SUCCESS;
           }
           else
           {
               return HS_STATUS.HS_FAIL;
           }

       }

       /// <summary>
       /// Queues any double for parameter 21 as an HL_GIVEVALUE task without validation.
       /// </summary>
       public HS_STATUS WriteAverageIncludeHigh(Double Number, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WriteAverageIncludeHigh(Number);
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE;
           task.ParamNumber = 21;
           task.SendParameter = SensorClass.Sensor.Parameter.AVERAGEINCLUDEHIGH;
           task.ExtraParameter = null;
           task.ReturnValue = Number;

           taskqueue.Add(task);

           return HS_STATUS.HS_SUCCESS;

       }

       /// <summary>
       /// Reads parameter 22 as a double into unscaledincludelow, overwriting the cache on each
       /// call.
       /// </summary>
       public Double ReadUnscaledIncludeLow()
       {
         
           unscaledincludelow = ReadSensorDouble(22);//22 is the parameter value that identifies in the sensor firmware what we are trying to change '           
           return unscaledincludelow;

       }

       /// <summary>
       /// Queues an HL_REQUESTVALUE task for parameter 22 and returns a placeholder 0.0.
       /// </summary>
       public Double ReadUnscaledIncludeLow(bool AddToQueue)
       {

           if (AddToQueue == false)
           {
               return ReadUnscaledIncludeLow();
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_REQUESTVALUE; //0 is read required.
           task.ParamNumber = 22; //22 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.UNSCALEDINCLUDELOW;
           task.ExtraParameter = null;
           task.ReturnValue = 0.0;

           taskqueue.Add(task);

           // No value is available instantly (return value is not used)
           return 0.0;

       }

       /// <summary>
       /// Any double goes to parameter 22 unchecked; unscaledincludelow changes only on success, so
       /// a failed write keeps the old cached limit.
       /// </summary>
       public HS_STATUS WriteUnscaledIncludeLow(Double Number)
       {
           HS_STATUS Status;

           Status = WriteToSensor(22, Number); //22 is the parameter value that identifies in the sensor firmware what we are trying to change '           
           if (Status == HS_STATUS.HS_SUCCESS)
           {
               unscaledincludelow = Number;
               return HS_STATUS.HS_SUCCESS;
           }
           else
           {
               return HS_STATUS.HS_FAIL;
           }

       }

       /// <summary>
       /// Queues any double for parameter 22 as an HL_GIVEVALUE task and returns HS_SUCCESS.
       /// </summary>
       public HS_STATUS WriteUnscaledIncludeLow(Double Number, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WriteUnscaledIncludeLow(Number);
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE;
           task.ParamNumber = 22;
           task.SendParameter = SensorClass.Sensor.Parameter.UNSCALEDINCLUDELOW;
           task.ExtraParameter = null;
           task.ReturnValue = Number;

           taskqueue.Add(task);

           return HS_STATUS.HS_SUCCESS;
       }

       /// <summary>
       /// Reads parameter 23 as a double into unscaledincludehigh and returns it.
       /// </summary>
       public Double ReadUnscaledIncludeHigh()
       {
         
           unscaledincludehigh = ReadSensorDouble(23);//23 is the parameter value that identifies in the sensor firmware what we are trying to change '           
           return unscaledincludehigh;

       }

       /// <summary>
       /// Queues a read of parameter 23 and returns 0.0 straight away; unscaledincludehigh is left
       /// as it was.
       /// </summary>
       public Double ReadUnscaledIncludeHigh(bool AddToQueue)
       {

           if (AddToQueue == false)
           {
               return ReadUnscaledIncludeHigh();
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_REQUESTVALUE; //0 is read required.
           task.ParamNumber = 23; //23 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.UNSCALEDINCLUDEHIGH;
           task.ExtraParameter = null;
           task.ReturnValue = 0.0;

           taskqueue.Add(task);

           // No value is available instantly (return value is not used)
           return 0.0;

       }

       /// <summary>
       /// Any double goes to parameter 23 without a range check; unscaledincludehigh follows only a
       /// successful write.
       /// </summary>
       public HS_STATUS WriteUnscaledIncludeHigh(Double Number)
       {
           HS_STATUS Status;

           Status = WriteToSensor(23, Number); //23 is the parameter value that identifies in the sensor firmware what we are trying to change '           
           if (Status == HS_STATUS.HS_SUCCESS)
           {
               unscaledincludehigh = Number;
               return HS_STATUS.HS_SUCCESS;
           }
           else
           {
               return HS_STATUS.HS_FAIL;
           }

       }

       /// <summary>
       /// Queues any double for parameter 23 as an HL_GIVEVALUE task.
       /// </summary>
       public HS_STATUS WriteUnscaledIncludeHigh(Double Number, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WriteUnscaledIncludeHigh(Number);
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE;
           task.ParamNumber = 23;
           task.SendParameter = SensorClass.Sensor.Parameter.UNSCALEDINCLUDEHIGH;
           task.ExtraParameter = null;
           task.ReturnValue = Number;

           taskqueue.Add(task);

           return HS_STATUS.HS_SUCCESS;

       }

       /// <summary>
       /// Accepts 0 to 4095 inclusive: 4095 is sent, while 4096 or -1 return HS_FAIL before any
       /// communication. dacvco follows only a successful write.
       /// </summary>
       public HS_STATUS WriteDACVCO(int Number)
       {
           HS_STATUS Status;

           if (Number >= 0 && Number < 4096)
           {
               Status = WriteToSensor(30, Number); //30 is the parameter value that identifies in the sensor firmware what we are trying to change '           
               if (Status == HS_STATUS.HS_SUCCESS)
               {
                   dacvco = Number;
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

       }

       /// <summary>
       /// An out-of-range value returns HS_FAIL and adds no task. A value in 0..4095 is queued as
       /// an HL_GIVEVALUE task for parameter 30, and HS_SUCCESS is returned.
       /// </summary>
       public HS_STATUS WriteDACVCO(int Number, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WriteDACVCO(Number);
           }

           if (Number >= 0 && Number < 4096)
           {
               SensorUpdate task;

               task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE;
               task.ParamNumber = 30;
               task.SendParameter = SensorClass.Sensor.Parameter.DACVCO;
               task.ExtraParameter = null;
               task.ReturnValue = Number;

               taskqueue.Add(task);
           }
           else return HS_STATUS.HS_FAIL;
           

           return HS_STATUS.HS_SUCCESS;

       }

       /// <summary>
       /// Same 0..4095 inclusive range as WriteDACVCO, but for parameter 31; dacloop1 is updated
       /// only on a successful write.
       /// </summary>
       public HS_STATUS WriteDACLoop1(int Number)
       {
           HS_STATUS Status;

           if (Number >= 0 && Number < 4096)
           {
               Status = WriteToSensor(31, Number); //31 is the parameter value that identifies in the sensor firmware what we are trying to change '           
               if (Status == HS_STATUS.HS_SUCCESS)
               {
                   dacloop1 = Number;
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

       }

       /// <summary>
       /// Returns HS_FAIL without queueing when the value is outside 0..4095; otherwise queues an
       /// HL_GIVEVALUE task for parameter 31.
       /// </summary>
       public HS_STATUS WriteDACLoop1(int Number, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WriteDACLoop1(Number);
           }

           if (Number >= 0 && Number < 4096)
           {
               SensorUpdate task;

               task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE;
               task.ParamNumber = 31;
               task.SendParameter = SensorClass.Sensor.Parameter.DACLOOP1;
               task.ExtraParameter = null;
               task.ReturnValue = Number;

               taskqueue.Add(task);
           }
           else return HS_STATUS.HS_FAIL;


           return HS_STATUS.HS_SUCCESS;

       }

       /// <summary>
       /// The writing of this command is instrument specific. 
       /// </summary>
       public HS_STATUS WriteDACAttenuator(int Number)
       {
           HS_STATUS Status;

           // Only the configurations listed, plus UNSPECIFIED, may set parameter 44. Every other
           // customconfigs value returns HS_FAIL without checking Number or contacting the sensor.
           // Within the allowed set, the same 0..4095 range applies as for the other DAC writes,
           // and dacattenuator changes only on success.
           switch (customconfigs)
           {
               case SensorConfig.HP03:
               case SensorConfig.HP04:
               case SensorConfig.HPXT:
               case SensorConfig.HPXT2:
               case SensorConfig.HM07:
               case SensorConfig.HM08:
               case SensorConfig.HMXT:
               case SensorConfig.HMXT_EX:
               case SensorConfig.HT02:
               case SensorConfig.HT03:
               case SensorConfig.HPSE1:
               case SensorConfig.HPSE2:
               case SensorConfig.HPORB2:
               case SensorConfig.HPORB3:
               case SensorConfig.HL01:
               case SensorConfig.HITEMPMIX:
               case SensorConfig.HITEMPPROBE:
               case SensorConfig.UNSPECIFIED:

                  if (Number >= 0 && Number < 4096)
                  {
                     Status = WriteToSensor(44, Number); //44 is the parameter value that identifies in the sensor firmware what we are trying to change '           
                     if (Status == HS_STATUS.HS_SUCCESS)
                     {
                        dacattenuator = Number;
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


               // A configuration missing from the list above ends here, so an instrument type that
               // should accept this write needs its own case added.
               default:

                  return HS_STATUS.HS_FAIL;
           }
       }

       /// <summary>
       /// The queued form checks the 0..4095 range and returns HS_FAIL without queueing when the
       /// value falls outside it; otherwise an HL_GIVEVALUE task for parameter 44 is added.
       /// </summary>
       public HS_STATUS WriteDACAttenuator(int Number, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WriteDACAttenuator(Number);
           }

           if (Number >= 0 && Number < 4096)
           {
               SensorUpdate task;

               task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE;
               task.ParamNumber = 44;
               task.SendParameter = Sensor.Parameter.DACATTENUATOR;
               task.ExtraParameter = null;
               task.ReturnValue = Number;

               taskqueue.Add(task);
           }
           else return HS_STATUS.HS_FAIL;


           return HS_STATUS.HS_SUCCESS;

       }

       /// <summary>
       /// Same 0..4095 inclusive range as the other DAC writes, for parameter 37; dacloop2 changes
       /// only after a successful write.
       /// </summary>
       public HS_STATUS WriteDACLoop2(int Number)
       {
           HS_STATUS Status;

           if (Number >= 0 && Number < 4096)
           {
               Status = WriteToSensor(37, Number); //37 is the parameter value that identifies in the sensor firmware what we are trying to change '           
               if (Status == HS_STATUS.HS_SUCCESS)
               {
                   dacloop2 = Number;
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


       }

       /// <summary>
       /// Out-of-range values return HS_FAIL and queue nothing; values in 0..4095 become an
       /// HL_GIVEVALUE task for parameter 37.
       /// </summary>
       public HS_STATUS WriteDACLoop2(int Number, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WriteDACLoop2(Number);
           }

           if (Number >= 0 && Number < 4096)
           {
               SensorUpdate task;

               task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE;
               task.ParamNumber = 37;
               task.SendParameter = SensorClass.Sensor.Parameter.DACLOOP2;
               task.ExtraParameter = null;
               task.ReturnValue = Number;

               taskqueue.Add(task);
           }
           else return HS_STATUS.HS_FAIL;


           return HS_STATUS.HS_SUCCESS;
       }

       /// <summary>
       /// Reads parameter 32 and caches the result in digitalinput, overwriting it on every call.
       /// </summary>
       public int ReadDigitalInput1()
       {
         
           digitalinput = ReadSensorInt(32);
           return digitalinput;
       }

       /// <summary>
       /// Queues a read of parameter 32 and returns 0 immediately; a real input state of 0 and this
       /// placeholder look the same to the caller.
       /// </summary>
       public int ReadDigitalInput1(bool AddToQueue)
       {

           if (AddToQueue == false)
           {
               return ReadDigitalInput1();
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_REQUESTVALUE; //0 is read required.
           task.ParamNumber = 32; //32 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.DIGITALINPUT;
           task.ExtraParameter = null;
           task.ReturnValue = 0;

           taskqueue.Add(task);

           //No value is available instantly (return value is not used)
           return 0;

       }

       /// <summary>
       /// Reads parameter 35, the same number WriteDigitalIO2 sends to, and caches the result in
       /// digitalio2.
       /// </summary>
       public int ReadDigitalIO2()
       {
         
           digitalio2 = ReadSensorInt(35);
           return digitalio2;

       }

       /// <summary>
       /// Queues an HL_REQUESTVALUE task for parameter 35 and returns a placeholder 0; digitalio2
       /// is unchanged.
       /// </summary>
       public int ReadDigitalIO2(bool AddToQueue)
       {

           if (AddToQueue == false)
           {
               return ReadDigitalIO2();
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_REQUESTVALUE; //0 is read required.
           task.ParamNumber = 35; //35 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.DIGITALIO2;
           task.ExtraParameter = null;
           task.ReturnValue = 0;

           taskqueue.Add(task);

           // No value is available instantly (return value is not used)
           return 0;
       }


       /// <summary>
       /// Only 0 or 1 are accepted. 2 or -1 return HS_FAIL without contacting the sensor, and
       /// digitalio2 changes only on a successful write.
       /// </summary>
       public HS_STATUS WriteDigitalIO2(int Number)
       {
           HS_STATUS Status;

           if (Number == 0 || Number == 1)
           {
               Status = WriteToSensor(35, Number); //35 is the parameter value that identifies in the sensor firmware what we are trying to change '           
               if (Status == HS_STATUS.HS_SUCCESS)
               {
                   digitalio2 = Number;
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

       }

       /// <summary>
       /// Applies the same 0-or-1 rule; any other value returns HS_FAIL and queues nothing.
       /// </summary>
       public HS_STATUS WriteDigitalIO2(int Number, bool AddToQueue)
       {
           if (AddToQueue == false)
           {
               return WriteDigitalIO2(Number);
           }

           if (Number == 0 || Number == 1)
           {
               SensorUpdate task;

               task.MessageTyperequired = HydroLink.MessageType.HL_GIVEVALUE;
               task.ParamNumber = 35;
               task.SendParameter = SensorClass.Sensor.Parameter.DIGITALIO2;
               task.ExtraParameter = null;
               task.ReturnValue = Number;

               taskqueue.Add(task);
           }
           else return HS_STATUS.HS_FAIL;


           return HS_STATUS.HS_SUCCESS;

       }

       /// <summary>
       /// Reads parameter 36 into corruptcount and returns it, replacing the cached count each
       /// time.
       /// </summary>
       public int ReadCorruptCount()
       {
         
           corruptcount = ReadSensorInt(36);//36 is the parameter value that identifies in the sensor firmware what we are trying to change '           
           return corruptcount;

       }

       /// <summary>
       /// Queues a read of parameter 36 and returns 0 at once; corruptcount is not updated here.
       /// </summary>
       public int ReadCorruptCount(bool AddToQueue)
       {

           if (AddToQueue == false)
           {
               return ReadCorruptCount();
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_REQUESTVALUE; //0 is read required.
           task.ParamNumber = 36; //36 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.CORRUPTCOUNT;
           task.ExtraParameter = null;
           task.ReturnValue = 0;

           taskqueue.Add(task);

           // No value is available instantly (return value is not used)
           return 0;
       }

       /// <summary>
       /// Reads parameter 34 into flashwrites and returns it, overwriting the cached count.
       /// </summary>
       public int ReadFlashWrites()
       {
         
           flashwrites = ReadSensorInt(34);//34 is the parameter value that identifies in the sensor firmware what we are trying to change '           
           return flashwrites;

       }

       /// <summary>
       /// Queues an HL_REQUESTVALUE task for parameter 34 and returns a placeholder 0.
       /// </summary>
       public int ReadFlashWrites(bool AddToQueue)
       {

           if (AddToQueue == false)
           {
               return ReadFlashWrites();
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_REQUESTVALUE; //0 is read required.
           task.ParamNumber = 34; //34 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.FLASHWRITES;
           task.ExtraParameter = null;
           task.ReturnValue = 0;

           taskqueue.Add(task);

           // No value is available instantly (return value is not used)
           return 0;
       }

       /// <summary>
       /// Reads parameter 306 into minutesrun and returns it; the cache holds whatever the latest
       /// read produced.
       /// </summary>
       public int ReadMinutesRun()
       {
         
           minutesrun = ReadSensorInt(306);//306 is the parameter value that identifies in the sensor firmware what we are trying to change '           
           return minutesrun;

       }

       /// <summary>
       /// Queues a read of parameter 306 and returns 0 immediately, leaving minutesrun untouched
       /// until the queued request is handled.
       /// </summary>
       public int ReadMinutesRun(bool AddToQueue)
       {

           if (AddToQueue == false)
           {
               return ReadMinutesRun();
           }

           SensorUpdate task;

           task.MessageTyperequired = HydroLink.MessageType.HL_REQUESTVALUE; //0 is read required.
           task.ParamNumber = 306; //306 is the parameter value that identifies in the sensor firmware what we are trying to change
           task.SendParameter = SensorClass.Sensor.Parameter.MINUTESRUN;
           task.ExtraParameter = null;
           task.ReturnValue = 0;

           taskqueue.Add(task);

           // No value is available instantly (return value is not used)
           return 0;
       }

       #endregion

   }
}
