/*
 * Base for serializable commands that dispatch themselves to an acceptor.
 */
using System;


namespace Welnevan.VisualModeler3.Presentation
{
  [Serializable]
  public abstract class PresentationCommand
  {
    public abstract void Execute(IPresentationCommandAcceptor acceptor);
  }
}
