/*
 * Checks how UserException builds its two texts: a log message and a user message, both read from
 * a ResourceManager. Messages echoes the culture and the key, so each assertion shows which
 * culture a text was fetched in. The culture test switches the thread's UI culture and restores it
 * in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Threading;
using BaseLib.ExceptionManager;
using Xunit;

namespace BaseLib.Tests
{
    public class UserExceptionTests
    {
        /// <summary>
        /// Resources as an application hands them in: each text names its culture and its name.
        /// </summary>
        class Messages : ResourceManager
        {
            public override string GetString(string name, CultureInfo culture)
            {
                // A null culture falls back to the current UI culture, so with ru-RU set, "NoFile"
                // becomes "ru-RU.NoFile".
                return (culture ?? CultureInfo.CurrentUICulture).Name + "." + name;
            }
        }

        class WrongInput : UserException
        {
            public WrongInput(string name) : base(new Messages(), name, null, false) { }
            public WrongInput(List<string> names, List<string> separators) : base(new Messages(), names, separators, null, false) { }
            public WrongInput(Exception inner) : base(inner, false) { }
        }

        [Fact]
        public void MessagesComeFromResourcesInBothCultures()
        {
            CultureInfo before = Thread.CurrentThread.CurrentUICulture;
            // With a non-English UI culture, the user text differs from the log text, which the
            // assertions expect in en-US.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("ru-RU");
            try
            {
                var single = new WrongInput("NoFile");
                Assert.Equal(" en-US.NoFile ", single.LogMsg);
                Assert.Equal(" ru-RU.NoFile ", single.UserMsg);

                var joined = new WrongInput(new List<string> { "NoFile", "TryAgain" }, new List<string> { ":" });
                Assert.Equal(" en-US.NoFile : en-US.TryAgain ", joined.LogMsg);
                Assert.Equal(" ru-RU.NoFile : ru-RU.TryAgain ", joined.UserMsg);

                // With one name and two separators, the expected log text is the name, then ":",
                // then a blank gap and "!" with no name after it.
                var separatorsLonger = new WrongInput(new List<string> { "NoFile" }, new List<string> { ":", "!" });
                Assert.Equal(" en-US.NoFile :  !", separatorsLonger.LogMsg);
            }
            finally
            {
                // Restoring the culture keeps the ru-RU setting from leaking into later tests on
                // the same thread.
                Thread.CurrentThread.CurrentUICulture = before;
            }
        }

        [Fact]
        public void InnerExceptionGivesTheUserMessage()
        {
            var inner = new InvalidOperationException("disk is full");
            var exc = new WrongInput(inner);

            Assert.Equal("disk is full", exc.UserMsg);
            // The inner-exception constructor takes the user text from the inner exception's
            // Message and sets no log text.
            Assert.Null(exc.LogMsg);
            Assert.Same(inner, exc.InnerException);
        }
    }
}
