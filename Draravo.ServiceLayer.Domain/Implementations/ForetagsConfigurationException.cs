/*
 * Exception carrying only a message, thrown when a company's presentation form cannot be derived.
 */
using System;

namespace Draravo.ServiceLayer.Domain.Implementations
{
  public class ForetagsConfigurationException : Exception
  {
    public ForetagsConfigurationException(string message) : base (message)
    {
    }
  }
}
