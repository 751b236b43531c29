/*
 * Prints a banner and the given message, then divides by zero so a DivideByZeroException escapes
 * annunciator; Main lets it propagate, so its final write never runs.
 */
using System;

namespace TestHarness
{
    public class CodeToTest3
    {
        public void annunciator(string msg)
        {
            // produces a divide by 0 exception
            int c = 0;
            
            Console.WriteLine("\n\n\n*************************************************************************");
            Console.WriteLine("Demonstrating requirement 5 : testharness testing code with divide by zero exception");
            Console.Write("\n  Production Code: {0}",msg);
            int a = 3;
            // Because c is a variable rather than a constant, this compiles and throws at run
            // time.
            int b = a / c;
                
        }
        static void Main(string[] args)
        {
            CodeToTest3 cal = new CodeToTest3();
            cal.annunciator("this is a test");
            Console.Write("\n\n");
        }

    }
}
