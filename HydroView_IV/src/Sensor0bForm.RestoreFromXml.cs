/*
 * Restores one sensor's settings from a saved backup file. After the user confirms, the file is
 * read one character at a time by a small state machine. Each finished element is matched by name
 * and then either queued on SensorComms as a set-parameter request for the sensor at
 * ClassGlobal.ConfigSensor, stored on the local Sensor object, or held back as a pending name,
 * address, decimal mark or ID. Once the file has been read, an address change moves the sensor's
 * slot in ClassGlobal.SensorList and ActiveSensors, a rename or readdress is broadcast, and a
 * flash save is queued. The method then polls until all queued requests finish or a timeout runs
 * out, rebuilds the overview quadrants that show this sensor, and re-enables the buttons according
 * to the user's access level.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Security.AccessControl;
using System.Threading;
using Microsoft.Win32;
using System.IO.Compression;
using System.IO;
using System.Globalization;
using HydroView_IV.Classes;
using HydroLinkProtocol;
using SensorClass;

namespace HydroView_IV
{
  public partial class Sensor0bForm : Form
  {
    /// <summary>
    /// Runs on the UI thread and blocks it until the restore finishes. It expects the
    /// backupfilename field to name a file in the backup folder and ClassGlobal.ConfigSensor to
    /// index a non-null entry of ClassGlobal.SensorList. Nothing is returned. If the user answers
    /// No, nothing is read or sent and only the button reset at the end runs. Any exception thrown
    /// inside the restore is caught and shown in a message box.
    /// </summary>
    private void RestoreSensorFromXML()
    {
      // Parser state. Most states read one new character per loop pass. PROCESS and
      // SECTIONCOMPLETE read none: they act on what has already been collected and then drop back
      // to IDLE.
      StateType State;
      string Header;
      // newKey is the tag name being read or just opened. When its closing tag matches it, the
      // element is treated as a leaf and PROCESS dispatches on this name.
      string newKey;
      // key is set only when a child tag directly follows an open tag's text; it then holds that
      // outer tag's name, for example "Point3". The close of that section clears it again.
      string key;
      // Text collected between an open tag and the next '<'. It is cleared when a tag opens from
      // IDLE but not when a child tag interrupts it.
      string value;
      // Closing tag name without its '/'. CLOSEKEY compares it with newKey and key to decide
      // whether a leaf or an outer section has just ended.
      string closekey;
      // Character the backup file uses as its decimal separator. '\0' means none is known yet;
      // Replace('\0', '.') then changes nothing, and numeric text goes through as written.
      char DecimalMark;
      // Culture built from the file's Language element. It is used only to supply a default
      // decimal mark when the file gives none explicitly.
      CultureInfo sensorCulture;
      // Most recent character taken from the file. The VALUE state also reuses it to hold a peeked
      // character.
      char data;
      // Last ID value read from the file. It gates every per-unit frequency, amplitude and
      // temperature value, which is sent only when this equals sensor.ID at the moment that
      // element is processed.
      string IDmatch;
      // UTF-8 decoder for the reader. Characters outside printable ASCII are thrown away later
      // anyway, so anything that decodes above 0x7e never reaches the parser.
      UTF8Encoding utfe = new UTF8Encoding(true);
      // Name and address are staged here instead of being sent straight away, so the address clash
      // check and the list move can run after the whole file has been read.
      string sensorName;
      int sensoraddress;
      // initial is a snapshot of the SensorComms request counters and count is the number of
      // requests this restore queues. Together they give the completion target for the wait loop.
      int initial, count;

      // Reference taken once, before any list changes. It keeps pointing at the same sensor object
      // even after an address change moves that object to another index.
      Sensor sensor = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];

      // Localized strings for the dialogs and the restore button caption, looked up with
      // ClassGlobal.Culture.
      ResourceManager messageBoxLanguage = new ResourceManager("HydroView_IV.LanguagesFolder.Common_Controls.FrmCustomMessageBox.LanguageStrings", Assembly.GetExecutingAssembly());

      // The whole restore runs only on Yes. The button reset after this block runs either way, so
      // answering No still re-applies the access-level rules to the buttons.
      if (ClassGlobal.CustomMessageBox.Show(this, messageBoxLanguage.GetString("RestoringThisSensorText", ClassGlobal.Culture) + " " + backupfilename +" " + messageBoxLanguage.GetString("WillOverWriteSettingsText", ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.Yes)
      {
        StreamReader sr = null;
        try
        {
          // Every backup, restore, navigation and reset button is disabled so that no second
          // action can start while this method holds the UI thread.
          btnMenu.Enabled = false;
          btnNext.Enabled = false;
          btnBackupToFile.Enabled = false;
          btnRestoreFromFile.Enabled = false;
          btnBackupToMemory.Enabled = false;
          btnRestoreFromMemory.Enabled = false;
          btnResetFactory.Enabled = false;
          // Forces an immediate repaint so the disabled buttons show, because the thread does not
          // return to the message loop until the restore is over.
          Refresh();
          // Completion target baseline. For example, with 8 requests complete and 2 still pending,
          // initial is 10. If this restore queues 30 more, the wait loop runs until
          // RequestsComplete reaches 40, which also covers the two requests that were already
          // pending.
          initial = SensorComms.RequestsComplete + SensorComms.RequestsPending;
          count = 0;
          // The file is opened from a fixed backup folder on the device with backupfilename
          // appended. If it is missing, the exception goes to the outer catch and its message is
          // shown.
          sr = new StreamReader(@"\Hard Disk\HydroView_IV\BackupFiles\" + backupfilename,utfe);
          sensorCulture = null;
          DecimalMark = '\0';
          IDmatch = "";
          newKey = key = value = closekey = "";
          Header = "";
          // Parsing starts in IDLE, which waits for the first '<' and ignores any text before it.
          State = StateType.IDLE;
          data = '\0';
          // Both values start as the sensor's current ones. A file without SensorName or
          // SensorAddress elements, or one whose address does not parse, therefore changes
          // neither.
          sensorName = sensor.SensorName;
          sensoraddress = sensor.SensorAddress;
          // One pass per character, or per action for the PROCESS and SECTIONCOMPLETE states.
          // Parsing stops as soon as the reader reports end of stream.
          while (!sr.EndOfStream)
          {
            // PROCESS and SECTIONCOMPLETE must act on the name and value already gathered, so no
            // character is read on their passes. Reading one here would lose the first character
            // of the next tag.
            if ((State != StateType.PROCESS) && (State != StateType.SECTIONCOMPLETE))
            {
              do
              {
                // Control characters such as CR, LF and tab, and everything above '~', are
                // skipped. Line breaks and indentation tabs therefore never enter names or values,
                // but spaces (0x20) do.
                data = (char)sr.Read();
              }
              while (((data < 0x20) || (data > 0x7e)) && (!sr.EndOfStream));
            }
            switch (State)
            {
              // Outside any tag only '<' matters. Text between elements is discarded here.
              case StateType.IDLE:
                {
                  if (data == '<')
                  {
                    State = StateType.START;
                  }
                  break;
                }
              case StateType.START:
                {
                  // The character after '<' chooses the construct: '?' starts a declaration, '!'
                  // starts a comment, '/' starts a closing tag, and anything else is the first
                  // letter of an opening tag.
                  if (data == '?')
                  {
                    State = StateType.HEADER;
                  }
                  else if (data == '!')
                  {
                    State = StateType.COMMENT;
                  }
                  else if (data == '/')
                  {
                    closekey = "";
                    State = StateType.CLOSEKEY;
                  }
                  else
                  {
                    // A new opening tag seen from IDLE begins a fresh element: newKey starts with
                    // this letter and value is cleared, while key keeps the enclosing section.
                    State = StateType.KEY;
                    newKey = data.ToString();
                    value = "";
                  }
                  break;
                }
              case StateType.HEADER:
                {
                  // Declaration text up to '>' is gathered into Header with the '?' characters
                  // left out, then parsing returns to IDLE.
                  if (data == '>')
                  {
                    State = StateType.IDLE;
                  }
                  else if (data != '?')
                  {
                    Header = Header + data;
                  }
                  break;
                }
              case StateType.COMMENT:
                {
                  // Everything up to the first '>' after "<!" is skipped, so a comment has to
                  // close with the first '>' it contains.
                  if (data == '>')
                  {
                    State = StateType.IDLE;
                  }
                  break;
                }
              case StateType.KEY:
                {
                  // Collects the tag name until '>'. Any attributes would become part of the name,
                  // so an element written with attributes matches none of the branches in PROCESS.
                  if (data == '>')
                  {
                    State = StateType.VALUE;
                  }
                  else
                  {
                    newKey = newKey + data;
                  }
                  break;
                }
              case StateType.VALUE:
                {
                  // A '<' ends the text. The next character is peeked, not consumed, to tell a
                  // child tag from a closing tag.
                  if (data == '<')
                  {
                    // Peek leaves the character in the stream, so the next pass reads it normally
                    // as the first letter of the child's name or as the '/'.
                    data = (char)sr.Peek();
                    if (data != '/')
                    {
                      // A child tag follows, so the current element becomes the enclosing one.
                      // Example: for "<Point3><ModeF>", key becomes "Point3" and the next pass
                      // begins collecting "ModeF" into the empty newKey.
                      key = newKey;
                      newKey = "";
                      State = StateType.KEY;
                    }
                    else
                    {
                      closekey = "";
                      State = StateType.CLOSEKEY;
                    }
                  }
                  else
                  {
                    // value is not cleared when a child opens, so any text before the child tag
                    // stays in front of the child's value. Trim and the number parsers ignore
                    // leading spaces.
                    value = value + data;
                  }
                  break;
                }
              case StateType.CLOSEKEY:
                {
                  // At '>' the closing name is compared first with the open element and then with
                  // the enclosing one. Example: "</ModeF>" with newKey "ModeF" leads to PROCESS,
                  // "</Point3>" with key "Point3" leads to SECTIONCOMPLETE, and any other closing
                  // tag, such as the root's, returns to IDLE.
                  if (data == '>')
                  {
                    if(closekey == newKey)
                    {
                      State = StateType.PROCESS;
                    }
                    else if (closekey == key)
                    {
                      State = StateType.SECTIONCOMPLETE;
                    }
                    else
                    {
                      State = StateType.IDLE;
                    }
                  }
                  else
                  {
                    // The '/' is skipped wherever it appears, so closekey holds the bare element
                    // name.
                    if (data != '/')
                    {
                      closekey = closekey + data;
                    }
                  }
                  break;
                }
              case StateType.PROCESS:
                {
                  // A decimal mark taken from the culture is applied only while none is known, and
                  // only on a pass after Language has been read. For example, Language "de-DE"
                  // yields ','. An explicit DecimalSeperator that appears earlier is never
                  // overridden this way.
                  if ((DecimalMark == '\0') && (sensorCulture != null))
                  {
                    DecimalMark = sensorCulture.NumberFormat.NumberDecimalSeparator[0];
                  }
                  // The key is matched with this exact spelling. A non-blank value sets the
                  // decimal mark to its first character, and this replaces any mark taken earlier
                  // from the culture.
                  if (newKey == "DecimalSeperator")
                  {
                    if (value.Trim().Length > 0)
                    {
                      DecimalMark = value.Trim()[0];
                    }
                  }
                  else
                    if (newKey == "Language")
                    {
                      // CreateSpecificCulture throws for an unknown name. The empty catch then
                      // leaves sensorCulture unset, and no default decimal mark is taken from it.
                      try
                      {
                        if (value.Trim() != "")
                        {
                          sensorCulture = CultureInfo.CreateSpecificCulture(value.Trim());
                        }
                      }
                      catch { };
                    }
                    else
                      if (newKey == "ID")
                      {
                        // The stored ID affects only the gated per-unit branches that come after
                        // it in the file. Values that appear before the ID element are compared
                        // against the previous IDmatch.
                        IDmatch = value.Trim();
                      }
                      else
                        if (newKey == "SensorName")
                        {
                          // Only staged here. The name reaches the sensor through the broadcast
                          // after parsing, and only if it differs from the current name once both
                          // are trimmed.
                          sensorName = value.Trim();
                        }
                        else
                          if (newKey == "SensorAddress")
                          {
                            // A non-integer address leaves the current address in place because
                            // the exception is swallowed. The staged address is used only after
                            // the file has been fully read.
                            try
                            {
                              sensoraddress = Convert.ToInt32(value.Trim());
                            }
                            catch { };
                          }
                          else
                            if (newKey == "CalibrationCoefficientAModeF")
                            {
                              try
                              {
                                double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                // This overload sends coefficient A together with a one-letter
                                // mode argument taken from the key's suffix, here "F". The text
                                // sent is the decimal-swapped value, not the parsed double. For
                                // example, "1,25" with ',' as the mark is sent as "1.25".
                                SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientA, "F", value.Replace(DecimalMark, '.'));
                                count++;
                              }
                              catch{};
                            }
                            else
                              if (newKey == "CalibrationCoefficientAModeA")
                              {
                                try
                                {
                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                  // Same as the ModeF case for coefficient A, with mode letter
                                  // "A".
                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientA, "A", value.Replace(DecimalMark, '.'));
                                  count++;
                                }
                                catch{};
                              }
                              else
                                if (newKey == "CalibrationCoefficientAModeV")
                                {
                                  try
                                  {
                                    double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                    // Coefficient A with mode letter "V". The request is queued
                                    // and counted only if the swapped text parses.
                                    SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientA, "V", value.Replace(DecimalMark, '.'));
                                    count++;
                                  }
                                  catch{};
                                }
                                else
                                  if (newKey == "CalibrationCoefficientAModeE")
                                  {
                                    try
                                    {
                                      double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                      // Coefficient A with mode letter "E".
                                      SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientA, "E", value.Replace(DecimalMark, '.'));
                                      count++;
                                    }
                                    catch{};
                                  }
                                  else
                                    if (newKey == "CalibrationCoefficientAModeI")
                                    {
                                      try
                                      {
                                        double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                        // Coefficient A with mode letter "I". The ModeI branch is
                                        // the last of the five mode variants for this coefficient.
                                        SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientA, "I", value.Replace(DecimalMark, '.'));
                                        count++;
                                      }
                                      catch{};
                                    }
                                    else
                                      if (newKey == "CalibrationCoefficientBModeF")
                                      {
                                        try
                                        {
                                          double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                          // The B coefficient repeats the five mode variants,
                                          // passing Sensor.Parameter.CalibrationCoefficientB and the
                                          // letter taken from the key suffix.
                                          SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientB, "F", value.Replace(DecimalMark, '.'));
                                          count++;
                                        }
                                        catch { };
                                      }
                                      else
                                        if (newKey == "CalibrationCoefficientBModeA")
                                        {
                                          try
                                          {
                                            double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                            SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientB, "A", value.Replace(DecimalMark, '.'));
                                            count++;
                                          }
                                          catch { };
                                        }
                                        else
                                          if (newKey == "CalibrationCoefficientBModeV")
                                          {
                                            try
                                            {
                                              double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                              SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientB, "V", value.Replace(DecimalMark, '.'));
                                              count++;
                                            }
                                            catch { };
                                          }
                                          else
                                            if (newKey == "CalibrationCoefficientBModeE")
                                            {
                                              try
                                              {
                                                double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientB, "E", value.Replace(DecimalMark, '.'));
                                                count++;
                                              }
                                              catch { };
                                            }
                                            else
                                              if (newKey == "CalibrationCoefficientBModeI")
                                              {
                                                try
                                                {
                                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientB, "I", value.Replace(DecimalMark, '.'));
                                                  count++;
                                                }
                                                catch { };
                                              }
                                              else
                                                if (newKey == "CalibrationCoefficientCModeF")
                                                {
                                                  try
                                                  {
                                                    double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                    // The C coefficient follows the same five mode
                                                    // variants as A and B.
                                                    SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientC, "F", value.Replace(DecimalMark, '.'));
                                                    count++;
                                                  }
                                                  catch { };
                                                }
                                                else
                                                  if (newKey == "CalibrationCoefficientCModeA")
                                                  {
                                                    try
                                                    {
                                                      double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                      SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientC, "A", value.Replace(DecimalMark, '.'));
                                                      count++;
                                                    }
                                                    catch { };
                                                  }
                                                  else
                                                    if (newKey == "CalibrationCoefficientCModeV")
                                                    {
                                                      try
                                                      {
                                                        double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                        SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientC, "V", value.Replace(DecimalMark, '.'));
                                                        count++;
                                                      }
                                                      catch { };
                                                    }
                                                    else
                                                      if (newKey == "CalibrationCoefficientCModeE")
                                                      {
                                                        try
                                                        {
                                                          double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                          SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientC, "E", value.Replace(DecimalMark, '.'));
                                                          count++;
                                                        }
                                                        catch { };
                                                      }
                                                      else
                                                        if (newKey == "CalibrationCoefficientCModeI")
                                                        {
                                                          try
                                                          {
                                                            double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                            SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientC, "I", value.Replace(DecimalMark, '.'));
                                                            count++;
                                                          }
                                                          catch { };
                                                        }
                                                        else
                                                          if (newKey == "CalibrationCoefficientA")
                                                          {
                                                            try
                                                            {
                                                              double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                              // Key without a mode suffix. The overload used here
                                                              // takes no mode argument; otherwise the validation
                                                              // and counting are the same as in the mode variants.
                                                              SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientA, value.Replace(DecimalMark, '.'));
                                                              count++;
                                                            }
                                                            catch { };
                                                          }
                                                          else
                                                            if (newKey == "CalibrationCoefficientB")
                                                            {
                                                              try
                                                              {
                                                                double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientB, value.Replace(DecimalMark, '.'));
                                                                count++;
                                                              }
                                                              catch { };
                                                            }
                                                            else
                                                              if (newKey == "CalibrationCoefficientC")
                                                              {
                                                                try
                                                                {
                                                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationCoefficientC, value.Replace(DecimalMark, '.'));
                                                                  count++;
                                                                }
                                                                catch { };
                                                              }
                                                              else
                                                                if (newKey == "CalibrationSSD")
                                                                {
                                                                  try
                                                                  {
                                                                    double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                    // The file's CalibrationSSD key is written to
                                                                    // Sensor.Parameter.CalibrationTemperature. The key name
                                                                    // in the file and the parameter name differ.
                                                                    SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.CalibrationTemperature, value.Replace(DecimalMark, '.'));
                                                                    count++;
                                                                  }
                                                                  catch { };
                                                                }
                                                                else
                                                                  if (newKey == "BrixCoeffA")
                                                                  {
                                                                    try
                                                                    {
                                                                      double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                      // The BrixCoeffA to BrixCoeffD keys map to
                                                                      // SaltCoefficientA to SaltCoefficientD, all as
                                                                      // decimal values.
                                                                      SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.SaltCoefficientA, value.Replace(DecimalMark, '.'));
                                                                      count++;
                                                                    }
                                                                    catch { };
                                                                  }
                                                                  else
                                                                    if (newKey == "BrixCoeffB")
                                                                    {
                                                                      try
                                                                      {
                                                                        double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                        SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.SaltCoefficientB, value.Replace(DecimalMark, '.'));
                                                                        count++;
                                                                      }
                                                                      catch { };
                                                                    }
                                                                    else
                                                                      if (newKey == "BrixCoeffC")
                                                                      {
                                                                        try
                                                                        {
                                                                          double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                          SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.SaltCoefficientC, value.Replace(DecimalMark, '.'));
                                                                          count++;
                                                                        }
                                                                        catch { };
                                                                      }
                                                                      else
                                                                        if (newKey == "BrixCoeffD")
                                                                        {
                                                                          try
                                                                          {
                                                                            double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                            // BrixCoeffD is the last of the four salt
                                                                            // coefficients. The empty branch that follows
                                                                            // matches ConfigOrbArmType and OrbiterArmID, so
                                                                            // nothing is sent for those keys.
                                                                            SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.SaltCoefficientD, value.Replace(DecimalMark, '.'));
                                                                            count++;
                                                                          }
                                                                          catch { };
                                                                        }
                                                                        else
                                                                          if (newKey == "ConfigOrbArmType" || newKey == "OrbiterArmID")
                                                                          {
                                                                          }
                                                                          else
                                                                            if (newKey == "ConfigOutputType")
                                                                            {
                                                                              try
                                                                              {
                                                                                // Common pattern for integer values: Convert.ToInt32
                                                                                // on the untrimmed text is only a check, no decimal
                                                                                // mark is swapped, and the original text is what
                                                                                // gets sent. Text such as "2.0" fails the check and
                                                                                // is skipped.
                                                                                int temp = Convert.ToInt32(value);
                                                                                SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigOutputType, value);
                                                                                count++;
                                                                              }
                                                                              catch { };
                                                                            }
                                                                            else
                                                                              if (newKey == "ConfigOutputVariable")
                                                                              {
                                                                                try
                                                                                {
                                                                                  int temp = Convert.ToInt32(value);
                                                                                  // The file's ConfigOutputVariable key maps to the
                                                                                  // ConfigAnalogueVariable parameter.
                                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigAnalogueVariable, value);
                                                                                  count++;
                                                                                }
                                                                                catch { };
                                                                              }
                                                                              else
                                                                                if (newKey == "ConfigOutput2Variable")
                                                                                {
                                                                                  try
                                                                                  {
                                                                                    int temp = Convert.ToInt32(value);
                                                                                    // Second output variable, sent as
                                                                                    // ConfigAnalogueVariable2.
                                                                                    SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigAnalogueVariable2, value);
                                                                                    count++;
                                                                                  }
                                                                                  catch { };
                                                                                }
                                                                                else
                                                                                  if (newKey == "ConfigOutput1VariableMode")
                                                                                  {
                                                                                    if (value.Trim().Length > 0)
                                                                                    {
                                                                                      // The output mode is stored only on the local Sensor
                                                                                      // object as the first character of the trimmed
                                                                                      // value, and no request is queued. A blank value
                                                                                      // stores '\0'.
                                                                                      sensor.ConfigOutputMode = value.Trim()[0];
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                      sensor.ConfigOutputMode = '\0';
                                                                                    }
                                                                                  }
                                                                                  else if (newKey == "ConfigOutput2VariableMode")
                                                                                  {
                                                                                    if (value.Trim().Length > 0)
                                                                                    {
                                                                                      // Same local-only handling for the second output's
                                                                                      // mode.
                                                                                      sensor.ConfigOutput2Mode = value.Trim()[0];
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                      sensor.ConfigOutput2Mode = '\0';
                                                                                    }
                                                                                  }
                                                                                  else
                                                                                    if (newKey == "ConfigOutputLowMoisture")
                                                                                    {
                                                                                      try
                                                                                      {
                                                                                        double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                        // Low moisture output limit, sent as
                                                                                        // ConfigAnalogueMinValue after the usual
                                                                                        // decimal-mark swap and parse check.
                                                                                        SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigAnalogueMinValue, value.Replace(DecimalMark, '.'));
                                                                                        count++;
                                                                                      }
                                                                                      catch { };
                                                                                    }
                                                                                    else
                                                                                      if (newKey == "ConfigOutputHighMoisture")
                                                                                      {
                                                                                        try
                                                                                        {
                                                                                          double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                          // High moisture output limit, sent as
                                                                                          // ConfigAnalogueMaxValue.
                                                                                          SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigAnalogueMaxValue, value.Replace(DecimalMark, '.'));
                                                                                          count++;
                                                                                        }
                                                                                        catch { };
                                                                                      }
                                                                                      else
                                                                                        if (newKey == "ConfigInputUse")
                                                                                        {
                                                                                          try
                                                                                          {
                                                                                            int temp = Convert.ToInt32(value);
                                                                                            // Input use setting, checked as an integer and sent
                                                                                            // unchanged.
                                                                                            SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigInputUse, value);
                                                                                            count++;
                                                                                          }
                                                                                          catch { };
                                                                                        }
                                                                                        else
                                                                                          if (newKey == "ConfigIO2Use")
                                                                                          {
                                                                                            try
                                                                                            {
                                                                                              int temp = Convert.ToInt32(value);
                                                                                              // Second I/O use setting, checked the same way as
                                                                                              // ConfigInputUse.
                                                                                              SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigIO2Use, value);
                                                                                              count++;
                                                                                            }
                                                                                            catch { };
                                                                                          }
                                                                                          else
                                                                                            if (newKey == "FrequencyAirCalibration")
                                                                                            {
                                                                                              // Per-unit value, sent only when the last ID read
                                                                                              // from the file equals this sensor's ID. From here
                                                                                              // down to MaterialAmplitudeCoefficient, each branch
                                                                                              // is skipped entirely on a mismatch and is neither
                                                                                              // sent nor counted.
                                                                                              if (IDmatch == sensor.ID)
                                                                                              {
                                                                                                try
                                                                                                {
                                                                                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                  // Air frequency reference, sent as
                                                                                                  // ConfigAirFrequency with the usual decimal
                                                                                                  // validation.
                                                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigAirFrequency, value.Replace(DecimalMark, '.'));
                                                                                                  count++;
                                                                                                }
                                                                                                catch { };
                                                                                              }
                                                                                            }
                                                                                            else if (newKey == "FrequencyWaterCalibration")
                                                                                            {
                                                                                              if (IDmatch == sensor.ID)
                                                                                              {
                                                                                                try
                                                                                                {
                                                                                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                  // Water frequency maps to the ConfigLiquidFrequency
                                                                                                  // parameter.
                                                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigLiquidFrequency, value.Replace(DecimalMark, '.'));
                                                                                                  count++;
                                                                                                }
                                                                                                catch { };
                                                                                              }
                                                                                            }
                                                                                            else if (newKey == "AmplitudeAirCalibration")
                                                                                            {
                                                                                              if (IDmatch == sensor.ID)
                                                                                              {
                                                                                                try
                                                                                                {
                                                                                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                  // Air amplitude reference, behind the same ID gate.
                                                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigAirAmplitude, value.Replace(DecimalMark, '.'));
                                                                                                  count++;
                                                                                                }
                                                                                                catch { };
                                                                                              }
                                                                                            }
                                                                                            else if (newKey == "AmplitudeWaterCalibration")
                                                                                            {
                                                                                              if (IDmatch == sensor.ID)
                                                                                              {
                                                                                                try
                                                                                                {
                                                                                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                  // Water amplitude maps to ConfigLiquidAmplitude.
                                                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigLiquidAmplitude, value.Replace(DecimalMark, '.'));
                                                                                                  count++;
                                                                                                }
                                                                                                catch { };
                                                                                              }
                                                                                            }
                                                                                            else if (newKey == "ElectronicsTemperatureOffset")
                                                                                            {
                                                                                              if (IDmatch == sensor.ID)
                                                                                              {
                                                                                                try
                                                                                                {
                                                                                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                  // Electronics temperature offset, ID-gated and
                                                                                                  // decimal-checked.
                                                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigElectronicsTemperatureOffset, value.Replace(DecimalMark, '.'));
                                                                                                  count++;
                                                                                                }
                                                                                                catch { };
                                                                                              }
                                                                                            }
                                                                                            else if (newKey == "ResonatorTemperatureOffset")
                                                                                            {
                                                                                              if (IDmatch == sensor.ID)
                                                                                              {
                                                                                                try
                                                                                                {
                                                                                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                  // Resonator temperature offset, ID-gated.
                                                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigResonatorTemperatureOffset, value.Replace(DecimalMark, '.'));
                                                                                                  count++;
                                                                                                }
                                                                                                catch { };
                                                                                              }
                                                                                            }
                                                                                            else if (newKey == "MaterialTemperatureOffset")
                                                                                            {
                                                                                              if (IDmatch == sensor.ID)
                                                                                              {
                                                                                                try
                                                                                                {
                                                                                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                  // Material temperature offset, ID-gated.
                                                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigMaterialTemperatureOffset, value.Replace(DecimalMark, '.'));
                                                                                                  count++;
                                                                                                }
                                                                                                catch { };
                                                                                              }
                                                                                            }
                                                                                            else if (newKey == "ElectronicsFrequencyCoefficient")
                                                                                            {
                                                                                              if (IDmatch == sensor.ID)
                                                                                              {
                                                                                                try
                                                                                                {
                                                                                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                  // Electronics frequency coefficient. The parameter
                                                                                                  // name is used exactly as the Sensor enum spells it.
                                                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigElectronicsFrequencyCoeffcient, value.Replace(DecimalMark, '.'));
                                                                                                  count++;
                                                                                                }
                                                                                                catch { };
                                                                                              }
                                                                                            }
                                                                                            else if (newKey == "ResonatorFrequencyCoefficient")
                                                                                            {
                                                                                              if (IDmatch == sensor.ID)
                                                                                              {
                                                                                                try
                                                                                                {
                                                                                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                  // Resonator frequency coefficient, ID-gated.
                                                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigResonatorFrequencyCoefficient, value.Replace(DecimalMark, '.'));
                                                                                                  count++;
                                                                                                }
                                                                                                catch { };
                                                                                              }
                                                                                            }
                                                                                            else if (newKey == "MaterialFrequencyCoefficient")
                                                                                            {
                                                                                              if (IDmatch == sensor.ID)
                                                                                              {
                                                                                                try
                                                                                                {
                                                                                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                  // Material frequency coefficient. As with the
                                                                                                  // electronics one, the enum member's spelling is
                                                                                                  // used as it stands.
                                                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigMaterialFrequencyCoeffcient, value.Replace(DecimalMark, '.'));
                                                                                                  count++;
                                                                                                }
                                                                                                catch { };
                                                                                              }
                                                                                            }
                                                                                            else if (newKey == "ElectronicsAmplitudeCoefficient")
                                                                                            {
                                                                                              if (IDmatch == sensor.ID)
                                                                                              {
                                                                                                try
                                                                                                {
                                                                                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                  // Electronics amplitude coefficient, ID-gated.
                                                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigElectronicsAmplitudeCoefficient, value.Replace(DecimalMark, '.'));
                                                                                                  count++;
                                                                                                }
                                                                                                catch { };
                                                                                              }
                                                                                            }
                                                                                            else if (newKey == "ResonatorAmplitudeCoefficient")
                                                                                            {
                                                                                              if (IDmatch == sensor.ID)
                                                                                              {
                                                                                                try
                                                                                                {
                                                                                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                  // Resonator amplitude coefficient, ID-gated.
                                                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigResonatorAmplitudeCoefficient, value.Replace(DecimalMark, '.'));
                                                                                                  count++;
                                                                                                }
                                                                                                catch { };
                                                                                              }
                                                                                            }
                                                                                            else if (newKey == "MaterialAmplitudeCoefficient")
                                                                                            {
                                                                                              if (IDmatch == sensor.ID)
                                                                                              {
                                                                                                try
                                                                                                {
                                                                                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                  // Material amplitude coefficient is the last
                                                                                                  // ID-gated value. The empty branch that follows
                                                                                                  // matches MinimumTemperature and MaximumTemperature,
                                                                                                  // so nothing is sent for those keys.
                                                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigMaterialAmplitudeCoefficient, value.Replace(DecimalMark, '.'));
                                                                                                  count++;
                                                                                                }
                                                                                                catch { };
                                                                                              }
                                                                                            }
                                                                                            else if (newKey == "MinimumTemperature" || newKey == "MaximumTemperature")
                                                                                            {
                                                                                            }
                                                                                            else
                                                                                              if (newKey == "PositiveSlew")
                                                                                              {
                                                                                                try
                                                                                                {
                                                                                                  // Slew, smoothing and DSP settings all take the
                                                                                                  // integer pattern: a parse check on the raw text,
                                                                                                  // which is then sent unchanged.
                                                                                                  int temp = Convert.ToInt32(value);
                                                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.SlewPositive, value);
                                                                                                  count++;
                                                                                                }
                                                                                                catch { };
                                                                                              }
                                                                                              else
                                                                                                if (newKey == "NegativeSlew")
                                                                                                {
                                                                                                  try
                                                                                                  {
                                                                                                    int temp = Convert.ToInt32(value);
                                                                                                    // Negative slew limit, sent as SlewNegative.
                                                                                                    SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.SlewNegative, value);
                                                                                                    count++;
                                                                                                  }
                                                                                                  catch { };
                                                                                                }
                                                                                                else
                                                                                                  if (newKey == "SmoothingTime")
                                                                                                  {
                                                                                                    try
                                                                                                    {
                                                                                                      int temp = Convert.ToInt32(value);
                                                                                                      // The file's SmoothingTime key maps to the
                                                                                                      // SmoothingLimit parameter.
                                                                                                      SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.SmoothingLimit, value);
                                                                                                      count++;
                                                                                                    }
                                                                                                    catch { };
                                                                                                  }
                                                                                                  else
                                                                                                    if (newKey == "DSPType")
                                                                                                    {
                                                                                                      try
                                                                                                      {
                                                                                                        int temp = Convert.ToInt32(value);
                                                                                                        // The file's DSPType key maps to
                                                                                                        // ConfigSmoothingMode.
                                                                                                        SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigSmoothingMode, value);
                                                                                                        count++;
                                                                                                      }
                                                                                                      catch { };
                                                                                                    }
                                                                                                    else
                                                                                                      if (newKey == "FilterInclude")
                                                                                                      {
                                                                                                        try
                                                                                                        {
                                                                                                          // Filter include is handled as a decimal value with
                                                                                                          // the decimal-mark swap and is sent as
                                                                                                          // ConfigAnalogueFilterInclude.
                                                                                                          double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                          SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigAnalogueFilterInclude, value.Replace(DecimalMark, '.'));
                                                                                                          count++;
                                                                                                        }
                                                                                                        catch { };
                                                                                                      }
                                                                                                      else
                                                                                                        if (newKey == "AverageHoldDelay")
                                                                                                        {
                                                                                                          try
                                                                                                          {
                                                                                                            int temp = Convert.ToInt32(value);
                                                                                                            // The file's AverageHoldDelay key maps to
                                                                                                            // ConfigTimeConstant and is checked as an integer.
                                                                                                            SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigTimeConstant, value);
                                                                                                            count++;
                                                                                                          }
                                                                                                          catch { };
                                                                                                        }
                                                                                                        else
                                                                                                          if (newKey == "AverageIncludeHigh")
                                                                                                          {
                                                                                                            try
                                                                                                            {
                                                                                                              double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                              // Upper average include limit, sent as a decimal.
                                                                                                              SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigAnalogueAverageIncludeMax, value.Replace(DecimalMark, '.'));
                                                                                                              count++;
                                                                                                            }
                                                                                                            catch { };
                                                                                                          }
                                                                                                          else
                                                                                                            if (newKey == "AverageIncludeLow")
                                                                                                            {
                                                                                                              try
                                                                                                              {
                                                                                                                double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                                // Lower average include limit, sent as a decimal.
                                                                                                                SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigAnalogueAverageIncludeMin, value.Replace(DecimalMark, '.'));
                                                                                                                count++;
                                                                                                              }
                                                                                                              catch { };
                                                                                                            }
                                                                                                            else
                                                                                                              if (newKey == "UnscaledIncludeHigh")
                                                                                                              {
                                                                                                                try
                                                                                                                {
                                                                                                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                                  // Upper unscaled average include limit.
                                                                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigAnalogueUnscaledAverageIncludeMax, value.Replace(DecimalMark, '.'));
                                                                                                                  count++;
                                                                                                                }
                                                                                                                catch { };
                                                                                                              }
                                                                                                              else
                                                                                                                if (newKey == "UnscaledIncludeLow")
                                                                                                                {
                                                                                                                  try
                                                                                                                  {
                                                                                                                    double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                                    // Lower unscaled average include limit.
                                                                                                                    SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigAnalogueUnscaledAverageIncludeMin, value.Replace(DecimalMark, '.'));
                                                                                                                    count++;
                                                                                                                  }
                                                                                                                  catch { };
                                                                                                                }
                                                                                                                else
                                                                                                                  if (newKey == "ConfigAveragingMode")
                                                                                                                  {
                                                                                                                    try
                                                                                                                    {
                                                                                                                      int temp = Convert.ToInt32(value);
                                                                                                                      // Averaging mode, checked as an integer.
                                                                                                                      SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigAveragingMode, value);
                                                                                                                      count++;
                                                                                                                    }
                                                                                                                    catch { };
                                                                                                                  }
                                                                                                                  else
                                                                                                                    if (newKey == "AutotrackTime")
                                                                                                                    {
                                                                                                                      try
                                                                                                                      {
                                                                                                                        // The parse check on the decimal-swapped text
                                                                                                                        // decides whether the autotrack sample interval
                                                                                                                        // request is queued and counted.
                                                                                                                        double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                                        SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigAutotrackSampleInterval, value.Replace(DecimalMark, '.'));
                                                                                                                        count++;
                                                                                                                      }
                                                                                                                      catch { };
                                                                                                                    }
                                                                                                                    else
                                                                                                                      if (newKey == "AutotrackDeviationThreshold")
                                                                                                                      {
                                                                                                                        try
                                                                                                                        {
                                                                                                                          double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                                          // Autotrack deviation threshold, sent as a decimal
                                                                                                                          // after the decimal-mark swap.
                                                                                                                          SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigAutotrackDeviation, value.Replace(DecimalMark, '.'));
                                                                                                                          count++;
                                                                                                                        }
                                                                                                                        catch { };
                                                                                                                      }
                                                                                                                      else
                                                                                                                        if (newKey == "MixerMask")
                                                                                                                        {
                                                                                                                          // The mixer mask is sent with no format check at
                                                                                                                          // all, so it is always queued and counted, even when
                                                                                                                          // the value is empty.
                                                                                                                          SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigMixerDisable, value);
                                                                                                                          count++;
                                                                                                                        }
                                                                                                                        else
                                                                                                                          if (newKey == "UnscaledType")
                                                                                                                          {
                                                                                                                            try
                                                                                                                            {
                                                                                                                              int temp = Convert.ToInt32(value);
                                                                                                                              // First unscaled type, checked as an integer.
                                                                                                                              SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.Unscaled1Type, value);
                                                                                                                              count++;
                                                                                                                            }
                                                                                                                            catch { };
                                                                                                                          }
                                                                                                                          else
                                                                                                                            if (newKey == "UnscaledType2")
                                                                                                                            {
                                                                                                                              try
                                                                                                                              {
                                                                                                                                int temp = Convert.ToInt32(value);
                                                                                                                                // Second unscaled type, checked as an integer.
                                                                                                                                SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.Unscaled2Type, value);
                                                                                                                                count++;
                                                                                                                              }
                                                                                                                              catch { };
                                                                                                                            }
                                                                                                                            else
                                                                                                                              if (newKey == "MaterialTemperatureAlarmHigh")
                                                                                                                              {
                                                                                                                                try
                                                                                                                                {
                                                                                                                                  double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                                                  // High material temperature alarm, sent as
                                                                                                                                  // ConfigTemperatureAlarmHigh.
                                                                                                                                  SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigTemperatureAlarmHigh, value.Replace(DecimalMark, '.'));
                                                                                                                                  count++;
                                                                                                                                }
                                                                                                                                catch { };
                                                                                                                              }
                                                                                                                              else
                                                                                                                                if (newKey == "MaterialTemperatureAlarmLow")
                                                                                                                                {
                                                                                                                                  try
                                                                                                                                  {
                                                                                                                                    double temp = Convert.ToDouble(value.Replace(DecimalMark, '.'));
                                                                                                                                    // Low material temperature alarm, sent as
                                                                                                                                    // ConfigTemperatureAlarmLow.
                                                                                                                                    SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigTemperatureAlarmLow, value.Replace(DecimalMark, '.'));
                                                                                                                                    count++;
                                                                                                                                  }
                                                                                                                                  catch { };
                                                                                                                                }
                                                                                                                                else
                                                                                                                                  if (newKey == "AlarmMode")
                                                                                                                                  {
                                                                                                                                    // Only the first character of the trimmed alarm mode
                                                                                                                                    // is sent. A blank value queues nothing. The empty
                                                                                                                                    // branch after this matches CustomConfigs, so
                                                                                                                                    // nothing is sent for that key.
                                                                                                                                    if (value.Trim().Length > 0)
                                                                                                                                    {
                                                                                                                                      SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigTemperatureAlarmMode, value.Trim().Substring(0, 1));
                                                                                                                                      count++;
                                                                                                                                    }
                                                                                                                                  }
                                                                                                                                  else
                                                                                                                                    if (newKey == "CustomConfigs")
                                                                                                                                    {
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                      if (newKey == "ConfigCalibrationName")
                                                                                                                                      {
                                                                                                                                        // The calibration name is sent as raw text with no
                                                                                                                                        // check. Leading spaces stay in because value is not
                                                                                                                                        // trimmed.
                                                                                                                                        SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigCalibrationName, value);
                                                                                                                                        count++;
                                                                                                                                      }
                                                                                                                                      else
                                                                                                                                        if (newKey == "ConfigCalibrationType")
                                                                                                                                        {
                                                                                                                                          try
                                                                                                                                          {
                                                                                                                                            int temp = Convert.ToInt32(value);
                                                                                                                                            // The file's ConfigCalibrationType key maps to
                                                                                                                                            // ConfigCalibrationMode.
                                                                                                                                            SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigCalibrationMode, value);
                                                                                                                                            count++;
                                                                                                                                          }
                                                                                                                                          catch { };
                                                                                                                                        }
                                                                                                                                        else
                                                                                                                                          if (newKey == "ConfigCalibrationRules")
                                                                                                                                          {
                                                                                                                                            try
                                                                                                                                            {
                                                                                                                                              int temp = Convert.ToInt32(value);
                                                                                                                                              // The file's ConfigCalibrationRules key maps to
                                                                                                                                              // ConfigAnalogueProtection.
                                                                                                                                              SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.ConfigAnalogueProtection, value);
                                                                                                                                              count++;
                                                                                                                                            }
                                                                                                                                            catch { };
                                                                                                                                          }
                                                                                                                                          else
                                                                                                                                            if (newKey == "CurrentCalibrationInUse")
                                                                                                                                            {
                                                                                                                                              // The calibration in use is sent as raw text with no
                                                                                                                                              // check.
                                                                                                                                              SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.GenericCalibration, value);
                                                                                                                                              count++;
                                                                                                                                            }
                                                                                                                                            else if (newKey == "SampleTime")
                                                                                                                                            {
                                                                                                                                              // From here on, the keys describe one calibration
                                                                                                                                              // table point and are stored only in
                                                                                                                                              // sensor.CalibrationPoints. They are used only
                                                                                                                                              // when key, the enclosing tag name, begins with
                                                                                                                                              // "Point". The row is sent later, when
                                                                                                                                              // SECTIONCOMPLETE sees the section close.
                                                                                                                                              if (key.StartsWith("Point"))
                                                                                                                                              {
                                                                                                                                                try
                                                                                                                                                {
                                                                                                                                                  // Remove(0, 5) strips "Point", which is five
                                                                                                                                                  // characters, leaving the index. For example,
                                                                                                                                                  // "Point12" gives 12. A non-numeric suffix or an
                                                                                                                                                  // index outside CalibrationPoints throws, and the
                                                                                                                                                  // empty catch skips the value.
                                                                                                                                                  int point = Convert.ToInt32(key.Remove(0, 5));
                                                                                                                                                  // The timestamp is parsed as an unsigned 32-bit
                                                                                                                                                  // integer, so a negative or fractional value is
                                                                                                                                                  // dropped by the catch.
                                                                                                                                                  sensor.CalibrationPoints[point].TimeStamp = Convert.ToUInt32(value);
                                                                                                                                                }
                                                                                                                                                catch { };
                                                                                                                                              }
                                                                                                                                            }
                                                                                                                                            else if (newKey == "ModeF")
                                                                                                                                            {
                                                                                                                                              if (key.StartsWith("Point"))
                                                                                                                                              {
                                                                                                                                                try
                                                                                                                                                {
                                                                                                                                                  int point = Convert.ToInt32(key.Remove(0, 5));
                                                                                                                                                  // Point values are parsed straight from value,
                                                                                                                                                  // without the decimal-mark swap the top-level keys
                                                                                                                                                  // get.
                                                                                                                                                  sensor.CalibrationPoints[point].Unscaled_F = Convert.ToDouble(value);
                                                                                                                                                }
                                                                                                                                                catch { };
                                                                                                                                              }
                                                                                                                                            }
                                                                                                                                            else if (newKey == "ModeA")
                                                                                                                                            {
                                                                                                                                              if (key.StartsWith("Point"))
                                                                                                                                              {
                                                                                                                                                try
                                                                                                                                                {
                                                                                                                                                  int point = Convert.ToInt32(key.Remove(0, 5));
                                                                                                                                                  // Same storage pattern as ModeF, here for the A-mode
                                                                                                                                                  // unscaled reading of the point.
                                                                                                                                                  sensor.CalibrationPoints[point].Unscaled_A = Convert.ToDouble(value);
                                                                                                                                                }
                                                                                                                                                catch { };
                                                                                                                                              }
                                                                                                                                            }
                                                                                                                                            else if (newKey == "ModeV")
                                                                                                                                            {
                                                                                                                                              if (key.StartsWith("Point"))
                                                                                                                                              {
                                                                                                                                                try
                                                                                                                                                {
                                                                                                                                                  int point = Convert.ToInt32(key.Remove(0, 5));
                                                                                                                                                  // V-mode unscaled reading of the point.
                                                                                                                                                  sensor.CalibrationPoints[point].Unscaled_V = Convert.ToDouble(value);
                                                                                                                                                }
                                                                                                                                                catch { };
                                                                                                                                              }
                                                                                                                                            }
                                                                                                                                            else if (newKey == "ModeE")
                                                                                                                                            {
                                                                                                                                              if (key.StartsWith("Point"))
                                                                                                                                              {
                                                                                                                                                try
                                                                                                                                                {
                                                                                                                                                  int point = Convert.ToInt32(key.Remove(0, 5));
                                                                                                                                                  // E-mode unscaled reading of the point.
                                                                                                                                                  sensor.CalibrationPoints[point].Unscaled_E = Convert.ToDouble(value);
                                                                                                                                                }
                                                                                                                                                catch { };
                                                                                                                                              }
                                                                                                                                            }
                                                                                                                                            else if (newKey == "ModeI")
                                                                                                                                            {
                                                                                                                                              if (key.StartsWith("Point"))
                                                                                                                                              {
                                                                                                                                                try
                                                                                                                                                {
                                                                                                                                                  int point = Convert.ToInt32(key.Remove(0, 5));
                                                                                                                                                  // I-mode unscaled reading of the point.
                                                                                                                                                  sensor.CalibrationPoints[point].Unscaled_I = Convert.ToDouble(value);
                                                                                                                                                }
                                                                                                                                                catch { };
                                                                                                                                              }
                                                                                                                                            }
                                                                                                                                            else if (newKey == "Moisture")
                                                                                                                                            {
                                                                                                                                              if (key.StartsWith("Point"))
                                                                                                                                              {
                                                                                                                                                try
                                                                                                                                                {
                                                                                                                                                  int point = Convert.ToInt32(key.Remove(0, 5));
                                                                                                                                                  // Moisture value stored for the point.
                                                                                                                                                  sensor.CalibrationPoints[point].Moisture = Convert.ToDouble(value);
                                                                                                                                                }
                                                                                                                                                catch { };
                                                                                                                                              }
                                                                                                                                            }
                                                                                                                                            else if (newKey == "Include")
                                                                                                                                            {
                                                                                                                                              if (key.StartsWith("Point"))
                                                                                                                                              {
                                                                                                                                                try
                                                                                                                                                {
                                                                                                                                                  int point = Convert.ToInt32(key.Remove(0, 5));
                                                                                                                                                  // The include flag is stored as an integer.
                                                                                                                                                  sensor.CalibrationPoints[point].Include = Convert.ToInt32(value);
                                                                                                                                                }
                                                                                                                                                catch { };
                                                                                                                                              }
                                                                                                                                            }
                                                                                                                                            else if (newKey == "Note")
                                                                                                                                            {
                                                                                                                                              if (key.StartsWith("Point"))
                                                                                                                                              {
                                                                                                                                                try
                                                                                                                                                {
                                                                                                                                                  int point = Convert.ToInt32(key.Remove(0, 5));
                                                                                                                                                  // The note is stored as raw text. Only an invalid
                                                                                                                                                  // point index can make this branch fail.
                                                                                                                                                  sensor.CalibrationPoints[point].Note = value;
                                                                                                                                                }
                                                                                                                                                catch { };
                                                                                                                                              }
                                                                                                                                            }
                                                                                  // Every processed element ends here, including keys
                                                                                  // that match no branch, which are simply ignored.
                                                                                  // Parsing then waits for the next '<'.
                                                                                  State = StateType.IDLE;
                  break;
                }
              case StateType.SECTIONCOMPLETE:
                {
                    // An enclosing section whose name starts with "Point" has just closed. Its
                    // stored point is sent as one table row. Other section closes only return to
                    // IDLE.
                    if (closekey.StartsWith("Point"))
                    {
                      try
                      {
                        int point = Convert.ToInt32(closekey.Remove(0, 5));
                        // Sends the point index and the point's string form as a TableCalibration
                        // request. An invalid index throws inside the try, and then nothing is
                        // sent or counted.
                        SensorComms.AddRequest(sensor, HydroLink.MessageType.SETPARAMETER, Sensor.Parameter.TableCalibration, point.ToString(), sensor.CalibrationPoints[point].ToString());
                        count++;
                      }
                      catch { };
                    }
                    key = "";
                    State = StateType.IDLE;
                  break;
                }
            }
          }
          // The reader is closed before any list changes or waiting begin. Only the staged name
          // and address are still left to apply.
          sr.Close();
          // Addresses are 1-based and SensorList indices are 0-based, so the staged address N
          // refers to SensorList[N - 1] throughout this block.
          if (sensoraddress != sensor.SensorAddress) // address has been changed
          {
            // The target slot is already taken. The user is told, and the staged address is reset
            // to the current one, so the later name/address broadcast happens only if the name
            // changed.
            if (ClassGlobal.SensorList[sensoraddress - 1] != null)
            {
              ClassGlobal.CustomMessageBox.Show(this, messageBoxLanguage.GetString("CantChangeAddressText", ClassGlobal.Culture), MessageBoxButtons.OK);
              sensoraddress = sensor.SensorAddress;
              ClassGlobal.CustomMessageBox.Hide();
              Refresh();
            }
            else //change the list around noting which is active and storing any required calibration curve changes
            {
              // On Yes, the calibrations stored for the old address are moved to the new one.
              // Either way, the sensor's entry is moved below.
              if (ClassGlobal.CustomMessageBox.Show(this, messageBoxLanguage.GetString("SensorAddressChangedText", ClassGlobal.Culture), MessageBoxButtons.YesNo) == DialogResult.Yes)
              {
                ClassGlobal.CustomMessageBox.Hide();
                Refresh();
                // The old address is passed as ConfigSensor + 1, converting the index back to the
                // 1-based form used for addresses.
                ClassCalibrations.ChangeCalibrationsNode(ClassGlobal.ConfigSensor + 1, sensoraddress);
              }
              else
              {
                ClassGlobal.CustomMessageBox.Hide();
                Refresh();
              }
              // Moves the same sensor object to its new slot and empties the old one. Example:
              // moving from address 3 to 5 copies SensorList[2] to SensorList[4] and sets
              // SensorList[2] to null.
              ClassGlobal.SensorList[sensoraddress - 1] = ClassGlobal.SensorList[ClassGlobal.ConfigSensor];
              ClassGlobal.SensorList[ClassGlobal.ConfigSensor] = null;
              // Any of the four overview slots that showed the old index is pointed at the new
              // one, so the quadrant refresh below still finds it.
              for (int l = 0; l < 4; l++)
              {
                if (ClassGlobal.ActiveSensors[l] == ClassGlobal.ConfigSensor)
                {
                  ClassGlobal.ActiveSensors[l] = sensoraddress - 1;
                }
              }
              // ConfigSensor follows the move. Later comparisons against ActiveSensors and the
              // rest of the form see the new index.
              ClassGlobal.ConfigSensor = sensoraddress - 1;
            }
          }
          // sensor.SensorAddress has not been changed in this method. A successful move
          // therefore always differs here and triggers the broadcast, as does a name that differs
          // once both are trimmed.
          if ((sensorName.Trim() != sensor.SensorName.Trim()) || (sensoraddress != sensor.SensorAddress)) // her name has been changed or address has been changed, need to set at the sensor's end
          {
            // Address and name go in one broadcast as "address name". For example, address 5 and
            // name "Dryer" are sent as "5 Dryer".
            SensorComms.AddRequest(sensor, HydroLink.MessageType.BROADCAST, Sensor.Parameter.ConfigNameAddress, sensoraddress.ToString() + " " + sensorName);
            count++;
          }
          // The flash save is queued after every set request and after the name/address broadcast,
          // and it is counted like them.
          SensorComms.AddRequest(sensor, HydroLink.MessageType.MEMSAVE, Sensor.Parameter.SaveToFlash, "");
          count++;
          // Each queued request allows two polls of 300 ms. For example, 30 requests give 60
          // polls, about 18 seconds at most, before the method moves on whether or not everything
          // has completed.
          int timeout = count * 2;
          // Waits until the completed count passes the baseline plus this restore's requests, or
          // until the poll budget is used up.
          while ((SensorComms.RequestsComplete < (initial + count)) && (timeout-- > 0))//hang on until they have all completed
          {
            // The restore button doubles as a busy indicator. Its caption switches between "/" and
            // "\" in a large font on every poll, and it is reset after the block.
            btnRestoreFromFile.Font = new Font(btnRestoreFromFile.Font.Name, 24f, btnRestoreFromFile.Font.Style);
            if (btnRestoreFromFile.Text == "/")
            {
              btnRestoreFromFile.Text = @"\";
            }
            else
            {
              btnRestoreFromFile.Text = "/";
            }
            // The sleep paces the polling and holds the UI thread. Completion is detected only
            // through the SensorComms counters.
            btnRestoreFromFile.Refresh();
            Thread.Sleep(300);
          }
          // Each of the four ActiveSensors slots is tied to one overview quadrant: 0 top-left, 1
          // bottom-left, 2 top-right, 3 bottom-right. Each quadrant that shows this sensor is set
          // up again.
          for (int l = 0; l < 4; l++)
          {
            if (ClassGlobal.ActiveSensors[l] == ClassGlobal.ConfigSensor)
            {
              switch (l)
              {
                case 0:
                  {
                    ClassGlobal.Overview.SetupTopLeft();
                    break;
                  }
                case 1:
                  {
                    ClassGlobal.Overview.SetupBottomLeft();
                    break;
                  }
                case 2:
                  {
                    ClassGlobal.Overview.SetupTopRight();
                    break;
                  }
                case 3:
                  {
                    ClassGlobal.Overview.SetupBottomRight();
                    break;
                  }
              }
            }
          }
          // Runs after the wait ends, whether all requests completed or the timeout ran out.
          ClassGlobal.Sensor0.ReadSensorConfig();
        }
        catch (Exception ex)
        {
          if (sr != null) sr.Close();
          // Any exception from the file, the lists or the requests ends the restore here with its
          // message shown. The button reset below still runs.
          MessageBox.Show(ex.Message, "Alvin");
        }
      }
      // Undoes the busy indicator by restoring the standard font size and the localized caption.
      btnRestoreFromFile.Font = new Font(btnRestoreFromFile.Font.Name, ClassGlobal.ControlFontSize, btnRestoreFromFile.Font.Style);
      btnRestoreFromFile.Text = messageBoxLanguage.GetString("BtnRestoreText", ClassGlobal.Culture);
      btnMenu.Enabled = true;
      btnNext.Enabled = true;
      // The file backup and restore buttons come back only for the Engineer access level. Menu and
      // Next are always re-enabled.
      btnBackupToFile.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
      btnRestoreFromFile.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
      // The memory backup, memory restore and factory reset buttons are re-enabled, for Engineers
      // only, for the sensor configurations listed here. For any other configuration, these three
      // keep their current state, which is disabled if the restore ran.
      switch (sensor.CustomConfigs)
      {
        case Sensor.SensorConfig.KAMPAS801Basic:
        case Sensor.SensorConfig.KAMPAS801Refractometer:
        case Sensor.SensorConfig.KAMPAS801RefractometerORBv1:
        case Sensor.SensorConfig.KAMPAS801Plastics:
        case Sensor.SensorConfig.KAMPAS801PlasticsHB:
        case Sensor.SensorConfig.KAMPAS801PlasticsBitumen:
        case Sensor.SensorConfig.KAMPAS801PlasticsHBv2:
        case Sensor.SensorConfig.KAMPAS485Basic:
        case Sensor.SensorConfig.KAMPAS485Refractometer:
        case Sensor.SensorConfig.KAMPAS485RefractometerORBv1:
        case Sensor.SensorConfig.KAMPAS485Plastics:
        case Sensor.SensorConfig.KAMPAS485PlasticsHB:
        case Sensor.SensorConfig.KAMPAS485PlasticsBitumen:
        case Sensor.SensorConfig.KAMPAS485PlasticsHBv2:
        case Sensor.SensorConfig.KAMPAS485BitumenAD:
        case Sensor.SensorConfig.x956RS485:
        case Sensor.SensorConfig.x956Currentloop:
          {
            btnBackupToMemory.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            btnRestoreFromMemory.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            btnResetFactory.Enabled = (ClassGlobal.CurrentUser == ClassGlobal.AccessLevel.Engineer);
            break;
          }
      }
    }
  }
}
