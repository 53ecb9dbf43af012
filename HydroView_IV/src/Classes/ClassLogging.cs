/*
 * Polls one sensor on a background thread and builds a time-ordered list of _logdata samples.
 * StartLogging clears the list, backdates lastlogtime and starts DoLogging. Each cycle, DoLogging
 * appends a placeholder record full of -99 values, queues requests through SensorComms and waits
 * for them to complete. It then passes each wanted value to GetResult, which fills the newest
 * record. At the four fast intervals GetResult also decodes fast-trend strings with HextoInt and
 * inserts back-dated records for the gap since the previous sample. Settings are meant to be set
 * before StartLogging, LogType and LogVariable ignore changes while logging, and ToString builds a
 * short display label.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Resources;
using System.Reflection;
using SensorClass;

namespace HydroView_IV.Classes
{
	/// <summary>
	/// Holds the settings, the shared sample list and the thread handle for one logging run; the
	/// logging thread and callers share every field below.
	/// </summary>
	public class ClassLogging
	{
		#region Internal Variables
		/// <summary>
		/// DoLogging turns each of these into a wait between cycles. ms40, ms200, ms400 and s1 all
		/// poll every 800 or 1600 ms and recover the finer samples from fast-trend data. GetResult
		/// steps back through that data 1, 5, 10 or 25 slots of 40 ms at a time.
		/// </summary>
		public enum _loginterval
		{
			ms40,
			ms200,
			ms400,
			s1,
			s2,
			s5,
			s10,
			s30,
			s60,
			m10,
			m30,
			m60
		}
		/// <summary>
		/// One sample. DoLogging creates every record with -99 in each numeric field, and the
		/// gap-filling code treats any value below -90 as not yet received.
		/// </summary>
		public struct _logdata
		{
			public DateTime Time;
			public double LogValue;
			public double Unscaled2;
			public double BatchAverage;
			public double ElecTemp;
			public double ResTemp;
			public double MatTemp;
			public int Frequency;
			public int Amplitude;
			public double ModeF;
			public double ModeA;
			public double ModeV;
			public double ModeI;
			public double ModeE;
		}
		/// <summary>
		/// Chooses what each cycle requests. The standard types request a single variable,
		/// optionally with Unscaled2 and temperatures. The analysis types request one combined
		/// string that GetResult splits into 16-character (Full) or 10-character (Short) records.
		/// </summary>
		public enum _logtype
		{
			Standard,
			StandardPlusUnscaled2,
			ShortMeasurementAnalysis,
			FullMeasurementAnalysis
		}
		/// <summary>
		/// Set by StartLogging and cleared by StopLogging. DoLogging loops while it is true, and
		/// the LogType and LogVariable setters refuse changes while it is true.
		/// </summary>
		private bool logging;
		/// <summary>
		/// Set when averaging has just ended, meaning AveragingStatus went from 1 to 0. GetResult
		/// then stores the next CBOPVarC or CBOPVarF value as BatchAverage instead of LogValue, and
		/// clears the flag.
		/// </summary>
		private bool batchcomplete;
		private int logstarttime;
		/// <summary>
		/// Environment.TickCount at the start of the current cycle; the next cycle begins once
		/// TickCount reaches lastlogtime plus the wait time.
		/// </summary>
		private int lastlogtime;
		private Thread t;
		private Sensor mysensor;
		private _loginterval loginterval;
		private _logtype logtype;
		/// <summary>
		/// Mode letter sent with several requests and mapped in DoLogging to an index into the
		/// sensor's per-mode arrays; a space or any unlisted letter maps to index 5.
		/// </summary>
		private char logmode = ' ';
		private Sensor.Parameter logvariable;
		private bool logelectemp;
		private bool logrestemp;
		private bool logmattemp;
		private bool logwhenaverage;
		/// <summary>
		/// True when the sensor's slot in ClassGlobal.SensorList was empty on the last cycle.
		/// </summary>
		private bool sensorgone;
		/// <summary>
		/// Samples in time order. DoLogging appends to it, and GetResult edits and inserts into it,
		/// all on the logging thread.
		/// </summary>
		private List<_logdata> logdata;
		#endregion
		#region Constructors
		public ClassLogging(Sensor LoggingSensor)
		{
			logdata = new List<_logdata>();
			mysensor = LoggingSensor;
		}
		/// <summary>
		/// Leaves mysensor null, so MySensor must be set before StartLogging: DoLogging reads
		/// mysensor.SensorAddress every cycle, and the LogType setter ignores values while no
		/// sensor is set.
		/// </summary>
		public ClassLogging()
		{
			logdata = new List<_logdata>();
		}
		#endregion
		#region Logging
		/// <summary>
		/// Body of the logging thread. The wait time and mode index are worked out once here, so
		/// LogInterval and LogMode are read for them only when the thread starts. Each cycle waits,
		/// appends a placeholder record, queues requests and waits for their replies. It then
		/// collects values into the placeholder, stores a batch average, or drops the placeholder.
		/// </summary>
		private void DoLogging()
		{
			int cyclestart,requestsStart,waittime,LogModeIndex,requestwait,sleeptime;
			bool wasaveraging=false;
			// The fast intervals share one poll period: 800 ms for the analysis types and 1600 ms
			// otherwise, with the finer samples taken from fast-trend strings. Slower intervals
			// wait their own length, so s30 gives 30000 ms.
			switch (loginterval)
			{
                case _loginterval.ms40:
                case _loginterval.ms200:
                case _loginterval.ms400:
                case _loginterval.s1:
					if (logtype == _logtype.FullMeasurementAnalysis || logtype == _logtype.ShortMeasurementAnalysis)
					{
						waittime = 800;
					}
					else
					{
						waittime = 1600;
					}
					break;
				case _loginterval.s2:
					waittime = 2000;
					break;
				case _loginterval.s5:
					waittime = 5000;
					break;
				case _loginterval.s10:
					waittime = 10000;
					break;
				case _loginterval.s30:
					waittime = 30000;
					break;
				case _loginterval.s60:
					waittime = 60000;
					break;
				case _loginterval.m10:
					waittime = 600000;
					break;
				case _loginterval.m30:
					waittime = 1800000;
					break;
				case _loginterval.m60:
					waittime = 3600000;
					break;
				default:
					waittime = 1000;
					break;
			}		
			switch (logmode)
			{
				case 'F':
				case 'f':
					LogModeIndex = 0;
					break;
				case 'A':
				case 'a':
					LogModeIndex = 1;
					break;
				case 'V':
				case 'v':
					LogModeIndex = 2;
					break;
				case 'E':
				case 'e':
					LogModeIndex = 3;
					break;
				case 'I':
				case 'i':
					LogModeIndex = 4;
					break;
				default:
					LogModeIndex = 5;
					break;
			}
			// Any exception in a cycle is caught at the bottom and the loop goes on with the next
			// cycle, so only StopLogging ends it.
			while (logging==true)
			{
				try
				{
					//waitloop
					while(Environment.TickCount<lastlogtime+waittime)
					{
						// Checks every 10 ms until waittime ms have passed since lastlogtime.
						// StartLogging backdates lastlogtime, so the first cycle does not wait a
						// full period.
						Thread.Sleep(10);
					}
					//Start logging
					_logdata dummylogdata = new _logdata();
					// The cycle start is taken before the requests, so time spent waiting for
					// replies counts toward the next wait rather than adding to it.
					lastlogtime = Environment.TickCount;
					//add a temp logvalue to the logdata arraylist
					dummylogdata.Time=DateTime.Now;
					// The placeholder goes in first because GetResult always edits
					// logdata[Count-1]. Any field that no reply fills stays at -99.
					dummylogdata.LogValue=-99.0;
					dummylogdata.Unscaled2=-99.0;
					dummylogdata.BatchAverage=-99.0;
					dummylogdata.ElecTemp=-99.0;
					dummylogdata.ResTemp=-99.0;
					dummylogdata.MatTemp=-99.0;
					dummylogdata.Frequency=-99;
					dummylogdata.Amplitude=-99;
					dummylogdata.ModeF = -99.0;
					dummylogdata.ModeA = -99.0;
					dummylogdata.ModeV = -99.0;
					dummylogdata.ModeI = -99.0;
					dummylogdata.ModeE = -99.0;
					logdata.Add(dummylogdata);
					//do the logging
					if (ClassGlobal.SensorList[mysensor.SensorAddress-1] != null)
					{
						// The sensor's slot in the global list is indexed by address minus one.
						sensorgone=false;
						// Snapshot of completed plus pending requests. The wait below ends once
						// RequestsComplete reaches this count plus requestsStart, the number of
						// requests queued in this cycle.
						cyclestart = SensorComms.RequestsComplete+SensorComms.RequestsPending;
						requestsStart = 0;
						// With LogWhenAveraging set, an AvgFtQuery is queued first, and it counts
						// toward requestsStart like the others.
						if (logwhenaverage==true)
						{
							SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.AvgFtQuery,"");
							requestsStart++;
						}
						switch (logtype)
						{
							case _logtype.Standard:
							case _logtype.StandardPlusUnscaled2:
								// At fast intervals the fast-trend query matching logvariable is
								// sent, with the mode letter except for H, Z and Y. Temperature
								// variables have no case here, so nothing is queued for them. At
								// slower intervals logvariable itself is queued.
								if ((loginterval == _loginterval.ms40) || (loginterval == _loginterval.ms200) || (loginterval == _loginterval.ms400) || (loginterval == _loginterval.s1))
								{
									switch (logvariable)
									{
										case Sensor.Parameter.CBOPVarD:
											SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.FastTrendRugQuery,logmode.ToString());
											requestsStart++;
											break;
										case Sensor.Parameter.CBOPVarE:
											SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.FastTrendSmQuery,logmode.ToString());
											requestsStart++;
											break;
										case Sensor.Parameter.CBOPVarF:
											SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.FastTrendAvgQuery,logmode.ToString());
											requestsStart++;
											break;
										case Sensor.Parameter.CBOPVarA:
											SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.FastTrendRawQuery,logmode.ToString());
											requestsStart++;
											break;
										case Sensor.Parameter.CBOPVarB:
											SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.FastTrendSmoothQuery,logmode.ToString());
											requestsStart++;
											break;
										case Sensor.Parameter.CBOPVarC:
											SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.FastTrendAverageQuery,logmode.ToString());
											requestsStart++;
											break;
										case Sensor.Parameter.CBOPVarH:
											SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.CBOPVarH,"");
											requestsStart++;
											break;
										case Sensor.Parameter.CBOPVarZ:
											SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.FastTrendUQuery,"");
											requestsStart++;
											break;
										case Sensor.Parameter.CBOPVarY:
											SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.FastTrendSu2Query,"");
											requestsStart++;
											break;

									}
								}
								else
								{
									SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,logvariable,logmode.ToString());
									requestsStart++;
								}
								// Queues the second unscaled value: the raw form (U or Z) when
								// logvariable is CBOPVarD or CBOPVarA, otherwise the smooth form (Su2 or Y).
								if (logtype == _logtype.StandardPlusUnscaled2)
								{
									if ((loginterval == _loginterval.ms40) || (loginterval == _loginterval.ms200) || (loginterval == _loginterval.ms400) || (loginterval == _loginterval.s1))
									{
										if (logvariable != Sensor.Parameter.CBOPVarD && logvariable != Sensor.Parameter.CBOPVarA)
										{
											SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.FastTrendSu2Query,"");
											requestsStart++;
										}
										else
										{
											SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.FastTrendUQuery,"");
											requestsStart++;
										}
									}
									else
									{
										if (logvariable != Sensor.Parameter.CBOPVarD && logvariable != Sensor.Parameter.CBOPVarA)
										{
											SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.CBOPVarY,"");
											requestsStart++;
										}
										else
										{
											SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.CBOPVarZ,"");
											requestsStart++;
										}
									}
								}
								if (logelectemp==true)
								{
									SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.ElecTempQuery,"");
									requestsStart++;
								}
								if (logrestemp==true)
								{
									SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.ResTempQuery,"");
									requestsStart++;
								}
								if (logmattemp==true)
								{
									SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.MatTempQuery,"");
									requestsStart++;
								}
								break;
							// The analysis types queue one combined query and no separate
							// temperature requests.
							case _logtype.FullMeasurementAnalysis:
								SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.LogMultipleQuery,"");
								requestsStart++;
								break;
							case _logtype.ShortMeasurementAnalysis:
								SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.LogMultiple2Query,"");
								requestsStart++;
								break;
						}
						// Allows 20 polls plus 10 per request, at 50 ms each. With three requests
						// that is 50 polls, at most 2.5 s, before the cycle goes on with whatever
						// values the sensor object holds.
						requestwait = 20+requestsStart*10;
						while ((requestwait>0)&&(SensorComms.RequestsComplete<(cyclestart+requestsStart)))
						{
							requestwait--;
							Thread.Sleep(50);
						}
						// Re-stamps the newest record after the replies with DateTime.Now.
						// GetResult counts back from this time when it inserts fast-trend
						// samples.
						if (logdata.Count>0)
						{
							_logdata dummylogdata1 = logdata[logdata.Count-1];
							dummylogdata1.Time=DateTime.Now;
							logdata[logdata.Count-1]=dummylogdata1;
						}
						//Do batch average logging if required
						if (logwhenaverage==true)
						{
							// Averaging has just ended, so one batch average request is sent. It
							// asks for the unscaled average for D, E, Z and Y and the moisture
							// average otherwise, and allows up to 30 polls of 50 ms (1.5 s) for
							// the reply.
							if ((wasaveraging==true)&&(mysensor.AveragingStatus==0))
							{
								batchcomplete=true;
								cyclestart = SensorComms.RequestsComplete+SensorComms.RequestsPending;
								if (logvariable == Sensor.Parameter.CBOPVarD || logvariable == Sensor.Parameter.CBOPVarE || logvariable == Sensor.Parameter.CBOPVarZ || logvariable == Sensor.Parameter.CBOPVarY)
								{
									SensorComms.AddRequest(mysensor,HydroLinkProtocol.HydroLink.MessageType.Aimed,Sensor.Parameter.CBOPVarF,logmode.ToString());
								}
								else
								{
	                                SensorComms.AddRequest(mysensor, HydroLinkProtocol.HydroLink.MessageType.Aimed, Sensor.Parameter.CBOPVarC, logmode.ToString());
								}
								requestwait = 30;
								while ((requestwait>0)&&(SensorComms.RequestsComplete<(cyclestart+1)))
								{
									requestwait--;
									Thread.Sleep(50);
								}
							}
							// Remembers whether the sensor was averaging in this cycle, so the
							// change from 1 to 0 is seen in the next one.
							wasaveraging=(mysensor.AveragingStatus==1);
						}
					}
					else
					{
						// mysensor is still read below, so the record takes whatever values the
						// sensor object last held.
						sensorgone=true;
					}
					//Get results
					if (logwhenaverage==false || (logwhenaverage==true&&mysensor.AveragingStatus==1))
					{
						// Values are collected every cycle, or only while AveragingStatus is 1
						// when LogWhenAveraging is set. Each SensorUpdate pairs the parameter that
						// GetResult switches on with the value read from mysensor at this moment.
						Sensor.SensorUpdate responsereply = new Sensor.SensorUpdate();
						switch (logtype)
						{
							case _logtype.Standard:
							case _logtype.StandardPlusUnscaled2:
								// At fast intervals these properties hold fast-trend strings,
								// except BRIX, which GetResult copies into the gap as a single
								// value.
								if ((loginterval == _loginterval.ms40) || (loginterval == _loginterval.ms200) || (loginterval == _loginterval.ms400) || (loginterval == _loginterval.s1))
								{
									switch (logvariable)
									{
										case Sensor.Parameter.CBOPVarD:
											responsereply.SendParameter = Sensor.Parameter.FastTrendRugQuery;
											responsereply.ReturnValue = mysensor.FastTrendRawUnscaledArray[LogModeIndex];
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;
										case Sensor.Parameter.CBOPVarE:
											responsereply.SendParameter = Sensor.Parameter.FastTrendSmQuery;
											responsereply.ReturnValue = mysensor.FastTrendSmoothUnscaledArray[LogModeIndex];
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;
										case Sensor.Parameter.CBOPVarF:
											responsereply.SendParameter = Sensor.Parameter.FastTrendAvgQuery;
											responsereply.ReturnValue = mysensor.FastTrendAverageUnscaledArray[LogModeIndex];
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;
										case Sensor.Parameter.CBOPVarA:
											responsereply.SendParameter = Sensor.Parameter.FastTrendRawQuery;
											responsereply.ReturnValue = mysensor.FastTrendRawMoistureArray[LogModeIndex];
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;
										case Sensor.Parameter.CBOPVarB:
											responsereply.SendParameter = Sensor.Parameter.FastTrendSmoothQuery;
											responsereply.ReturnValue = mysensor.FastTrendSmoothMoistureArray[LogModeIndex];
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;
										case Sensor.Parameter.CBOPVarC:
											responsereply.SendParameter = Sensor.Parameter.FastTrendAverageQuery;
											responsereply.ReturnValue = mysensor.FastTrendAverageMoistureArray[LogModeIndex];
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;
										case Sensor.Parameter.CBOPVarH:
											responsereply.SendParameter = Sensor.Parameter.CBOPVarH;
											responsereply.ReturnValue = mysensor.BRIX;
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;
										case Sensor.Parameter.CBOPVarZ:
											responsereply.SendParameter = Sensor.Parameter.FastTrendUQuery;
											responsereply.ReturnValue = mysensor.FastTrendRawUnscaled2;
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;
										case Sensor.Parameter.CBOPVarY:
											responsereply.SendParameter = Sensor.Parameter.FastTrendSu2Query;
											responsereply.ReturnValue = mysensor.FastTrendSmoothUnscaled2;
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;

									}

								}								
								else
								{
									// At slow intervals the single current value for the chosen
									// mode index is taken.
									switch (logvariable)
									{
										case Sensor.Parameter.CBOPVarD:
											responsereply.SendParameter = Sensor.Parameter.CBOPVarD;
											responsereply.ReturnValue = mysensor.RawUnscaledArray[LogModeIndex];
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;
										case Sensor.Parameter.CBOPVarE:
											responsereply.SendParameter = Sensor.Parameter.CBOPVarE;
											responsereply.ReturnValue = mysensor.FilteredUnscaledArray[LogModeIndex];
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;
										case Sensor.Parameter.CBOPVarF:
											responsereply.SendParameter = Sensor.Parameter.CBOPVarF;
											responsereply.ReturnValue = mysensor.AverageUnscaledArray[LogModeIndex];
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;
										case Sensor.Parameter.CBOPVarA:
											responsereply.SendParameter = Sensor.Parameter.CBOPVarA;
											responsereply.ReturnValue = mysensor.RawMoistureArray[LogModeIndex];
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;
										case Sensor.Parameter.CBOPVarB:
											responsereply.SendParameter = Sensor.Parameter.CBOPVarB;
											responsereply.ReturnValue = mysensor.FilteredMoistureArray[LogModeIndex];
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;
										case Sensor.Parameter.CBOPVarC:
											responsereply.SendParameter = Sensor.Parameter.CBOPVarC;
											responsereply.ReturnValue = mysensor.AverageMoistureArray[LogModeIndex];
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;
										case Sensor.Parameter.CBOPVarH:
											responsereply.SendParameter = Sensor.Parameter.CBOPVarH;
											responsereply.ReturnValue = mysensor.BRIX;
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;
										case Sensor.Parameter.CBOPVarZ:
											responsereply.SendParameter = Sensor.Parameter.CBOPVarZ;
											responsereply.ReturnValue = mysensor.RawUnscaled2;
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;
										case Sensor.Parameter.CBOPVarY:
											responsereply.SendParameter = Sensor.Parameter.CBOPVarY;
											responsereply.ReturnValue = mysensor.FilteredUnscaled2;
											responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
											break;
									}
								}
								break;
							// The analysis types pass one combined string that GetResult splits
							// into fields.
							case _logtype.FullMeasurementAnalysis:
								responsereply.SendParameter = Sensor.Parameter.LogMultipleQuery;
								responsereply.ReturnValue = mysensor.DataLogMultiple;
								responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
								break;
							case _logtype.ShortMeasurementAnalysis:
								responsereply.SendParameter = Sensor.Parameter.LogMultiple2Query;
								responsereply.ReturnValue = mysensor.DataLogMultiple2;
								responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
								break;
						}
						// Fills the newest record, and at fast intervals also the gap before it.
						GetResult(ref responsereply);
						// Reuses the same SensorUpdate for the Unscaled2 value: the raw form for D
						// and A, the smooth form otherwise. At fast intervals this is a fast-trend
						// string; at slow ones it is a single value.
						if (logtype == _logtype.StandardPlusUnscaled2)
						{
							responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
							if ((loginterval == _loginterval.ms40) || (loginterval == _loginterval.ms200) || (loginterval == _loginterval.ms400) || (loginterval == _loginterval.s1))
							{
								if (logvariable == Sensor.Parameter.CBOPVarD || logvariable == Sensor.Parameter.CBOPVarA)
								{
									responsereply.SendParameter = Sensor.Parameter.FastTrendUQuery;
									responsereply.ReturnValue = mysensor.FastTrendRawUnscaled2;
								}
								else
								{
									responsereply.SendParameter = Sensor.Parameter.FastTrendSu2Query;
									responsereply.ReturnValue = mysensor.FastTrendSmoothUnscaled2;
								}
							}
							else
							{
								if (logvariable == Sensor.Parameter.CBOPVarD || logvariable == Sensor.Parameter.CBOPVarA)
								{
									responsereply.SendParameter = Sensor.Parameter.CBOPVarZ;
									responsereply.ReturnValue = mysensor.RawUnscaled2;
								}
								else
								{
									responsereply.SendParameter = Sensor.Parameter.CBOPVarY;
									responsereply.ReturnValue = mysensor.FilteredUnscaled2;
								}
							}
							responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
							GetResult(ref responsereply);
						}
						// Each temperature is passed in turn. At fast intervals GetResult also
						// copies it back over earlier records still at -99.
						if (logelectemp==true)
						{
							responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
							responsereply.SendParameter = Sensor.Parameter.ElecTempQuery;
							responsereply.ReturnValue = mysensor.ElectronicsTemperature;
							GetResult(ref responsereply);
						}
						if (logrestemp==true)
						{
							responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
							responsereply.SendParameter = Sensor.Parameter.ResTempQuery;
							responsereply.ReturnValue = mysensor.ResonatorTemperature;
							GetResult(ref responsereply);
						}
						if (logmattemp==true)
						{
							responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
							responsereply.SendParameter = Sensor.Parameter.MatTempQuery;
							responsereply.ReturnValue = mysensor.MaterialTemperature;
							GetResult(ref responsereply);
						}
						//wait short as possible until next log event
						
						sleeptime=(lastlogtime+waittime-Environment.TickCount);
						// Sleeps most of the remaining time and leaves 50 ms for the 10 ms poll
						// loop. For example, waittime 5000 and a cycle that took 1200 ms give
						// sleeptime 3800 and a 3750 ms sleep. A remainder of 100 ms or less is
						// left entirely to the poll loop.
						if (sleeptime>100)
						{
							Thread.Sleep(sleeptime-50);
						}
					}
					else if (batchcomplete==true)
					{
						// Not averaging, but a batch has just finished, so the batch average is
						// stored. Because batchcomplete is true, GetResult writes it to
						// BatchAverage and clears the flag, leaving LogValue at -99.
						Sensor.SensorUpdate responsereply = new Sensor.SensorUpdate();
						responsereply.MessageTyperequired = HydroLinkProtocol.HydroLink.MessageType.Aimed;
						if (logvariable == Sensor.Parameter.CBOPVarD || logvariable == Sensor.Parameter.CBOPVarE || logvariable == Sensor.Parameter.CBOPVarZ || logvariable == Sensor.Parameter.CBOPVarY)
						{
							responsereply.SendParameter = Sensor.Parameter.CBOPVarF;
							responsereply.ReturnValue = mysensor.AverageUnscaledArray[LogModeIndex];
						}
						else
						{
	                        responsereply.SendParameter = Sensor.Parameter.CBOPVarC;
	                        responsereply.ReturnValue = mysensor.AverageMoistureArray[LogModeIndex];
						}
						GetResult(ref responsereply);
					}
					else
					{
						// Nothing is collected in this cycle, so the placeholder is dropped. With
						// LogWhenAveraging set, records are only kept while averaging or when a
						// batch completes.
						logdata.RemoveAt(logdata.Count-1);
					}
				}
				catch (Exception)
				{
					// The exception is ignored. A placeholder added before the failure stays in
					// the list with whatever fields were already filled.
				}
			}
		}
		/// <summary>
		/// Stores one value in the newest record, chosen by Reply.SendParameter. At fast intervals
		/// it also reaches back into earlier records, or inserts new ones, to fill the time since
		/// the previous sample. Fast-trend and analysis strings are decoded two or four characters
		/// at a time with HextoInt, with the newest data at the end of the string.
		/// </summary>
		private void GetResult(ref Sensor.SensorUpdate Reply)
		{
			string valuereply="";
			// _logdata is a struct, so this is a copy. Every change must be written back through
			// the list indexer.
			_logdata dummylogdata = logdata[logdata.Count-1];
			switch (Reply.SendParameter)
			{
				case Sensor.Parameter.CBOPVarA:///0x41
				case Sensor.Parameter.CBOPVarB:///0x42
				case Sensor.Parameter.CBOPVarD:///0x44
				case Sensor.Parameter.CBOPVarE:///0x45
				case Sensor.Parameter.CBOPVarH:
					dummylogdata.LogValue = Convert.ToDouble(Reply.ReturnValue);
					break;
				case Sensor.Parameter.CBOPVarC: ///0x43
				case Sensor.Parameter.CBOPVarF: ///0x46
					// Only the first average after a batch ends goes to BatchAverage; clearing the
					// flag sends later average values to LogValue.
					if (batchcomplete==true)
					{
						dummylogdata.BatchAverage = Convert.ToDouble(Reply.ReturnValue);
						batchcomplete=false;
					}
					else
					{
						dummylogdata.LogValue = Convert.ToDouble(Reply.ReturnValue);
					}
					break;
				case Sensor.Parameter.CBOPVarZ:
				case Sensor.Parameter.CBOPVarY:
					// Z and Y are the second value in StandardPlusUnscaled2 but the main value
					// when logged alone.
					if (logtype == _logtype.StandardPlusUnscaled2)
					{
						dummylogdata.Unscaled2 = Convert.ToDouble(Reply.ReturnValue);
					}
					else
					{
						dummylogdata.LogValue = Convert.ToDouble(Reply.ReturnValue);
					}
					break;
				case Sensor.Parameter.FastTrendRugQuery:
				case Sensor.Parameter.FastTrendRawQuery:
				case Sensor.Parameter.FastTrendSmQuery:
				case Sensor.Parameter.FastTrendSmoothQuery:
				case Sensor.Parameter.FastTrendAvgQuery:
				case Sensor.Parameter.FastTrendAverageQuery:
				case Sensor.Parameter.FastTrendUQuery:
				case Sensor.Parameter.FastTrendSu2Query:
					// String replies are decoded further down; an empty string leaves the record
					// unchanged.
					valuereply = (string)Reply.ReturnValue;
					break;
				case Sensor.Parameter.LogMultipleQuery:
				case Sensor.Parameter.LogMultiple2Query:
					valuereply = (string)Reply.ReturnValue;
					break;
				case Sensor.Parameter.ElecTempQuery: ///0x4b
					dummylogdata.ElecTemp = Convert.ToDouble(Reply.ReturnValue);
					break;
				case Sensor.Parameter.ResTempQuery: ///0x4c
					dummylogdata.ResTemp = Convert.ToDouble(Reply.ReturnValue);
					break;
				case Sensor.Parameter.MatTempQuery: ///0x4d
					dummylogdata.MatTemp = Convert.ToDouble(Reply.ReturnValue);
					break;
			}	
			logdata[logdata.Count-1] = dummylogdata;
			int n,m;
			if ((loginterval == _loginterval.ms40) || (loginterval == _loginterval.ms200) || (loginterval == _loginterval.ms400) || (loginterval == _loginterval.s1))
			{
				// Walks back from the second-newest record, copying the newest electronics
				// temperature into each record still below -90. It stops at the first record that
				// already has a reading, or at the oldest record. For example, with readings 24.5,
				// -99, -99 and a new 25.0, both -99 values become 25.0 and 24.5 is kept.
				if (Reply.SendParameter == Sensor.Parameter.ElecTempQuery && logdata.Count>=2)
				{
					n=2;
					dummylogdata = logdata[logdata.Count-n];
					while ((dummylogdata.ElecTemp<-90.0) && (n<logdata.Count))
					{
						dummylogdata.ElecTemp = logdata[logdata.Count-1].ElecTemp;
						logdata[logdata.Count-n] = dummylogdata;
						n++;
						dummylogdata = logdata[logdata.Count-n];
					}
				}
				// Same back-fill for the resonator temperature.
				if (Reply.SendParameter == Sensor.Parameter.ResTempQuery && logdata.Count>=2)
				{
					m=2;
					dummylogdata = logdata[logdata.Count-m];
					while ((dummylogdata.ResTemp<-90.0) && (m<logdata.Count))
					{
						dummylogdata.ResTemp = logdata[logdata.Count-1].ResTemp;
						logdata[logdata.Count-m] = dummylogdata;
						m++;
						dummylogdata = logdata[logdata.Count-m];
					}
				}
				// Same back-fill for the material temperature.
				if (Reply.SendParameter == Sensor.Parameter.MatTempQuery && logdata.Count>=2)
				{
					n=2;
					dummylogdata = logdata[logdata.Count-n];
					while ((dummylogdata.MatTemp<-90.0) && (n<logdata.Count))
					{
						dummylogdata.MatTemp = logdata[logdata.Count-1].MatTemp;
						logdata[logdata.Count-n] = dummylogdata;
						n++;
						dummylogdata = logdata[logdata.Count-n];
					}
				}
				// BRIX arrives as a single value, so the gap is filled with copies of the newest
				// record, each carrying the current value at its own time.
				if (Reply.SendParameter == Sensor.Parameter.CBOPVarH)
				{
					// Number of 40 ms slots per sample at each fast interval: 1, 5, 10 or 25,
					// giving steps of 40, 200, 400 and 1000 ms.
					int interval;
					switch (loginterval)
					{
						case _loginterval.ms40:
							interval=1;
							break;
						case _loginterval.ms200:
							interval=5;
							break;
						case _loginterval.ms400:
							interval=10;
							break;
						case _loginterval.s1:
							interval=25;
							break;
						default:
							interval=1;
							break;
					}
					DateTime tim = dummylogdata.Time;
					int listlocation;
					DateTime lasttim;
					// Inserts go just before the newest record, and the previous record's time
					// bounds the gap. With fewer than two records they go at the front, and the
					// bound is two seconds ago.
					if (LogData.Count>=2)
					{
						listlocation = LogData.Count-1;
						lasttim = logdata[listlocation-1].Time;
					}
					else
					{
						listlocation = 0;
						lasttim = DateTime.Now.Subtract(new TimeSpan(0,0,0,2,0));
					}
					// The cut-off is half a step past the previous record, so a slot that would
					// land on it is not duplicated. At ms200, a previous record at 10.000 s and a
					// newest one at 11.000 s give a cut-off of 10.100 s. New records go in at
					// 10.800, 10.600, 10.400 and 10.200. Each insert uses the same index and
					// pushes the earlier inserts right, so the list stays in time order.
					lasttim=lasttim.AddMilliseconds(interval*20);
					tim=tim.Subtract(new TimeSpan(0,0,0,0,interval*40));
					while (tim>lasttim)
					{
						dummylogdata.Time = tim;
						dummylogdata.LogValue = Convert.ToDouble(Reply.ReturnValue);
						LogData.Insert(listlocation,dummylogdata);
						tim=tim.Subtract(new TimeSpan(0,0,0,0,interval*40));
					}
				}
			}
			// Decodes fast-trend and analysis strings. Variables declared under the Standard case
			// are scoped to the whole switch block, so the analysis cases reuse them and assign
			// them before use.
			if (valuereply!="" )
			{
				switch (logtype)
				{
					case _logtype.Standard:
					case _logtype.StandardPlusUnscaled2:
						int interval;
						switch (loginterval)
						{
							case _loginterval.ms40:
								interval=1;
								break;
							case _loginterval.ms200:
								interval=5;
								break;
							case _loginterval.ms400:
								interval=10;
								break;
							case _loginterval.s1:
								interval=25;
								break;
							default:
								interval=1;
								break;
						}
						// Each value takes two characters, one per 40 ms slot, and the newest
						// value is the last two characters. Stepping back 2*interval characters
						// therefore moves back one sample.
						int index = valuereply.Length-2;
						DateTime tim = dummylogdata.Time;
						int listlocation;
						DateTime lasttim;
						if (LogData.Count>=2)
						{
							listlocation = LogData.Count-1;
							lasttim = logdata[listlocation-1].Time;
						}
						else
						{
							listlocation = 0;
							// With fewer than two records the bound is 90 days ago, so only the
							// length of the string limits how many records are inserted.
							lasttim = DateTime.Now.Subtract(new TimeSpan(90,0,0,0,0));
						}
						lasttim=lasttim.AddMilliseconds(interval*20);
                        // For an Unscaled2 reply, the newest value is read starting 14 characters
                        // from the end. Walking back, it fills only existing records whose
                        // Unscaled2 is still below -90 and stops at the first one already filled.
                        // It never inserts records.
                        if (logtype == _logtype.StandardPlusUnscaled2 && (Reply.SendParameter == Sensor.Parameter.FastTrendUQuery || Reply.SendParameter == Sensor.Parameter.FastTrendSu2Query))
                        {
                            index -= 12;
                            dummylogdata.Unscaled2 = HextoInt(valuereply.Substring(index, 2)) / 100.0;
                            logdata[logdata.Count - 1] = dummylogdata;
                            index -= 2 * interval;
                            tim = tim.Subtract(new TimeSpan(0, 0, 0, 0, interval * 40));
                            // The walk back starts at the second-newest record.
                            listlocation--;
                            while (index > 0 && listlocation > 0)
                            {
                                if (logdata[listlocation].Unscaled2 < -90.0)
                                {
                                    dummylogdata = logdata[listlocation];
                                    dummylogdata.Unscaled2 = HextoInt(valuereply.Substring(index, 2)) / 100.0;
                                    logdata[listlocation] = dummylogdata;
                                    index -= 2 * interval;
                                    tim = tim.Subtract(new TimeSpan(0, 0, 0, 0, interval * 40));
                                    listlocation--;
                                }
                                else
                                {
                                    return;
                                }
                            }
                            return;
                        }
                        // HextoInt combines the two characters, and dividing by 100 gives two
                        // decimals, so a combined value of 300 becomes 3.00.
                        dummylogdata.LogValue = HextoInt(valuereply.Substring(index,2))/100.0;
                        logdata[logdata.Count-1] = dummylogdata;
                        index-=2*interval;
                        tim=tim.Subtract(new TimeSpan(0, 0, 0, 0, interval * 40));
                        // For temperature variables the string is not decoded past the newest
                        // value. The gap is filled with copies of the newest record, re-timed one
                        // step apart.
                        if ((logvariable == Sensor.Parameter.MatTempQuery) || (logvariable == Sensor.Parameter.ResTempQuery) || (logvariable == Sensor.Parameter.ElecTempQuery))
                        {
                            while (tim > lasttim)
                            {
                                dummylogdata.Time = tim;
                                logdata.Insert(listlocation, dummylogdata);
                                tim = tim.Subtract(new TimeSpan(0, 0, 0, 0, interval * 40));
                            }
                            return;
                        }
                        // Inserts decoded samples one step earlier each time until index reaches 0
                        // or the time passes the cut-off. At s1 (interval 25), a 200-character
                        // string gives index 198, then 148, 98 and 48, so at most three records
                        // are inserted before index falls to -2.
                        while (index>0 && tim>lasttim)
                        {
                            dummylogdata.Time = tim;
                            dummylogdata.LogValue = HextoInt(valuereply.Substring(index,2))/100.0;
                            logdata.Insert(listlocation,dummylogdata);
                            index-=2*interval;
                            tim=tim.Subtract(new TimeSpan(0, 0, 0, 0, interval * 40));
                        }
						break;
					case _logtype.FullMeasurementAnalysis:
						// A Full record is a 4-character Frequency, a 2-character Amplitude and
						// five 2-character mode values (F, A, V, I, E), 16 characters in all. A
						// reply shorter than that leaves the record unchanged.
						if (valuereply.Length<16)
						{
							break;
						}
						if ((loginterval == _loginterval.ms40) || (loginterval == _loginterval.ms200) || (loginterval == _loginterval.ms400) || (loginterval == _loginterval.s1))
						{
							switch (loginterval)
							{
								case _loginterval.ms40:
									interval=1;
									break;
								case _loginterval.ms200:
									interval=5;
									break;
								case _loginterval.ms400:
									interval=10;
									break;
								case _loginterval.s1:
									interval=25;
									break;
								default:
									interval=1;
									break;
							}
							index = valuereply.Length-16;
							tim = dummylogdata.Time;
							if (LogData.Count>=2)
							{
								listlocation = LogData.Count-1;
								lasttim = logdata[listlocation-1].Time;
							}
							else
							{
								listlocation = 0;
								lasttim = DateTime.Now.Subtract(new TimeSpan(90,0,0,0,0));
							}
							lasttim=lasttim.AddMilliseconds(interval*20);
							// The fields are read forward from the start of the newest record,
							// leaving index 14 past that start.
							dummylogdata.Frequency = HextoInt(valuereply.Substring(index,4));
							index+=4;
							dummylogdata.Amplitude = HextoInt(valuereply.Substring(index,2));
							index+=2;
							dummylogdata.ModeF = HextoInt(valuereply.Substring(index,2))/100.0;
							index+=2;
							dummylogdata.ModeA = HextoInt(valuereply.Substring(index,2))/100.0;
							index+=2;
							dummylogdata.ModeV = HextoInt(valuereply.Substring(index,2))/100.0;
							index+=2;
							dummylogdata.ModeI = HextoInt(valuereply.Substring(index,2))/100.0;
							index+=2;
							dummylogdata.ModeE = HextoInt(valuereply.Substring(index,2))/100.0;
							logdata[logdata.Count-1] = dummylogdata;
							// Moves back 14 to the start of this record, then 16*interval to the
							// record one sample earlier; interval 5 moves back another 80
							// characters.
							index-=14;
							index-=16*interval;
							tim=tim.Subtract(new TimeSpan(0, 0, 0, 0, interval * 40));
							while (index>0 && tim>lasttim)
							{
								dummylogdata.Time = tim;
								dummylogdata.Frequency = HextoInt(valuereply.Substring(index,4));
								index+=4;
								dummylogdata.Amplitude = HextoInt(valuereply.Substring(index,2));
								index+=2;
								dummylogdata.ModeF = HextoInt(valuereply.Substring(index,2))/100.0;
								index+=2;
								dummylogdata.ModeA = HextoInt(valuereply.Substring(index,2))/100.0;
								index+=2;
								dummylogdata.ModeV = HextoInt(valuereply.Substring(index,2))/100.0;
								index+=2;
								dummylogdata.ModeI = HextoInt(valuereply.Substring(index,2))/100.0;
								index+=2;
								dummylogdata.ModeE = HextoInt(valuereply.Substring(index,2))/100.0;
								LogData.Insert(listlocation,dummylogdata);
								index-=14;
								index-=16*interval;
								tim=tim.Subtract(new TimeSpan(0, 0, 0, 0, interval * 40));
							}
						}
						else
						{
							// At slow intervals only the newest record in the string is used.
							index = valuereply.Length-16;
							dummylogdata.Frequency = HextoInt(valuereply.Substring(index,4));
							index+=4;
							dummylogdata.Amplitude = HextoInt(valuereply.Substring(index,2));
							index+=2;
							dummylogdata.ModeF = HextoInt(valuereply.Substring(index,2))/100.0;
							index+=2;
							dummylogdata.ModeA = HextoInt(valuereply.Substring(index,2))/100.0;
							index+=2;
							dummylogdata.ModeV = HextoInt(valuereply.Substring(index,2))/100.0;
							index+=2;
							dummylogdata.ModeI = HextoInt(valuereply.Substring(index,2))/100.0;
							index+=2;
							dummylogdata.ModeE = HextoInt(valuereply.Substring(index,2))/100.0;
							logdata[logdata.Count-1] = dummylogdata;
						}
						break;
					case _logtype.ShortMeasurementAnalysis:
						// A Short record is a 4-character Frequency, a 2-character Amplitude, then
						// the electronics and resonator temperatures, 10 characters in all. In
						// this mode ElecTemp and ResTemp come from this string rather than from
						// separate queries.
						if (valuereply.Length<10)
						{
							break;
						}
						if ((loginterval == _loginterval.ms40) || (loginterval == _loginterval.ms200) || (loginterval == _loginterval.ms400) || (loginterval == _loginterval.s1))
						{
							switch (loginterval)
							{
								case _loginterval.ms40:
									interval=1;
									break;
								case _loginterval.ms200:
									interval=5;
									break;
								case _loginterval.ms400:
									interval=10;
									break;
								case _loginterval.s1:
									interval=25;
									break;
								default:
									interval=1;
									break;
							}
							index = valuereply.Length-10;
							tim = dummylogdata.Time;
							if (LogData.Count>=2)
							{
								listlocation = LogData.Count-1;
								lasttim = logdata[listlocation-1].Time;
							}
							else
							{
								listlocation = 0;
								lasttim = DateTime.Now.Subtract(new TimeSpan(90,0,0,0,0));
							}
							lasttim=lasttim.AddMilliseconds(interval*20);
							dummylogdata.Frequency = HextoInt(valuereply.Substring(index,4));
							index+=4;
							dummylogdata.Amplitude = HextoInt(valuereply.Substring(index,2));
							index+=2;
							dummylogdata.ElecTemp = HextoInt(valuereply.Substring(index,2))/100.0;
							index+=2;
							dummylogdata.ResTemp = HextoInt(valuereply.Substring(index,2))/100.0;
							logdata[logdata.Count-1] = dummylogdata;
							// Moves back 8 to the start of this record, then 10*interval to the
							// record one sample earlier.
							index-=8;
							index-=10*interval;
							tim=tim.Subtract(new TimeSpan(0, 0, 0, 0, interval * 40));
							while (index>0 && tim>lasttim)
							{
								dummylogdata.Time = tim;
								dummylogdata.Frequency = HextoInt(valuereply.Substring(index,4));
								index+=4;
								dummylogdata.Amplitude = HextoInt(valuereply.Substring(index,2));
								index+=2;
								dummylogdata.ElecTemp = HextoInt(valuereply.Substring(index,2))/100.0;
								index+=2;
								dummylogdata.ResTemp = HextoInt(valuereply.Substring(index,2))/100.0;
								LogData.Insert(listlocation,dummylogdata);
								index-=8;
								index-=10*interval;
								tim=tim.Subtract(new TimeSpan(0, 0, 0, 0, interval * 40));
							}
						}
						else
						{
							index = valuereply.Length-10;
							dummylogdata.Frequency = HextoInt(valuereply.Substring(index,4));
							index+=4;
							dummylogdata.Amplitude = HextoInt(valuereply.Substring(index,2));
							index+=2;
							dummylogdata.ElecTemp = HextoInt(valuereply.Substring(index,2))/100.0;
							index+=2;
							dummylogdata.ResTemp = HextoInt(valuereply.Substring(index,2))/100.0;
							logdata[logdata.Count-1] = dummylogdata;
						}
						break;
				}
			}
		}
		#endregion
		#region Numeric Conversions
		/// <summary>
		/// Treats each character as one byte (the low 8 bits of its code) and combines them in base
		/// 256, most significant first. Characters with codes 1 and 44 give 1*256+44 = 300, and an
		/// empty string gives 0.
		/// </summary>
		private int HextoInt(string HexNumber)
		{
			Char[] dummy = new Char[HexNumber.Length];
			int index;
			int num1=0;
			//Convert the hex string to a byte string.
			dummy = HexNumber.ToCharArray();
			for (index = 0; index < dummy.Length; index++)
			{
				num1 = num1 * 256;
				num1 = num1 + (byte)(dummy[index]);
			}
			return(num1);
		}
		#endregion
		#region Properties
		public Sensor MySensor
		{
			get{return mysensor;}
			set{mysensor=value;}
		}
		public _loginterval LogInterval
		{
			get{return loginterval;}
			set{loginterval=value;}
		}
		public _logtype LogType
		{
			get{return logtype;}
			// Accepted only while not logging and with a sensor set; otherwise the assignment is
			// ignored. Sensors whose CustomConfigs is not in the list are forced to Standard
			// whatever value is given.
			set
			{
				if (logging==false && mysensor!=null)
				{
					if (mysensor.CustomConfigs==Sensor.SensorConfig.ElecMoisture || mysensor.CustomConfigs==Sensor.SensorConfig.OptTemp || mysensor.CustomConfigs==Sensor.SensorConfig.ExtendedIR || mysensor.CustomConfigs==Sensor.SensorConfig.CPC || mysensor.CustomConfigs==Sensor.SensorConfig.NPC || mysensor.CustomConfigs==Sensor.SensorConfig.CPCProduct || mysensor.CustomConfigs==Sensor.SensorConfig.NPCProduct || mysensor.CustomConfigs==Sensor.SensorConfig.EFM || mysensor.CustomConfigs==Sensor.SensorConfig.HT || mysensor.CustomConfigs==Sensor.SensorConfig.Printwheel || mysensor.CustomConfigs==Sensor.SensorConfig.ECH2OTE || mysensor.CustomConfigs==Sensor.SensorConfig.ECH2OTPlus || mysensor.CustomConfigs==Sensor.SensorConfig.ECH2OGS1 || mysensor.CustomConfigs==Sensor.SensorConfig.ECH2OEC5)
					{
						logtype=value;
					}
					else
					{
						logtype=_logtype.Standard;
					}
				}
			}
		}
		public Sensor.Parameter LogVariable
		{
			get{return logvariable;}
			// Accepted only while not logging and only for the listed parameters; any other value
			// is ignored and the previous one is kept.
			set
			{
				if (logging==false)
				{
					if (value==Sensor.Parameter.CBOPVarD || value==Sensor.Parameter.CBOPVarE || value==Sensor.Parameter.CBOPVarF || value==Sensor.Parameter.CBOPVarA || value==Sensor.Parameter.CBOPVarB || value==Sensor.Parameter.CBOPVarC || value==Sensor.Parameter.CBOPVarH || value==Sensor.Parameter.CBOPVarZ || value==Sensor.Parameter.CBOPVarY || value==Sensor.Parameter.ElecTempQuery || value==Sensor.Parameter.ResTempQuery || value==Sensor.Parameter.MatTempQuery)
					{
						logvariable=value;
					}
				}
			}
		}
		public char LogMode
		{
			get{return logmode;}
			set{logmode=value;}
		}
		public bool LogElectronicsTemperature
		{
			get{return logelectemp;}
			set{logelectemp=value;}
		}
		public bool LogResonatorTemperature
		{
			get{return logrestemp;}
			set{logrestemp=value;}
		}
		public bool LogMaterialTemperature
		{
			get{return logmattemp;}
			set{logmattemp=value;}
		}
		public bool LogWhenAveraging
		{
			get{return logwhenaverage;}
			set{logwhenaverage=value;}
		}
		/// <summary>
		/// Updated by the logging thread each cycle from the global sensor list.
		/// </summary>
		public bool SensorGone
		{
			get{return sensorgone;}
		}
		/// <summary>
		/// Returns the live list that the logging thread appends to and inserts into, not a copy.
		/// </summary>
		public List<_logdata> LogData
		{
			get{return logdata;}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Builds a display label. It takes the localized name of logvariable plus a space,
		/// replaces it with the material temperature text when LogMaterialTemperature is set,
		/// appends the mode in upper case in brackets, and prefixes the sensor name and " : ".
		/// Variables without a case here, such as CBOPVarY and the temperatures, give an empty
		/// name.
		/// </summary>
		public override string ToString()
		{
			ResourceManager resMan = new ResourceManager("HydroView_IV.LanguagesFolder.Sensor_Setup.FrmSensorConfig1.LanguageStrings", Assembly.GetExecutingAssembly());
			string returnstring = "";
			switch (logvariable)
			{
				case Sensor.Parameter.CBOPVarD:///0x44
					returnstring = resMan.GetString("CBOPVarDText", ClassGlobal.Culture)+" ";
					break;
				case Sensor.Parameter.CBOPVarE:///0x45
					returnstring = resMan.GetString("CBOPVarEText", ClassGlobal.Culture)+" ";
					break;
				case Sensor.Parameter.CBOPVarF: ///0x46
					returnstring = resMan.GetString("CBOPVarFText", ClassGlobal.Culture)+" ";
					break;
				case Sensor.Parameter.CBOPVarA:///0x41
					returnstring = returnstring+resMan.GetString("CBOPVarAText", ClassGlobal.Culture)+" ";
					break;
				case Sensor.Parameter.CBOPVarB:///0x42
					returnstring = resMan.GetString("CBOPVarBText", ClassGlobal.Culture)+" ";
					break;
				case Sensor.Parameter.CBOPVarC: ///0x43
					returnstring = resMan.GetString("CBOPVarCText", ClassGlobal.Culture)+" ";
					break;
				case Sensor.Parameter.CBOPVarZ:
					// Z uses the CBOPVarD text with " 2" added.
					returnstring = resMan.GetString("CBOPVarDText", ClassGlobal.Culture) + " 2 ";
					break;
				case Sensor.Parameter.CBOPVarH:
					returnstring = resMan.GetString("CBOPVarHText", ClassGlobal.Culture)+" ";
					break;
			}
			if (logmattemp==true)
				returnstring = resMan.GetString("CBOPVarJText", ClassGlobal.Culture)+" ";
			switch (logmode)
			{
				case 'F':
				case 'f':
				case 'A':
				case 'a':
				case 'V':
				case 'v':
				case 'E':
				case 'e':
				case 'I':
				case 'i':
					returnstring=returnstring+"("+logmode.ToString().ToUpper()+")";
					break;
			}	
			// The sensor name is trimmed and cut to 30 characters minus the label length; a
			// 12-character label leaves room for 18.
			if (mysensor!=null)
			{
				string shortname = mysensor.SensorName.Trim();
				if (shortname.Length>30-returnstring.Length)
				{
					shortname=shortname.Substring(0,30-returnstring.Length);
				}
				returnstring=shortname+" : "+returnstring;
			}		
			return(returnstring);
		}
		/// <summary>
		/// Clears earlier samples, backdates lastlogtime so the first cycle can start without
		/// waiting a full period, then starts the thread. Settings should already be in place,
		/// because DoLogging reads the wait time and mode index once. The fast intervals are
		/// backdated by 1000 ms: with a 1600 ms wait the first cycle starts about 600 ms after the
		/// call, and with 800 ms it starts at once.
		/// </summary>
		public void StartLogging()
		{
			logging=true;
			logdata.Clear();
			logstarttime=Environment.TickCount;
			switch (loginterval)
			{
				case _loginterval.ms40:
					lastlogtime = logstarttime-1000;
					break;
				case _loginterval.ms200:
					lastlogtime = logstarttime-1000;
					break;
				case _loginterval.ms400:
					lastlogtime = logstarttime-1000;
					break;
				case _loginterval.s1:
					lastlogtime = logstarttime-1000;
					break;
				case _loginterval.s2:
					lastlogtime = logstarttime-2000;
					break;
				case _loginterval.s5:
					lastlogtime = logstarttime-5000;
					break;
				case _loginterval.s10:
					lastlogtime = logstarttime-10000;
					break;
				case _loginterval.s30:
					lastlogtime = logstarttime-30000;
					break;
				case _loginterval.s60:
					lastlogtime = logstarttime-60000;
					break;
				case _loginterval.m10:
					lastlogtime = logstarttime-600000;
					break;
				case _loginterval.m30:
					lastlogtime = logstarttime-1800000;
					break;
				case _loginterval.m60:
					lastlogtime = logstarttime-3600000;
					break;
				default:
					lastlogtime = logstarttime;
					break;
			}
			t = new Thread(new ThreadStart(DoLogging));
			t.Start();
		}
		/// <summary>
		/// Clears the flag, then aborts the thread. On .NET Framework the ThreadAbortException is
		/// caught by DoLogging's catch but raised again at its end, so the thread ends even
		/// mid-wait. Records already in LogData stay.
		/// </summary>
		public void StopLogging()
		{
			logging=false;
			t.Abort();
		}
		#endregion
	}
}
