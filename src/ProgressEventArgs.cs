/*
 * Event arguments carrying a progress percentage that is read-only after construction.
 */
using System;

public class ProgressEventArgs : EventArgs
{
  public ProgressEventArgs(float newPercentage)
  {
      this.NewPercentage = newPercentage;
  }

  public float NewPercentage { get; private set; }
}
