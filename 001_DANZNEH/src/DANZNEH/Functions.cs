/*
 * Runs the application between init and exit procedures, shows any exception it throws in a
 * dialog, and returns 0.
 */
using System;
using vs2012lib;

namespace PropertyTax.Exe
{
    public static partial class Functions
    {

        [STAThread]
        public static int Start()
        {
            try
            {
                Module1.RunInitProcedures();
                Konzola.WriteBeginningLine("DaP.Start()");
                // Only app exceptions are caught here, so a failure in init or logging leaves the
                // method, though the finally block still runs the exit procedures.
                try
                {
                    var app = new XApp();
                    app.Start();
                }
                catch (Exception e)
                {
                    Konzola.WriteLine("DaP.Start()", e.Message);
                    XSharp.VO.Functions.ErrorDialog(e);
                }
                Konzola.WriteEndLine("DaP.Start()");
                return 0;
            }
            finally
            {
                Module1.RunExitProcedures();
                // Collects and waits so pending finalizers run before the method returns.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }
        }
    }
}
