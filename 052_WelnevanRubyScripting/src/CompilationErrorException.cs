/*
 * Wraps a scripting syntax error, rebasing its line and column by caller-supplied offsets.
 */
using System;
using Microsoft.Scripting;

namespace Welnevan.RubyScripting {

  public class CompilationErrorException : Exception {
    public int Row { get; private set; }
    public int Colum { get; private set; }

    public CompilationErrorException(int lineOffset, int columnOffset, SyntaxErrorException innerException, string scriptName = null) : base("", innerException) {
      Row = innerException.Line - lineOffset;
      Colum = innerException.Column - columnOffset;
    }

    public CompilationErrorException(Exception innerException) : base("", innerException) {
    }
  }

}
