/*
 * Parses entered text into a double, returning zero whenever parsing fails.
 */
namespace HydroView_IV
{
    using System;
    using System.Windows.Forms;

    public partial class Sensor0bForm : Form
    {
        private double StringToDouble(string ValueString,
                                      System.Globalization.CultureInfo Culture,
                                      char DecimalSeperator)
        {
            try
            {
                // A non-null Culture wins and DecimalSeperator is ignored; otherwise "3,5" with
                // ',' becomes "3.5", parsed under the invariant culture.
                return Culture != null ? Convert.ToDouble(ValueString, Culture) : Convert.ToDouble(ValueString.Replace(DecimalSeperator, '.'), System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                return 0.0;
            }
        }
    }
}
