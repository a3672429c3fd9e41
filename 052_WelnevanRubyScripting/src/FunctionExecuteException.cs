/*
 * Wraps any exception raised while executing a script function.
 */
using System;

namespace Welnevan.RubyScripting {

  public class FunctionExecuteException : Exception {
    public FunctionExecuteException(Exception innerException) : base("", innerException) {
    }
  }

}
