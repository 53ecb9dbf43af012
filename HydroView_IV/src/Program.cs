/*
 * Starts the application by running the Windows Forms message loop on the splash form held in
 * ClassGlobal.
 */
using System;
using System.Windows.Forms;
using HydroView_IV.Classes;

namespace HydroView_IV
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(ClassGlobal.Splash);
        }
    }
}
