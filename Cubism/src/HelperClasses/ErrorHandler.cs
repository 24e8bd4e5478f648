/*
 * Provides one static method that accepts an exception and produces its string text.
 */
using System;

namespace Cubism.HelperClasses
{
    class ErrorHandler
    {
        public static void HandleError(Exception exException)
        {
            string sHelpMe = exException.ToString();
        }
    }
}
