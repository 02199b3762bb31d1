/*
 * Console entry point that hands the arguments to CleanUpHelper.Run and returns its result as the
 * process exit code.
 */
using EvviMex;
using System;
using System.Windows.Forms;

namespace DalviTix
{
    class Program
    {
        static int Main(string[] args)
        {
            Console.WriteLine("Start");
            CleanUpHelper helper = new CleanUpHelper();
            return helper.Run(args);
        }
    }
}
