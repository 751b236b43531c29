using ITestLoader;

namespace TestHarness
{
    /* Test driver for CodeToTest2: the production code runs and the test passes */
    public class TestDriver2 : ITest
    {
        public bool test()
        {
            // Reports a pass whenever annunciator returns. Any exception it throws is logged
            // instead of a result.
            new CodeToTest2().annunciator("TestDriver2 testing CodeToTest2");
            return true;
        }
    }
}
