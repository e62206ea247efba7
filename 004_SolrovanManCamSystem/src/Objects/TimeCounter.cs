/*
 * Measures seconds elapsed since StartTimeCounter on the local clock. A null start time means
 * stopped: Reset stops the counter, and GetActiveTime returns 0 while it is stopped.
 */
using System;

namespace Solrovan.ManCamSystem.Objects
{
  public class TimeCounter
  {
    public TimeCounter()
    {
    }
    
    private DateTime? timeCounter;
    
    public void StartTimeCounter()
    {
      timeCounter = DateTime.Now;
    }

    public void ResetTimeCounter()
    {
      timeCounter = null;
    }

    public Double GetActiveTime()
    {
      if (!IsActive()) return 0;
      
      TimeSpan timeInterval =  DateTime.Now - timeCounter.Value;
      return timeInterval.TotalSeconds;
    }

    public Boolean IsActive()
    {
      return timeCounter != null;
    }
  }
}
