using System;

namespace TestHarness
{
    public class CodeToTest2
    {
        //----< function minimal clients can use to demo test results >--
        // - in this case, the annunciator is very simple synchronous Console ouput
        // - but, in general, this function can do something as complex as showing failures in a GUI

        public void annunciator(string msg)
        {
            Console.WriteLine("\n\n\n*************************************************************************");
            Console.WriteLine("Demonstrating requirement 4");
            // Write leaves the line unterminated, so the caller must end it, as Main does
            // afterwards.
            Console.Write("\n  Production Code: {0}", msg);
        }
        static void Main(string[] args)
        {
            CodeToTest2 p = new CodeToTest2();
            p.annunciator("this is a test");
            // Ends the line annunciator left open and adds one blank line.
            Console.Write("\n\n");
        }
    }
}
