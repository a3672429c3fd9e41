using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Welnevan.Utils.Obsolete
{
    /// <summary>
    /// Very simple unit test class. Designed to be used in the console applications only.
    /// </summary>
    [Obsolete("We have xunit now!")]
    public abstract class UnitTest
    {
        /// <summary>
        /// Implementations signal failure by throwing; returning normally counts as passing.
        /// </summary>
        public abstract void Run();

        // some various asserting methods - may be not so much needed...
        public void Assert(bool mustbeTrue)
        {
            if (!mustbeTrue)
                throw new Exception("Assertation failed in test " + this.GetType().Name);
        }
        public void Assert(Func<bool> func, string funcName)
        {
            if (!func())
                throw new Exception(string.Format("Assertation {0} failed in test {1}!", funcName, this.GetType().Name));
        }
        [DebuggerStepThrough]
        public void Assert(bool mustBeTrue,string assertationName)
        {
            if (!mustBeTrue)
                throw new Exception(string.Format("Assertation {0} failed in test {1}!", assertationName, this.GetType().Name));
        }
        /// <summary>
        /// Uses the delegate's method name as the assertion label; for lambdas this is a
        /// compiler-generated name.
        /// </summary>
        private static string M(Delegate d)
        {
            return d.Method.Name;
        }
        /// <summary>
        /// T1 is not used by this overload and must still be given explicitly.
        /// </summary>
        [DebuggerStepThrough]
        public void Assert<T1>(Func<bool> func)
        { Assert(func(), M(func)); }
        [DebuggerStepThrough]
        public void Assert<T1>(Func<T1, bool> func, T1 p1)
        { Assert(func(p1), M(func)); }
        [DebuggerStepThrough]
        public void Assert<T1, T2>(Func<T1, T2, bool> func, T1 p1, T2 p2)
        { Assert(func(p1, p2), M(func)); }
        [DebuggerStepThrough]
        public void Assert<T1, T2, T3>(Func<T1, T2, T3, bool> func, T1 p1, T2 p2, T3 p3)
        { Assert(func(p1, p2, p3), M(func)); }
        [DebuggerStepThrough]
        public void Assert<T1, T2, T3, T4>(Func<T1, T2, T3, T4, bool> func, T1 p1, T2 p2, T3 p3, T4 p4)
        { Assert(func(p1, p2, p3, p4), M(func)); }

        /// <summary>
        /// Run all tests in collection, writing progress to the console.
        /// </summary>
        /// <param name="stopPerTest">Wait for a line of input after each test.</param>
        public static void RunAll(IEnumerable<UnitTest> tests, bool stopPerTest = false)
        {
            foreach (var test in tests)
            {
                System.Console.WriteLine(">>>>>>>>> Running test {0} >>>>>>>>>>>", test.GetType().Name);
                // A throwing test stops the whole run; remaining tests are not executed.
                test.Run();
                System.Console.WriteLine(">>>>>>>>> Test {0} OK.\n", test.GetType().Name);
                if (stopPerTest) System.Console.ReadLine(); // wait between each test
            }
        }
    }
}
