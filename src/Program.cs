/*
 * Runs ExecutionContext, which reads the command line itself, and returns its status as the
 * process exit code.
 */
using System;
using System.Windows.Forms;

namespace VMC.BAU
{
    static class Program
    {
        static ExecutionContext _context = new ExecutionContext();

        [STAThread]
        static int Main(string[] args)
        {

            int statusCode = _context.Run();
            System.Environment.ExitCode = statusCode;
            return statusCode;
            
            
        } 
       
        
        
    }

    

}
