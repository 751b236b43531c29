using ITestLoader;

namespace TestHarness
{
    /* Test driver for CodeToTest3: its divide by zero is caught and logged by the test harness */
    public class TestDriver3 : ITest
    {
        public bool test()
        {
            // If annunciator throws, its message replaces "test passed" in the log.
            new CodeToTest3().annunciator("TestDriver3 testing CodeToTest3");
            return true;
        }
    }
}
